using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using TorlaNex.RocketBoy.Client.Networking;
using TorlaNex.RocketBoy.Contracts;
using TorlaNex.RocketBoy.Server;
using Xunit;

/// <summary>
/// The online jobs: starts on the dev build info entry against the game-server stand-in on its fixed
/// address and port, each driven as a player by typed lines and touches.
/// </summary>
[Collection("Server")]
public class OnlineTests
{
    public OnlineTests()
    {
        TypeModelSerializer.SetSerializer(new Serializer());
    }

    static GameServer StartServer()
    {
        var server = new GameServer("127.0.0.2", 7777);
        server.metadataJson = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", "GameMetaData.json"));
        server.Start();
        return server;
    }

    // A new player online: the name on the login screen, then the daily reward and the dialog that shows it.
    static string[] Login(string name)
    {
        return new[] { "!type NameInput=" + name, "!tap ConfirmButton", "!tap DailyTemplate(Clone)#1", "!tap Menu_RedeemItemsDialog(Clone)/ViewItems/ContinueButton" };
    }

    static int Count(string output, string text)
    {
        return Regex.Matches(output, Regex.Escape(text)).Count;
    }

    static string[] Joined(string output)
    {
        return Regex.Matches(output, @"Player ([0-9a-f-]{36}) joined the room").Cast<Match>().Select(m => m.Groups[1].Value).Distinct().OrderBy(id => id).ToArray();
    }

