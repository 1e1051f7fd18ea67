using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

/// <summary>
/// A mission offline with bots, played through the start: queue, briefing, level, units, moving, the end of a
/// mission, its results and the way back to the main menu.
/// </summary>
public class MissionFlowTests
{
    // A new player names itself, closes the offline notice and claims the first daily reward.
    static readonly string[] login = { "!type NameInput=Alice", "!tap ConfirmButton", "!tap AcceptButton",
        "!tap DailyTemplate(Clone)#1", "!tap ViewItems/ContinueButton" };

    static string Play(string dataDir, params string[] lines)
    {
        return StartRun.Run(dataDir, "localhost", login.Concat(lines).ToArray());
    }

    static int Count(string output, string text)
    {
        return Regex.Matches(output, Regex.Escape(text)).Count;
    }

    // The unit info that logunitinfo prints for the player's own unit.
    static string MyUnitInfo(string output)
    {
        return Regex.Split(output, @"\r?\n\r?\n").Last(block => block.Contains("IsMine: True"));
    }

    [Fact]
    public void QueueFillsTheRoomWithBotsAndTheBriefingPickAndReadyStartTheMission()
    {
        string output = Play(StartRun.NewDataDir(),
            "queue mission_jungle01",
            "!tap Menu_MissionLoadingOverlay(Clone)/Progress",
            "!tap DPSUnit(Clone)",
            "!tap ReadyGroup/ConfirmButton",
            "!tap HUD(Clone)/JoystickLeft",
            "logunitinfo");

        Assert.Equal(3, Count(output, "[Menu] Adding bot"));
        Assert.DoesNotContain("Removing bot", output);
        Assert.DoesNotContain("Nothing to touch", output);
        Assert.Equal(4, Count(output, "IsOwner: True"));
        Assert.Contains("Unit: 1: Rayvin", MyUnitInfo(output));
    }

    [Fact]
    public void TheCountdownPicksAUnitAndTheUnitsSpawnWithTheirHudAndCamera()
    {
        string output = Play(StartRun.NewDataDir(),
            "timescale 4",
            "queue mission_jungle01",
            "!tap HUD(Clone)/JoystickLeft",
            "!tap GameCamera(Clone)/Camera",
            "logunitinfo");

        Assert.DoesNotContain("Nothing to touch", output);
        Assert.Contains("[PER_LEVEL_MANAGER] Scene cleanup took", output);
        Assert.Equal(4, Count(output, "IsOwner: True"));
        Assert.Contains("State: idle", MyUnitInfo(output));
    }

    [Fact]
    public void TeleportQuakemodeAndAutoplayMoveThePlayersUnit()
    {
        string output = Play(StartRun.NewDataDir(),
            "timescale 4",
            "queue mission_jungle01",
            "!tap HUD(Clone)/JoystickLeft",
            "quakemode true",
            "autoplayme",
            "logunitinfo",
            "enableplayerai true",
            // Put away from the others (which follow it until then) at the normal pace, so the way back takes a few listings.
            "timescale 1",
            "teleport 30 0 30",
            "logunitinfo", "logunitinfo", "logunitinfo");

        string[] infos = Regex.Split(output, @"\r?\n\r?\n");
        string mine = infos.First(block => block.Contains("IsMine: True"));
        Assert.Contains("Stat: STAT_SPEED = 30", mine);
        Assert.Contains("Modifier: STAT_SPEED | Boost = 20", mine);
        Assert.Contains("State: idle", mine);
        // Its AI takes the player's unit from where it was put back to the others.
        Assert.Contains("Added AI to", output);
        Assert.Contains(infos.Skip(Array.IndexOf(infos, mine) + 1), block => block.Contains("Stat: STAT_SPEED = 30") && !block.Contains("State: idle"));
    }

    [Fact]
    public void WinLoseAndAWipedPartyEndInResultsWhoseRewardsAreSavedAndContinueLeadsBackToTheMenu()
    {
        string dataDir = StartRun.NewDataDir();
        Play(dataDir);
        JObject before = Saved(dataDir);
        string output = StartRun.Run(dataDir, "localhost",
            "!tap AcceptButton",
            "timescale 4",
            "queue mission_jungle01",
            "!tap HUD(Clone)/JoystickLeft",
            "lose",
            "!tap Menu_MissionResults(Clone)/ContinueButton",
            "!tap Menu_MainPersistent(Clone)",
            "queue mission_jungle01",
            "!tap HUD(Clone)/JoystickLeft",
            "logunitinfo",
            "wipe",
            "!tap MissionFailedText(Clone)",
            "!tap Menu_MissionResults(Clone)/ContinueButton",
            "!tap Menu_MainPersistent(Clone)",
            "queue mission_jungle01",
            "!tap HUD(Clone)/JoystickLeft",
            "dropitem 0 false",
            "logunitinfo",
            "win",
            "!tap CreditsEarnedText",
            "!tap Menu_MissionResults(Clone)/ContinueButton",
            "!tap Menu_MainPersistent(Clone)",
            "queue mission_jungle01",
            "!tap HUD(Clone)/JoystickLeft",
            "setxp 50",
            "dropitem 0 false",
            "win",
            "!tap LootPanel/LootTemplate(Clone)",
            "!tap CreditsEarnedText",
            "!tap ExperienceText",
            "!drag LootPanel/LootTemplate(Clone) LootedPanel",
            "!tap Menu_MissionResults(Clone)/ContinueButton",
            "!tap Menu_MainPersistent(Clone)",
            "inventory");

        Assert.DoesNotContain("Nothing to touch", output);
        Assert.Matches(@"\[XPItemSales\] \d+ \(level 1\) got 50 xp", output);
        Assert.Equal(5, Count(output, "Loading level Menus"));
        Assert.Contains("IsMine: True", output);
        Assert.Matches(@"Player Inventory:\r?\n[0-9a-f-]{36}: ", output);

        JObject after = Saved(dataDir);
        // A lost mission pays half the base reward and a won one all of it, at unit level 1 (the XP comes
        // last); a balanced party adds a tenth.
        Assert.InRange((int)after["currency"]["Soft"] - (int)before["currency"]["Soft"], 55 + 55 + 110 + 110, 60 + 60 + 121 + 121);
        // The item taken by hand, and the first item of the win where none was taken, which the results give.
        Assert.Equal(Items(before) + 2, Items(after));
    }

    static JObject Saved(string dataDir)
    {
        string save = Directory.GetFiles(dataDir, "game.dat", SearchOption.AllDirectories).Single();
        return JObject.Parse(System.Text.Encoding.UTF8.GetString(Crypto.Decrypt(File.ReadAllBytes(save))));
    }

    static int Items(JObject saved)
    {
        return ((JObject)saved["inventory"]).Properties().Count(item => item.Name != "$type");
    }

    [Fact]
    public void APlayerWithoutADisplayNameQueuesWithoutAnErrorOnTheEchoOfItsNullName()
    {
        string output = StartRun.Run(StartRun.NewDataDir(), "localhost",
            "queue mission_jungle01",
            "!tap Menu_MissionBriefing(Clone)/Countdown");

        Assert.Contains("[Menu] Player has to set display name", output);
        Assert.Contains("[Network] OnJoinedRoom", output);
        Assert.DoesNotContain("IndexOutOfRangeException", output);
    }
}
