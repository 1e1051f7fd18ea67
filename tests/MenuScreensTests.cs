using System.IO;
using System.Linq;
using Newtonsoft.Json;
using TorlaNex.RocketBoy.Contracts;
using Xunit;

/// <summary>
/// The screens outside a mission (equipment, settings, leaderboards, chat, login), each run from the start
/// offline with a player's touches; asserted on what the game prints and saves.
/// </summary>
public class MenuScreensTests
{
    // A new player names herself, closes the offline notice and claims the first day of the daily reward (100 soft).
    static readonly string[] newPlayer =
    {
        "!type NameInput=Alice", "!tap ConfirmButton", "!tap AcceptButton", "!tap Days/DailyTemplate(Clone)#1", "!tap ContinueButton"
    };

    // Dash Galactic (17) is the last character button made, so the one a touch finds; a class the helmet fits.
    const int unit = 17;

    static string Play(string dataDir, params string[] lines)
    {
        // A player saved before only closes the offline notice.
        bool saved = Directory.Exists(dataDir) && Directory.GetFiles(dataDir, "game.dat", SearchOption.AllDirectories).Any();
        string[] start = saved ? new[] { "!tap AcceptButton" } : newPlayer;
        string output = StartRun.Run(dataDir, "localhost", start.Concat(lines).ToArray());
        Assert.Contains("*** QUITTING ***", output);
        Assert.DoesNotContain("Nothing to touch", output);
        Assert.DoesNotContain("Cannot create Menu", output);
        return output;
    }

    static string Preferences(string dataDir)
    {
        return File.ReadAllText(Path.Combine(dataDir, "PlayerPrefs.json"));
    }

