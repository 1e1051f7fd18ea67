using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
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
    /// Waits until a printed line contains the text, at most the given seconds.
    /// </summary>
    public bool WaitFor(string text, double seconds = 30)
    {
        var clock = Stopwatch.StartNew();
        while (clock.Elapsed.TotalSeconds < seconds)
        {
            lock (lines)
                if (lines.Any(q => q.Contains(text)))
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
