using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using TorlaNex.RocketBoy.Contracts;
using TorlaNex.RocketBoy.Server;
using UnityEngine;
using Xunit;

/// <summary>
/// Boots the game offline once, as the start does, and logs in on its login screen with the start's touches:
/// first with an empty name, then with a display name.
/// </summary>
public class OfflineGame
{
    public readonly string dataDir = Path.Combine(Path.GetTempPath(), "rb-offline-" + Guid.NewGuid().ToString("N"));
    public readonly Game game;
    public readonly bool loginShown;
    public readonly string emptyNameError;
    public readonly bool mainMenuShown;

    public OfflineGame()
    {
        string baseDir = AppDomain.CurrentDomain.BaseDirectory;
        game = Start.CreateGame(Path.Combine(baseDir, "Resources"), dataDir, "localhost");
        loginShown = RunUntil(() => Menu.Find<Menu_Login>() != null, 30);
        if (!loginShown)
            return;
        Start.Input("!type NameInput=");
        Start.Input("!tap ConfirmButton");
        if (Menu.Find<Menu_Login>() != null)
            emptyNameError = Menu.Find<Menu_Login>().errorText.text;
        Start.Input("!type NameInput=Tester");
        Start.Input("!tap ConfirmButton");
        mainMenuShown = RunUntil(() => Menu.Find<Menu_MainPersistent>() != null, 10);
    }

    public static bool RunUntil(Func<bool> condition, double seconds)
    {
        var clock = Stopwatch.StartNew();
        while (!condition())
        {
            if (clock.Elapsed.TotalSeconds > seconds)
                return false;
            EngineHost.Frame(Start.frameSeconds);
            Thread.Sleep(2);
        }
        return true;
    }
}

// Its online boot uses the stand-in on the dev build info's fixed port.
[Collection("Server")]
public class GameTests : IClassFixture<OfflineGame>
{
    readonly OfflineGame offline;

    public GameTests(OfflineGame offline)
    {
        this.offline = offline;
    }

    [Fact]
    public void BootsOfflineToTheLoginScreenWhereTouchesRefuseAnEmptyNameAndAcceptAName()
    {
        Assert.True(offline.loginShown);
        Assert.Equal("This name is not allowed.", offline.emptyNameError);
        Assert.True(offline.mainMenuShown);
        Assert.Equal(GameState.Authenticated, offline.game.currentState);
        Assert.True(Game.isOffline);
    }

    [Fact]
    public void TypedConsoleCommandIsSavedAndThereAgainOnTheNextBoot()
    {
        Assert.True(offline.mainMenuShown);
        int before = Game.playerData.GetCurrency(CurrencyType.Soft);
        Start.Input("soft 100");
        OfflineGame.RunUntil(() => Game.playerData.GetCurrency(CurrencyType.Soft) == before + 100, 5);
        Assert.Equal(before + 100, Game.playerData.GetCurrency(CurrencyType.Soft));

        string save = Path.Combine(offline.dataDir, Game.deviceIdentifier, "game.dat");
        Func<int> savedSoft = () => File.Exists(save) && Saved(save).Contains("Tester")
            ? Newtonsoft.Json.JsonConvert.DeserializeObject<PlayerData>(Saved(save), GameDataModel.jsonSettings).GetCurrency(CurrencyType.Soft) : -1;
        Assert.True(OfflineGame.RunUntil(() => savedSoft() == before + 100, 5));

        // The next boot on the same data folder finds the player: no name entry, and its soft currency goes on from there.
        string output = StartRun.Run(offline.dataDir, "localhost", "soft 1");
        Assert.DoesNotContain("Player has to set display name", output);
        Assert.Contains("*** QUITTING ***", output);
        Assert.Equal(before + 101, savedSoft());
    }

    [Fact]
    public void ConsoleCommandWithAnArgumentOfTheWrongTypeChangesNothing()
    {
        Assert.True(offline.mainMenuShown);
        int before = Game.playerData.GetCurrency(CurrencyType.Soft);
        Start.Type("soft lots");
        OfflineGame.RunUntil(() => false, 0.5);
        Assert.Equal(before, Game.playerData.GetCurrency(CurrencyType.Soft));
    }

    [Fact]
    public void SwitchingTheLanguageChangesTheMainMenusLabels()
    {
        Assert.True(offline.mainMenuShown);
        Func<string> label = () => GameObject.Find("MissionsButton").GetComponentInChildren<UnityEngine.UI.Text>().text;
        Assert.Equal("Missions", Localization.MENU_MAIN_MISSION_BUTTON);
        Assert.Equal("MISSIONS", label());
        Start.Input("setlang german");
        OfflineGame.RunUntil(() => label() == "MISSIONEN", 2);
        Assert.Equal("Missionen", Localization.MENU_MAIN_MISSION_BUTTON);
        Assert.Equal("MISSIONEN", label());
        Start.Input("setlang english");
        OfflineGame.RunUntil(() => label() == "MISSIONS", 2);
        Assert.Equal("MISSIONS", label());
    }

    [Fact]
    public void ConsoleArgumentsKeepTheirCaseAndResetForgetsThePlayer()
    {
        // "Menus" is the menu scene only in its own case; the reset's save is the one the next boot reads.
        string dataDir = StartRun.NewDataDir();
        string output = StartRun.Run(dataDir, "localhost", "!type NameInput=Alice", "!tap ConfirmButton", "!tap AcceptButton",
            "soft 100", "load Menus", "reset");
        string loaded = output.Substring(output.IndexOf("\nload Menus\n", StringComparison.Ordinal));
        Assert.Contains("Level loading of Menus took", loaded);
        Assert.DoesNotContain("Exception", loaded);
        Assert.Contains("Player has to set display name", StartRun.Run(dataDir, "localhost", "version"));
    }

    static string Saved(string path)
    {
        try
        {
            return System.Text.Encoding.UTF8.GetString(Crypto.Decrypt(File.ReadAllBytes(path)));
        }
        catch (IOException)
        {
            return string.Empty;
        }
    }

    [Fact]
    public void BootsOnlineAgainstTheServerStandIn()
    {
        // The dev build info points at the stand-in's loopback address and port.
        TypeModelSerializer.SetSerializer(new Serializer());
        var server = new GameServer("127.0.0.2", 7777);
        server.Start();
        try
        {
            string dataDir = Path.Combine(Path.GetTempPath(), "rb-online-" + Guid.NewGuid().ToString("N"));
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Start.exe") + "\" \"" + dataDir + "\" dashgalactic_dev")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            };
            using (var process = Process.Start(start))
            {
                process.StandardInput.WriteLine("version");
                process.StandardInput.Close();
                string output = process.StandardOutput.ReadToEnd();
                Assert.True(process.WaitForExit(60000));
                Assert.Contains("Player has to set display name", output);
                Assert.DoesNotContain("Offline: True", output);
                Assert.Contains("*** QUITTING ***", output);
            }
        }
        finally
        {
            server.Stop();
        }
    }
}