    [Fact]
    public void EquipmentEquipsUnequipsAndSellsByDragAndSetsASkinAndAPartyAura()
    {
        string dataDir = StartRun.NewDataDir();
        // Two helmets and a party aura; the unit's level is above the helmets' so that it may wear them.
        // The item icons pop in for a moment, during which they take no drag: "version" lines are the wait.
        // The last skin of the list (2) costs 200 hard currency: bought through the confirm modal, then worn.
        Play(dataDir, "levelup " + unit + " 5", "hard 500", "giveitem 1 1", "giveitem 1 1", "giveitem 20 0",
            "!tap EquipButton", "!tap CharacterButtonTemplate(Clone)", "version", "version", "version",
            "!drag ItemSlotTemplate(Clone) HeadSlot",
            "!tap AuraPanel/SetAuraButton", "!tap AuraTemplate(Clone)/SetAuraButton",
            "!tap SkinButton", "!tap SkinTemplate(Clone)", "!tap ConfirmButton", "!tap SelectCostTemplate(Clone)", "!tap ConfirmButton");
        PlayerData saved = StartRun.Saved(dataDir);
        LootedItem helmet = saved.inventory.Values.Single(item => item.equippedSlot == (int)EquipmentSlotType.Headgear);
        LootedItem aura = saved.inventory.Values.Single(item => item.slotType == EquipmentSlotType.PartyAura);
        LootedItem[] helmets = saved.inventory.Values.Where(item => item.slotType == EquipmentSlotType.Headgear).ToArray();
        Assert.Equal(unit, helmet.equippedUnit);
        Assert.Equal(unit, aura.equippedUnit);
        Assert.Equal(new[] { helmet.id, aura.id }.OrderBy(id => id), saved.units[unit].items.OrderBy(id => id));
        Assert.Equal(2, saved.units[unit].selectedSkin);
        Assert.Equal(300, saved.GetCurrency(CurrencyType.Hard));

        // Next run: the worn helmet dragged back to the list is taken off, a helmet dragged to the sell slot is sold
        // for its price in soft currency.
        Play(dataDir, "!tap EquipButton", "!tap CharacterButtonTemplate(Clone)", "version", "version", "version",
            "!drag HeadSlot/ItemSlotTemplate(Clone) ItemPanel", "version", "version", "version",
            "!drag ItemSlotTemplate(Clone) SellSlot");
        saved = StartRun.Saved(dataDir);
        LootedItem kept = saved.inventory.Values.Single(item => item.slotType == EquipmentSlotType.Headgear);
        LootedItem sold = helmets.Single(item => item.id != kept.id);
        Assert.Equal(-1, kept.equippedUnit);
        Assert.Equal(new[] { aura.id }, saved.units[unit].items);
        string metaData = File.ReadAllText(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Resources", "GameMetaData.json"));
        int price = StatFunctions.GetSellPrice(sold, JsonConvert.DeserializeObject<GameMetaData>(metaData, GameDataModel.jsonSettings).globals);
        Assert.Equal(100 + price, saved.GetCurrency(CurrencyType.Soft));
    }

    [Fact]
    public void SettingsRedeemAnUnknownCodeAndThePlayerIsToldItIsInvalid()
    {
        // The settings take a touch once they have started: a typed line ("version") is the wait.
        // The redeem button takes a touch only once the code fills the field (ABCDE-12345-FGHIJ); the invalid-code
        // text shows only after the answer: before it, touching the text finds nothing.
        string output = StartRun.Run(StartRun.NewDataDir(), "localhost", newPlayer.Concat(new[] {
            "!tap SettingsButton", "version", "!tap RedeemButton", "!tap InvalidCodeText",
            "!type CodeInput=abcde12345fghij", "!tap RedeemButton", "!tap InvalidCodeText" }).ToArray());
        Assert.Single(output.Split('\n'), line => line.Contains("Nothing to touch"));
        Assert.Contains("Nothing to touch at InvalidCodeText", output);
    }

    [Fact]
    public void SettingsSoundAndMusicAreSavedAcrossARestartTheLanguageSwitchesAndSocialSignInIsUnavailable()
    {
        string dataDir = StartRun.NewDataDir();
        string output = Play(dataDir, "!tap SettingsButton", "version", "!tap SoundToggle", "!tap MusicToggle",
            "!tap LanguageButton", "!tap OptionTemplate(Clone)",
            "!tap GoogleButton", "!tap GameCenterButton", "!tap FacebookButton");
        Assert.Contains("\\\"soundEffects\\\":false,\\\"music\\\":false,\\\"language\\\":" + (int)Localization.Languages.German, Preferences(dataDir));
        Assert.Contains("Authentication with network GooglePlayGames result: False", output);
        Assert.Contains("Authentication with network GameCenter result: False", output);
        Assert.Contains("Authentication with network Facebook result: False", output);

        // After a restart the settings show sound off: a touch turns it on again; music stays off.
        Play(dataDir, "!tap SettingsButton", "version", "!tap SoundToggle");
        Assert.Contains("\\\"soundEffects\\\":true,\\\"music\\\":false,", Preferences(dataDir));
    }

    [Fact]
    public void LeaderboardsAndChatOpenOffline()
    {
        string output = Play(StartRun.NewDataDir(), "!tap LeaderboardsButton", "!tap NextButton",
            "!tap ChatButton", "!tap GlobalChat", "!tap Menu_Chat(Clone)/CloseButton");
        Assert.DoesNotContain("Submenu_Leaderboards.", output);
        Assert.DoesNotContain("Menu_Chat.", output);
    }

    [Fact]
    public void LoginRefusesAnEmptyNameAndANameOfTheNameFilter()
    {
        string dataDir = StartRun.NewDataDir();
        // A refused name keeps the login screen, so the next name can be typed there.
        string output = StartRun.Run(dataDir, "localhost", "!type NameInput=", "!tap ConfirmButton", "!type NameInput=Admin", "!tap ConfirmButton");
        Assert.DoesNotContain("Nothing to touch", output);
        Assert.Empty(Directory.GetFiles(dataDir, "game.dat", SearchOption.AllDirectories));
        Play(dataDir);
        Assert.Equal("Alice", StartRun.Saved(dataDir).displayName);
    }

    [Fact]
    public void AnItemAboveTheUnitsLevelIsNotWorn()
    {
        string dataDir = StartRun.NewDataDir();
        // A level 1 unit and a helmet of level 5 to 7: the helmet is locked, dropped on its slot it stays in the list.
        Play(dataDir, "giveitem 1 5", "!tap EquipButton", "!tap CharacterButtonTemplate(Clone)", "version", "version",
            "!drag ItemSlotTemplate(Clone) HeadSlot");
        PlayerData saved = StartRun.Saved(dataDir);
        Assert.Equal(-1, saved.inventory.Values.Single().equippedUnit);
        Assert.Empty(saved.units[unit].items);
    }

    [Fact]
    public void LockCharacterLocksWithTrueAndUnlocksWithFalse()
    {
        string dataDir = StartRun.NewDataDir();
        string output = Play(dataDir, "lockcharacter 1 true", "lockcharacter 2 false");
        Assert.Contains("Set character 1 to locked", output);
        Assert.Contains("Set character 2 to unlocked", output);
        PlayerData saved = StartRun.Saved(dataDir);
        Assert.False(saved.units[1].hired);
        Assert.True(saved.units[2].hired);
    }
}
