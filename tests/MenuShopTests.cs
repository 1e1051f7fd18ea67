/*
 * These tests start a fresh game run through StartRun.Run, put the new-player login lines in front
 * of each test's own lines, then check the printed output and the PlayerData saved in the data
 * folder. "Nothing to touch" in the output marks a tap that found no target, so most tests assert
 * it is absent. Every test uses a new data folder except the daily reward test. That test starts
 * the game a second time on the same folder to check the state the first run saved.
 */
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using TorlaNex.RocketBoy.Contracts;
using Xunit;

/// <summary>
/// The main menu's mission selection and shop, and the daily reward, run from the start as a new player does.
/// </summary>
public class MenuShopTests
{
    // A new player names herself, closes the offline notice, and claims the first day of the daily reward,
    // which pops up over the main menu.
    static readonly string[] newPlayer =
    {
        "!type NameInput=Alice", "!tap ConfirmButton", "!tap AcceptButton", "!tap Days/DailyTemplate(Clone)#1", "!tap ContinueButton"
    };

    /// <summary>
    /// Puts newPlayer before the test's lines, so every run reaches the main menu with the first
    /// daily reward (100 soft) already claimed before the test's own lines run.
    /// </summary>
    static string Run(string dataDir, params string[] lines)
    {
        // The lines run in order after the start on localhost; the returned string is all the run
        // printed.
        return StartRun.Run(dataDir, "localhost", newPlayer.Concat(lines).ToArray());
    }

    [Fact]
    public void DailyRewardPopsUpOnTheFirstLoginOfTheDayAndNotAgainThatDay()
    {
        string dataDir = StartRun.NewDataDir();
        string first = Run(dataDir);
        Assert.DoesNotContain("Nothing to touch", first);
        PlayerData player = StartRun.Saved(dataDir);
        // The only soft currency so far is the first daily reward, and the claim advances the
        // counter from 0 to 1.
        Assert.Equal(100, player.GetCurrency(CurrencyType.Soft));
        Assert.Equal(1, player.dailyRewardCounter);

        // This second start skips the login lines on the same folder. The daily template must be
        // gone because the day's reward is already claimed, and the balance stays at 100.
        string again = StartRun.Run(dataDir, "localhost", "!tap Days/DailyTemplate(Clone)");
        Assert.Contains("Nothing to touch at Days/DailyTemplate(Clone)", again);
        Assert.Equal(100, StartRun.Saved(dataDir).GetCurrency(CurrencyType.Soft));
    }

    [Fact]
    public void MissionSelectionQueuesTheChosenMission()
    {
        // Opening missions and tapping select must join a room and load Mission_Lava01; the loop
        // below then scans every auto-pick line.
        string output = Run(StartRun.NewDataDir(), "!tap MissionsButton", "!tap SelectButton");
        Assert.DoesNotContain("Nothing to touch", output);
        Assert.Contains("[Network] OnJoinedRoom", output);
        Assert.Contains("Loading level Mission_Lava01", output);
        // The bots pick playable characters only, never an enemy unit.
        foreach (Match pick in Regex.Matches(output, @"Auto-picked character (\d+)"))
            Assert.DoesNotContain(int.Parse(pick.Groups[1].Value), new[] { 18, 19, 41, 99 });
    }

    [Fact]
    public void RandomMissionQueuesOneOfTheBuildsLevels()
    {
        string output = Run(StartRun.NewDataDir(), "!tap MissionsButton", "!tap RandomMission");
        Assert.DoesNotContain("Nothing to touch", output);
        Assert.Contains("[Network] OnJoinedRoom", output);
        // A random pick may load any one of these five levels, so the test accepts any of them.
        Assert.Matches(@"Loading level Mission_(Jungle01|Lava01|Sludge01|Sludge02|Temple01)", output);
    }

