/*
 * Round-trips game contract types through TypeModelSerializer. The precompiled Serializer writes
 * and reads plain byte arrays and a Base128 length-prefixed stream, and it also handles a subtype
 * written as its base type and a deep copy. Two tests cross models: protobuf-net's runtime model
 * from TypeModel.Create writes what the precompiled model must read, and the reverse.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ProtoBuf;
using ProtoBuf.Meta;
using TorlaNex.RocketBoy.Contracts;
using TorlaNex.RocketBoy.Contracts.AbilitySystem;
using Xunit;

public class SerializerTests
{
    /// <summary>
    /// xUnit builds a new instance of this class for each fact, so the serializer is installed
    /// again before every test.
    /// </summary>
    public SerializerTests()
    {
        // As the game's boot does; every test may run with the precompiled model.
        TypeModelSerializer.SetSerializer(new TorlaNex.RocketBoy.Contracts.Serializer());
    }

    [Fact]
    public void PlayerDataRoundTrips()
    {
        var player = PlayerData.GenerateDefaultAccount();
        var item = new LootedItem { id = Guid.NewGuid(), level = 4, rarity = ItemRarity.Legendary, stats = new List<LootedItemStat> { new LootedItemStat { stat = UnitStatType.STAT_SPEED, value = 1.5f } } };
        player.inventory.Add(item.id, item);
        // perkUpgrades is filled by a collection initializer, so it must already be non-null once
        // the object is constructed.
        player.units.Add(7, new PlayerUnitData { unitId = 7, hired = true, experience = 120, perkUpgrades = { { (AbilityPerkSlot)1, 2 } } });
        player.SetCurrency(CurrencyType.Soft, 250);
        player.completedFunnels.Add(FunnelEvent.FIRST_GAME_WIN);
        player.completedFunnels.Add(FunnelEvent.FIRST_CHAT_SENT);
        // The closing assert compares the lists element by element, so the three funnel events
        // must come back in this order.
        player.completedFunnels.Add(FunnelEvent.Tutorial_StartFirstMission);

        var back = TypeModelSerializer.Deserialize<PlayerData>(TypeModelSerializer.Serialize(player));

        // The test never sets version, so the 1 must come from the default account through the
        // round trip.
        Assert.Equal(1UL, back.version);
        Assert.Equal(ItemRarity.Legendary, back.inventory[item.id].rarity);
        Assert.Equal(1.5f, back.inventory[item.id].stats[0].value);
        Assert.Equal(120, back.units[7].experience);
        Assert.Equal(2, back.units[7].perkUpgrades[(AbilityPerkSlot)1]);
        Assert.Equal(250, back.GetCurrency(CurrencyType.Soft));
        Assert.Equal(new List<FunnelEvent> { FunnelEvent.FIRST_GAME_WIN, FunnelEvent.FIRST_CHAT_SENT, FunnelEvent.Tutorial_StartFirstMission }, back.completedFunnels);
    }

    [Fact]
    public void SerializedMessageWithParametersRoundTripsFramed()
    {
        var sender = Guid.NewGuid();
        // SetData puts the parameters inside the message, and GetData on the read side must
        // rebuild a GenericMessageParameters holding a string, an int and a SerializedVector3.
        var msg = new SerializedMessage(MsgType.RPC) { senderId = sender }.SetData(new GenericMessageParameters("fire", 3, new SerializedVector3(1, 2, 3)));
        var stream = new MemoryStream();
        // This frames the message with a Base128 length prefix, which the Deserialize overload
        // taking the same PrefixStyle reads back.
        TypeModelSerializer.Serializer.SerializeWithLengthPrefix(stream, msg, typeof(SerializedMessage), PrefixStyle.Base128, -1);
        // Rewinds so the read begins at the length prefix.
        stream.Position = 0;

        var back = TypeModelSerializer.Deserialize<SerializedMessage>(stream, PrefixStyle.Base128);
        var parameters = back.GetData<GenericMessageParameters>().parameters;

        Assert.Equal(MsgType.RPC, back.msgType);
        Assert.Equal(sender, back.senderId);
        Assert.Equal("fire", parameters[0]);
        // The expected 3 is compared as a boxed object, so the parameter must come back as an int
        // and not as another numeric type.
        Assert.Equal(3, parameters[1]);
        Assert.Equal(new SerializedVector3(1, 2, 3), parameters[2]);
        // Position equal to Length shows that the framed read consumed the whole stream.
        Assert.Equal(stream.Length, stream.Position);
    }

    [Fact]
    public void UnitDataWrittenAsPurchasableItemReadsBackAsUnitData()
    {
        var unit = new UnitData { id = 12, name = "Bern", unitClass = ObjectClassification.Interceptor, skins = { new SkinData { id = 3, name = "gold", quantity = 1 } } };

        // The bytes are written and read through the base type PurchasableItem, so they must carry
        // enough to rebuild a UnitData.
        var back = TypeModelSerializer.Deserialize<PurchasableItem>(TypeModelSerializer.Serialize((PurchasableItem)unit));

        var read = Assert.IsType<UnitData>(back);
        Assert.Equal(12, read.id);
        Assert.Equal(ObjectClassification.Interceptor, read.unitClass);
        // IsType checks the exact type, so the skin list must keep SkinData and not a base type.
        Assert.Equal("gold", Assert.IsType<SkinData>(read.skins[0]).name);
        Assert.Equal(1, read.skins[0].quantity);
    }

    [Fact]
    public void CopyKeepsTheActionSubtype()
    {
        var action = new DataDrivenAbilityActionApplyModifier { modifierName = "burn" };

        var copy = TypeModelSerializer.Copy<DataDrivenAbilityActionApplyModifier>(action);

        Assert.NotSame(action, copy);
        Assert.Equal("burn", copy.modifierName);
    }

    [Fact]
    public void PlayerDataWithObsoleteFieldsStillReads()
    {
        // protobuf-net's runtime model still writes the obsolete fields 2, 10 and 15.
        var old = new PlayerData { displayName = "Ace", experience = 9 };
        // These give the obsolete fields values so that the written bytes contain them.
        typeof(PlayerData).GetProperty("selectedShip").SetValue(old, 4);
        typeof(PlayerData).GetProperty("ships").SetValue(old, new List<int> { 1, 2 });
        var bytes = new MemoryStream();
        // A fresh runtime model writes these bytes, and the precompiled one reads them below.
        TypeModel.Create().Serialize(bytes, old);

        var back = TypeModelSerializer.Deserialize<PlayerData>(bytes.ToArray());

        Assert.Equal("Ace", back.displayName);
        Assert.Equal(9, back.experience);
        // Although 4 was written, the precompiled read leaves selectedShip at 0, so it skips that
        // field.
        Assert.Equal(0, typeof(PlayerData).GetProperty("selectedShip").GetValue(back));
    }

    [Fact]
    public void RuntimeModelReadsWhatThePrecompiledModelWrites()
    {
        var meta = new GameMetaData { version = "1.2" };
        meta.units.Add(5, new UnitData { id = 5, name = "Kit", baseStats = { new KeyValuePair<UnitStatType, float>(UnitStatType.STAT_BASE_HEALTH, 80f) } });
        meta.missions.Add(2, new MissionData { id = 2, scenes = new List<string> { "moon" } });

        // This is the reverse of the previous test: the precompiled model writes and a fresh
        // runtime model reads. Passing null makes Deserialize create the GameMetaData itself.
        var back = (GameMetaData)TypeModel.Create().Deserialize(new MemoryStream(TypeModelSerializer.Serialize(meta)), null, typeof(GameMetaData));

        Assert.Equal("1.2", back.version);
        Assert.Equal(80f, back.units[5].baseStats[0].Value);
        Assert.Equal("moon", back.missions[2].scenes[0]);
    }
}
