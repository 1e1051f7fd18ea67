using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using TorlaNex.RocketBoy.Contracts;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>
/// The tutorial on a shipped build's first run, and the texts that the game data's ids ask for.
/// In the Server collection: a game-server stand-in on 127.0.0.2 would make the live build play online, and the
/// in-process game's tests (there too) switch the language that the texts are looked up in.
/// </summary>
[Collection("Server")]
public class LocalizationTutorialTests
{
    static IEnumerable<string> Wait(int lines)
    {
        return Enumerable.Repeat("version", lines);
    }

    /// <summary>
    /// The tutorial mission's own controller sits in its scene, which is not written: at its end it records the funnel
    /// TutorialMissionStart and hands over the hero's item. The console does both here (a pack that the level 3 hero can
    /// wear), then the mission is won and the equip tutorial leads through its dialogs and highlights, the drag onto the
    /// pack slot and Play.
    /// </summary>
    [Fact]
    public void NewPlayerOnTheLiveBuildPlaysTheTutorialMissionAndThenTheEquipTutorial()
    {
        string dataDir = StartRun.NewDataDir();
        string output = StartRun.Run(dataDir, "dashgalactic_live", new[] { "!type NameInput=Alice", "!tap ConfirmButton" }
            .Concat(Wait(34))
            .Concat(new[] { "completefunnel tutorialmissionstart", "levelup 17 3", "giveitem 6 1", "win", "!tap ContinueButton",
                "!tap Days/DailyTemplate(Clone)#1", "!tap ContinueButton" })
            .Concat(Wait(12)).Concat(new[] { "!tap SpeechWindow" }).Concat(Wait(60))
            .Concat(new[] { "!drag Content/ItemSlotTemplate(Clone) PackSlot" }).Concat(Wait(6)).Concat(new[] { "!tap Dimmer" })
            .Concat(Wait(12)).Concat(new[] { "!tap SpeechWindow" }).Concat(Wait(60))
            .Concat(new[] { "!tap Dimmer", "!tap PlayButton" }).Concat(Wait(12)).Concat(new[] { "!tap Dimmer" }).ToArray());

        Assert.Contains("Loading level Tutorial", output);
        Assert.DoesNotContain("Nothing to touch", output);
        // Once its funnel is recorded the tutorial mission is not queued again: the menus and the equip tutorial open.
        Assert.Single(Regex.Matches(output, Regex.Escape("[Menu] Player has to complete tutorial")).Cast<Match>());
        PlayerData saved = StartRun.Saved(dataDir);
        Assert.Contains(FunnelEvent.TutorialMissionStart, saved.completedFunnels);
        Assert.Contains(FunnelEvent.TUTORIAL_2_MISSION_COMPLETED, saved.completedFunnels);
        // Without a server on the live build's loopback address the game plays offline; it connects to nothing else.
        MatchCollection addresses = Regex.Matches(output, @"OnConnectingEnter: (\S+) Offline");
        Assert.NotEmpty(addresses);
        Assert.All(addresses.Cast<Match>(), m => Assert.StartsWith("127.", m.Groups[1].Value));
    }

    [Fact]
    public void EveryTextThatADataIdAsksForIsThereInEveryLanguage()
    {
        Localization.Languages shown = Localization.currentLanguage;
        try
        {
            Assert.Empty(MissingTexts());
        }
        finally
        {
            Localization.InitializeLanguage(shown);
        }
    }

    readonly List<string> missing = new List<string>();
    string language;