    [Fact]
    public void TwoPlayersQueueTogetherPlayAMissionWithBotsAndTheirScoresReachTheLeaderboard()
    {
        var server = StartServer();
        // Who readied (the connections that set a ready state), and the ready countdown until the last one did.
        var readied = new List<Connection>();
        var countdown = new List<int>();
        server.received = (c, msg) =>
        {
            if (msg.msgType != MsgType.PlayerPropertySet && msg.msgType != MsgType.RoomPropertySet)
                return;
            object[] p = msg.GetData<GenericMessageParameters>().parameters;
            lock (readied)
            {
                if (msg.msgType == MsgType.PlayerPropertySet && Convert.ToInt32(p[1]) == (int)PlayerProperty.ReadyState && true.Equals(p[2]))
                    readied.Add(c);
                else if (msg.msgType == MsgType.RoomPropertySet && RoomProperty.ReadyTimeout.Equals(p[0]) && readied.Distinct().Count() < 2)
                    countdown.Add(Convert.ToInt32(p[1]));
            }
        };
        try
        {
            using (var alice = new Player())
            using (var bob = new Player())
            {
                // Alice queues first and hosts: the room waits for a second player, bots fill the rest.
                alice.Type(Login("Alice"));
                alice.Type("queue mission_jungle01");
                Assert.True(alice.WaitFor("OnJoinedRoom"));
                alice.Type("version", "!tap DPSUnit(Clone)");
                Assert.True(alice.WaitFor("Adding bot"));
                bob.Type(Login("Bob"));
                bob.Type("queue mission_jungle01");
                Assert.True(bob.WaitFor("OnJoinedRoom"));
                bob.Type("version", "!tap DPSUnit(Clone)");
                Assert.True(alice.WaitFor("[PER_LEVEL_MANAGER] Scene cleanup took") && bob.WaitFor("[PER_LEVEL_MANAGER] Scene cleanup took"));
                alice.Type("!tap ReadyGroup/ConfirmButton", "!tap HUD(Clone)/JoystickLeft");
                // Bob's HUD shows once Alice's unit has spawned; his briefing stays open over it, and he confirms his pick there.
                bob.Type("!tap HUD(Clone)/JoystickLeft", "!tap ReadyGroup/ConfirmButton");
                // A few lines' wait, as a player looks around, for every unit to show up: Bob's, the last, before Alice looks.
                foreach (var player in new[] { bob, alice })
                {
                    player.Type("version", "version", "version", "version", "version", "logunitinfo");
                    Assert.True(player.WaitFor("IsMine: True"));
                }
                alice.Type("dropitem 0 false", "win");
                foreach (var player in new[] { alice, bob })
                {
                    // The looted items pop in for about two seconds and take no drag until then.
                    player.Type("!tap LootTemplate(Clone)");
                    player.Type(Enumerable.Repeat("version", 12).ToArray());
                    player.Type("!drag LootTemplate(Clone) LootedPanel", "!tap ContinueButton", "!tap Menu_MainPersistent(Clone)");
                }
                Assert.True(alice.WaitFor("Loading level Menus", 30, 2));
                string aliceOutput = alice.Output;
                // Then Alice plays a mission alone and loses it.
                server.minPlayers = 1;
                alice.Type("timescale 4", "queue mission_jungle01", "version", "!tap DPSUnit(Clone)");
                Assert.True(alice.WaitFor("[PER_LEVEL_MANAGER] Scene cleanup took", 30, 2));
                alice.Type("!tap ReadyGroup/ConfirmButton", "!tap HUD(Clone)/JoystickLeft", "lose", "!tap ContinueButton", "!tap Menu_MainPersistent(Clone)");
                string bobOutput = bob.Quit();
                Assert.DoesNotContain("Nothing to touch", alice.Quit());
                Assert.Equal(3, Count(alice.Output, "Loading level Menus"));

                foreach (string output in new[] { aliceOutput, bobOutput })
                {
                    Assert.DoesNotContain("Nothing to touch", output);
                    Assert.Equal(2, Count(output, "Loading level Menus"));
                    Assert.Equal(4, Count(output, "IsOwner: "));
                }
                Assert.Equal(2, Count(aliceOutput, "[Menu] Adding bot"));
                Assert.Equal(0, Count(bobOutput, "[Menu] Adding bot"));
                Assert.Equal(4, Joined(aliceOutput).Length);
                Assert.Equal(Joined(aliceOutput), Joined(bobOutput));
                Assert.Equal(3, Count(aliceOutput, "IsOwner: True"));
                Assert.Equal(1, Count(bobOutput, "IsOwner: True"));
                // Bob's ready was taken before the countdown ran out, and his unit is the one he picked.
                lock (readied)
                {
                    Assert.Equal(2, readied.Distinct().Count());
                    Assert.True(countdown.Min() > 0);
                }
                Assert.Contains("Unit: 1: Rayvin", Regex.Split(bobOutput, @"\n\n").Last(block => block.Contains("IsMine: True")));
                // The won mission scores a point for each player on the loot and the missions boards; the lost one none.
                lock (server)
                {
                    Assert.Equal(new[] { "Alice", "Bob" }, server.Ranked("loot_collected").Select(score => score.playerDisplayName).OrderBy(name => name));
                    Assert.Equal(new[] { "Alice:1", "Bob:1" }, server.Ranked("missions_completed").Select(score => score.playerDisplayName + ":" + score.score).OrderBy(name => name));
                }
            }
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void TwoNewPlayersGetTwoAccountsAndEachNextBootFindsItsOwn()
    {
        var server = StartServer();
        var auths = new List<object[]>();
        int identifierRequests = 0;
        server.received = (c, msg) =>
        {
            if (msg.msgType == MsgType.GetUniqueIdentifier)
                Interlocked.Increment(ref identifierRequests);
            if (msg.msgType == MsgType.Auth)
                lock (auths)
                    auths.Add(msg.GetData<GenericMessageParameters>().parameters);
        };
        try
        {
            string[] names = { "Alice", "Bob" };
            string[] folders = { StartRun.NewDataDir(), StartRun.NewDataDir() };
            for (int boot = 0; boot < 3; boot++)
            {
                for (int i = 0; i < 2; i++)
                {
                    using (var player = new Player(folders[i]))
                    {
                        player.Type(boot == 0 ? Login(names[i]) : new[] { "version" });
                        Assert.DoesNotContain("Nothing to touch", player.Quit());
                    }
                    Assert.Equal(names[i], StartRun.Saved(folders[i]).displayName);
                }
            }
            // Each boot asks once for its device's account id (a second request cleared the first answer)
            // and signs in with the one id the server gave that device.
            Assert.Equal(6, identifierRequests);
            var idsByDevice = auths.GroupBy(p => (string)p[2], p => (string)p[1]).ToArray();
            Assert.Equal(2, idsByDevice.Length);
            Assert.All(idsByDevice, ids => Assert.Single(ids.Distinct()));
            Assert.DoesNotContain("", auths.Select(p => (string)p[1]));
            Assert.NotEqual(idsByDevice[0].First(), idsByDevice[1].First());
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void AGlobalChatMessageShowsInTheOtherPlayersChat()
    {
        var server = StartServer();
        var sent = new ManualResetEventSlim();
        server.received = (c, msg) =>
        {
            if (msg.msgType == MsgType.GetChatMessage)
                sent.Set();
        };
        try
        {
            using (var alice = new Player())
            using (var bob = new Player())
            {
                alice.Type(Login("Alice"));
                alice.Type("!tap TabBar/ChatButton");
                bob.Type(Login("Bob"));
                bob.Type("!tap TabBar/ChatButton");
                Assert.True(alice.WaitFor("Got 0 friends") && bob.WaitFor("Got 0 friends"));
                alice.Type("!type Menu_Chat(Clone)/ChatInput=hello bob");
                Assert.True(sent.Wait(30000));
                // The message shows as a new row in Bob's open chat.
                bob.Type("!tap Content/ChatMessageTemplate/MessageText");
                string bobOutput = bob.Quit(), aliceOutput = alice.Quit();
                Assert.DoesNotContain("Nothing to touch", aliceOutput);
                Assert.DoesNotContain("Nothing to touch", bobOutput);
                Assert.DoesNotContain("Menu_Chat.", bobOutput);
            }
        }
        finally
        {
            server.Stop();
        }
    }

    // Bob writes in the global chat; Alice adds him from his row's popup and he accepts on his friend row's room.
    static void BefriendFromChat(GameServer server, Player alice, Player bob)
    {
        var sent = new ManualResetEventSlim();
        server.received = (c, msg) =>
        {
            if (msg.msgType == MsgType.GetChatMessage)
                sent.Set();
        };
        foreach (var player in new[] { alice, bob })
        {
            player.Type(Login(player == alice ? "Alice" : "Bob"));
            player.Type("!tap TabBar/ChatButton");
            Assert.True(player.WaitFor("Got 0 friends", 30, 2));
        }
        bob.Type("!type Menu_Chat(Clone)/ChatInput=hi alice");
        Assert.True(sent.Wait(30000));
        alice.Type("!tap Content/ChatMessageTemplate/Sender/OptionsButton", "!tap PlayerActionPopup/AddRemoveButton");
        Assert.True(bob.WaitFor("Got 1 friends"));
        bob.Type("!tap Rooms/FriendTemplate(Clone)/Toggle", "!tap AcceptRejectOverlay/AcceptButton");
        Assert.True(alice.WaitFor("Got 1 friends", 30, 2) && bob.WaitFor("Got 1 friends", 30, 2));
    }

    [Fact]
    public void FriendsFromTheChatAreAddedListedRemovedAndBlocked()
    {
        var server = StartServer();
        try
        {
            using (var alice = new Player())
            using (var bob = new Player())
            {
                BefriendFromChat(server, alice, bob);
                var statuses = new List<string>();
                server.received = (c, msg) =>
                {
                    if (msg.msgType == MsgType.SetFriendStatus)
                        lock (statuses)
                            statuses.Add(msg.GetData<FriendConnectionModel>().status.ToString());
                };
                // Bob is listed once in Alice's friends; back in the global chat she removes him, then blocks him.
                alice.Type("!tap Rooms/FriendTemplate(Clone)/Toggle/Name", "!tap Rooms/FriendTemplate(Clone)/Toggle/Name#2", "!tap GlobalChat");
                alice.Type("!tap Content/ChatMessageTemplate/Sender/OptionsButton", "!tap PlayerActionPopup/AddRemoveButton");
                alice.Type("!tap Content/ChatMessageTemplate/Sender/OptionsButton", "!tap PlayerActionPopup/BlockButton");
                string aliceOutput = alice.Quit(), bobOutput = bob.Quit();
                Assert.Equal(1, Count(aliceOutput, "Nothing to touch at Rooms/FriendTemplate(Clone)/Toggle/Name"));
                Assert.Equal(1, Count(aliceOutput, "Nothing to touch"));
                Assert.DoesNotContain("Nothing to touch", bobOutput);
                lock (statuses)
                    Assert.Equal(new[] { "NONE", "BLOCKED" }, statuses);
            }
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void AGroupInviteFromTheChatIsAcceptedOnTheInvitedPlayersChatScreen()
    {
        var server = StartServer();
        try
        {
            using (var alice = new Player())
            using (var bob = new Player())
            {
                BefriendFromChat(server, alice, bob);
                var invited = new ManualResetEventSlim();
                var groupMessage = new ManualResetEventSlim();
                string[] members = null;
                server.received = (c, msg) =>
                {
                    if (msg.msgType == MsgType.GroupInviteSent)
                        invited.Set();
                    if (msg.msgType == MsgType.GetChatMessage && c.group != null && msg.GetData<SendChatMessageModel>().roomId == c.group.id.ToString())
                    {
                        members = c.group.memberDisplayNames.ToArray();
                        groupMessage.Set();
                    }
                };
                // The invite is offered only to a friend who is online.
                alice.Type("!tap Content/ChatMessageTemplate/Sender/OptionsButton", "!tap PlayerActionPopup/InviteToTeamButton");
                Assert.True(invited.Wait(30000));
                bob.Type("!tap AcceptRejectOverlay/AcceptButton", "!type Menu_Chat(Clone)/ChatInput=hi group");
                Assert.True(groupMessage.Wait(30000));
                alice.Type("!tap Rooms/GroupChat", "!tap Content/ChatMessageTemplate/MessageText");
                string aliceOutput = alice.Quit(), bobOutput = bob.Quit();
                Assert.DoesNotContain("Nothing to touch", aliceOutput);
                Assert.DoesNotContain("Nothing to touch", bobOutput);
                Assert.Equal(new[] { "Alice", "Bob" }, members);
            }
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void TheLeaderboardsScreenAsksOnceForTheFirstPageOfTheFirstBoard()
    {
        var server = StartServer();
        var pages = new List<LeaderboardPageModel>();
        server.received = (c, msg) =>
        {
            if (msg.msgType == MsgType.GetLeaderboardPage)
                pages.Add(msg.GetData<LeaderboardPageModel>());
        };
        try
        {
            using (var bob = new Player())
            {
                // Each item a player gets scores a point on the loot board.
                bob.Type(Login("Bob"));
                bob.Type("giveitem 1 1", "giveitem 1 1");
                bob.Quit();
            }
            using (var alice = new Player())
            {
                alice.Type(Login("Alice"));
                alice.Type("giveitem 1 1", "!tap TabBar/LeaderboardsButton", "!tap Scores/ScoreTemplate(Clone)/PlayerText#2");
                string output = alice.Quit();
                Assert.DoesNotContain("Nothing to touch", output);
                Assert.DoesNotContain("Submenu_Leaderboards.", output);
            }
            lock (server)
            {
                Assert.Equal(new[] { "Bob:2:0", "Alice:1:1" }, server.Ranked("loot_collected").Select(q => q.playerDisplayName + ":" + q.score + ":" + q.position));
                // Positions are zero-based, as the screen keys them: the page it gets back holds the first row, so it asks no more.
                Assert.Equal(new[] { "loot_collected:0:10" }, pages.Select(q => q.leaderboardId + ":" + q.start + ":" + q.end));
            }
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void SettingsRedeemAnUnknownCodeOnlineAndThePlayerIsToldItIsInvalid()
    {
        var server = StartServer();
        var asked = new ManualResetEventSlim();
        server.received = (c, msg) =>
        {
            if (msg.msgType == MsgType.RedeemCode)
                asked.Set();
        };
        try
        {
            using (var alice = new Player())
            {
                alice.Type(Login("Alice"));
                // The invalid-code text shows only after the server's answer, else touching it finds nothing.
                alice.Type("!tap TabBar/SettingsButton", "version", "version", "version", "!type CodeInput=abcde12345fghij", "!tap RedeemButton");
                Assert.True(asked.Wait(30000));
                alice.Type("!tap InvalidCodeText");
                string output = alice.Quit();
                Assert.DoesNotContain("Nothing to touch", output);
            }
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void LosingTheServerFallsBackOfflineReconnectsLaterAndRecoversARoom()
    {
        var server = StartServer();
        var pushed = new List<string>();
        try
        {
            using (var alice = new Player())
            {
                // The inventory listing (a new player's is empty) marks that the lines before it were done.
                alice.Type(Login("Alice"));
                alice.Type("inventory");
                Assert.True(alice.WaitFor("Player inventory is empty"));
                server.Stop();
                Assert.True(alice.WaitFor("Offline: True"));
                // Away longer than the first reconnect test: later tests find it back.
                Assert.True(alice.WaitFor("Reconnect test failed"));
                server = StartServer();
                server.minPlayers = 1;
                server.received = (c, msg) =>
                {
                    if (msg.msgType == MsgType.SetPlayerData)
                        pushed.Add(msg.GetData<PlayerData>().displayName);
                };
                Assert.True(alice.WaitFor("Reconnect test success!"));
                Assert.True(alice.WaitFor("Using local account version"));

                // Leaving the app in a room and coming back at once keeps the connection.
                alice.Type("queue mission_jungle01", "version", "!tap DPSUnit(Clone)");
                Assert.True(alice.WaitFor("[PER_LEVEL_MANAGER] Scene cleanup took"));
                alice.Type("!tap ReadyGroup/ConfirmButton", "!tap HUD(Clone)/JoystickLeft", "!focus false", "!focus true");
                Assert.False(alice.WaitFor("Disconnected during gameplay", 35));
                // Staying away past the timeout disconnects; the room goes on, recovered on the loopback client.
                alice.Type("!focus false");
                Assert.True(alice.WaitFor("Room recovered using loopback", 40));
                alice.Type("!focus true", "win", "!tap ContinueButton", "!tap Menu_MainPersistent(Clone)");
                string output = alice.Quit();
                Assert.DoesNotContain("Nothing to touch", output);
            }
            Assert.Contains("Alice", pushed);
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void RefusedConnectIsReportedAsADisconnect()
    {
        // A port nobody listens on: the connect fails before the next Update.
        var listener = new TcpListener(IPAddress.Parse("127.0.0.2"), 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        var client = new ThreadedTcpClient { GetSupportedAddressFamily = () => IPv6SupportType.IPv4 };
        int disconnects = 0;
        client.OnDisconnected = () => disconnects++;
        client.Connect("127.0.0.2", port);
        // The game updates the client on its next frame, by when the refusal has come.
        Thread.Sleep(100);
        var clock = Stopwatch.StartNew();
        while (disconnects == 0 && clock.Elapsed.TotalSeconds < 5)
        {
            client.Update();
            Thread.Sleep(5);
        }
        Assert.Equal(1, disconnects);
        Assert.False(client.isConnected);
    }

    [Fact]
    public void TheMetadataReplyArrivesWholeEachTime()
    {
        var server = new GameServer("127.0.0.2", 0);
        server.metadataJson = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", "GameMetaData.json"));
        server.Start();
        try
        {
            for (int i = 0; i < 10; i++)
            {
                var client = new AsyncTcpClient { GetSupportedAddressFamily = () => IPv6SupportType.IPv4 };
                var received = new List<SerializedMessage>();
                client.OnMessage = received.Add;
                client.Connect("127.0.0.2", server.port);
                var clock = Stopwatch.StartNew();
                while (!client.isConnected && clock.Elapsed.TotalSeconds < 5)
                    Thread.Sleep(5);
                client.SendMessage(client.CreateMessage(MsgType.RefreshMetadata));
                client.SendMessage(client.CreateMessage(MsgType.GetTime));
                while (!received.Any(q => q.msgType == MsgType.GetTime) && clock.Elapsed.TotalSeconds < 5)
                {
                    client.Update();
                    Thread.Sleep(5);
                }
                client.Stop();
                Assert.Equal(server.metadataJson, received.Single(q => q.msgType == MsgType.RefreshMetadata).GetData<string>());
                Assert.True(received.Any(q => q.msgType == MsgType.GetTime), "reply " + i + " stalled");
            }
        }
        finally
        {
            server.Stop();
        }
    }
}

/// <summary>
/// One start run as a player against the server: lines go to its standard input when the test says,
/// and what it prints is kept to wait on.
/// </summary>
public class Player : IDisposable
{
    readonly Process process;
    readonly List<string> lines = new List<string>();

    public Player(string dataDir = null)
    {
        var start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Start.exe") + "\" \"" + (dataDir ?? StartRun.NewDataDir()) + "\" dashgalactic_dev")
        {
            UseShellExecute = false,
            RedirectStandardInput = true,
            RedirectStandardOutput = true
        };
        process = Process.Start(start);
        process.OutputDataReceived += (sender, e) =>
        {
            if (e.Data != null)
                lock (lines)
                    lines.Add(e.Data);
        };
        process.BeginOutputReadLine();
    }

    public string Output
    {
        get { lock (lines) return string.Join("\n", lines); }
    }

    public void Type(params string[] typed)
    {
        foreach (string line in typed)
            process.StandardInput.WriteLine(line);
        process.StandardInput.Flush();
    }

    /// <summary>
    /// Waits until the given number of printed lines contain the text, at most the given seconds.
    /// </summary>
    public bool WaitFor(string text, double seconds = 30, int times = 1)
    {
        var clock = Stopwatch.StartNew();
        while (clock.Elapsed.TotalSeconds < seconds)
        {
            lock (lines)
                if (lines.Count(q => q.Contains(text)) >= times)
                    return true;
            Thread.Sleep(50);
        }
        return false;
    }

    /// <summary>
    /// Ends input, so the game quits through its own quit path, and gives back all it printed.
    /// </summary>
    public string Quit()
    {
        process.StandardInput.Close();
        if (!process.WaitForExit(60000))
            process.Kill();
        process.WaitForExit();
        return Output;
    }

    public void Dispose()
    {
        if (!process.HasExited)
            process.Kill();
        process.Dispose();
    }
}
