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
    static readonly string[] login = { "!type NameInput=Alice", "!tap ConfirmButton", "!tap AcceptButton" };

    // Dash Galactic (17) is the last character button made, so the one a touch finds; a class the helmet fits.
    const int unit = 17;

    static string Play(string dataDir, params string[] lines)
    {
        string output = StartRun.Run(dataDir, "localhost", login.Concat(lines).ToArray());
        Assert.Contains("*** QUITTING ***", output);
        Assert.DoesNotContain("Nothing to touch", output);
        Assert.DoesNotContain("Cannot create Menu", output);
        return output;
    }

    static PlayerData Saved(string dataDir)
    {
        string save = Directory.GetFiles(dataDir, "game.dat", SearchOption.AllDirectories).Single();
        string json = System.Text.Encoding.UTF8.GetString(Crypto.Decrypt(File.ReadAllBytes(save)));
        return JsonConvert.DeserializeObject<PlayerData>(json, GameDataModel.jsonSettings);
    }

    static string Preferences(string dataDir)
    {
        return File.ReadAllText(Path.Combine(dataDir, "PlayerPrefs.json"));
    }

    [Fact]
    public void EquipmentEquipsByDragUnequipsSellsSetsAPartyAuraAndAsksToBuyASkin()
    {
        string dataDir = StartRun.NewDataDir();
        // Two helmets and a party aura; the unit's level is above the helmets' so that it may wear them.
        // The item icons pop in for a moment, during which they take no drag: "version" lines are the wait.
        string output = Play(dataDir, "levelup " + unit + " 5", "giveitem 1 1", "giveitem 1 1", "giveitem 20 0",
            "menu submenu_equip", "!tap CharacterButtonTemplate(Clone)", "version", "version", "version",
            "!drag ItemTemplate(Clone) HeadSlot",
            "!tap AuraPanel/SetAuraButton", "!tap AuraTemplate(Clone)/SetAuraButton",
            "!tap SkinButton", "!tap SkinTemplate(Clone)", "!tap ConfirmButton");
        Assert.Contains("Attempting to purchase item " + typeof(SkinData), output);
        PlayerData saved = Saved(dataDir);
        LootedItem helmet = saved.inventory.Values.Single(item => item.equippedSlot == (int)EquipmentSlotType.Headgear);
        LootedItem aura = saved.inventory.Values.Single(item => item.slotType == EquipmentSlotType.PartyAura);
        Assert.Equal(unit, helmet.equippedUnit);
        Assert.Equal(unit, aura.equippedUnit);
        Assert.Equal(new[] { helmet.id, aura.id }.OrderBy(id => id), saved.units[unit].items.OrderBy(id => id));
        Assert.Equal(0, saved.GetCurrency(CurrencyType.Soft));

        // Next run: the worn helmet dragged back to the list is taken off, a helmet dragged to the sell slot is sold.
        Play(dataDir, "menu submenu_equip", "!tap CharacterButtonTemplate(Clone)", "version", "version", "version",
            "!drag HeadSlot/ItemTemplate(Clone) ItemPanel", "version", "version", "version",
            "!drag ItemTemplate(Clone) SellSlot");
        saved = Saved(dataDir);
        Assert.Single(saved.inventory.Values, item => item.slotType == EquipmentSlotType.Headgear);
        Assert.All(saved.inventory.Values.Where(item => item.slotType == EquipmentSlotType.Headgear), item => Assert.Equal(-1, item.equippedUnit));
        Assert.Equal(new[] { aura.id }, saved.units[unit].items);
        Assert.True(saved.GetCurrency(CurrencyType.Soft) > 0);
    }

    [Fact]
    public void SettingsRedeemAnUnknownCodeAndThePlayerIsToldItIsInvalid()
    {
        string dataDir = StartRun.NewDataDir();
        // The redeem button takes a touch only once the code fills the field (ABCDE-12345-FGHIJ); the invalid-code
        // text shows only after the answer, else touching it finds nothing.
        Play(dataDir, "menu menu_settings", "!tap RedeemButton", "!type CodeInput=abcde12345fghij", "!tap RedeemButton",
            "!tap InvalidCodeText");
    }

    [Fact]
    public void SettingsSoundAndMusicAreSavedAcrossARestartTheLanguageSwitchesAndSocialSignInIsUnavailable()
    {
        string dataDir = StartRun.NewDataDir();
        string output = Play(dataDir, "menu menu_settings", "!tap SoundToggle", "!tap MusicToggle",
            "!tap LanguageButton", "!tap OptionTemplate(Clone)",
            "!tap GoogleButton", "!tap GameCenterButton", "!tap FacebookButton");
        Assert.Contains("\\\"soundEffects\\\":false,\\\"music\\\":false,\\\"language\\\":" + (int)Localization.Languages.German, Preferences(dataDir));
        Assert.Contains("Authentication with network GooglePlayGames result: False", output);
        Assert.Contains("Authentication with network GameCenter result: False", output);
        Assert.Contains("Authentication with network Facebook result: False", output);

        // After a restart the settings show sound off: a touch turns it on again; music stays off.
        StartRun.Run(dataDir, "localhost", "menu menu_settings", "!tap SoundToggle");
        Assert.Contains("\\\"soundEffects\\\":true,\\\"music\\\":false,", Preferences(dataDir));
    }

    [Fact]
    public void LeaderboardsAndChatOpenOffline()
    {
        string output = Play(StartRun.NewDataDir(), "menu submenu_leaderboards", "!tap NextButton",
            "menu menu_chat", "!tap GlobalChat", "!tap Menu_Chat(Clone)/CloseButton");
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
        Assert.Equal("Alice", Saved(dataDir).displayName);
    }
}