    /// <summary>
    /// Builds each key from the game data as the screens do and lists those that come back without a text.
    /// </summary>
    string[] MissingTexts()
    {
        var meta = JsonConvert.DeserializeObject<GameMetaData>(Resources.Load<TextAsset>("GameMetaData").text, GameDataModel.jsonSettings);
        foreach (Localization.Languages lang in Enum.GetValues(typeof(Localization.Languages)))
        {
            Localization.InitializeLanguage(lang);
            language = lang.ToString();
            foreach (var item in meta.lootTableItems.Values)
            {
                foreach (int ability in item.possibleAbilities.DefaultIfEmpty(-1))
                {
                    LootedItem looted = item.CreateLootedItem(1, meta);
                    looted.abilityId = ability;
                    Check(looted.GetNiceName(true), "ABILITY_NAME_", "ITEMRARITY_TIER");
                    Check(looted.GetDescription(), "ABILITY_DESC_");
                    Check(looted.GetStats(), "UNITSTATTYPE_SHORT_");
                    Check(looted.allowedClasses.GetClassNames('/') + looted.allowedClasses.GetClassIcon(), "UNITCLASSTYPE_");
                }
                // A looted item rolls some of its stats; each may be shown.
                foreach (var stat in item.stats)
                    Text("UNITSTATTYPE_SHORT_{0}", (int)stat.stat);
            }
            foreach (var unit in meta.units)
            {
                Text("CHARACTER_NAME_{0}", unit.Key);
                Text("CHARACTER_BIO_{0}", unit.Key);
                Check(unit.Value.classType.GetClassNames('/') + Localization.GetStringFormat("UNITCLASSTYPE_ICON_{0}", (int)unit.Value.classType), "UNITCLASSTYPE_");
                foreach (var skin in unit.Value.skins)
                {
                    Text("CHARACTER_{0}_SKIN_{1}_NAME", unit.Key, skin.id);
                    Text("CHARACTER_{0}_SKIN_{1}_DESC", unit.Key, skin.id);
                }
            }
            foreach (int ability in meta.abilityData.Keys)
            {
                Text("ABILITY_NAME_{0}", ability);
                Text("ABILITY_DESC_{0}", ability);
                Text("ABILITY_BONUS_{0}", ability);
            }
            foreach (var mission in meta.missions.Values)
            {
                Text("MISSION_SELECT_NAME_{0}", mission.id);
                Text("MISSION_SELECT_TYPE_{0}", mission.id);
                foreach (string scene in mission.scenes)
                {
                    Text("MISSION_NAME_{0}_{1}", scene.ToUpperInvariant(), 0);
                    Text("MISSION_OBJECTIVE_{0}_{1}", scene.ToUpperInvariant(), 0);
                }
            }
            foreach (int id in meta.achievements.Keys)
            {
                Text("ACHIEVEMENT_NAME_{0}", id);
                Text("ACHIEVEMENT_DESC_{0}", id);
            }
            foreach (int id in meta.purchasableItemCrates.Keys)
            {
                Text("PURCHASABLEITEMCRATE_{0}", id);
                Text("PURCHASABLEITEMCRATE_DESC_{0}", id);
            }
            foreach (int id in meta.partyAuras.Keys)
            {
                Text("PARTYAURA_NAME_{0}", id);
                Text("PARTYAURA_DESC_{0}", id);
            }
            // The daily reward and redeem screens name a granted purchasable by its type and id.
            var granted = meta.dailyRewards.Values.SelectMany(r => r.rewards)
                .Concat(meta.purchasableItemCrates.Values.SelectMany(c => c.itemGroups).SelectMany(g => g.possibleItems));
            foreach (var info in granted)
            {
                var purchasable = info.GetItem(new List<int> { 1 }, meta.globals.defaultItemRarityChances, meta) as PurchasableItem;
                if (purchasable != null)
                    Text("{0}_{1}", purchasable.GetType().Name.ToUpperInvariant(), purchasable.id);
            }
            foreach (int code in Enum.GetValues(typeof(PurchaseFailureReason)))
                Text("IAP_ERROR_CODE_{0}", code);
            // The leaderboards screen names each board that the server lists by the board's id.
            foreach (Leaderboard board in new TorlaNex.RocketBoy.Server.GameServer("127.0.0.3", 0).currentLeaderboards)
                Text("LEADERBOARD_NAME_{0}", board.id.ToUpperInvariant());
        }
        return missing.Distinct().ToArray();
    }

    void Text(string format, params object[] args)
    {
        string key = string.Format(format, args).Replace('-', '_');
        if (Localization.GetStringFormat(format, args) == key)
            missing.Add(language + " " + key);
    }

    void Check(string shown, params string[] keyPrefixes)
    {
        foreach (string prefix in keyPrefixes.Where(shown.Contains))
            missing.Add(language + " " + shown);
    }
}
