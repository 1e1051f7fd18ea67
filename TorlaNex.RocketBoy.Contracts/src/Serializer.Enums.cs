#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using ProtoBuf;
using System;
using System.Collections.Generic;

namespace TorlaNex.RocketBoy.Contracts
{
  public sealed partial class Serializer : global::ProtoBuf.Meta.TypeModel
  {
    /// <summary>
    /// Writes one complete field for an AbilityCategory: the tag for field 1 with varint wire type,
    /// then the enum's number, so a value of 3 becomes the two bytes 08 03. The field is emitted
    /// even when the value is zero, giving 08 00, so this writer never produces empty output.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.AbilityCategory instance, global::ProtoBuf.ProtoWriter dest)
    {
      // WriteInt32 encodes according to the wire type named by the pending header, so the header
      // call has to come first; the two calls together form one field and nothing else may be
      // written between them.
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      // The cast passes the enum's number through unchecked; numbers from 0 to 127 take one varint
      // byte, while a negative number is sign-extended to ten bytes, so -1 becomes FF FF FF FF FF
      // FF FF FF FF 01.
      global::ProtoBuf.ProtoWriter.WriteInt32((int) instance, dest);
    }
    /// <summary>
    /// The instance argument is never read; its static type only picks this overload out of the
    /// many Read methods in this class, and the result comes entirely from the stream.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.AbilityCategory Read(TorlaNex.RocketBoy.Contracts.AbilityCategory instance, global::ProtoBuf.ProtoReader source)
    {
      // No header is read here, so the reader must already sit on the value with its field header
      // consumed by the caller. The cast does not check that the number names a declared member: a
      // stored 99 comes back as (AbilityCategory)99.
      return (TorlaNex.RocketBoy.Contracts.AbilityCategory)source.ReadInt32();
    }
    /// <summary>
    /// AbilityPerkSlot is also the key of the AbilityPerkSlot/Int32 pair further down, but that
    /// pair writes the key's number inline and does not call this method, so changing the layout
    /// here would not change the pair's bytes.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.AbilityPerkSlot instance, global::ProtoBuf.ProtoWriter dest)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32((int) instance, dest);
    }
    /// <summary>
    /// Like every enum Read in this class, this ignores its argument and returns the next varint
    /// cast to the enum, with the header already consumed by the caller.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.AbilityPerkSlot Read(TorlaNex.RocketBoy.Contracts.AbilityPerkSlot instance, global::ProtoBuf.ProtoReader source)
    {
      return (TorlaNex.RocketBoy.Contracts.AbilityPerkSlot)source.ReadInt32();
    }
    /// <summary>
    /// A number of 200 needs two varint bytes, C8 01, so this field is written as 08 C8 01; only
    /// numbers up to 127 fit in a single value byte.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.AbilityPerkType instance, global::ProtoBuf.ProtoWriter dest)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32((int) instance, dest);
    }
    /// <summary>
    /// Decoding reverses that example: after the 08 header the bytes C8 01 give 72 + 1 × 128 = 200,
    /// returned as (AbilityPerkType)200.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.AbilityPerkType Read(TorlaNex.RocketBoy.Contracts.AbilityPerkType instance, global::ProtoBuf.ProtoReader source)
    {
      return (TorlaNex.RocketBoy.Contracts.AbilityPerkType)source.ReadInt32();
    }
    /// <summary>
    /// The smallest number needing two value bytes is 128, written as 08 80 01; the high bit of
    /// each byte only signals that another byte follows.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityBehavior instance, global::ProtoBuf.ProtoWriter dest)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32((int) instance, dest);
    }
    private static TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityBehavior Read(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityBehavior instance, global::ProtoBuf.ProtoReader source)
    {
      // A ten-byte negative varint written by the matching Write decodes back to the same negative
      // number, so -1 survives the round trip.
      return (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityBehavior)source.ReadInt32();
    }
    /// <summary>
    /// Zero is not special here: the number 0 still produces 08 00, unlike the Int32 keys of
    /// several pairs below, which leave a zero key out entirely.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityEligibleCondition instance, global::ProtoBuf.ProtoWriter dest)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32((int) instance, dest);
    }
    private static TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityEligibleCondition Read(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityEligibleCondition instance, global::ProtoBuf.ProtoReader source)
    {
      return (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityEligibleCondition)source.ReadInt32();
    }
    /// <summary>
    /// The largest int, 2147483647, takes five value bytes, FF FF FF FF 07, so one enum field costs
    /// at most six bytes when non-negative and eleven when negative.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityEligibleOperation instance, global::ProtoBuf.ProtoWriter dest)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32((int) instance, dest);
    }
    private static TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityEligibleOperation Read(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityEligibleOperation instance, global::ProtoBuf.ProtoReader source)
    {
      return (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityEligibleOperation)source.ReadInt32();
    }
    /// <summary>
    /// int.MinValue sign-extends to 80 80 80 80 F8 FF FF FF FF 01, the longest form any enum number
    /// can take under this header.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityEvent instance, global::ProtoBuf.ProtoWriter dest)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32((int) instance, dest);
    }
    private static TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityEvent Read(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityEvent instance, global::ProtoBuf.ProtoReader source)
    {
      return (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityEvent)source.ReadInt32();
    }
    /// <summary>
    /// Overload resolution reaches this method only when the argument's static type is
    /// DataDrivenAbilitySpecialDataType; a value held in a variable of another type would not be
    /// routed here.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilitySpecialDataType instance, global::ProtoBuf.ProtoWriter dest)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32((int) instance, dest);
    }
    private static TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilitySpecialDataType Read(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilitySpecialDataType instance, global::ProtoBuf.ProtoReader source)
    {
      return (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilitySpecialDataType)source.ReadInt32();
    }
    /// <summary>
    /// Despite the word Float in the type name, the value is an enum number and goes out as a
    /// varint under field 1, not as a four-byte Fixed32 like the Single values of the pairs below.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargeterFloatValueMode instance, global::ProtoBuf.ProtoWriter dest)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32((int) instance, dest);
    }
    private static TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargeterFloatValueMode Read(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargeterFloatValueMode instance, global::ProtoBuf.ProtoReader source)
    {
      return (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargeterFloatValueMode)source.ReadInt32();
    }
    /// <summary>
    /// A number of 16384, two to the fourteenth, needs three value bytes, 80 80 01, so the whole
    /// field is 08 80 80 01.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargeterShapeType instance, global::ProtoBuf.ProtoWriter dest)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32((int) instance, dest);
    }
    private static TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargeterShapeType Read(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargeterShapeType instance, global::ProtoBuf.ProtoReader source)
    {
      return (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargeterShapeType)source.ReadInt32();
    }
    private static void Write(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargeterSortMethod instance, global::ProtoBuf.ProtoWriter dest)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32((int) instance, dest);
    }
    /// <summary>
    /// Any int decoded here becomes a DataDrivenAbilityTargeterSortMethod, so a switch over the
    /// result can receive numbers that no member declares, and these fall to its default branch.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargeterSortMethod Read(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargeterSortMethod instance, global::ProtoBuf.ProtoReader source)
    {
      return (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargeterSortMethod)source.ReadInt32();
    }
    /// <summary>
    /// A value made by or-ing members, such as 1 | 4, travels as the single number 5, written 08
    /// 05; nothing here splits the bits or checks them.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargetFlag instance, global::ProtoBuf.ProtoWriter dest)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32((int) instance, dest);
    }
    private static TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargetFlag Read(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargetFlag instance, global::ProtoBuf.ProtoReader source)
    {
      return (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargetFlag)source.ReadInt32();
    }
    /// <summary>
    /// Every enum writer in this class uses the same field number 1, so the field number says
    /// nothing about which enum is stored; the reader has to know the type from context.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargetLocation instance, global::ProtoBuf.ProtoWriter dest)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32((int) instance, dest);
    }
    private static TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargetLocation Read(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargetLocation instance, global::ProtoBuf.ProtoReader source)
    {
      return (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargetLocation)source.ReadInt32();
    }
    /// <summary>
    /// A value of 10 is written as 08 0A; the second byte is the number itself because it is below
    /// 128.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityUnitAction instance, global::ProtoBuf.ProtoWriter dest)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32((int) instance, dest);
    }
    private static TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityUnitAction Read(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityUnitAction instance, global::ProtoBuf.ProtoReader source)
    {
      return (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityUnitAction)source.ReadInt32();
    }
    /// <summary>
    /// With 255 the value bytes are FF 01: the low seven bits, 127, with the continuation bit set,
    /// then 1 for the remaining 128.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenUnitAbilityUITemplate instance, global::ProtoBuf.ProtoWriter dest)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32((int) instance, dest);
    }
    private static TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenUnitAbilityUITemplate Read(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenUnitAbilityUITemplate instance, global::ProtoBuf.ProtoReader source)
    {
      return (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenUnitAbilityUITemplate)source.ReadInt32();
    }
    /// <summary>
    /// A value of 1000 is written as 08 E8 07, because 1000 = 104 + 7 × 128 and 104 with the
    /// continuation bit set is E8.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.AuthenticationType instance, global::ProtoBuf.ProtoWriter dest)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32((int) instance, dest);
    }
    private static TorlaNex.RocketBoy.Contracts.AuthenticationType Read(TorlaNex.RocketBoy.Contracts.AuthenticationType instance, global::ProtoBuf.ProtoReader source)
    {
      return (TorlaNex.RocketBoy.Contracts.AuthenticationType)source.ReadInt32();
    }
    /// <summary>
    /// The wire form holds only the number, so renaming a ChatRoomType member keeps stored bytes
    /// readable, while renumbering a member changes what existing bytes decode to.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.ChatRoomType instance, global::ProtoBuf.ProtoWriter dest)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32((int) instance, dest);
    }
    private static TorlaNex.RocketBoy.Contracts.ChatRoomType Read(TorlaNex.RocketBoy.Contracts.ChatRoomType instance, global::ProtoBuf.ProtoReader source)
    {
      return (TorlaNex.RocketBoy.Contracts.ChatRoomType)source.ReadInt32();
    }
    private static void Write(TorlaNex.RocketBoy.Contracts.ConnectionState instance, global::ProtoBuf.ProtoWriter dest)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32((int) instance, dest);
    }
    /// <summary>
    /// Because the cast accepts any int, a number outside the declared members still decodes here
    /// instead of failing, and keeps that number if it is written out again by the matching Write.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.ConnectionState Read(TorlaNex.RocketBoy.Contracts.ConnectionState instance, global::ProtoBuf.ProtoReader source)
    {
      return (TorlaNex.RocketBoy.Contracts.ConnectionState)source.ReadInt32();
    }
    /// <summary>
    /// A value of 64 is written as 08 40; its continuation bit is clear because 64 is below 128.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.CrateType instance, global::ProtoBuf.ProtoWriter dest)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32((int) instance, dest);
    }
    private static TorlaNex.RocketBoy.Contracts.CrateType Read(TorlaNex.RocketBoy.Contracts.CrateType instance, global::ProtoBuf.ProtoReader source)
    {
      return (TorlaNex.RocketBoy.Contracts.CrateType)source.ReadInt32();
    }
    /// <summary>
    /// CurrencyType is also the key of the CurrencyType/Int32 pair further down, which writes the
    /// key's number inline under the same tag 08, so a CurrencyType written here and that pair's
    /// key look alike on the wire.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.CurrencyType instance, global::ProtoBuf.ProtoWriter dest)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32((int) instance, dest);
    }
    private static TorlaNex.RocketBoy.Contracts.CurrencyType Read(TorlaNex.RocketBoy.Contracts.CurrencyType instance, global::ProtoBuf.ProtoReader source)
    {
      return (TorlaNex.RocketBoy.Contracts.CurrencyType)source.ReadInt32();
    }
    /// <summary>
    /// A number of 2097152, two to the twenty-first, needs four value bytes, 80 80 80 01, so the
    /// field is 08 80 80 80 01.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.EquipmentSlotType instance, global::ProtoBuf.ProtoWriter dest)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32((int) instance, dest);
    }
    private static TorlaNex.RocketBoy.Contracts.EquipmentSlotType Read(TorlaNex.RocketBoy.Contracts.EquipmentSlotType instance, global::ProtoBuf.ProtoReader source)
    {
      return (TorlaNex.RocketBoy.Contracts.EquipmentSlotType)source.ReadInt32();
    }
    /// <summary>
    /// Nothing is buffered in this method; both calls go straight to dest, so the field appears at
    /// the writer's current position inside whatever block the caller has open.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.FunnelEvent instance, global::ProtoBuf.ProtoWriter dest)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32((int) instance, dest);
    }
    private static TorlaNex.RocketBoy.Contracts.FunnelEvent Read(TorlaNex.RocketBoy.Contracts.FunnelEvent instance, global::ProtoBuf.ProtoReader source)
    {
      return (TorlaNex.RocketBoy.Contracts.FunnelEvent)source.ReadInt32();
    }
    private static void Write(TorlaNex.RocketBoy.Contracts.GameState instance, global::ProtoBuf.ProtoWriter dest)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32((int) instance, dest);
    }
    private static TorlaNex.RocketBoy.Contracts.GameState Read(TorlaNex.RocketBoy.Contracts.GameState instance, global::ProtoBuf.ProtoReader source)
    {
      return (TorlaNex.RocketBoy.Contracts.GameState)source.ReadInt32();
    }
    /// <summary>
    /// ItemRarity is also the key of the ItemRarity/Single and ItemRarity/Int32 pairs, and both
    /// write its number inline with tag 08 rather than through this method.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.ItemRarity instance, global::ProtoBuf.ProtoWriter dest)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32((int) instance, dest);
    }
    private static TorlaNex.RocketBoy.Contracts.ItemRarity Read(TorlaNex.RocketBoy.Contracts.ItemRarity instance, global::ProtoBuf.ProtoReader source)
    {
      return (TorlaNex.RocketBoy.Contracts.ItemRarity)source.ReadInt32();
    }
    private static void Write(TorlaNex.RocketBoy.Contracts.ItemType instance, global::ProtoBuf.ProtoWriter dest)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32((int) instance, dest);
    }
    private static TorlaNex.RocketBoy.Contracts.ItemType Read(TorlaNex.RocketBoy.Contracts.ItemType instance, global::ProtoBuf.ProtoReader source)
    {
      return (TorlaNex.RocketBoy.Contracts.ItemType)source.ReadInt32();
    }
    /// <summary>
    /// A value of 150 becomes 08 96 01, because 150 = 22 + 1 × 128 and 22 with the continuation bit
    /// set is 96.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.LeaderboardType instance, global::ProtoBuf.ProtoWriter dest)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32((int) instance, dest);
    }
    private static TorlaNex.RocketBoy.Contracts.LeaderboardType Read(TorlaNex.RocketBoy.Contracts.LeaderboardType instance, global::ProtoBuf.ProtoReader source)
    {
      return (TorlaNex.RocketBoy.Contracts.LeaderboardType)source.ReadInt32();
    }
    private static void Write(TorlaNex.RocketBoy.Contracts.LevelDifficulty instance, global::ProtoBuf.ProtoWriter dest)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32((int) instance, dest);
    }
    private static TorlaNex.RocketBoy.Contracts.LevelDifficulty Read(TorlaNex.RocketBoy.Contracts.LevelDifficulty instance, global::ProtoBuf.ProtoReader source)
    {
      return (TorlaNex.RocketBoy.Contracts.LevelDifficulty)source.ReadInt32();
    }
    /// <summary>
    /// The number 300 becomes 08 AC 02, because 300 = 44 + 2 × 128 and 44 with the continuation bit
    /// set is AC.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.MsgType instance, global::ProtoBuf.ProtoWriter dest)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32((int) instance, dest);
    }
    private static TorlaNex.RocketBoy.Contracts.MsgType Read(TorlaNex.RocketBoy.Contracts.MsgType instance, global::ProtoBuf.ProtoReader source)
    {
      return (TorlaNex.RocketBoy.Contracts.MsgType)source.ReadInt32();
    }
    private static void Write(TorlaNex.RocketBoy.Contracts.ObjectClassification instance, global::ProtoBuf.ProtoWriter dest)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32((int) instance, dest);
    }
    private static TorlaNex.RocketBoy.Contracts.ObjectClassification Read(TorlaNex.RocketBoy.Contracts.ObjectClassification instance, global::ProtoBuf.ProtoReader source)
    {
      return (TorlaNex.RocketBoy.Contracts.ObjectClassification)source.ReadInt32();
    }
    /// <summary>
    /// PlayerProperty is also the key of the PlayerProperty/GenericMessageData pair, written there
    /// inline with tag 08 while the value sits in a nested field 2 block.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.PlayerProperty instance, global::ProtoBuf.ProtoWriter dest)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32((int) instance, dest);
    }
    private static TorlaNex.RocketBoy.Contracts.PlayerProperty Read(TorlaNex.RocketBoy.Contracts.PlayerProperty instance, global::ProtoBuf.ProtoReader source)
    {
      return (TorlaNex.RocketBoy.Contracts.PlayerProperty)source.ReadInt32();
    }
    private static void Write(TorlaNex.RocketBoy.Contracts.PrivateMessageStatus instance, global::ProtoBuf.ProtoWriter dest)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32((int) instance, dest);
    }
    private static TorlaNex.RocketBoy.Contracts.PrivateMessageStatus Read(TorlaNex.RocketBoy.Contracts.PrivateMessageStatus instance, global::ProtoBuf.ProtoReader source)
    {
      return (TorlaNex.RocketBoy.Contracts.PrivateMessageStatus)source.ReadInt32();
    }
    private static void Write(TorlaNex.RocketBoy.Contracts.QuestActionType instance, global::ProtoBuf.ProtoWriter dest)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32((int) instance, dest);
    }
    private static TorlaNex.RocketBoy.Contracts.QuestActionType Read(TorlaNex.RocketBoy.Contracts.QuestActionType instance, global::ProtoBuf.ProtoReader source)
    {
      return (TorlaNex.RocketBoy.Contracts.QuestActionType)source.ReadInt32();
    }
    /// <summary>
    /// RoomProperty keys the RoomProperty/GenericMessageData pair in the same way, with its number
    /// written inline under tag 08.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.RoomProperty instance, global::ProtoBuf.ProtoWriter dest)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32((int) instance, dest);
    }
    private static TorlaNex.RocketBoy.Contracts.RoomProperty Read(TorlaNex.RocketBoy.Contracts.RoomProperty instance, global::ProtoBuf.ProtoReader source)
    {
      return (TorlaNex.RocketBoy.Contracts.RoomProperty)source.ReadInt32();
    }
    private static void Write(TorlaNex.RocketBoy.Contracts.StatApplyType instance, global::ProtoBuf.ProtoWriter dest)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32((int) instance, dest);
    }
    private static TorlaNex.RocketBoy.Contracts.StatApplyType Read(TorlaNex.RocketBoy.Contracts.StatApplyType instance, global::ProtoBuf.ProtoReader source)
    {
      return (TorlaNex.RocketBoy.Contracts.StatApplyType)source.ReadInt32();
    }
    private static void Write(TorlaNex.RocketBoy.Contracts.TargetingSortingType instance, global::ProtoBuf.ProtoWriter dest)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32((int) instance, dest);
    }
    private static TorlaNex.RocketBoy.Contracts.TargetingSortingType Read(TorlaNex.RocketBoy.Contracts.TargetingSortingType instance, global::ProtoBuf.ProtoReader source)
    {
      return (TorlaNex.RocketBoy.Contracts.TargetingSortingType)source.ReadInt32();
    }
    private static void Write(TorlaNex.RocketBoy.Contracts.TargetingType instance, global::ProtoBuf.ProtoWriter dest)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32((int) instance, dest);
    }
    private static TorlaNex.RocketBoy.Contracts.TargetingType Read(TorlaNex.RocketBoy.Contracts.TargetingType instance, global::ProtoBuf.ProtoReader source)
    {
      return (TorlaNex.RocketBoy.Contracts.TargetingType)source.ReadInt32();
    }
    private static void Write(TorlaNex.RocketBoy.Contracts.Team instance, global::ProtoBuf.ProtoWriter dest)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32((int) instance, dest);
    }
    private static TorlaNex.RocketBoy.Contracts.Team Read(TorlaNex.RocketBoy.Contracts.Team instance, global::ProtoBuf.ProtoReader source)
    {
      return (TorlaNex.RocketBoy.Contracts.Team)source.ReadInt32();
    }
    /// <summary>
    /// ThirdPartyIdentifiers is also the key of the ThirdPartyIdentifiers/String pair, where its
    /// number is always written, even when it is zero.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.ThirdPartyIdentifiers instance, global::ProtoBuf.ProtoWriter dest)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32((int) instance, dest);
    }
    private static TorlaNex.RocketBoy.Contracts.ThirdPartyIdentifiers Read(TorlaNex.RocketBoy.Contracts.ThirdPartyIdentifiers instance, global::ProtoBuf.ProtoReader source)
    {
      return (TorlaNex.RocketBoy.Contracts.ThirdPartyIdentifiers)source.ReadInt32();
    }
    private static void Write(TorlaNex.RocketBoy.Contracts.ThirdPartyStore instance, global::ProtoBuf.ProtoWriter dest)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32((int) instance, dest);
    }
    private static TorlaNex.RocketBoy.Contracts.ThirdPartyStore Read(TorlaNex.RocketBoy.Contracts.ThirdPartyStore instance, global::ProtoBuf.ProtoReader source)
    {
      return (TorlaNex.RocketBoy.Contracts.ThirdPartyStore)source.ReadInt32();
    }
    /// <summary>
    /// UnitAffiliation is also the key of the UnitAffiliation/Single pair, whose float value is
    /// written as Fixed32 next to this varint key.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.UnitAffiliation instance, global::ProtoBuf.ProtoWriter dest)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32((int) instance, dest);
    }
    private static TorlaNex.RocketBoy.Contracts.UnitAffiliation Read(TorlaNex.RocketBoy.Contracts.UnitAffiliation instance, global::ProtoBuf.ProtoReader source)
    {
      return (TorlaNex.RocketBoy.Contracts.UnitAffiliation)source.ReadInt32();
    }
    /// <summary>
    /// UnitClassType keys two pairs, one with an Int32 value and one with a LootDropChance list;
    /// both write its number inline with tag 08.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.UnitClassType instance, global::ProtoBuf.ProtoWriter dest)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32((int) instance, dest);
    }
    private static TorlaNex.RocketBoy.Contracts.UnitClassType Read(TorlaNex.RocketBoy.Contracts.UnitClassType instance, global::ProtoBuf.ProtoReader source)
    {
      return (TorlaNex.RocketBoy.Contracts.UnitClassType)source.ReadInt32();
    }
    private static void Write(TorlaNex.RocketBoy.Contracts.UnitDirection instance, global::ProtoBuf.ProtoWriter dest)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32((int) instance, dest);
    }
    private static TorlaNex.RocketBoy.Contracts.UnitDirection Read(TorlaNex.RocketBoy.Contracts.UnitDirection instance, global::ProtoBuf.ProtoReader source)
    {
      return (TorlaNex.RocketBoy.Contracts.UnitDirection)source.ReadInt32();
    }
    /// <summary>
    /// An or-ed value such as 1 | 2 | 4 travels as the single number 7, written 08 07, with no
    /// check of the individual bits.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.UnitFlags instance, global::ProtoBuf.ProtoWriter dest)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32((int) instance, dest);
    }
    private static TorlaNex.RocketBoy.Contracts.UnitFlags Read(TorlaNex.RocketBoy.Contracts.UnitFlags instance, global::ProtoBuf.ProtoReader source)
    {
      return (TorlaNex.RocketBoy.Contracts.UnitFlags)source.ReadInt32();
    }
    /// <summary>
    /// UnitStatType keys both the UnitStatType/Int32 and UnitStatType/Single pairs, which write its
    /// number inline and always include it, even when it is zero.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.UnitStatType instance, global::ProtoBuf.ProtoWriter dest)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32((int) instance, dest);
    }
    private static TorlaNex.RocketBoy.Contracts.UnitStatType Read(TorlaNex.RocketBoy.Contracts.UnitStatType instance, global::ProtoBuf.ProtoReader source)
    {
      return (TorlaNex.RocketBoy.Contracts.UnitStatType)source.ReadInt32();
    }
    private static void Write(TorlaNex.RocketBoy.Contracts.WorldZone instance, global::ProtoBuf.ProtoWriter dest)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32((int) instance, dest);
    }
    private static TorlaNex.RocketBoy.Contracts.WorldZone Read(TorlaNex.RocketBoy.Contracts.WorldZone instance, global::ProtoBuf.ProtoReader source)
    {
      return (TorlaNex.RocketBoy.Contracts.WorldZone)source.ReadInt32();
    }
    /// <summary>
    /// Writes a UnitStatType/Int32 pair as a two-field message with both fields always present, so
    /// key 2 with value 150 becomes 08 02 10 96 01, and even a zero pair costs four bytes, 08 00 10
    /// 00.
    /// </summary>
    private static void Write(System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.UnitStatType,System.Int32> instance, global::ProtoBuf.ProtoWriter dest)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      // The key's enum number is written inline rather than through the UnitStatType Write
      // overload; the bytes are the same, tag 08 followed by the number.
      global::ProtoBuf.ProtoWriter.WriteInt32((int) instance.Key, dest);
      // Field 2 uses tag 10: field number 2 shifted left by three bits, with varint wire type 0.
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32(instance.Value, dest);
    }
    /// <summary>
    /// Starts from the instance's key and value, then overwrites each one whose field appears, so a
    /// message holding only 10 05 read into a default pair gives key 0 and value 5. Fields may come
    /// in either order, and if one repeats, the last occurrence wins.
    /// </summary>
    private static System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.UnitStatType,System.Int32> Read(System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.UnitStatType,System.Int32> instance, global::ProtoBuf.ProtoReader source)
    {
      TorlaNex.RocketBoy.Contracts.UnitStatType key = instance.Key;
      System.Int32 value = instance.Value;
      int num;
      // ReadFieldHeader returns 0 when the bytes of the current sub-item, or of the stream at top
      // level, run out, and that ends the loop.
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          key = (TorlaNex.RocketBoy.Contracts.UnitStatType)source.ReadInt32();
          break;
          case 2:
          value = source.ReadInt32();
          break;
          default:
          // SkipField consumes a field number this reader does not handle, using its wire type to
          // find where it ends, so a pair carrying an extra field 3 still yields its key and
          // value.
          source.SkipField();
          break;
        }
      }
      // KeyValuePair has no setters, so the result is built from the two locals rather than by
      // modifying instance.
      return new System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.UnitStatType,System.Int32>(key, value);
    }
    /// <summary>
    /// The key is always written; the string value is written as UTF-8 with a length prefix only
    /// when it is non-null, so a null value leaves just the key, while an empty string still writes
    /// 12 00.
    /// </summary>
    private static void Write(System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.ThirdPartyIdentifiers,System.String> instance, global::ProtoBuf.ProtoWriter dest)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32((int) instance.Key, dest);
      if(instance.Value != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(instance.Value, dest);
      }
    }
    /// <summary>
    /// Unlike the String-keyed readers, the value starts from instance.Value with no fallback, so
    /// when field 2 is absent a default instance yields a null string, matching what Write left
    /// out.
    /// </summary>
    private static System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.ThirdPartyIdentifiers,System.String> Read(System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.ThirdPartyIdentifiers,System.String> instance, global::ProtoBuf.ProtoReader source)
    {
      TorlaNex.RocketBoy.Contracts.ThirdPartyIdentifiers key = instance.Key;
      System.String value = instance.Value;
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          key = (TorlaNex.RocketBoy.Contracts.ThirdPartyIdentifiers)source.ReadInt32();
          break;
          case 2:
          value = source.ReadString();
          break;
          default:
          source.SkipField();
          break;
        }
      }
      return new System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.ThirdPartyIdentifiers,System.String>(key, value);
    }
    /// <summary>
    /// Both fields are optional here: a null key omits field 1 and a null FriendStatus omits field
    /// 2, so a pair with both null writes no bytes at all.
    /// </summary>
    private static void Write(System.Collections.Generic.KeyValuePair<System.String,TorlaNex.RocketBoy.Contracts.FriendStatus> instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.Key != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(instance.Key, dest);
      }
      if(instance.Value != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
        // StartSubItem opens a length-delimited block, tag 12, for the nested FriendStatus;
        // EndSubItem with the same token closes it and settles its length, and tokens must be
        // closed in the reverse order they were opened.
        global::ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoWriter.StartSubItem(instance.Value, dest);
        // Overload resolution on the static type FriendStatus sends the value to its own Write
        // method, which emits the nested fields inside the open block.
        Write(instance.Value, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token2, dest);
      }
    }
    /// <summary>
    /// Reads a string-keyed FriendStatus pair; the nested value is parsed only within its own
    /// length-limited block, and the key is a plain length-prefixed string.
    /// </summary>
    private static System.Collections.Generic.KeyValuePair<System.String,TorlaNex.RocketBoy.Contracts.FriendStatus> Read(System.Collections.Generic.KeyValuePair<System.String,TorlaNex.RocketBoy.Contracts.FriendStatus> instance, global::ProtoBuf.ProtoReader source)
    {
      // The key falls back to "" when instance.Key is null, so a pair written with a null key,
      // which omits field 1, reads back with an empty key instead of null.
      System.String key = instance.Key ?? "";
      TorlaNex.RocketBoy.Contracts.FriendStatus value = instance.Value;
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          key = source.ReadString();
          break;
          case 2:
          // The reader's StartSubItem limits reading to the nested block's length, so the
          // FriendStatus reader's own header loop ends at the block; EndSubItem then restores the
          // outer limit and must receive the same token.
          ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoReader.StartSubItem(source);
          // The current value is passed in and whatever object the overload returns replaces it,
          // so a second field 2 in the same message is read with the first one's result as its
          // starting point.
          value = Read(value, source);
          global::ProtoBuf.ProtoReader.EndSubItem(token2, source);
          break;
          default:
          source.SkipField();
          break;
        }
      }
      return new System.Collections.Generic.KeyValuePair<System.String,TorlaNex.RocketBoy.Contracts.FriendStatus>(key, value);
    }
    /// <summary>
    /// Same layout as the UnitStatType/Int32 pair: tag 08 with the class number, tag 10 with the
    /// Int32 value, both present even when zero.
    /// </summary>
    private static void Write(System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.UnitClassType,System.Int32> instance, global::ProtoBuf.ProtoWriter dest)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32((int) instance.Key, dest);
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32(instance.Value, dest);
    }
    /// <summary>
    /// Reading the bytes 10 07 alone into a default pair yields (UnitClassType)0 with value 7,
    /// because the key local keeps instance.Key when field 1 is missing.
    /// </summary>
    private static System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.UnitClassType,System.Int32> Read(System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.UnitClassType,System.Int32> instance, global::ProtoBuf.ProtoReader source)
    {
      TorlaNex.RocketBoy.Contracts.UnitClassType key = instance.Key;
      System.Int32 value = instance.Value;
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          key = (TorlaNex.RocketBoy.Contracts.UnitClassType)source.ReadInt32();
          break;
          case 2:
          value = source.ReadInt32();
          break;
          default:
          source.SkipField();
          break;
        }
      }
      return new System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.UnitClassType,System.Int32>(key, value);
    }
    /// <summary>
    /// Writes the key, then each LootDropChance as its own field 2 block rather than one packed
    /// field, so a list of three gives three tag-12 blocks in list order. A null list and an empty
    /// list both write only the key, and the reader cannot tell them apart.
    /// </summary>
    private static void Write(System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.UnitClassType,List<TorlaNex.RocketBoy.Contracts.LootDropChance>> instance, global::ProtoBuf.ProtoWriter dest)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32((int) instance.Key, dest);
      if(instance.Value != null)
      {
        List<TorlaNex.RocketBoy.Contracts.LootDropChance> list2 = instance.Value;
        {
          // The foreach uses the List enumerator, which throws InvalidOperationException if the
          // list is changed while the pair is being written.
          foreach(TorlaNex.RocketBoy.Contracts.LootDropChance item in list2)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
            // Each element gets its own token, and closing it before the next element starts keeps
            // the blocks adjacent and separately length-prefixed.
            global::ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoWriter.StartSubItem(item, dest);
            Write(item, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token2, dest);
          }
        }
      }
    }
    /// <summary>
    /// Rebuilds the list from field 2 blocks: each element is read into a fresh LootDropChance and
    /// appended, while field 1 sets the key as in the simpler pairs.
    /// </summary>
    private static System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.UnitClassType,List<TorlaNex.RocketBoy.Contracts.LootDropChance>> Read(System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.UnitClassType,List<TorlaNex.RocketBoy.Contracts.LootDropChance>> instance, global::ProtoBuf.ProtoReader source)
    {
      TorlaNex.RocketBoy.Contracts.UnitClassType key = instance.Key;
      List<TorlaNex.RocketBoy.Contracts.LootDropChance> value = instance.Value;
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        // token and fieldNumber are declared once per header so that case 2 can use them; case 1
        // and the default branch leave them unused.
        ProtoBuf.SubItemToken token;
        int fieldNumber;
        switch(num)
        {
          case 1:
          key = (TorlaNex.RocketBoy.Contracts.UnitClassType)source.ReadInt32();
          break;
          case 2:
          // If the field 2 blocks are split by another field, case 2 runs again with value already
          // holding the list from the first run, so all elements still land in one list.
          List<TorlaNex.RocketBoy.Contracts.LootDropChance> newList2;
          // When instance.Value already holds a list, that same list object is reused and the
          // decoded elements are appended to it, so the caller's list grows; a new list is made
          // only when there is none.
          List<TorlaNex.RocketBoy.Contracts.LootDropChance> oldList2 = newList2 = value;
          if(oldList2 == null) newList2 = new List<TorlaNex.RocketBoy.Contracts.LootDropChance>();
          // Saves the current field number, 2, so the loop below can ask for more headers with
          // exactly that number.
          fieldNumber = source.FieldNumber;

    // The first element is read without checking a header because case 2 was reached through one;
    // TryReadFieldHeader then reads the next header only if it is also field 2, so three adjacent
    // blocks are taken in one pass and a following field 1 is left for the outer loop.
    do
    {
      token = global::ProtoBuf.ProtoReader.StartSubItem(source);
      // The null cast only picks the LootDropChance overload; passing null means no earlier
      // element is reused, so each block yields its own object.
      newList2.Add(Read((LootDropChance)null, source));
      global::ProtoBuf.ProtoReader.EndSubItem(token, source);
    }
    while(source.TryReadFieldHeader(fieldNumber));
    // The list is stored back only when a new one was created; when the existing list was reused,
    // the elements are already in it and value still points to it.
    if(!ReferenceEquals(oldList2, newList2))
    {
      value = newList2;
    }
          break;
          default:
          source.SkipField();
          break;
        }
      }
      return new System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.UnitClassType,List<TorlaNex.RocketBoy.Contracts.LootDropChance>>(key, value);
    }
    /// <summary>
    /// The Single value uses wire type Fixed32, tag 15, and is always four little-endian IEEE
    /// bytes, so key 1 with 1.0f becomes 08 01 15 00 00 80 3F; a value of 0.0f is still written.
    /// </summary>
    private static void Write(System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.ItemRarity,System.Single> instance, global::ProtoBuf.ProtoWriter dest)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32((int) instance.Key, dest);
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Fixed32, dest);
      global::ProtoBuf.ProtoWriter.WriteSingle(instance.Value, dest);
    }
    /// <summary>
    /// ReadSingle reads the four bytes back bit for bit, so the float round-trips exactly; when
    /// field 2 is missing, the value keeps instance.Value, which is 0.0f for a default pair.
    /// </summary>
    private static System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.ItemRarity,System.Single> Read(System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.ItemRarity,System.Single> instance, global::ProtoBuf.ProtoReader source)
    {
      TorlaNex.RocketBoy.Contracts.ItemRarity key = instance.Key;
      System.Single value = instance.Value;
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          key = (TorlaNex.RocketBoy.Contracts.ItemRarity)source.ReadInt32();
          break;
          case 2:
          value = source.ReadSingle();
          break;
          default:
          source.SkipField();
          break;
        }
      }
      return new System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.ItemRarity,System.Single>(key, value);
    }
    /// <summary>
    /// Same layout as the ItemRarity/Single pair; a negative float such as -0.5f costs the same
    /// four bytes, unlike a negative varint, which takes ten.
    /// </summary>
    private static void Write(System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.UnitAffiliation,System.Single> instance, global::ProtoBuf.ProtoWriter dest)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32((int) instance.Key, dest);
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Fixed32, dest);
      global::ProtoBuf.ProtoWriter.WriteSingle(instance.Value, dest);
    }
    private static System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.UnitAffiliation,System.Single> Read(System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.UnitAffiliation,System.Single> instance, global::ProtoBuf.ProtoReader source)
    {
      TorlaNex.RocketBoy.Contracts.UnitAffiliation key = instance.Key;
      System.Single value = instance.Value;
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          key = (TorlaNex.RocketBoy.Contracts.UnitAffiliation)source.ReadInt32();
          break;
          case 2:
          value = source.ReadSingle();
          break;
          default:
          source.SkipField();
          break;
        }
      }
      return new System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.UnitAffiliation,System.Single>(key, value);
    }
    /// <summary>
    /// Key and value are both varints here, under tags 08 and 10, so key 2 with value 300 becomes
    /// 08 02 10 AC 02.
    /// </summary>
    private static void Write(System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.ItemRarity,System.Int32> instance, global::ProtoBuf.ProtoWriter dest)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32((int) instance.Key, dest);
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32(instance.Value, dest);
    }
    private static System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.ItemRarity,System.Int32> Read(System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.ItemRarity,System.Int32> instance, global::ProtoBuf.ProtoReader source)
    {
      TorlaNex.RocketBoy.Contracts.ItemRarity key = instance.Key;
      System.Int32 value = instance.Value;
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          key = (TorlaNex.RocketBoy.Contracts.ItemRarity)source.ReadInt32();
          break;
          case 2:
          value = source.ReadInt32();
          break;
          default:
          source.SkipField();
          break;
        }
      }
      return new System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.ItemRarity,System.Int32>(key, value);
    }
    /// <summary>
    /// The float value is fixed-width as in the other Single pairs; only the UnitStatType key is a
    /// varint, so key 5 always costs two bytes before the five-byte value field.
    /// </summary>
    private static void Write(System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.UnitStatType,System.Single> instance, global::ProtoBuf.ProtoWriter dest)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32((int) instance.Key, dest);
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Fixed32, dest);
      global::ProtoBuf.ProtoWriter.WriteSingle(instance.Value, dest);
    }
    private static System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.UnitStatType,System.Single> Read(System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.UnitStatType,System.Single> instance, global::ProtoBuf.ProtoReader source)
    {
      TorlaNex.RocketBoy.Contracts.UnitStatType key = instance.Key;
      System.Single value = instance.Value;
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          key = (TorlaNex.RocketBoy.Contracts.UnitStatType)source.ReadInt32();
          break;
          case 2:
          value = source.ReadSingle();
          break;
          default:
          source.SkipField();
          break;
        }
      }
      return new System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.UnitStatType,System.Single>(key, value);
    }
    /// <summary>
    /// The Int32 key is written only when non-zero, so a key of 0 produces no field 1; the UnitData
    /// value goes inside a nested block through the PurchasableItem overload.
    /// </summary>
    private static void Write(System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.UnitData> instance, global::ProtoBuf.ProtoWriter dest)
    {
      // A zero key still round-trips because the reader starts from instance.Key, which is 0 for a
      // default pair; a reader given a starting pair with another key would keep that key instead.
      if(instance.Key != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.Key, dest);
      }
      if(instance.Value != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoWriter.StartSubItem(instance.Value, dest);
        // The cast to PurchasableItem selects the base-type overload, so UnitData is written by
        // the same method as the other values this class casts the same way.
        Write((TorlaNex.RocketBoy.Contracts.PurchasableItem)instance.Value, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token2, dest);
      }
    }
    private static System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.UnitData> Read(System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.UnitData> instance, global::ProtoBuf.ProtoReader source)
    {
      System.Int32 key = instance.Key;
      TorlaNex.RocketBoy.Contracts.UnitData value = instance.Value;
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          key = source.ReadInt32();
          break;
          case 2:
          ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoReader.StartSubItem(source);
          // The current value is passed as a PurchasableItem and the result is cast back to
          // UnitData; if the base reader returns an object of another type the cast throws
          // InvalidCastException, while a null result passes through as null.
          value = (TorlaNex.RocketBoy.Contracts.UnitData)Read((TorlaNex.RocketBoy.Contracts.PurchasableItem)value, source);
          global::ProtoBuf.ProtoReader.EndSubItem(token2, source);
          break;
          default:
          source.SkipField();
          break;
        }
      }
      return new System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.UnitData>(key, value);
    }
    /// <summary>
    /// Same key rule as the UnitData pair, with zero keys omitted, but AchievementData has its own
    /// Write overload and is passed without a base-type cast.
    /// </summary>
    private static void Write(System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.AchievementData> instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.Key != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.Key, dest);
      }
      if(instance.Value != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoWriter.StartSubItem(instance.Value, dest);
        Write(instance.Value, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token2, dest);
      }
    }
    private static System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.AchievementData> Read(System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.AchievementData> instance, global::ProtoBuf.ProtoReader source)
    {
      System.Int32 key = instance.Key;
      TorlaNex.RocketBoy.Contracts.AchievementData value = instance.Value;
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          key = source.ReadInt32();
          break;
          case 2:
          ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoReader.StartSubItem(source);
          // No cast is needed because the AchievementData overload takes and returns that type
          // directly.
          value = Read(value, source);
          global::ProtoBuf.ProtoReader.EndSubItem(token2, source);
          break;
          default:
          source.SkipField();
          break;
        }
      }
      return new System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.AchievementData>(key, value);
    }
    /// <summary>
    /// MissionData follows the UnitData pattern: a zero key is omitted and the value is written
    /// through the PurchasableItem overload inside a tag-12 block.
    /// </summary>
    private static void Write(System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.MissionData> instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.Key != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.Key, dest);
      }
      if(instance.Value != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoWriter.StartSubItem(instance.Value, dest);
        Write((TorlaNex.RocketBoy.Contracts.PurchasableItem)instance.Value, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token2, dest);
      }
    }
    private static System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.MissionData> Read(System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.MissionData> instance, global::ProtoBuf.ProtoReader source)
    {
      System.Int32 key = instance.Key;
      TorlaNex.RocketBoy.Contracts.MissionData value = instance.Value;
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          key = source.ReadInt32();
          break;
          case 2:
          ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoReader.StartSubItem(source);
          // As with UnitData, the base reader's result is cast to MissionData, and that cast
          // throws if the object is of an incompatible type.
          value = (TorlaNex.RocketBoy.Contracts.MissionData)Read((TorlaNex.RocketBoy.Contracts.PurchasableItem)value, source);
          global::ProtoBuf.ProtoReader.EndSubItem(token2, source);
          break;
          default:
          source.SkipField();
          break;
        }
      }
      return new System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.MissionData>(key, value);
    }
    /// <summary>
    /// A pair with key 0 and a null LootTable writes nothing at all, and reads back as the starting
    /// pair, which is the default pair when a default is passed in.
    /// </summary>
    private static void Write(System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.LootTable> instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.Key != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.Key, dest);
      }
      if(instance.Value != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoWriter.StartSubItem(instance.Value, dest);
        Write(instance.Value, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token2, dest);
      }
    }
    private static System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.LootTable> Read(System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.LootTable> instance, global::ProtoBuf.ProtoReader source)
    {
      System.Int32 key = instance.Key;
      TorlaNex.RocketBoy.Contracts.LootTable value = instance.Value;
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          key = source.ReadInt32();
          break;
          case 2:
          ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoReader.StartSubItem(source);
          value = Read(value, source);
          global::ProtoBuf.ProtoReader.EndSubItem(token2, source);
          break;
          default:
          source.SkipField();
          break;
        }
      }
      return new System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.LootTable>(key, value);
    }
    /// <summary>
    /// PartyAuraData is also written through the PurchasableItem overload, with the non-zero key
    /// first under tag 08.
    /// </summary>
    private static void Write(System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.PartyAuraData> instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.Key != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.Key, dest);
      }
      if(instance.Value != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoWriter.StartSubItem(instance.Value, dest);
        Write((TorlaNex.RocketBoy.Contracts.PurchasableItem)instance.Value, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token2, dest);
      }
    }
    private static System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.PartyAuraData> Read(System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.PartyAuraData> instance, global::ProtoBuf.ProtoReader source)
    {
      System.Int32 key = instance.Key;
      TorlaNex.RocketBoy.Contracts.PartyAuraData value = instance.Value;
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          key = source.ReadInt32();
          break;
          case 2:
          ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoReader.StartSubItem(source);
          // The result of the base reader is cast back to PartyAuraData, so only objects of a
          // compatible type get through.
          value = (TorlaNex.RocketBoy.Contracts.PartyAuraData)Read((TorlaNex.RocketBoy.Contracts.PurchasableItem)value, source);
          global::ProtoBuf.ProtoReader.EndSubItem(token2, source);
          break;
          default:
          source.SkipField();
          break;
        }
      }
      return new System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.PartyAuraData>(key, value);
    }
    /// <summary>
    /// LootTableItem uses its own overload; key 7 with a null value writes just 08 07.
    /// </summary>
    private static void Write(System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.LootTableItem> instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.Key != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.Key, dest);
      }
      if(instance.Value != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoWriter.StartSubItem(instance.Value, dest);
        Write(instance.Value, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token2, dest);
      }
    }
    private static System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.LootTableItem> Read(System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.LootTableItem> instance, global::ProtoBuf.ProtoReader source)
    {
      System.Int32 key = instance.Key;
      TorlaNex.RocketBoy.Contracts.LootTableItem value = instance.Value;
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          key = source.ReadInt32();
          break;
          case 2:
          ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoReader.StartSubItem(source);
          value = Read(value, source);
          global::ProtoBuf.ProtoReader.EndSubItem(token2, source);
          break;
          default:
          source.SkipField();
          break;
        }
      }
      return new System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.LootTableItem>(key, value);
    }
    /// <summary>
    /// ShipData goes through the PurchasableItem overload like UnitData, MissionData, PartyAuraData
    /// and PurchasableItemCrate.
    /// </summary>
    private static void Write(System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.ShipData> instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.Key != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.Key, dest);
      }
      if(instance.Value != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoWriter.StartSubItem(instance.Value, dest);
        Write((TorlaNex.RocketBoy.Contracts.PurchasableItem)instance.Value, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token2, dest);
      }
    }
    private static System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.ShipData> Read(System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.ShipData> instance, global::ProtoBuf.ProtoReader source)
    {
      System.Int32 key = instance.Key;
      TorlaNex.RocketBoy.Contracts.ShipData value = instance.Value;
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          key = source.ReadInt32();
          break;
          case 2:
          ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoReader.StartSubItem(source);
          // The cast back to ShipData throws InvalidCastException if the base reader returns an
          // object of an incompatible type.
          value = (TorlaNex.RocketBoy.Contracts.ShipData)Read((TorlaNex.RocketBoy.Contracts.PurchasableItem)value, source);
          global::ProtoBuf.ProtoReader.EndSubItem(token2, source);
          break;
          default:
          source.SkipField();
          break;
        }
      }
      return new System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.ShipData>(key, value);
    }
    /// <summary>
    /// Quest uses its own Write overload; a zero key is omitted and a null Quest omits field 2.
    /// </summary>
    private static void Write(System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.Quest> instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.Key != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.Key, dest);
      }
      if(instance.Value != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoWriter.StartSubItem(instance.Value, dest);
        Write(instance.Value, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token2, dest);
      }
    }
    private static System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.Quest> Read(System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.Quest> instance, global::ProtoBuf.ProtoReader source)
    {
      System.Int32 key = instance.Key;
      TorlaNex.RocketBoy.Contracts.Quest value = instance.Value;
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          key = source.ReadInt32();
          break;
          case 2:
          ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoReader.StartSubItem(source);
          // Reading starts from the pair's current Quest, which is handed to the Quest overload,
          // and the object it returns becomes the value.
          value = Read(value, source);
          global::ProtoBuf.ProtoReader.EndSubItem(token2, source);
          break;
          default:
          source.SkipField();
          break;
        }
      }
      return new System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.Quest>(key, value);
    }
    /// <summary>
    /// DataDrivenAbility has its own overload; key 1 with an ability writes 08 01, then tag 12, the
    /// nested length, and the ability's own fields.
    /// </summary>
    private static void Write(System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbility> instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.Key != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.Key, dest);
      }
      if(instance.Value != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoWriter.StartSubItem(instance.Value, dest);
        Write(instance.Value, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token2, dest);
      }
    }
    private static System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbility> Read(System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbility> instance, global::ProtoBuf.ProtoReader source)
    {
      System.Int32 key = instance.Key;
      TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbility value = instance.Value;
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          key = source.ReadInt32();
          break;
          case 2:
          ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoReader.StartSubItem(source);
          value = Read(value, source);
          global::ProtoBuf.ProtoReader.EndSubItem(token2, source);
          break;
          default:
          source.SkipField();
          break;
        }
      }
      return new System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbility>(key, value);
    }
    /// <summary>
    /// PurchasableItemCrate is written through the PurchasableItem overload, with a zero key left
    /// out.
    /// </summary>
    private static void Write(System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.PurchasableItemCrate> instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.Key != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.Key, dest);
      }
      if(instance.Value != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoWriter.StartSubItem(instance.Value, dest);
        Write((TorlaNex.RocketBoy.Contracts.PurchasableItem)instance.Value, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token2, dest);
      }
    }
    private static System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.PurchasableItemCrate> Read(System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.PurchasableItemCrate> instance, global::ProtoBuf.ProtoReader source)
    {
      System.Int32 key = instance.Key;
      TorlaNex.RocketBoy.Contracts.PurchasableItemCrate value = instance.Value;
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          key = source.ReadInt32();
          break;
          case 2:
          ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoReader.StartSubItem(source);
          // The base reader's result is cast back to PurchasableItemCrate, so an object of an
          // incompatible type makes the cast throw.
          value = (TorlaNex.RocketBoy.Contracts.PurchasableItemCrate)Read((TorlaNex.RocketBoy.Contracts.PurchasableItem)value, source);
          global::ProtoBuf.ProtoReader.EndSubItem(token2, source);
          break;
          default:
          source.SkipField();
          break;
        }
      }
      return new System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.PurchasableItemCrate>(key, value);
    }
    /// <summary>
    /// DailyReward uses its own overload, with the same zero-key and null-value omissions as the
    /// other Int32-keyed message pairs.
    /// </summary>
    private static void Write(System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.DailyReward> instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.Key != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.Key, dest);
      }
      if(instance.Value != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoWriter.StartSubItem(instance.Value, dest);
        Write(instance.Value, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token2, dest);
      }
    }
    private static System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.DailyReward> Read(System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.DailyReward> instance, global::ProtoBuf.ProtoReader source)
    {
      System.Int32 key = instance.Key;
      TorlaNex.RocketBoy.Contracts.DailyReward value = instance.Value;
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          key = source.ReadInt32();
          break;
          case 2:
          ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoReader.StartSubItem(source);
          value = Read(value, source);
          global::ProtoBuf.ProtoReader.EndSubItem(token2, source);
          break;
          default:
          source.SkipField();
          break;
        }
      }
      return new System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.DailyReward>(key, value);
    }
    /// <summary>
    /// Both strings are optional and written only when non-null; an empty string still writes its
    /// tag and a zero length, 0A 00 for the key or 12 00 for the value.
    /// </summary>
    private static void Write(System.Collections.Generic.KeyValuePair<System.String,System.String> instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.Key != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(instance.Key, dest);
      }
      if(instance.Value != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(instance.Value, dest);
      }
    }
    private static System.Collections.Generic.KeyValuePair<System.String,System.String> Read(System.Collections.Generic.KeyValuePair<System.String,System.String> instance, global::ProtoBuf.ProtoReader source)
    {
      // Both locals fall back to "", so a null key or value, which Write leaves out, reads back as
      // an empty string, and neither part of the result is null.
      System.String key = instance.Key ?? "";
      System.String value = instance.Value ?? "";
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          key = source.ReadString();
          break;
          case 2:
          value = source.ReadString();
          break;
          default:
          source.SkipField();
          break;
        }
      }
      return new System.Collections.Generic.KeyValuePair<System.String,System.String>(key, value);
    }
    /// <summary>
    /// The RoomProperty key is always written, tag 08 even for zero, because it is an enum; the
    /// GenericMessageData value is nested under tag 12 only when non-null.
    /// </summary>
    private static void Write(System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.RoomProperty,TorlaNex.RocketBoy.Contracts.GenericMessageData> instance, global::ProtoBuf.ProtoWriter dest)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32((int) instance.Key, dest);
      if(instance.Value != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoWriter.StartSubItem(instance.Value, dest);
        Write(instance.Value, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token2, dest);
      }
    }
    private static System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.RoomProperty,TorlaNex.RocketBoy.Contracts.GenericMessageData> Read(System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.RoomProperty,TorlaNex.RocketBoy.Contracts.GenericMessageData> instance, global::ProtoBuf.ProtoReader source)
    {
      TorlaNex.RocketBoy.Contracts.RoomProperty key = instance.Key;
      TorlaNex.RocketBoy.Contracts.GenericMessageData value = instance.Value;
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          key = (TorlaNex.RocketBoy.Contracts.RoomProperty)source.ReadInt32();
          break;
          case 2:
          ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoReader.StartSubItem(source);
          value = Read(value, source);
          global::ProtoBuf.ProtoReader.EndSubItem(token2, source);
          break;
          default:
          source.SkipField();
          break;
        }
      }
      return new System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.RoomProperty,TorlaNex.RocketBoy.Contracts.GenericMessageData>(key, value);
    }
    /// <summary>
    /// The Guid key is always written, Guid.Empty included; BclHelpers writes it as its own
    /// length-delimited block, which is why its header uses WireType.String, tag 0A.
    /// </summary>
    private static void Write(System.Collections.Generic.KeyValuePair<System.Guid,TorlaNex.RocketBoy.Contracts.NetRoomPlayerData> instance, global::ProtoBuf.ProtoWriter dest)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
      global::ProtoBuf.BclHelpers.WriteGuid(instance.Key, dest);
      if(instance.Value != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoWriter.StartSubItem(instance.Value, dest);
        Write(instance.Value, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token2, dest);
      }
    }
    private static System.Collections.Generic.KeyValuePair<System.Guid,TorlaNex.RocketBoy.Contracts.NetRoomPlayerData> Read(System.Collections.Generic.KeyValuePair<System.Guid,TorlaNex.RocketBoy.Contracts.NetRoomPlayerData> instance, global::ProtoBuf.ProtoReader source)
    {
      System.Guid key = instance.Key;
      TorlaNex.RocketBoy.Contracts.NetRoomPlayerData value = instance.Value;
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          // ReadGuid decodes the block written by WriteGuid; with no field 1 the key stays
          // instance.Key, which is Guid.Empty for a default pair.
          key = global::ProtoBuf.BclHelpers.ReadGuid(source);
          break;
          case 2:
          ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoReader.StartSubItem(source);
          value = Read(value, source);
          global::ProtoBuf.ProtoReader.EndSubItem(token2, source);
          break;
          default:
          source.SkipField();
          break;
        }
      }
      return new System.Collections.Generic.KeyValuePair<System.Guid,TorlaNex.RocketBoy.Contracts.NetRoomPlayerData>(key, value);
    }
    /// <summary>
    /// Same layout as the RoomProperty pair, with PlayerProperty as the always-written enum key and
    /// a nested GenericMessageData value.
    /// </summary>
    private static void Write(System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.PlayerProperty,TorlaNex.RocketBoy.Contracts.GenericMessageData> instance, global::ProtoBuf.ProtoWriter dest)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32((int) instance.Key, dest);
      if(instance.Value != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoWriter.StartSubItem(instance.Value, dest);
        Write(instance.Value, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token2, dest);
      }
    }
    private static System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.PlayerProperty,TorlaNex.RocketBoy.Contracts.GenericMessageData> Read(System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.PlayerProperty,TorlaNex.RocketBoy.Contracts.GenericMessageData> instance, global::ProtoBuf.ProtoReader source)
    {
      TorlaNex.RocketBoy.Contracts.PlayerProperty key = instance.Key;
      TorlaNex.RocketBoy.Contracts.GenericMessageData value = instance.Value;
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          key = (TorlaNex.RocketBoy.Contracts.PlayerProperty)source.ReadInt32();
          break;
          case 2:
          ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoReader.StartSubItem(source);
          value = Read(value, source);
          global::ProtoBuf.ProtoReader.EndSubItem(token2, source);
          break;
          default:
          source.SkipField();
          break;
        }
      }
      return new System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.PlayerProperty,TorlaNex.RocketBoy.Contracts.GenericMessageData>(key, value);
    }
    /// <summary>
    /// The reader accepts the two fields in either order, but this writer always emits the Guid
    /// block first, then the LootedItem block when the value is non-null.
    /// </summary>
    private static void Write(System.Collections.Generic.KeyValuePair<System.Guid,TorlaNex.RocketBoy.Contracts.LootedItem> instance, global::ProtoBuf.ProtoWriter dest)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
      global::ProtoBuf.BclHelpers.WriteGuid(instance.Key, dest);
      if(instance.Value != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoWriter.StartSubItem(instance.Value, dest);
        Write(instance.Value, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token2, dest);
      }
    }
    private static System.Collections.Generic.KeyValuePair<System.Guid,TorlaNex.RocketBoy.Contracts.LootedItem> Read(System.Collections.Generic.KeyValuePair<System.Guid,TorlaNex.RocketBoy.Contracts.LootedItem> instance, global::ProtoBuf.ProtoReader source)
    {
      System.Guid key = instance.Key;
      TorlaNex.RocketBoy.Contracts.LootedItem value = instance.Value;
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          key = global::ProtoBuf.BclHelpers.ReadGuid(source);
          break;
          case 2:
          ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoReader.StartSubItem(source);
          value = Read(value, source);
          global::ProtoBuf.ProtoReader.EndSubItem(token2, source);
          break;
          default:
          source.SkipField();
          break;
        }
      }
      return new System.Collections.Generic.KeyValuePair<System.Guid,TorlaNex.RocketBoy.Contracts.LootedItem>(key, value);
    }
    /// <summary>
    /// PlayerUnitData uses its own overload; a zero key is left out, and a null value leaves out
    /// field 2.
    /// </summary>
    private static void Write(System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.PlayerUnitData> instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.Key != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.Key, dest);
      }
      if(instance.Value != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoWriter.StartSubItem(instance.Value, dest);
        Write(instance.Value, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token2, dest);
      }
    }
    private static System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.PlayerUnitData> Read(System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.PlayerUnitData> instance, global::ProtoBuf.ProtoReader source)
    {
      System.Int32 key = instance.Key;
      TorlaNex.RocketBoy.Contracts.PlayerUnitData value = instance.Value;
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          key = source.ReadInt32();
          break;
          case 2:
          ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoReader.StartSubItem(source);
          value = Read(value, source);
          global::ProtoBuf.ProtoReader.EndSubItem(token2, source);
          break;
          default:
          source.SkipField();
          break;
        }
      }
      return new System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.PlayerUnitData>(key, value);
    }
    /// <summary>
    /// Both fields are always written, so key 1 with value 250 becomes 08 01 10 FA 01, because 250
    /// = 122 + 128 and 122 with the continuation bit set is FA.
    /// </summary>
    private static void Write(System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.CurrencyType,System.Int32> instance, global::ProtoBuf.ProtoWriter dest)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32((int) instance.Key, dest);
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
      // A negative value such as -5 is written as a ten-byte varint and read back as -5.
      global::ProtoBuf.ProtoWriter.WriteInt32(instance.Value, dest);
    }
    private static System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.CurrencyType,System.Int32> Read(System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.CurrencyType,System.Int32> instance, global::ProtoBuf.ProtoReader source)
    {
      TorlaNex.RocketBoy.Contracts.CurrencyType key = instance.Key;
      System.Int32 value = instance.Value;
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          key = (TorlaNex.RocketBoy.Contracts.CurrencyType)source.ReadInt32();
          break;
          case 2:
          value = source.ReadInt32();
          break;
          default:
          source.SkipField();
          break;
        }
      }
      return new System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.CurrencyType,System.Int32>(key, value);
    }
    /// <summary>
    /// Both fields are omitted when zero: (0, 0) writes nothing, (0, 9) writes only 10 09, and (4,
    /// 0) writes only 08 04.
    /// </summary>
    private static void Write(System.Collections.Generic.KeyValuePair<System.Int32,System.Int32> instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.Key != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.Key, dest);
      }
      if(instance.Value != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.Value, dest);
      }
    }
    /// <summary>
    /// Missing fields keep the instance's key and value, so each of those examples reads back
    /// exactly when the starting pair is default; starting from (3, 3), an empty message would
    /// return (3, 3).
    /// </summary>
    private static System.Collections.Generic.KeyValuePair<System.Int32,System.Int32> Read(System.Collections.Generic.KeyValuePair<System.Int32,System.Int32> instance, global::ProtoBuf.ProtoReader source)
    {
      System.Int32 key = instance.Key;
      System.Int32 value = instance.Value;
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          key = source.ReadInt32();
          break;
          case 2:
          value = source.ReadInt32();
          break;
          default:
          source.SkipField();
          break;
        }
      }
      return new System.Collections.Generic.KeyValuePair<System.Int32,System.Int32>(key, value);
    }
    /// <summary>
    /// The DateTime value is written only when it differs from default(DateTime); DateTime
    /// comparison uses ticks and ignores Kind, so a zero-tick value of any Kind is left out.
    /// </summary>
    private static void Write(System.Collections.Generic.KeyValuePair<System.Int32,System.DateTime> instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.Key != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.Key, dest);
      }
      if(instance.Value != default(System.DateTime))
      {
        // BclHelpers writes the DateTime as a nested length-delimited block, hence the String wire
        // type and tag 12.
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.BclHelpers.WriteDateTime(instance.Value, dest);
      }
    }
    private static System.Collections.Generic.KeyValuePair<System.Int32,System.DateTime> Read(System.Collections.Generic.KeyValuePair<System.Int32,System.DateTime> instance, global::ProtoBuf.ProtoReader source)
    {
      System.Int32 key = instance.Key;
      System.DateTime value = instance.Value;
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          key = source.ReadInt32();
          break;
          case 2:
          // ReadDateTime decodes that block; if field 2 is absent the value stays instance.Value,
          // which for a default pair is default(DateTime), matching what Write omitted.
          value = global::ProtoBuf.BclHelpers.ReadDateTime(source);
          break;
          default:
          source.SkipField();
          break;
        }
      }
      return new System.Collections.Generic.KeyValuePair<System.Int32,System.DateTime>(key, value);
    }
    /// <summary>
    /// AbilityPerkSlot key and Int32 value are both always present, so key 0 with value 0 still
    /// writes 08 00 10 00.
    /// </summary>
    private static void Write(System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.AbilityPerkSlot,System.Int32> instance, global::ProtoBuf.ProtoWriter dest)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32((int) instance.Key, dest);
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32(instance.Value, dest);
    }
    private static System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.AbilityPerkSlot,System.Int32> Read(System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.AbilityPerkSlot,System.Int32> instance, global::ProtoBuf.ProtoReader source)
    {
      TorlaNex.RocketBoy.Contracts.AbilityPerkSlot key = instance.Key;
      System.Int32 value = instance.Value;
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          key = (TorlaNex.RocketBoy.Contracts.AbilityPerkSlot)source.ReadInt32();
          break;
          case 2:
          value = source.ReadInt32();
          break;
          default:
          source.SkipField();
          break;
        }
      }
      return new System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.AbilityPerkSlot,System.Int32>(key, value);
    }
    /// <summary>
    /// Unlike the other Int32-keyed pairs with a nested value, this one writes the key even when it
    /// is 0, so 08 00 appears before the QuestAction block.
    /// </summary>
    private static void Write(System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.QuestAction> instance, global::ProtoBuf.ProtoWriter dest)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32(instance.Key, dest);
      if(instance.Value != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoWriter.StartSubItem(instance.Value, dest);
        Write(instance.Value, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token2, dest);
      }
    }
    private static System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.QuestAction> Read(System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.QuestAction> instance, global::ProtoBuf.ProtoReader source)
    {
      System.Int32 key = instance.Key;
      TorlaNex.RocketBoy.Contracts.QuestAction value = instance.Value;
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          key = source.ReadInt32();
          break;
          case 2:
          ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoReader.StartSubItem(source);
          value = Read(value, source);
          global::ProtoBuf.ProtoReader.EndSubItem(token2, source);
          break;
          default:
          source.SkipField();
          break;
        }
      }
      return new System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.QuestAction>(key, value);
    }
    /// <summary>
    /// The key is always written; each bool becomes its own field 2 varint, true as 1 and false as
    /// 0, so [true, false] writes 10 01 10 00 rather than a packed block.
    /// </summary>
    private static void Write(System.Collections.Generic.KeyValuePair<System.Int32,List<System.Boolean>> instance, global::ProtoBuf.ProtoWriter dest)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32(instance.Key, dest);
      if(instance.Value != null)
      {
        List<System.Boolean> list2 = instance.Value;
        {
          foreach(System.Boolean item in list2)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteBoolean(item, dest);
          }
        }
      }
    }
    /// <summary>
    /// Reads both the repeated and the packed form of field 2, appending to the instance's list if
    /// it has one, so a list written in either style decodes to the same elements.
    /// </summary>
    private static System.Collections.Generic.KeyValuePair<System.Int32,List<System.Boolean>> Read(System.Collections.Generic.KeyValuePair<System.Int32,List<System.Boolean>> instance, global::ProtoBuf.ProtoReader source)
    {
      System.Int32 key = instance.Key;
      List<System.Boolean> value = instance.Value;
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        ProtoBuf.SubItemToken token;
        int fieldNumber;
        switch(num)
        {
          case 1:
          key = source.ReadInt32();
          break;
          case 2:
          List<System.Boolean> newList2;
          List<System.Boolean> oldList2 = newList2 = value;
          if(oldList2 == null) newList2 = new List<System.Boolean>();
          fieldNumber = source.FieldNumber;
          // Wire type String on field 2 means the bools come packed in one length-delimited block,
          // such as 12 02 01 00 for [true, false]; any other wire type means one bool per header.
          if(source.WireType == global::ProtoBuf.WireType.String)
          {
            token = global::ProtoBuf.ProtoReader.StartSubItem(source);
            // HasSubValue is true while bytes remain in the packed block and sets the varint wire
            // type for the next ReadBoolean; it turns false at the end of the block.
            while(global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
            {
              newList2.Add(source.ReadBoolean());
            }
            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
          }
          else
          {
    // Unpacked form: the first bool is read under the header already consumed, then
    // TryReadFieldHeader keeps reading while the next header is also field 2.
    do
    {
      newList2.Add(source.ReadBoolean());
    }
    while(source.TryReadFieldHeader(fieldNumber));
          }
    if(!ReferenceEquals(oldList2, newList2))
    {
      value = newList2;
    }
          break;
          default:
          source.SkipField();
          break;
        }
      }
      return new System.Collections.Generic.KeyValuePair<System.Int32,List<System.Boolean>>(key, value);
    }
    /// <summary>
    /// Same layout as the bool list, with each int as its own field 2 varint, so [1, 300] writes 10
    /// 01 10 AC 02 after the key.
    /// </summary>
    private static void Write(System.Collections.Generic.KeyValuePair<System.Int32,List<System.Int32>> instance, global::ProtoBuf.ProtoWriter dest)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32(instance.Key, dest);
      if(instance.Value != null)
      {
        List<System.Int32> list2 = instance.Value;
        {
          foreach(System.Int32 item in list2)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(item, dest);
          }
        }
      }
    }
    /// <summary>
    /// Packed and unpacked entries can be mixed in one message: each field 2 header runs case 2
    /// again and appends to the same list in arrival order.
    /// </summary>
    private static System.Collections.Generic.KeyValuePair<System.Int32,List<System.Int32>> Read(System.Collections.Generic.KeyValuePair<System.Int32,List<System.Int32>> instance, global::ProtoBuf.ProtoReader source)
    {
      System.Int32 key = instance.Key;
      List<System.Int32> value = instance.Value;
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        ProtoBuf.SubItemToken token;
        int fieldNumber;
        switch(num)
        {
          case 1:
          key = source.ReadInt32();
          break;
          case 2:
          List<System.Int32> newList2;
          List<System.Int32> oldList2 = newList2 = value;
          if(oldList2 == null) newList2 = new List<System.Int32>();
          fieldNumber = source.FieldNumber;
          // A packed block of ints holds the varints back to back, so [1, 300] arrives as 12 03 01
          // AC 02 and the HasSubValue loop reads two values.
          if(source.WireType == global::ProtoBuf.WireType.String)
          {
            token = global::ProtoBuf.ProtoReader.StartSubItem(source);
            while(global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
            {
              newList2.Add(source.ReadInt32());
            }
            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
          }
          else
          {
    do
    {
      newList2.Add(source.ReadInt32());
    }
    while(source.TryReadFieldHeader(fieldNumber));
          }
    if(!ReferenceEquals(oldList2, newList2))
    {
      value = newList2;
    }
          break;
          default:
          source.SkipField();
          break;
        }
      }
      return new System.Collections.Generic.KeyValuePair<System.Int32,List<System.Int32>>(key, value);
    }
    /// <summary>
    /// Each float is written as its own field 2 Fixed32 entry, tag 15 plus four bytes, so a list of
    /// n floats costs 5n bytes after the key.
    /// </summary>
    private static void Write(System.Collections.Generic.KeyValuePair<System.Int32,List<System.Single>> instance, global::ProtoBuf.ProtoWriter dest)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32(instance.Key, dest);
      if(instance.Value != null)
      {
        List<System.Single> list2 = instance.Value;
        {
          foreach(System.Single item in list2)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Fixed32, dest);
            global::ProtoBuf.ProtoWriter.WriteSingle(item, dest);
          }
        }
      }
    }
    private static System.Collections.Generic.KeyValuePair<System.Int32,List<System.Single>> Read(System.Collections.Generic.KeyValuePair<System.Int32,List<System.Single>> instance, global::ProtoBuf.ProtoReader source)
    {
      System.Int32 key = instance.Key;
      List<System.Single> value = instance.Value;
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        ProtoBuf.SubItemToken token;
        int fieldNumber;
        switch(num)
        {
          case 1:
          key = source.ReadInt32();
          break;
          case 2:
          List<System.Single> newList2;
          List<System.Single> oldList2 = newList2 = value;
          if(oldList2 == null) newList2 = new List<System.Single>();
          fieldNumber = source.FieldNumber;
          // In the packed form every float is four bytes, so a block of length 8 holds exactly two
          // values; HasSubValue is asked for Fixed32 so each ReadSingle takes four bytes.
          if(source.WireType == global::ProtoBuf.WireType.String)
          {
            token = global::ProtoBuf.ProtoReader.StartSubItem(source);
            while(global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Fixed32, source))
            {
              newList2.Add(source.ReadSingle());
            }
            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
          }
          else
          {
    // Unpacked floats arrive as separate tag-15 fields, and each ReadSingle here reads the four
    // bytes following its own header.
    do
    {
      newList2.Add(source.ReadSingle());
    }
    while(source.TryReadFieldHeader(fieldNumber));
          }
    if(!ReferenceEquals(oldList2, newList2))
    {
      value = newList2;
    }
          break;
          default:
          source.SkipField();
          break;
        }
      }
      return new System.Collections.Generic.KeyValuePair<System.Int32,List<System.Single>>(key, value);
    }
    /// <summary>
    /// DayOfWeek numbers run from Sunday as 0 to Saturday as 6, so Monday with true becomes 08 01
    /// 10 01 and Sunday with false becomes 08 00 10 00; both fields always appear.
    /// </summary>
    private static void Write(System.Collections.Generic.KeyValuePair<System.DayOfWeek,System.Boolean> instance, global::ProtoBuf.ProtoWriter dest)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32((int) instance.Key, dest);
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteBoolean(instance.Value, dest);
    }
    private static System.Collections.Generic.KeyValuePair<System.DayOfWeek,System.Boolean> Read(System.Collections.Generic.KeyValuePair<System.DayOfWeek,System.Boolean> instance, global::ProtoBuf.ProtoReader source)
    {
      System.DayOfWeek key = instance.Key;
      System.Boolean value = instance.Value;
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          key = (System.DayOfWeek)source.ReadInt32();
          break;
          case 2:
          value = source.ReadBoolean();
          break;
          default:
          source.SkipField();
          break;
        }
      }
      return new System.Collections.Generic.KeyValuePair<System.DayOfWeek,System.Boolean>(key, value);
    }
    /// <summary>
    /// System.DayOfWeek gets the same field 1 varint treatment as the enums above, so Saturday,
    /// number 6, becomes 08 06.
    /// </summary>
    private static void Write(System.DayOfWeek instance, global::ProtoBuf.ProtoWriter dest)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32((int) instance, dest);
    }
    private static System.DayOfWeek Read(System.DayOfWeek instance, global::ProtoBuf.ProtoReader source)
    {
      // The cast does not limit the number to 0 through 6, so a stored 9 comes back as
      // (DayOfWeek)9, which matches no named day.
      return (System.DayOfWeek)source.ReadInt32();
    }
  }

}

#pragma warning restore 1591, 0612, 3021
#endregion