    [Fact]
    public void AchievementProgressesOnlyOnceItsRequiredAchievementIsComplete()
    {
        string dataDir = StartRun.NewDataDir();
        // The first "setachievement 1 1" comes before achievement 0 is complete and must have no
        // effect. After achievement 0 completes, the same command completes achievement 1, so its
        // completion prints once and after achievement 0's.
        string output = Run(dataDir, "setachievement 1 1", "setachievement 0 1", "setachievement 1 1");
        Assert.Equal(1, Regex.Matches(output, "Completed achievement 1: ").Count);
        Assert.True(output.IndexOf("Completed achievement 0: ") < output.IndexOf("Completed achievement 1: "));
        PlayerData player = StartRun.Saved(dataDir);
        Assert.Equal(1, player.achievementProgress[0]);
        Assert.Equal(100, player.achievementProgress[1]);
        // Achievement 0 pays 100 soft currency (the first daily reward another 100), achievement 1 ten hard.
        Assert.Equal(200, player.GetCurrency(CurrencyType.Soft));
        Assert.Equal(10, player.GetCurrency(CurrencyType.Hard));
    }

    [Fact]
    public void ShopSellsACrateForSoftCurrencyThroughTheConfirmModalAndItOpens()
    {
        string dataDir = StartRun.NewDataDir();
        // Grants 5000 soft first, buys the first crate with the chosen cost, opens it and lists
        // the inventory. An empty listing would mean the crate added nothing.
        string output = Run(dataDir, "soft 5000", "!tap ShopButton", "!tap CratesTab/NPC", "!tap ItemTemplate(Clone)#1",
            "!tap PurchaseButton", "!tap SelectCostTemplate(Clone)", "!tap OpenCrate", "!tap ContinueButton", "inventory");
        Assert.DoesNotContain("Nothing to touch", output);
        Assert.Contains("Attempting to purchase item 0: Supply Crate", output);
        Assert.DoesNotContain("Player inventory is empty", output);
        // The crate costs 1000 and holds an item and 500 or 1000 soft currency.
        PlayerData player = StartRun.Saved(dataDir);
        // Worked numbers: 100 + 5000 - 1000 + 500 = 4600, or with the larger payout 5100.
        Assert.Contains(player.GetCurrency(CurrencyType.Soft), new[] { 100 + 5000 - 1000 + 500, 100 + 5000 - 1000 + 1000 });
        Assert.Single(player.inventory);
    }

    [Fact]
    public void ShopSellsAPartyAuraForHardCurrencyAndItIsInTheInventory()
    {
        string dataDir = StartRun.NewDataDir();
        string output = Run(dataDir, "hard 100", "!tap ShopButton", "!tap CratesTab/NPC", "!tap AurasButton", "!tap AurasTab/NPC",
            "!tap ItemTemplate(Clone)#1", "!tap PurchaseButton", "!tap SelectCostTemplate(Clone)", "version");
        Assert.DoesNotContain("Nothing to touch", output);
        Assert.Contains("Attempting to purchase item 0: Aura of Vigor", output);
        PlayerData player = StartRun.Saved(dataDir);
        // The aura costs 50 hard, so 100 - 50 leaves 50, and the purchase adds one inventory
        // entry.
        Assert.Equal(100 - 50, player.GetCurrency(CurrencyType.Hard));
        Assert.Single(player.inventory);
    }

    [Fact]
    public void ShopWithTooLittleCurrencyOffersPacksWhoseUnpaidPurchaseGrantsNothing()
    {
        string dataDir = StartRun.NewDataDir();
        // With only the daily reward's soft currency, choosing a cost leads to the pack offer.
        // Tapping the IAP overlay's button and closing the insufficient-currency modal must leave
        // hard currency at 0 and the inventory empty.
        string output = Run(dataDir, "!tap ShopButton", "!tap CratesTab/NPC", "!tap ItemTemplate(Clone)", "!tap PurchaseButton",
            "!tap SelectCostTemplate(Clone)", "!tap PackTemplate(Clone)/SelectButton", "!tap Menu_IAPOverlay(Clone)/Window/Button",
            "!tap Menu_InsufficientCurrencyModal(Clone)/Window/CloseButton");
        Assert.DoesNotContain("Nothing to touch", output);
        PlayerData player = StartRun.Saved(dataDir);
        Assert.Equal(0, player.GetCurrency(CurrencyType.Hard));
        Assert.Empty(player.inventory);
    }
}
