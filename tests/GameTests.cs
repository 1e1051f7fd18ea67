using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using TorlaNex.RocketBoy.Contracts;
using TorlaNex.RocketBoy.Contracts.AbilitySystem;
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

/// <summary>
/// The game booted on a data folder in an application domain of its own: its statics start anew, as on a restart of
/// the app. Touches and typed lines go in as the start takes them; it reads the labels on its screens.
/// </summary>
public class RestartedGame : MarshalByRefObject
{
    public bool Boot(string dataDir)
    {
        Start.CreateGame(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources"), dataDir, "localhost");
        return OfflineGame.RunUntil(() => Menu.Find<Menu_Login>() != null || Menu.Find<Menu_MainPersistent>() != null, 30);
    }

    public void Input(params string[] lines)
    {
        // As the start does: the frames between two lines, as a person takes in a screen before the next touch.
        foreach (string line in lines)
        {
            Start.Input(line);
            Frames();
        }
    }

    static void Frames(int frames = Start.framesBetweenLines)
    {
        for (int frame = 0; frame < frames; frame++)
            EngineHost.Frame(Start.frameSeconds);
    }

    /// <summary>
    /// Lets the game run on for the seconds of game time, as a person waits for a screen's animations.
    /// </summary>
    public void Wait(float seconds)
    {
        Frames((int)(seconds / Start.frameSeconds));
    }

    /// <summary>
    /// Waits for the menu to show and then for the frames a person takes to read it.
    /// </summary>
    public bool Shows<T>() where T : Menu
    {
        bool shown = OfflineGame.RunUntil(() => Menu.Find<T>() != null && Menu.Find<T>().gameObject.activeInHierarchy, 30);
        Frames();
        return shown;
    }

    public string Label(string name)
    {
        return GameObject.Find(name).GetComponentInChildren<UnityEngine.UI.Text>().text;
    }

    public float Scale(string name)
    {
        return GameObject.Find(name).transform.localScale.x;
    }

    public string[] Settings()
    {
        var settings = Menu.Find<Menu_Settings>();
        return new[] { settings.renderText.text, settings.batteryText.text };
    }

    /// <summary>
    /// The selected unit's stats in the equipment screen, each as its name and value.
    /// </summary>
    public string[] Stats()
    {
        return UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.name == "StatTemplate(Clone)" && t.gameObject.activeInHierarchy)
            .Select(t => t.Find("StatName").GetComponent<UnityEngine.UI.Text>().text + " " + t.Find("StatValue").GetComponent<UnityEngine.UI.Text>().text).ToArray();
    }

    /// <summary>
    /// Each list of the briefing's unit selection: its header, then for each unit it lists whether the player has hired it.
    /// </summary>
    public string[] Briefing()
    {
        var briefing = Menu.Find<Menu_MissionBriefing>();
        return new[] { briefing.dpsHeader, briefing.tankHeader, briefing.supportHeader }.Select(header => header.text + ": " + string.Join(" ",
            header.transform.parent.Find(header.name.Replace("Header", "Units")).Cast<Transform>().Where(unit => unit.gameObject.activeSelf)
                .Select(unit => unit.Find("Lock").GetComponent<UnityEngine.UI.Image>().enabled ? "locked" : "hired").ToArray())).ToArray();
    }

