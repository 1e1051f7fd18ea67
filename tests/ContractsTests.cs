/*
 * Checks the shared contract types without a running game. Messages, typed parameters, room data
 * and polymorphic items go through a TypeModelSerializer round trip and are read back. The player
 * profile's currency, level, unlock and achievement rules are exercised on a default account. Loot
 * is rolled from the small catalog that Meta builds, and the stat formulas are pinned to fixed
 * numbers. Loot tests set WeightedRandomization.random to a seeded Random before rolling, so each
 * roll comes out the same on every run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ProtoBuf;
using TorlaNex.RocketBoy.Contracts;
using TorlaNex.RocketBoy.Contracts.AbilitySystem;
using TorlaNex.RocketBoy.Utilities;
using Xunit;

// One class, so the tests that seed the shared WeightedRandomization.random run one at a time.
public class ContractsTests
{
    /// <summary>
    /// Builds a new catalog on each call, so entries one test adds to it stay out of the others. It
    /// has max level 20, Ordinary as the only default rarity, and loot table 3 whose only item is
    /// 7. Item 7 is pinned to Ordinary rarity, level 1, ability 34 and one constant Shield stat of
    /// 10 with a randomization fraction of 0.1, which the loot tests below rely on.
    /// </summary>
    static GameMetaData Meta()
    {
        var meta = new GameMetaData { globals = new GameDataGlobals { maxLevel = 20 } };
        meta.globals.defaultItemRarityChances.Add(ItemRarity.Ordinary, 1);
        meta.lootTableItems.Add(7, new LootTableItem
        {
            id = 7,
            slotType = EquipmentSlotType.Armor,
            minRarity = ItemRarity.Ordinary,
            maxRarity = ItemRarity.Ordinary,
            minLevel = 1,
            maxLevel = 1,
            possibleAbilities = { 34 },
            stats = { new LootTableItemStat { applyType = StatApplyType.CONSTANT, stat = UnitStatType.Shield, minValue = 10, maxValue = 10, finalStatRandomization = 0.1f } },
        });
        meta.lootTables.Add(3, new LootTable { id = 3, itemIds = { 7 } });
        return meta;
    }

    [Fact]
    public void SerializedMessageCarriesPayload()
    {
        var data = PlayerData.GenerateDefaultAccount();
        data.displayName = "Ann";
        data.SetCurrency(CurrencyType.Soft, 25);
        data.completedFunnels.Add(FunnelEvent.FIRST_CHAT_SENT);
        // SetData returns the message itself, so the payload is attached in the same expression
        // that builds it.
        var msg = new SerializedMessage(MsgType.GetPlayerData).SetData(data);

        var back = TypeModelSerializer.Deserialize<SerializedMessage>(TypeModelSerializer.Serialize(msg));

        Assert.Equal(MsgType.GetPlayerData, back.msgType);
        var read = back.GetData<PlayerData>();
        Assert.Equal("Ann", read.displayName);
        // The currency was set as Soft and is read as Coins; the test expects both names to reach
        // the same balance.
        Assert.Equal(25, read.GetCurrency(CurrencyType.Coins));
        Assert.Equal(FunnelEvent.FIRST_CHAT_SENT, Assert.Single(read.completedFunnels));
    }

    [Fact]
    public void LengthPrefixedStreamGivesMessagesInOrder()
    {
        var ms = new MemoryStream();
        TypeModelSerializer.Serializer.SerializeWithLengthPrefix(ms, new SerializedMessage(MsgType.PING).SetData(5L), typeof(SerializedMessage), PrefixStyle.Base128, -1);
        TypeModelSerializer.Serializer.SerializeWithLengthPrefix(ms, new SerializedMessage(MsgType.GetTime), typeof(SerializedMessage), PrefixStyle.Base128, -1);
        // Rewound so the reads start at the first prefix; each Deserialize call then takes one
        // prefixed message, so the PING payload comes back first and GetTime second.
        ms.Position = 0;

        Assert.Equal(5L, TypeModelSerializer.Deserialize<SerializedMessage>(ms, PrefixStyle.Base128).GetData<long>());
        Assert.Equal(MsgType.GetTime, TypeModelSerializer.Deserialize<SerializedMessage>(ms, PrefixStyle.Base128).msgType);
    }

    [Fact]
    public void GenericParametersCarryTypedValues()
    {
        var id = Guid.NewGuid();
        // Mixed parameter kinds, including a null at index 2 and a generic list, so the read-back
        // checks that each keeps its type and its position.
        var sent = new GenericMessageParameters(AuthenticationType.DeviceId, "device", null, 42, id, new List<LootedItem> { new LootedItem { level = 3 } });

        var got = TypeModelSerializer.Deserialize<GenericMessageParameters>(TypeModelSerializer.Serialize(sent)).parameters;

        Assert.Equal(AuthenticationType.DeviceId, got[0]);
        Assert.Equal("device", got[1]);
        Assert.Null(got[2]);
        Assert.Equal(42, got[3]);
        Assert.Equal(id, got[4]);
        Assert.Equal(3, ((List<LootedItem>)got[5])[0].level);
    }

    [Fact]
    public void ClassTypeHelperMapsTypesBothWays()
    {
        // Each type, from primitives to closed generics, must map to an id and back to the same
        // Type.
        foreach (var type in new[] { typeof(int), typeof(string), typeof(PlayerData), typeof(List<LootedItem>), typeof(Dictionary<UnitClassType, int>) })
            Assert.Equal(type, ClassTypeHelper.GetClassType(ClassTypeHelper.GetId(type.AssemblyQualifiedName)));
        // A type the helper does not know, such as this test class, is refused with
        // ArgumentException instead of being given an id.
        Assert.Throws<ArgumentException>(() => ClassTypeHelper.GetId(typeof(ContractsTests).AssemblyQualifiedName));
    }

    [Fact]
    public void RoomPropertiesTravelAsGenericData()
    {
        var room = new NetRoomDataModel { missionId = Guid.NewGuid() };
        room.SetProperty(RoomProperty.MissionId, "m1");
        room.SetProperty(RoomProperty.GameState, GameState.RoomGame);
        var player = new NetRoomPlayerData { playerId = Guid.NewGuid() };
        player.SetProperty(PlayerProperty.UnitId, 9);
        room.playerData.Add(player.playerId, player);

        var back = TypeModelSerializer.Deserialize<NetRoomDataModel>(TypeModelSerializer.Serialize(room));

        // The code sets MissionId/UnitId and reads CurrentMission/UnitDataId: one property each.
        Assert.Equal("m1", back.GetProperty<string>(RoomProperty.CurrentMission));
        Assert.Equal(GameState.RoomGame, back.GetProperty<GameState>(RoomProperty.GameState));
        Assert.Equal(9, back.playerData[player.playerId].GetProperty<int>(PlayerProperty.UnitDataId));
        // Seed was never set, so reading it gives the default 0.
        Assert.Equal(0, back.GetProperty<int>(RoomProperty.Seed));
    }

    [Fact]
    public void PlayerProfileKeepsCurrencyLevelsUnlocksAndAchievements()
    {
        var globals = new GameDataGlobals { basePlayerXP = 100, xpScalar = 1.1f };
        var p = PlayerData.GenerateDefaultAccount();
        // A newly generated account starts at version 1.
        Assert.Equal(1UL, p.version);

        Assert.Equal(0, p.GetCurrency(CurrencyType.Hard));
        p.SetCurrency(CurrencyType.Hard, -5);
        Assert.Equal(0, p.GetCurrency(CurrencyType.GSM));
        p.SetCurrency(CurrencyType.Currency3, 12);
        // Set as Currency3 and read as HardCurrency: the test expects one balance behind both
        // names.
        Assert.Equal(12, p.GetCurrency(CurrencyType.HardCurrency));

        // Experience exactly at the level-3 threshold gives level 3; unit 5 is not in the profile
        // and reads as level 1.
        p.units.Add(4, new PlayerUnitData { unitId = 4, experience = StatFunctions.GetXPForLevel(3, globals), selectedSkin = 2 });
        Assert.Equal(3, p.GetUnitLevel(4, globals));
        Assert.Equal(1, p.GetUnitLevel(5, globals));
        Assert.Equal(2, p.GetUnitSkin(4));

        var now = new DateTime(2020, 1, 1);
        var mission = new MissionData { id = 8 };
        var unlock = new TimedPurchasableItem { unlockedEndTime = now.AddHours(1) };
        unlock.SetItem(mission);
        p.timedUnlockItems.Add(unlock);
        p.timedUnlockItems.Add(new TimedPurchasableItem { itemId = 9, unlockedEndTime = now.AddHours(-1) });
        p.UnlockMedallion(1, now.AddHours(-1));
        p.UnlockMedallion(2, now.AddHours(1));
        // The lookup goes by item and kind: the mission with id 8 finds its unlock, while a
        // UnitData that also has id 8 finds none.
        Assert.Same(unlock, p.GetTimedUnlock(mission));
        Assert.Null(p.GetTimedUnlock(new UnitData { id = 8 }));
        // Item 9 and medallion 1 ended an hour before now; the test expects CheckTimedUnlocks to
        // return 1, and expects only medallion 2, which ends an hour later, to stay.
        Assert.Equal(1, p.CheckTimedUnlocks(now));
        Assert.Equal(new[] { 2 }, p.medallions.Keys);

        var achievement = new AchievementData { id = 6, maxProgress = 20 };
        // Progress of 30 over a maximum of 20 is held at 20, which is 100 percent and counts as
        // complete.
        p.SetAchievementProgress(achievement, 30);
        Assert.Equal(20, p.GetAchievementProgress(achievement));
        Assert.Equal(100f, p.GetAchievementPercentage(achievement));
        Assert.True(p.IsAchievementComplete(achievement));
    }

    [Fact]
    public void LootRollsFromTablesItemsAndCrates()
    {
        // Seeded before Meta and the rolls, so the choice and stats below are the same on every
        // run.
        WeightedRandomization.random = new Random(3);
        var meta = Meta();

        // Table 3 lists only item 7, so the choice can only be that template instance.
        var template = meta.lootTables[3].ChooseRandomItem(meta);
        Assert.Same(meta.lootTableItems[7], template);
        var item = template.CreateLootedItem(5, meta, ItemRarity.Ordinary);
        // Asked for level 5, the item comes out at level 6; the crate below shows the same one-up
        // result, with level 2 giving 3.
        Assert.Equal(6, item.level);
        // 34 is the only possible ability, so the roll must pick it.
        Assert.Equal(34, item.abilityId);
        Assert.Equal(7, item.sourceLootItemId);
        Assert.Equal(-1, item.equippedUnit);
        Assert.Single(item.stats);

        Assert.IsType<LootedItem>(new ItemInfo { itemType = ItemType.LootTable, itemId = 3 }.GetItem(meta));
        // Coin and Currency1 are expected to be one currency type once GetItem builds the cost.
        var cost = (PurchaseCost)new ItemInfo { itemType = ItemType.Currency, currencyType = CurrencyType.Coin, currencyAmount = 5 }.GetItem(meta);
        Assert.Equal(CurrencyType.Currency1, cost.currencyType);
        var skin = new SkinData { id = 11 };
        meta.units.Add(3, new UnitData { id = 3, skins = { new SkinData(), new SkinData(), skin } });
        // The skin item id packs unit and index as unit id times 256 plus skin index: 3 * 256 + 2
        // = 770 selects unit 3's third skin, the one with id 11.
        Assert.Same(skin, new ItemInfo { itemType = ItemType.Skin, itemId = 3 * 256 + 2 }.GetItem(meta));

        var crate = new PurchasableItemCrate { itemGroups = { new PurchasableItemCrateItemGroup { possibleItems = { new ItemInfo { itemType = ItemType.LootedItem, itemId = 7 } } } } };
        // The crate's one group offers only item 7, rolled here at level 2.
        var opened = crate.OpenCrate(new List<int> { 2 }, meta);
        Assert.Equal(3, ((LootedItem)opened.Single()).level);
        // A second open, even with other levels, hands back the same list; only after Clear does
        // OpenCrate roll a new one.
        Assert.Same(opened, crate.OpenCrate(new List<int> { 9 }, meta));
        crate.Clear();
        Assert.NotSame(opened, crate.OpenCrate(new List<int> { 9 }, meta));
    }

    [Fact]
    public void StatFormulasGiveLevelsPricesAndStats()
    {
        var globals = new GameDataGlobals { basePlayerXP = 100, xpScalar = 1.1f, itemSellPropertyScaler = 1, itemSellLevelScaler = 1, itemSellTotalPropScaler = 0.5f, credsToGSMScalar = 0.1f,
            itemBuyPropertyScaler = 1, itemBuyLevelScaler = 1, itemBuyTotalPropScaler = 0.5f, globalBaseMoveSpeed = 3.7f };
        // Fixed expected outputs of the three scaling formulas, so any change to one of them fails
        // here.
        Assert.Equal(126, StatFormulas.ScaleXP(100, 2, 1.1f));
        Assert.Equal(220, StatFormulas.ScaleHealth(100, 2, 0.5f, 0.1f));
        Assert.Equal(-11, StatFormulas.ScaleDamage(-7, 3, 0.5f));
        // Zero XP is level 1, and XP exactly at the level-2 threshold already counts as level 2.
        Assert.Equal(1, StatFunctions.GetLevelFromXP(0, globals));
        Assert.Equal(2, StatFunctions.GetLevelFromXP(StatFunctions.GetXPForLevel(2, globals), globals));
        // The XP needed between levels 2 and 4 is the difference of their thresholds.
        Assert.Equal(StatFunctions.GetXPForLevel(4, globals) - StatFunctions.GetXPForLevel(2, globals), StatFunctions.GetXPToReachLevel(2, 4, globals));

        globals.itemSellRarityMod.Add(ItemRarity.Ordinary, 1.5f);
        globals.itemBuyRarityMod.Add(ItemRarity.Ordinary, 1.5f);
        var item = new LootedItem { level = 5, rarity = ItemRarity.Ordinary, stats = {
            new LootedItemStat { stat = UnitStatType.Shield, applyType = StatApplyType.CONSTANT, value = 8 },
            new LootedItemStat { stat = UnitStatType.Shield, applyType = StatApplyType.PERCENTAGE, value = 0.5f },
            new LootedItemStat { stat = UnitStatType.Shield, applyType = StatApplyType.Additive, value = 1.5f } } };
        Assert.Equal(112, StatFunctions.GetSellPrice(item, globals));
        Assert.Equal(12, StatFunctions.GetBuyPriceGSM(item, globals));
        // The constant, percentage and additive Shield entries all feed the one Shield value,
        // 14.25.
        Assert.Equal(14.25f, StatFunctions.GetItemStatValue(UnitStatType.Shield, item));

        var unit = new UnitData { affiliation = UnitAffiliation.MONSTER, baseStats = { new KeyValuePair<UnitStatType, float>(UnitStatType.MaxHealth, 100), new KeyValuePair<UnitStatType, float>(UnitStatType.Speed, 1.2f) } };
        globals.unitAffiliationHealthScalar.Add(UnitAffiliation.MONSTER, 0.5f);
        globals.unitAffiliationHealthMultiplier.Add(UnitAffiliation.MONSTER, 0.1f);
        // These are the same inputs as ScaleHealth above: base MaxHealth 100, the MONSTER scalar
        // 0.5 and the multiplier 0.1 at level 2, so the expected 220 matches too.
        Assert.Equal(220, StatFunctions.GetUnitStatValue(UnitStatType.STAT_BASE_HEALTH, 2, unit, globals));
        // Speed is expected as 5 at level 2, from the unit's base 1.2 with globalBaseMoveSpeed 3.7
        // set in globals.
        Assert.Equal(5, StatFunctions.GetUnitStatValue(UnitStatType.STAT_SPEED, 2, unit, globals));

        var perks = new List<DataDrivenAbilityPerk> {
            new DataDrivenAbilityPerk { slot = (AbilityPerkSlot)1, type = AbilityPerkType.Cooldown, applyType = StatApplyType.CONSTANT, value = 5 },
            new DataDrivenAbilityPerk { slot = (AbilityPerkSlot)1, type = AbilityPerkType.Cooldown, applyType = StatApplyType.PERCENTAGE, value = 0.05f } };
        // Both Cooldown perks sit in slot 1, which the dictionary puts at level 2; the result is
        // compared to 121 within three decimal places, since float arithmetic may drift.
        Assert.Equal(121f, StatFunctions.GetPerkValue(100, AbilityPerkType.Cooldown, perks, new Dictionary<AbilityPerkSlot, int> { { (AbilityPerkSlot)1, 2 } }), 3);
    }

    [Fact]
    public void KillXpAddsEachClassOnce()
    {
        var globals = new GameDataGlobals();
        foreach (var type in EnumData<UnitClassType>.values)
            globals.unitKillXPAmounts.Add(type, 10);
        // The indexer overwrites the 10 the loop gave Boss, so the expected 110 is Boss's 100 plus
        // Tank's 10.
        globals.unitKillXPAmounts[UnitClassType.Boss] = 100;

        // Tank and TANK are one class, so the alias must not count twice.
        Assert.Equal(110, StatFunctions.GetXPForKill(UnitClassType.Tank | UnitClassType.Boss, globals));
    }

    [Fact]
    public void RolledStatSwingsByItsFraction()
    {
        var meta = Meta();
        // The stat is fixed at 10 and randomized by 0.1, so over 50 seeds each roll must stay
        // within 10 plus or minus 1.
        for (int seed = 0; seed < 50; seed++)
        {
            WeightedRandomization.random = new Random(seed);
            float value = meta.lootTableItems[7].CreateLootedItem(1, meta, ItemRarity.Ordinary).stats[0].value;
            Assert.InRange(value, 9f, 11f);
        }
    }

    [Fact]
    public void ClassRarityStaysInsideItemRange()
    {
        var meta = Meta();
        // The Boss drop chances name Tier0 and Legendary, both outside the item's Ordinary-only
        // range; over 30 seeds the rolled rarity must still be Ordinary.
        meta.globals.unitDropChances.Add(UnitClassType.Boss, new List<LootDropChance> {
            new LootDropChance { rarity = ItemRarity.Tier0, dropChance = 0.5f },
            new LootDropChance { rarity = ItemRarity.Ordinary, dropChance = 0.1f },
            new LootDropChance { rarity = ItemRarity.Legendary, dropChance = 0.5f } });
        for (int seed = 0; seed < 30; seed++)
        {
            WeightedRandomization.random = new Random(seed);
            Assert.Equal(ItemRarity.Ordinary, meta.lootTableItems[7].CreateLootedItem(UnitClassType.Boss, 1, meta).rarity);
        }
    }

    [Fact]
    public void FlagsAndAliasedEnumsSurviveTheRuntimeModel()
    {
        var unit = new UnitData { id = 5, classType = UnitClassType.Tank | UnitClassType.DPS, unitClass = ObjectClassification.Bomber, skins = { new SkinData { id = 1, name = "red" } } };
        // Written as UnitData and read through the PurchasableItem base, the cast back only works
        // if the subtype travels with the data.
        var back = (UnitData)TypeModelSerializer.Deserialize<PurchasableItem>(TypeModelSerializer.Serialize(unit));
        // Flags set through Tank and DPS read back equal to the TANK | Dps spelling.
        Assert.Equal(UnitClassType.TANK | UnitClassType.Dps, back.classType);
        Assert.Equal("red", back.skins[0].name);

        var aura = new LootedPartyAura { charges = 2, slotType = EquipmentSlotType.Backpack, allowedClasses = UnitClassType.Soldier | UnitClassType.Ranger };
        // Copied through the LootedItem base, the copy stays a LootedPartyAura with its charges,
        // and its slot type comes out as PartyAura although Backpack was set.
        var copy = ((LootedItem)aura).Copy<LootedItem>();
        Assert.Equal(2, Assert.IsType<LootedPartyAura>(copy).charges);
        Assert.Equal(EquipmentSlotType.PartyAura, copy.slotType);
    }
}