    public bool GraphShown()
    {
        var graph = GameCamera.Cam.GetComponent<FPSGraphC>();
        return graph != null && graph.enabled;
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
        // Read once a try: the game may be writing the file between two reads.
        Func<string, int> soft = json => json.Contains("Tester")
            ? Newtonsoft.Json.JsonConvert.DeserializeObject<PlayerData>(json, GameDataModel.jsonSettings).GetCurrency(CurrencyType.Soft) : -1;
        Func<int> savedSoft = () => File.Exists(save) ? soft(Saved(save)) : -1;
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
    public void AMissionPlayedByHandMovesByTheJoystickFiresEachAbilityFromItsButtonChatsAndQuitsFromTheHudsMenu()
    {
        Assert.True(offline.mainMenuShown);
        // A pack with the turret ability, equipped on the player's unit in the mission.
        Start.Input("dropitemwithability 9 true");
        Start.Input("queue mission_jungle01");
        Assert.True(OfflineGame.RunUntil(() => HUD.Initialized && GameUnit.selectedUnit != null && GameUnit.selectedUnit.currentState == GameUnitState.idle, 60));
        Assert.Null(Menu.Find<Menu_MainPersistent>());
        GameUnit unit = GameUnit.selectedUnit;

        // A typed command opens the console, which holds the player's control until its close button closes it.
        Start.Input("equipitem " + Game.playerData.inventory.Values.First(item => item.abilityId == 9).id);
        Assert.False(unit.canPlayerControl);
        Start.Input("!tap Console(Clone)/CloseButton");
        // Up on the screen is the camera's forward on the ground.
        Vector3 before = unit.transform.position;
        Start.Input("!drag HUD(Clone)/JoystickLeft/Knob HUD(Clone)/ObjectivePanel");
        Vector3 moved = unit.transform.position - before;
        Assert.True(moved.magnitude > 1f);
        Assert.True(Vector3.Dot(moved.normalized, GameCamera.Instance.projectedLookRotation * Vector3.forward) > 0.9f);

        // Each button fires the ability of its slot: the weapon, the unit's own ability, the pack's.
        var cast = new List<string>();
        Game.Subscribe(GameEvent.GameUnitAbilityEvent, msg =>
        {
            var ability = msg.Get<GameUnitDataDrivenAbility>();
            if (ability.unit == unit && msg.Get<DataDrivenAbilityEvent>() == DataDrivenAbilityEvent.Cast)
                cast.Add(ability.abilityData.name);
        }, this);
        string[] buttons = { "TwinStickSetup", "SynergyAbilityButton", "PackAbilityButton" };
        for (int slot = 0; slot < buttons.Length; slot++)
        {
            GameUnitDataDrivenAbility ability = unit.abilities.Single(a => a.assignedSlot == slot);
            Assert.True(OfflineGame.RunUntil(() => unit.canActivateAbility && ability.abilityState == GameUnitDataDrivenAbility.AbilityState.READY, 10));
            Start.Input("!tap " + buttons[slot]);
            Assert.True(OfflineGame.RunUntil(() => cast.Contains(ability.abilityData.name), 3), buttons[slot]);
        }
        Game.UnsubscribeAll(this);

        // What the wheel sends is shown with the unit on every player's game, where the teammates' AI hears it too.
        object shown = null;
        Game.Subscribe(GameEvent.QuickChatMsgShown, msg =>
        {
            if (msg.Get<GameUnit>() == unit)
                shown = msg.Get<QuickChatMsgData.QuickChatMsgType>();
        }, this);
        Start.Input("!tap QuickChatHUD/Toggle");
        Start.Input("!tap QuickChatHUD/Images/ComeHere");
        OfflineGame.RunUntil(() => shown != null, 2);
        Game.UnsubscribeAll(this);
        Assert.Equal(QuickChatMsgData.QuickChatMsgType.ComeHere, shown);

        Start.Input("!tap HUD(Clone)/MenuButton");
        Start.Input("!tap Menu_Settings(Clone)/Panel/QuitButton");
        Assert.True(OfflineGame.RunUntil(() => offline.game.currentState == GameState.Authenticated && Menu.Find<Menu_MainPersistent>() != null, 30));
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

    static void InADomain(Action<RestartedGame> play)
    {
        var domain = AppDomain.CreateDomain("Restart", null, AppDomain.CurrentDomain.SetupInformation);
        try
        {
            play((RestartedGame)domain.CreateInstanceAndUnwrap(typeof(RestartedGame).Assembly.FullName, typeof(RestartedGame).FullName));
        }
        finally
        {
            AppDomain.Unload(domain);
        }
    }

    [Fact]
    public void AfterARestartTheChosenLanguageIsShownTheSettingsShowTheirDefaultsAndTheEquipmentTheUnitsHealth()
    {
        // A new player chooses the second language in the settings; the start quits and saves.
        string dataDir = StartRun.NewDataDir();
        StartRun.Run(dataDir, "localhost", "!type NameInput=Alice", "!tap ConfirmButton", "!tap AcceptButton",
            "!tap Days/DailyTemplate(Clone)#1", "!tap ContinueButton", "!tap SettingsButton", "version", "!tap LanguageButton", "!tap OptionTemplate(Clone)");
        InADomain(game =>
        {
            Assert.True(game.Boot(dataDir));
            Assert.True(game.Shows<Menu_MainPersistent>());
            game.Input("!tap AcceptButton");
            Assert.Equal("START", game.Label("LandingButton"));
            Assert.Equal("MISSIONEN", game.Label("MissionsButton"));
            // The settings at their defaults: quality 1.0 and 60 frames a second.
            game.Input("!tap SettingsButton");
            Assert.True(game.Shows<Menu_Settings>());
            Assert.Equal(new[] { "Hoch", "Leistung" }, game.Settings());
            game.Input("setlang english");
            Assert.Equal(new[] { "High", "Performance" }, game.Settings());
            // Dash Galactic, the last character button made, at level 1.
            game.Input("!tap Menu_Settings(Clone)/CloseButton", "!tap EquipButton", "!tap CharacterButtonTemplate(Clone)");
            Assert.Equal(new[] { "HP 1000", "ATK 20", "CRIT 0" }, game.Stats());
            // The tab left shrinks back as the one chosen grows.
            Assert.Equal(new[] { 1f, 1.05f }, new[] { game.Scale("SettingsButton"), game.Scale("EquipButton") });
        });
    }

    [Fact]
    public void TheBriefingListsEachClassUnderItsHeaderTheGraphShowsInTheMissionAndTheSecondLootAsksForAVideo()
    {
        InADomain(game =>
        {
            Assert.True(game.Boot(StartRun.NewDataDir()));
            game.Input("!type NameInput=Alice", "!tap ConfirmButton", "!tap AcceptButton", "!tap Days/DailyTemplate(Clone)#1", "!tap ContinueButton",
                "queue mission_jungle01");
            Assert.True(game.Shows<Menu_MissionBriefing>());
            // Rayvin deals damage; Space Marine, Gwarnar and Dash Galactic are tanks; Bud supports. A new player has hired
            // Rayvin, Space Marine and Dash Galactic.
            Assert.Equal(new[] { "[D] Damage: hired", "[T] Tank: hired locked hired", "[S] Support: locked" }, game.Briefing());
            game.Input("!tap TankUnit(Clone)", "!tap ReadyGroup/ConfirmButton", "!tap HUD(Clone)/JoystickLeft", "graph true");
            Assert.True(game.GraphShown());
            // The first item of the loot is free, the second costs an ad video.
            game.Input("dropitem 0 false", "win");
            Assert.True(game.Shows<Menu_MissionResults>());
            // The loot pops in after the rewards have counted up; until then it takes no drag.
            game.Wait(3);
            game.Input("!drag LootPanel/LootTemplate(Clone) LootedPanel");
            Assert.Equal("Take a second item for Watch a video", game.Label("LootCostText"));
        });
    }

    static string Saved(string path)
    {
        try
        {
            // Opened so that the game may go on writing it (a reader that shares no writing makes the game's save fail).
            using (var file = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
            using (var bytes = new MemoryStream())
            {
                file.CopyTo(bytes);
                return System.Text.Encoding.UTF8.GetString(Crypto.Decrypt(bytes.ToArray()));
            }
        }
        // The game may be writing the file: it is read in part.
        catch (Exception e) when (e is IOException || e is ArgumentException || e is System.Security.Cryptography.CryptographicException)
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
