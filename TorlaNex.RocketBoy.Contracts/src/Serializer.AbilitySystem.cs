/*
 * Serializes the ability-system types to and from protobuf wire format for the Serializer type
 * model, with a static Write and Read overload per type that call each other for nested objects.
 * Writers emit only fields that differ from a skip value and wrap each child in a length-delimited
 * sub-message. Readers loop over field headers, create their object on first need, fill a passed
 * object in place and skip unknown fields. Actions are polymorphic: the base action writer wraps
 * each concrete action in a tag from 100 to 116, and the base action reader picks the type from
 * it. A writer and its reader must change together.
 */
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
    /// Writes an ability's fields 1 to 17 in ascending order, each only when it differs from its
    /// skip value, so the reader gets nothing for defaults and leaves its own values there. Fields
    /// 16 and 17 take two-byte headers: from field 16 on, the number shifted left by three (128) no
    /// longer fits in one varint byte, while lower fields take one byte.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbility instance, global::ProtoBuf.ProtoWriter dest)
    {
      // Only the exact DataDrivenAbility type is accepted. A derived object throws here, because
      // this writer knows no extra fields and the reader below only ever creates a plain
      // DataDrivenAbility.
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbility)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbility), instance.GetType());

      // Example: id 300 goes out as header 0x08 (field 1, varint) followed by AC 02. An id of 0
      // writes nothing, so a reader keeps whatever id the ability it fills already has, which for
      // a new one is the value its constructor leaves.
      if(instance.id != default(System.Int32))
      {
        // The reader's switch and its skip logic rely on both the field number and the wire type
        // given here, so changing either makes earlier data unreadable as this field.
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.id, dest);
      }
      // A null name is left out entirely; any other string is written under header 0x12 as a
      // length prefix followed by its UTF-8 bytes.
      if(instance.name != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(instance.name, dest);
      }
      // behaviors is skipped only at the enum's zero value and is otherwise written as its int.
      // Combined bits, if the enum uses them, travel as one number.
      if(instance.behaviors != default(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityBehavior))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32((int) instance.behaviors, dest);
      }
      // unitAction skips None (-1) rather than zero, so WEAPON (0) is written explicitly. This
      // also keeps None off the wire, where a negative int32 would cost ten varint bytes. A reader
      // that sees no field 4 keeps its own unitAction.
      if(instance.unitAction != TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityUnitAction.None)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32((int) instance.unitAction, dest);
      }
      // Floats go as Fixed32, four little-endian bytes: a cooldown of 1.5 is header 0x2D then 00
      // 00 C0 3F. Negative zero compares equal to zero and is dropped, while NaN compares unequal
      // and is written.
      if(instance.abilityCooldown != default(System.Single))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Fixed32, dest);
        global::ProtoBuf.ProtoWriter.WriteSingle(instance.abilityCooldown, dest);
      }
      // The default targeter is nested as a sub-message under header 0x32. StartSubItem and
      // EndSubItem bracket the call, so the length prefix covers exactly the bytes the targeter
      // writer emits.
      if(instance.defaultTargeter != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token6 = global::ProtoBuf.ProtoWriter.StartSubItem(instance.defaultTargeter, dest);
        Write(instance.defaultTargeter, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token6, dest);
      }
      // Booleans are written only when true, as varint 01 under header 0x38. False writes nothing
      // and leaves the reader's value unchanged.
      if(instance.autoTargetedAbility != default(System.Boolean))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteBoolean(instance.autoTargetedAbility, dest);
      }
      // priorityOffset can be negative, and a negative int32 is sign-extended to ten varint bytes:
      // -1 becomes FF FF FF FF FF FF FF FF FF 01 after header 0x40.
      if(instance.priorityOffset != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.priorityOffset, dest);
      }
      // agroDistanceOffset uses header 0x4D (field 9, Fixed32) and, like the cooldown, is dropped
      // at exactly zero.
      if(instance.agroDistanceOffset != default(System.Single))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Fixed32, dest);
        global::ProtoBuf.ProtoWriter.WriteSingle(instance.agroDistanceOffset, dest);
      }
      // Lists are not packed: each modifier gets its own header 0x52 and its own sub-message, in
      // list order. A null list and an empty list both write nothing, so a reader cannot tell them
      // apart and keeps whatever list it already has.
      if(instance.modifiers != null)
      {
        List<TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityModifier> list10 = instance.modifiers;
        {
          // foreach over the list throws InvalidOperationException if the list is changed while
          // the ability is being written.
          foreach(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityModifier item in list10)
          {
            // The header is written once per element, inside the loop, which makes this the
            // unpacked repeated form the reader's do-while expects.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token10 = global::ProtoBuf.ProtoWriter.StartSubItem(item, dest);
            Write(item, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token10, dest);
          }
        }
      }
      // specialData, callbacks, eligibility requirements, synergies and perks follow the same
      // repeated sub-message form under fields 11 to 15, with headers 0x5A, 0x62, 0x6A, 0x72 and
      // 0x7A.
      if(instance.specialData != null)
      {
        List<TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilitySpecialData> list11 = instance.specialData;
        {
          foreach(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilitySpecialData item in list11)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token11 = global::ProtoBuf.ProtoWriter.StartSubItem(item, dest);
            Write(item, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token11, dest);
          }
        }
      }
      // Each callback goes through the callback writer, which nests its action through the
      // polymorphic action writer. A callback's action therefore sits two sub-messages deep: one
      // for the callback field and one for the action's tag.
      if(instance.callbacks != null)
      {
        List<TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionCallback> list12 = instance.callbacks;
        {
          foreach(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionCallback item in list12)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token12 = global::ProtoBuf.ProtoWriter.StartSubItem(item, dest);
            Write(item, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token12, dest);
          }
        }
      }
      // Eligibility entries keep their list order on the wire, and the reader appends them in that
      // same order.
      if(instance.eligibilityRequirements != null)
      {
        List<TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityEligibility> list13 = instance.eligibilityRequirements;
        {
          foreach(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityEligibility item in list13)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token13 = global::ProtoBuf.ProtoWriter.StartSubItem(item, dest);
            Write(item, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token13, dest);
          }
        }
      }
      // A synergy holds only an ability id, yet each one still costs a header, a length byte and
      // its own inner field.
      if(instance.synergyAbilities != null)
      {
        List<TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilitySynergy> list14 = instance.synergyAbilities;
        {
          foreach(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilitySynergy item in list14)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(14, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token14 = global::ProtoBuf.ProtoWriter.StartSubItem(item, dest);
            Write(item, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token14, dest);
          }
        }
      }
      // perks uses the same perk writer as the modifier, modifier property, targeter and float
      // value lists, so a change to the perk layout changes the wire form of all of them.
      if(instance.perks != null)
      {
        List<TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityPerk> list15 = instance.perks;
        {
          foreach(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityPerk item in list15)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(15, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token15 = global::ProtoBuf.ProtoWriter.StartSubItem(item, dest);
            Write(item, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token15, dest);
          }
        }
      }
      // No member of this enum is declared, so its default is 0. A nonzero template is written
      // under the two-byte header 80 01 (field 16, varint).
      if(instance.userInterfaceTemplate != default(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenUnitAbilityUITemplate))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(16, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32((int) instance.userInterfaceTemplate, dest);
      }
      // vfxPrefabOverride skips -1 instead of zero, so 0 is a real value that is written (header
      // 88 01, then 00). Other negative values are written and take ten bytes.
      if(instance.vfxPrefabOverride != -1)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(17, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.vfxPrefabOverride, dest);
      }
    }
    /// <summary>
    /// Fills the passed ability, or a new one when null, from the current message and returns it.
    /// Fields absent from the message leave the object's values as they were, so reading into an
    /// existing ability merges into it rather than replacing it.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbility Read(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbility instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      // ReadFieldHeader returns 0 at the end of the current sub-message or stream, which ends the
      // loop. Fields may arrive in any order, and a repeated scalar field simply overwrites the
      // earlier value.
      while ((num = source.ReadFieldHeader()) > 0)
      {
        ProtoBuf.SubItemToken token;
        int fieldNumber;
        switch(num)
        {
          case 1:
          // Each case creates the ability on first need and records it with NoteObject before
          // filling it. The object therefore exists and is known to the reader even while nested
          // children are still being read.
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbility(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp1;
          // ReadInt32 decodes the varint as written, so AC 02 gives back 300.
          tmp1 = source.ReadInt32();
          instance.id = tmp1;
          break;
          case 2:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbility(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.String tmp2;
          tmp2 = source.ReadString();
          instance.name = tmp2;
          break;
          case 3:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbility(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityBehavior tmp3;
          // The raw int is cast without a range check, so a number the enum does not name still
          // becomes a value of that enum type.
          tmp3 = (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityBehavior)source.ReadInt32();
          instance.behaviors = tmp3;
          break;
          case 4:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbility(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityUnitAction tmp4;
          // A field 4 holding -1 decodes back to None, and WEAPON arrives as 0.
          tmp4 = (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityUnitAction)source.ReadInt32();
          instance.unitAction = tmp4;
          break;
          case 5:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbility(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Single tmp5;
          // ReadSingle takes four little-endian bytes, so 00 00 C0 3F gives 1.5.
          tmp5 = source.ReadSingle();
          instance.abilityCooldown = tmp5;
          break;
          case 6:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbility(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          // The existing targeter is passed to the targeter reader, which fills it in place. A new
          // one is created only if the ability had none.
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargeter newState6 = instance.defaultTargeter;
          // StartSubItem reads the length prefix and limits the nested reader to that many bytes.
          // EndSubItem checks that all of them were consumed before the outer loop goes on.
          ProtoBuf.SubItemToken token6 = global::ProtoBuf.ProtoReader.StartSubItem(source);
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargeter newObject6 = Read(newState6, source);
          global::ProtoBuf.ProtoReader.EndSubItem(token6, source);
          // The targeter reader never returns null, so this always assigns, either the same object
          // or the new one.
          if (newObject6 != null) instance.defaultTargeter = newObject6;
          break;
          case 7:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbility(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Boolean tmp7;
          tmp7 = source.ReadBoolean();
          // The writer sends this field only when it is true, so a false here can only come from
          // the ability's own value.
          instance.autoTargetedAbility = tmp7;
          break;
          case 8:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbility(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp8;
          tmp8 = source.ReadInt32();
          // A ten-byte varint from a negative priorityOffset reads back as the same negative int.
          instance.priorityOffset = tmp8;
          break;
          case 9:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbility(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Single tmp9;
          tmp9 = source.ReadSingle();
          instance.agroDistanceOffset = tmp9;
          break;
          case 10:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbility(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          List<TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityModifier> newList10;
          // The current list is reused when present, so reading into an ability that already has
          // modifiers appends to them instead of replacing them.
          List<TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityModifier> oldList10 = newList10 = instance.modifiers;
          // A new list is made only when the ability holds none.
          if(oldList10 == null) newList10 = new List<TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityModifier>();
          // Remembers field 10 so the loop below can take directly following repeats of it without
          // going back through the switch.
          fieldNumber = source.FieldNumber;

    do
    {
      token = global::ProtoBuf.ProtoReader.StartSubItem(source);
      // Each element is read into a fresh object (null state), so elements are always appended and
      // never merged into ones already in the list.
      newList10.Add(Read((AbilitySystem.DataDrivenAbilityModifier)null, source));
      global::ProtoBuf.ProtoReader.EndSubItem(token, source);
    }
    while(source.TryReadFieldHeader(fieldNumber));
    // Only a newly created list needs storing; a reused list already belongs to the ability.
    if(!ReferenceEquals(oldList10, newList10))
    {
      instance.modifiers = newList10;
    }
          break;
          case 11:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbility(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          List<TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilitySpecialData> newList11;
          List<TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilitySpecialData> oldList11 = newList11 = instance.specialData;
          if(oldList11 == null) newList11 = new List<TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilitySpecialData>();
          fieldNumber = source.FieldNumber;

    do
    {
      token = global::ProtoBuf.ProtoReader.StartSubItem(source);
      // Special data entries are read one per field 11 header and appended in wire order.
      newList11.Add(Read((AbilitySystem.DataDrivenAbilitySpecialData)null, source));
      global::ProtoBuf.ProtoReader.EndSubItem(token, source);
    }
    while(source.TryReadFieldHeader(fieldNumber));
    if(!ReferenceEquals(oldList11, newList11))
    {
      instance.specialData = newList11;
    }
          break;
          case 12:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbility(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          List<TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionCallback> newList12;
          List<TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionCallback> oldList12 = newList12 = instance.callbacks;
          if(oldList12 == null) newList12 = new List<TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionCallback>();
          fieldNumber = source.FieldNumber;

    do
    {
      token = global::ProtoBuf.ProtoReader.StartSubItem(source);
      // Callbacks decode through their own reader, whose action field in turn goes through the
      // polymorphic action reader.
      newList12.Add(Read((AbilitySystem.DataDrivenAbilityActionCallback)null, source));
      global::ProtoBuf.ProtoReader.EndSubItem(token, source);
    }
    while(source.TryReadFieldHeader(fieldNumber));
    if(!ReferenceEquals(oldList12, newList12))
    {
      instance.callbacks = newList12;
    }
          break;
          case 13:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbility(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          List<TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityEligibility> newList13;
          List<TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityEligibility> oldList13 = newList13 = instance.eligibilityRequirements;
          if(oldList13 == null) newList13 = new List<TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityEligibility>();
          fieldNumber = source.FieldNumber;

    do
    {
      token = global::ProtoBuf.ProtoReader.StartSubItem(source);
      // Eligibility entries come back in the order they were written, after any the ability
      // already holds.
      newList13.Add(Read((AbilitySystem.DataDrivenAbilityEligibility)null, source));
      global::ProtoBuf.ProtoReader.EndSubItem(token, source);
    }
    while(source.TryReadFieldHeader(fieldNumber));
    if(!ReferenceEquals(oldList13, newList13))
    {
      instance.eligibilityRequirements = newList13;
    }
          break;
          case 14:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbility(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          List<TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilitySynergy> newList14;
          List<TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilitySynergy> oldList14 = newList14 = instance.synergyAbilities;
          if(oldList14 == null) newList14 = new List<TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilitySynergy>();
          fieldNumber = source.FieldNumber;

    do
    {
      token = global::ProtoBuf.ProtoReader.StartSubItem(source);
      // A synergy sub-message with no fields still adds an entry, with its id left as a new
      // synergy has it.
      newList14.Add(Read((AbilitySystem.DataDrivenAbilitySynergy)null, source));
      global::ProtoBuf.ProtoReader.EndSubItem(token, source);
    }
    while(source.TryReadFieldHeader(fieldNumber));
    if(!ReferenceEquals(oldList14, newList14))
    {
      instance.synergyAbilities = newList14;
    }
          break;
          case 15:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbility(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          List<TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityPerk> newList15;
          List<TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityPerk> oldList15 = newList15 = instance.perks;
          if(oldList15 == null) newList15 = new List<TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityPerk>();
          fieldNumber = source.FieldNumber;

    do
    {
      token = global::ProtoBuf.ProtoReader.StartSubItem(source);
      // Perks read here land on the ability itself; perks of nested modifiers, properties,
      // targeters and float values go to those objects instead.
      newList15.Add(Read((AbilitySystem.DataDrivenAbilityPerk)null, source));
      global::ProtoBuf.ProtoReader.EndSubItem(token, source);
    }
    while(source.TryReadFieldHeader(fieldNumber));
    if(!ReferenceEquals(oldList15, newList15))
    {
      instance.perks = newList15;
    }
          break;
          case 16:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbility(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenUnitAbilityUITemplate tmp16;
          // Field 16 arrives under its two-byte header, and the int is cast to the template enum
          // without a check.
          tmp16 = (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenUnitAbilityUITemplate)source.ReadInt32();
          instance.userInterfaceTemplate = tmp16;
          break;
          case 17:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbility(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp17;
          tmp17 = source.ReadInt32();
          // A 0 read here is kept as a real override. The writer never sends -1, so that value can
          // only come from the ability itself.
          instance.vfxPrefabOverride = tmp17;
          break;
          default:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbility(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          // Unknown field numbers, e.g. from a sender with a newer layout, are skipped whole by
          // their wire type, after the ability has been created.
          source.SkipField();
          break;
        }
      }
      // An empty message still yields an ability, so a nested ability whose fields are all at skip
      // values reads back as an object, not null.
      if(instance == null) { instance = new AbilitySystem.DataDrivenAbility(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes an action polymorphically: its concrete type picks a tag from 100 to 116, and the
    /// action's own fields go into a sub-message under that tag. The base type has no fields of its
    /// own, so nothing else is written at this level.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionBase instance, global::ProtoBuf.ProtoWriter dest)
    {
      // The tests run in this order and the first match wins. A type derived from one of these
      // actions would match its parent's tag here and then throw at that parent writer's
      // exact-type check.
      if(instance is TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionAddMovementLock)
      {
        // Tag 100 with wire type String makes the header varint 802, bytes A2 06. The reader maps
        // exactly this tag to AddMovementLock.
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(100, global::ProtoBuf.WireType.String, dest);
        // No object is passed to StartSubItem for the tag wrapper. The field writers that call
        // this method have already passed the action when opening their own sub-message.
        global::ProtoBuf.SubItemToken token100 = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
        // The cast cannot fail, since the is test above has just passed.
        TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionAddMovementLock inst1 = (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionAddMovementLock)instance;
        Write(inst1, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token100, dest);
      }
      else if(instance is TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionApplyModifier)
      {
        // Tag 101 (header AA 06) marks ApplyModifier. CreateModifierArea's reader depends on its
        // nested action arriving under this tag.
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(101, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token101 = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
        TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionApplyModifier inst2 = (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionApplyModifier)instance;
        Write(inst2, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token101, dest);
      }
      else if(instance is TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionRemoveModifier)
      {
        // Tag 102 marks RemoveModifier, whose fields match ApplyModifier's, so this tag is all
        // that tells the two apart on the wire.
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(102, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token102 = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
        TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionRemoveModifier inst3 = (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionRemoveModifier)instance;
        Write(inst3, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token102, dest);
      }
      else if(instance is TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionSpawnUnit)
      {
        // Tag 103 marks SpawnUnit.
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(103, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token103 = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
        TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionSpawnUnit inst4 = (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionSpawnUnit)instance;
        Write(inst4, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token103, dest);
      }
      else if(instance is TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionDelayedAction)
      {
        // Tag 104 marks DelayedAction, whose own nested action comes back into this method, so
        // actions can nest to any depth.
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(104, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token104 = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
        TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionDelayedAction inst5 = (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionDelayedAction)instance;
        Write(inst5, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token104, dest);
      }
      else if(instance is TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionLookAt)
      {
        // Tag 105 marks LookAt.
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(105, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token105 = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
        TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionLookAt inst6 = (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionLookAt)instance;
        Write(inst6, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token105, dest);
      }
      else if(instance is TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionSetTargets)
      {
        // Tag 106 marks SetTargets.
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(106, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token106 = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
        TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionSetTargets inst7 = (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionSetTargets)instance;
        Write(inst7, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token106, dest);
      }
      else if(instance is TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionTeleportUnit)
      {
        // Tag 107 marks TeleportUnit.
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(107, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token107 = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
        TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionTeleportUnit inst8 = (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionTeleportUnit)instance;
        Write(inst8, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token107, dest);
      }
      else if(instance is TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionDelayedAnimationAction)
      {
        // Tag 108 marks DelayedAnimationAction, which, like DelayedAction, nests another action
        // through this method.
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(108, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token108 = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
        TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionDelayedAnimationAction inst9 = (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionDelayedAnimationAction)instance;
        Write(inst9, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token108, dest);
      }
      else if(instance is TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionChargeMovement)
      {
        // Tag 109 marks ChargeMovement.
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(109, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token109 = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
        TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionChargeMovement inst10 = (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionChargeMovement)instance;
        Write(inst10, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token109, dest);
      }
      else if(instance is TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionCreateModifierArea)
      {
        // Tag 110 marks CreateModifierArea, which nests an ApplyModifier through this method under
        // tag 101.
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(110, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token110 = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
        TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionCreateModifierArea inst11 = (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionCreateModifierArea)instance;
        Write(inst11, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token110, dest);
      }
      else if(instance is TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionDodgeUnit)
      {
        // Tag 111 marks DodgeUnit.
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(111, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token111 = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
        TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionDodgeUnit inst12 = (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionDodgeUnit)instance;
        Write(inst12, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token111, dest);
      }
      else if(instance is TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionAnimationParameterAction)
      {
        // Tag 112 marks AnimationParameterAction.
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(112, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token112 = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
        TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionAnimationParameterAction inst13 = (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionAnimationParameterAction)instance;
        Write(inst13, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token112, dest);
      }
      else if(instance is TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionRemoveMovementLock)
      {
        // Tag 113 marks RemoveMovementLock, which is laid out like AddMovementLock (tag 100).
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(113, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token113 = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
        TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionRemoveMovementLock inst14 = (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionRemoveMovementLock)instance;
        Write(inst14, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token113, dest);
      }
      else if(instance is TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionDebugLog)
      {
        // Tag 114 marks DebugLog.
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(114, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token114 = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
        TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionDebugLog inst15 = (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionDebugLog)instance;
        Write(inst15, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token114, dest);
      }
      else if(instance is TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionSwapSkin)
      {
        // Tag 115 marks SwapSkin.
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(115, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token115 = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
        TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionSwapSkin inst16 = (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionSwapSkin)instance;
        Write(inst16, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token115, dest);
      }
      else if(instance is TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionSwapAbility)
      {
        // Tag 116 marks SwapAbility. Its header is A2 07, 128 above tag 100's A2 06 in the first
        // byte's carry.
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(116, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token116 = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
        TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionSwapAbility inst17 = (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionSwapAbility)instance;
        Write(inst17, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token116, dest);
      }
      else if(!(instance is TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionAddMovementLock) && !(instance is TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionApplyModifier) && !(instance is TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionRemoveModifier) && !(instance is TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionSpawnUnit) && !(instance is TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionDelayedAction) && !(instance is TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionLookAt) && !(instance is TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionSetTargets) && !(instance is TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionTeleportUnit) && !(instance is TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionDelayedAnimationAction) && !(instance is TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionChargeMovement) && !(instance is TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionCreateModifierArea) && !(instance is TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionDodgeUnit) && !(instance is TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionAnimationParameterAction) && !(instance is TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionRemoveMovementLock) && !(instance is TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionDebugLog) && !(instance is TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionSwapSkin) && !(instance is TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionSwapAbility))
      {
        // Reached only by a plain base action or an action type with no tag. A plain base writes
        // nothing here and leaves an empty sub-message that reads back as a base action; any other
        // type throws, because the reader could not recreate it.
        if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionBase)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionBase), instance.GetType());
      }
      {
      }
    }
    /// <summary>
    /// Rebuilds an action from its subtype tag: each tag from 100 to 116 names one concrete type,
    /// whose reader then handles the sub-message under that tag. With no tag, or only unknown
    /// fields, a plain DataDrivenAbilityActionBase comes back.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionBase Read(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionBase instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      // A well-formed action carries one tag. If several appear, each converts the object in turn
      // and the last one decides the type.
      while ((num = source.ReadFieldHeader()) > 0)
      {
        ProtoBuf.SubItemToken token;
        switch(num)
        {
          case 100:
          // When the caller passed an action of another type, e.g. a DelayedAction that already
          // held a LookAt now receiving tag 100, a new AddMovementLock is created and Merge
          // carries the old object's state into it, because an object's type cannot change in
          // place.
          if(instance != null && !(instance is TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionAddMovementLock))
          {
            TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionAddMovementLock created100 = new TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionAddMovementLock();
            // The replacement is recorded with the reader before the merge, like every object
            // created during a read.
            global::ProtoBuf.ProtoReader.NoteObject(created100, source);
            // Merge works through the reader's model and returns the target object, which then
            // stands in for the old action.
            instance = (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionBase)ProtoBuf.ProtoReader.Merge(source, instance, created100);
          }
          // If instance is still null the cast gives null and the AddMovementLock reader creates
          // the object itself; if it already is an AddMovementLock it is filled in place.
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionAddMovementLock newState100 = (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionAddMovementLock)instance;
          // The sub-message under the tag is opened here, so the subtype reader sees only the
          // subtype's own fields.
          token = global::ProtoBuf.ProtoReader.StartSubItem(source);
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionAddMovementLock newObject100 = Read(newState100, source);
          global::ProtoBuf.ProtoReader.EndSubItem(token, source);
          // The subtype reader's result becomes the action for the rest of the loop and for the
          // caller.
          instance = newObject100;
          break;
          case 101:
          // Tag 101 converts or fills an ApplyModifier the same way tag 100 does for
          // AddMovementLock.
          if(instance != null && !(instance is TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionApplyModifier))
          {
            TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionApplyModifier created101 = new TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionApplyModifier();
            global::ProtoBuf.ProtoReader.NoteObject(created101, source);
            instance = (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionBase)ProtoBuf.ProtoReader.Merge(source, instance, created101);
          }
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionApplyModifier newState101 = (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionApplyModifier)instance;
          token = global::ProtoBuf.ProtoReader.StartSubItem(source);
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionApplyModifier newObject101 = Read(newState101, source);
          global::ProtoBuf.ProtoReader.EndSubItem(token, source);
          instance = newObject101;
          break;
          case 102:
          // Tag 102 yields RemoveModifier; an ApplyModifier held by the caller would be merged
          // into a new RemoveModifier here.
          if(instance != null && !(instance is TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionRemoveModifier))
          {
            TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionRemoveModifier created102 = new TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionRemoveModifier();
            global::ProtoBuf.ProtoReader.NoteObject(created102, source);
            instance = (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionBase)ProtoBuf.ProtoReader.Merge(source, instance, created102);
          }
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionRemoveModifier newState102 = (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionRemoveModifier)instance;
          token = global::ProtoBuf.ProtoReader.StartSubItem(source);
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionRemoveModifier newObject102 = Read(newState102, source);
          global::ProtoBuf.ProtoReader.EndSubItem(token, source);
          instance = newObject102;
          break;
          case 103:
          // Tag 103 yields SpawnUnit.
          if(instance != null && !(instance is TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionSpawnUnit))
          {
            TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionSpawnUnit created103 = new TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionSpawnUnit();
            global::ProtoBuf.ProtoReader.NoteObject(created103, source);
            instance = (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionBase)ProtoBuf.ProtoReader.Merge(source, instance, created103);
          }
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionSpawnUnit newState103 = (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionSpawnUnit)instance;
          token = global::ProtoBuf.ProtoReader.StartSubItem(source);
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionSpawnUnit newObject103 = Read(newState103, source);
          global::ProtoBuf.ProtoReader.EndSubItem(token, source);
          instance = newObject103;
          break;
          case 104:
          // Tag 104 yields DelayedAction; reading its nested action re-enters this method one
          // level deeper.
          if(instance != null && !(instance is TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionDelayedAction))
          {
            TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionDelayedAction created104 = new TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionDelayedAction();
            global::ProtoBuf.ProtoReader.NoteObject(created104, source);
            instance = (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionBase)ProtoBuf.ProtoReader.Merge(source, instance, created104);
          }
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionDelayedAction newState104 = (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionDelayedAction)instance;
          token = global::ProtoBuf.ProtoReader.StartSubItem(source);
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionDelayedAction newObject104 = Read(newState104, source);
          global::ProtoBuf.ProtoReader.EndSubItem(token, source);
          instance = newObject104;
          break;
          case 105:
          // Tag 105 yields LookAt.
          if(instance != null && !(instance is TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionLookAt))
          {
            TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionLookAt created105 = new TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionLookAt();
            global::ProtoBuf.ProtoReader.NoteObject(created105, source);
            instance = (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionBase)ProtoBuf.ProtoReader.Merge(source, instance, created105);
          }
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionLookAt newState105 = (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionLookAt)instance;
          token = global::ProtoBuf.ProtoReader.StartSubItem(source);
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionLookAt newObject105 = Read(newState105, source);
          global::ProtoBuf.ProtoReader.EndSubItem(token, source);
          instance = newObject105;
          break;
          case 106:
          // Tag 106 yields SetTargets.
          if(instance != null && !(instance is TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionSetTargets))
          {
            TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionSetTargets created106 = new TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionSetTargets();
            global::ProtoBuf.ProtoReader.NoteObject(created106, source);
            instance = (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionBase)ProtoBuf.ProtoReader.Merge(source, instance, created106);
          }
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionSetTargets newState106 = (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionSetTargets)instance;
          token = global::ProtoBuf.ProtoReader.StartSubItem(source);
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionSetTargets newObject106 = Read(newState106, source);
          global::ProtoBuf.ProtoReader.EndSubItem(token, source);
          instance = newObject106;
          break;
          case 107:
          // Tag 107 yields TeleportUnit.
          if(instance != null && !(instance is TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionTeleportUnit))
          {
            TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionTeleportUnit created107 = new TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionTeleportUnit();
            global::ProtoBuf.ProtoReader.NoteObject(created107, source);
            instance = (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionBase)ProtoBuf.ProtoReader.Merge(source, instance, created107);
          }
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionTeleportUnit newState107 = (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionTeleportUnit)instance;
          token = global::ProtoBuf.ProtoReader.StartSubItem(source);
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionTeleportUnit newObject107 = Read(newState107, source);
          global::ProtoBuf.ProtoReader.EndSubItem(token, source);
          instance = newObject107;
          break;
          case 108:
          // Tag 108 yields DelayedAnimationAction, which also re-enters this method for its nested
          // action.
          if(instance != null && !(instance is TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionDelayedAnimationAction))
          {
            TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionDelayedAnimationAction created108 = new TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionDelayedAnimationAction();
            global::ProtoBuf.ProtoReader.NoteObject(created108, source);
            instance = (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionBase)ProtoBuf.ProtoReader.Merge(source, instance, created108);
          }
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionDelayedAnimationAction newState108 = (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionDelayedAnimationAction)instance;
          token = global::ProtoBuf.ProtoReader.StartSubItem(source);
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionDelayedAnimationAction newObject108 = Read(newState108, source);
          global::ProtoBuf.ProtoReader.EndSubItem(token, source);
          instance = newObject108;
          break;
          case 109:
          // Tag 109 yields ChargeMovement.
          if(instance != null && !(instance is TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionChargeMovement))
          {
            TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionChargeMovement created109 = new TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionChargeMovement();
            global::ProtoBuf.ProtoReader.NoteObject(created109, source);
            instance = (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionBase)ProtoBuf.ProtoReader.Merge(source, instance, created109);
          }
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionChargeMovement newState109 = (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionChargeMovement)instance;
          token = global::ProtoBuf.ProtoReader.StartSubItem(source);
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionChargeMovement newObject109 = Read(newState109, source);
          global::ProtoBuf.ProtoReader.EndSubItem(token, source);
          instance = newObject109;
          break;
          case 110:
          // Tag 110 yields CreateModifierArea, whose applyAction comes back through this method
          // and must resolve to tag 101.
          if(instance != null && !(instance is TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionCreateModifierArea))
          {
            TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionCreateModifierArea created110 = new TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionCreateModifierArea();
            global::ProtoBuf.ProtoReader.NoteObject(created110, source);
            instance = (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionBase)ProtoBuf.ProtoReader.Merge(source, instance, created110);
          }
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionCreateModifierArea newState110 = (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionCreateModifierArea)instance;
          token = global::ProtoBuf.ProtoReader.StartSubItem(source);
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionCreateModifierArea newObject110 = Read(newState110, source);
          global::ProtoBuf.ProtoReader.EndSubItem(token, source);
          instance = newObject110;
          break;
          case 111:
          // Tag 111 yields DodgeUnit.
          if(instance != null && !(instance is TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionDodgeUnit))
          {
            TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionDodgeUnit created111 = new TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionDodgeUnit();
            global::ProtoBuf.ProtoReader.NoteObject(created111, source);
            instance = (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionBase)ProtoBuf.ProtoReader.Merge(source, instance, created111);
          }
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionDodgeUnit newState111 = (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionDodgeUnit)instance;
          token = global::ProtoBuf.ProtoReader.StartSubItem(source);
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionDodgeUnit newObject111 = Read(newState111, source);
          global::ProtoBuf.ProtoReader.EndSubItem(token, source);
          instance = newObject111;
          break;
          case 112:
          // Tag 112 yields AnimationParameterAction.
          if(instance != null && !(instance is TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionAnimationParameterAction))
          {
            TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionAnimationParameterAction created112 = new TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionAnimationParameterAction();
            global::ProtoBuf.ProtoReader.NoteObject(created112, source);
            instance = (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionBase)ProtoBuf.ProtoReader.Merge(source, instance, created112);
          }
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionAnimationParameterAction newState112 = (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionAnimationParameterAction)instance;
          token = global::ProtoBuf.ProtoReader.StartSubItem(source);
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionAnimationParameterAction newObject112 = Read(newState112, source);
          global::ProtoBuf.ProtoReader.EndSubItem(token, source);
          instance = newObject112;
          break;
          case 113:
          // Tag 113 yields RemoveMovementLock.
          if(instance != null && !(instance is TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionRemoveMovementLock))
          {
            TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionRemoveMovementLock created113 = new TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionRemoveMovementLock();
            global::ProtoBuf.ProtoReader.NoteObject(created113, source);
            instance = (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionBase)ProtoBuf.ProtoReader.Merge(source, instance, created113);
          }
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionRemoveMovementLock newState113 = (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionRemoveMovementLock)instance;
          token = global::ProtoBuf.ProtoReader.StartSubItem(source);
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionRemoveMovementLock newObject113 = Read(newState113, source);
          global::ProtoBuf.ProtoReader.EndSubItem(token, source);
          instance = newObject113;
          break;
          case 114:
          // Tag 114 yields DebugLog.
          if(instance != null && !(instance is TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionDebugLog))
          {
            TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionDebugLog created114 = new TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionDebugLog();
            global::ProtoBuf.ProtoReader.NoteObject(created114, source);
            instance = (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionBase)ProtoBuf.ProtoReader.Merge(source, instance, created114);
          }
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionDebugLog newState114 = (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionDebugLog)instance;
          token = global::ProtoBuf.ProtoReader.StartSubItem(source);
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionDebugLog newObject114 = Read(newState114, source);
          global::ProtoBuf.ProtoReader.EndSubItem(token, source);
          instance = newObject114;
          break;
          case 115:
          // Tag 115 yields SwapSkin.
          if(instance != null && !(instance is TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionSwapSkin))
          {
            TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionSwapSkin created115 = new TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionSwapSkin();
            global::ProtoBuf.ProtoReader.NoteObject(created115, source);
            instance = (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionBase)ProtoBuf.ProtoReader.Merge(source, instance, created115);
          }
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionSwapSkin newState115 = (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionSwapSkin)instance;
          token = global::ProtoBuf.ProtoReader.StartSubItem(source);
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionSwapSkin newObject115 = Read(newState115, source);
          global::ProtoBuf.ProtoReader.EndSubItem(token, source);
          instance = newObject115;
          break;
          case 116:
          // Tag 116 yields SwapAbility, the highest tag the writer uses.
          if(instance != null && !(instance is TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionSwapAbility))
          {
            TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionSwapAbility created116 = new TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionSwapAbility();
            global::ProtoBuf.ProtoReader.NoteObject(created116, source);
            instance = (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionBase)ProtoBuf.ProtoReader.Merge(source, instance, created116);
          }
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionSwapAbility newState116 = (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionSwapAbility)instance;
          token = global::ProtoBuf.ProtoReader.StartSubItem(source);
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionSwapAbility newObject116 = Read(newState116, source);
          global::ProtoBuf.ProtoReader.EndSubItem(token, source);
          instance = newObject116;
          break;
          default:
          // Any field other than the known tags is skipped, after making sure an object exists so
          // the method can still return one.
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionBase(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      // With no tag at all the result is a bare base action, which CreateModifierArea's reader
      // would then fail to cast to ApplyModifier.
      if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionBase(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes an AddMovementLock's own fields; the base action writer has already written tag 100
    /// and opened the sub-message these bytes go into.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionAddMovementLock instance, global::ProtoBuf.ProtoWriter dest)
    {
      // A type derived from AddMovementLock matches the base writer's first test and is then
      // rejected here with an exception.
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionAddMovementLock)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionAddMovementLock), instance.GetType());

      // Only the lock string is written, under header 0x0A. A null lock string leaves the
      // sub-message empty, which reads back as an AddMovementLock with no lock string set.
      if(instance.lockString != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(instance.lockString, dest);
      }
    }
    /// <summary>
    /// Reads an AddMovementLock sub-message: field 1 is the lock string, and any other field is
    /// skipped.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionAddMovementLock Read(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionAddMovementLock instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionAddMovementLock(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.String tmp1;
          tmp1 = source.ReadString();
          // A repeated field 1 keeps the last string read.
          instance.lockString = tmp1;
          break;
          default:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionAddMovementLock(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      // An empty sub-message under tag 100 still yields an AddMovementLock.
      if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionAddMovementLock(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes the animation parameter's name, int value and duration as fields 1 to 3, skipping a
    /// null name, a 0 value and a 0 duration.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionAnimationParameterAction instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionAnimationParameterAction)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionAnimationParameterAction), instance.GetType());

      if(instance.parameterName != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(instance.parameterName, dest);
      }
      // parameterValue 5 is written as 10 05 (field 2, varint). A value of 0 is not written, so 0
      // and an absent value read back the same.
      if(instance.parameterValue != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.parameterValue, dest);
      }
      // duration 2.0 is written as 1D 00 00 00 40.
      if(instance.duration != default(System.Single))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Fixed32, dest);
        global::ProtoBuf.ProtoWriter.WriteSingle(instance.duration, dest);
      }
    }
    /// <summary>
    /// Reads the three fields, in any order, into the passed action or a new one.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionAnimationParameterAction Read(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionAnimationParameterAction instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionAnimationParameterAction(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.String tmp1;
          tmp1 = source.ReadString();
          instance.parameterName = tmp1;
          break;
          case 2:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionAnimationParameterAction(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp2;
          tmp2 = source.ReadInt32();
          // The int comes back as written, including negative values sent as ten-byte varints.
          instance.parameterValue = tmp2;
          break;
          case 3:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionAnimationParameterAction(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Single tmp3;
          tmp3 = source.ReadSingle();
          instance.duration = tmp3;
          break;
          default:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionAnimationParameterAction(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionAnimationParameterAction(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes the modifier name and, when set, the targeter under field 2 (header 0x12), using the
    /// same targeter writer as abilities and other actions.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionApplyModifier instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionApplyModifier)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionApplyModifier), instance.GetType());

      if(instance.modifierName != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(instance.modifierName, dest);
      }
      // A null target writes nothing, so a reader keeps any target the object already holds.
      if(instance.target != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoWriter.StartSubItem(instance.target, dest);
        Write(instance.target, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token2, dest);
      }
    }
    /// <summary>
    /// Reads the modifier name and target; the target is filled in place when the action already
    /// has one.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionApplyModifier Read(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionApplyModifier instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionApplyModifier(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.String tmp1;
          tmp1 = source.ReadString();
          // The string is decoded as UTF-8 from the length-prefixed field.
          instance.modifierName = tmp1;
          break;
          case 2:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionApplyModifier(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargeter newState2 = instance.target;
          ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoReader.StartSubItem(source);
          // The target reader fills the existing targeter or creates one, and never returns null.
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargeter newObject2 = Read(newState2, source);
          global::ProtoBuf.ProtoReader.EndSubItem(token2, source);
          if (newObject2 != null) instance.target = newObject2;
          break;
          default:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionApplyModifier(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionApplyModifier(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes a charge movement: look targeter, distance, stop-on-hit flag, stun duration and stun
    /// hit layers as fields 1 to 5.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionChargeMovement instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionChargeMovement)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionChargeMovement), instance.GetType());

      if(instance.lookTargeter != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token1 = global::ProtoBuf.ProtoWriter.StartSubItem(instance.lookTargeter, dest);
        Write(instance.lookTargeter, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token1, dest);
      }
      // distance 1.0 goes as 15 00 00 80 3F; 0 is skipped.
      if(instance.distance != default(System.Single))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Fixed32, dest);
        global::ProtoBuf.ProtoWriter.WriteSingle(instance.distance, dest);
      }
      // stopOnHitTarget goes as 18 01 when true and not at all when false.
      if(instance.stopOnHitTarget != default(System.Boolean))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteBoolean(instance.stopOnHitTarget, dest);
      }
      if(instance.stunDuration != default(System.Single))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Fixed32, dest);
        global::ProtoBuf.ProtoWriter.WriteSingle(instance.stunDuration, dest);
      }
      // stunHitLayers are written unpacked: each int gets header 0x28 and its varint, so layers
      // {8, 9} become 28 08 28 09. A null or empty list writes nothing.
      if(instance.stunHitLayers != null)
      {
        List<System.Int32> list5 = instance.stunHitLayers;
        {
          foreach(System.Int32 item in list5)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(item, dest);
          }
        }
      }
    }
    /// <summary>
    /// Reads a charge movement; its layer list accepts both the unpacked form the writer uses and
    /// the packed form.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionChargeMovement Read(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionChargeMovement instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        ProtoBuf.SubItemToken token;
        int fieldNumber;
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionChargeMovement(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargeter newState1 = instance.lookTargeter;
          ProtoBuf.SubItemToken token1 = global::ProtoBuf.ProtoReader.StartSubItem(source);
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargeter newObject1 = Read(newState1, source);
          global::ProtoBuf.ProtoReader.EndSubItem(token1, source);
          if (newObject1 != null) instance.lookTargeter = newObject1;
          break;
          case 2:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionChargeMovement(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Single tmp2;
          tmp2 = source.ReadSingle();
          instance.distance = tmp2;
          break;
          case 3:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionChargeMovement(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Boolean tmp3;
          tmp3 = source.ReadBoolean();
          instance.stopOnHitTarget = tmp3;
          break;
          case 4:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionChargeMovement(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Single tmp4;
          tmp4 = source.ReadSingle();
          instance.stunDuration = tmp4;
          break;
          case 5:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionChargeMovement(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          List<System.Int32> newList5;
          // An existing layer list is reused, so layers already on the object stay and new ones
          // are appended after them.
          List<System.Int32> oldList5 = newList5 = instance.stunHitLayers;
          if(oldList5 == null) newList5 = new List<System.Int32>();
          fieldNumber = source.FieldNumber;
          // Wire type String here means a packed block, with all values in one length-prefixed
          // run. Any other wire type means one value per header, handled in the else branch.
          if(source.WireType == global::ProtoBuf.WireType.String)
          {
            token = global::ProtoBuf.ProtoReader.StartSubItem(source);
            // HasSubValue stays true while bytes remain in the block; e.g. the block 2A 02 08 09
            // adds 8 and then 9.
            while(global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
            {
              newList5.Add(source.ReadInt32());
            }
            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
          }
          else
          {
    // Unpacked entries: the header already read supplies the first value, and TryReadFieldHeader
    // pulls further field 5 entries while they directly follow.
    do
    {
      newList5.Add(source.ReadInt32());
    }
    while(source.TryReadFieldHeader(fieldNumber));
          }
    // Either branch may have filled a new list, which is stored only when the object had none.
    if(!ReferenceEquals(oldList5, newList5))
    {
      instance.stunHitLayers = newList5;
    }
          break;
          default:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionChargeMovement(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionChargeMovement(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes a modifier area: the apply action under field 1, then duration and tick rate as
    /// Fixed32 fields 2 and 3.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionCreateModifierArea instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionCreateModifierArea)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionCreateModifierArea), instance.GetType());

      if(instance.applyAction != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token1 = global::ProtoBuf.ProtoWriter.StartSubItem(instance.applyAction, dest);
        // The cast selects the base action overload, so field 1 holds tag 101 wrapping the
        // ApplyModifier's fields; the reader below requires that tag.
        Write((TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionBase)instance.applyAction, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token1, dest);
      }
      if(instance.duration != default(System.Single))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Fixed32, dest);
        global::ProtoBuf.ProtoWriter.WriteSingle(instance.duration, dest);
      }
      // tickRate 0.5 goes as 1D 00 00 00 3F; 0 is skipped.
      if(instance.tickRate != default(System.Single))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Fixed32, dest);
        global::ProtoBuf.ProtoWriter.WriteSingle(instance.tickRate, dest);
      }
    }
    /// <summary>
    /// Reads a modifier area; its apply action is decoded through the polymorphic action reader.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionCreateModifierArea Read(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionCreateModifierArea instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionCreateModifierArea(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionApplyModifier newState1 = instance.applyAction;
          ProtoBuf.SubItemToken token1 = global::ProtoBuf.ProtoReader.StartSubItem(source);
          // The existing applyAction is passed as a base action and the result is cast back. A
          // sub-message with another tag, or with no tag, yields a different type, and this cast
          // throws InvalidCastException.
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionApplyModifier newObject1 = (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionApplyModifier)Read((TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionBase)newState1, source);
          global::ProtoBuf.ProtoReader.EndSubItem(token1, source);
          // The result is never null, so applyAction is always set once field 1 is read.
          if (newObject1 != null) instance.applyAction = newObject1;
          break;
          case 2:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionCreateModifierArea(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Single tmp2;
          tmp2 = source.ReadSingle();
          instance.duration = tmp2;
          break;
          case 3:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionCreateModifierArea(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Single tmp3;
          tmp3 = source.ReadSingle();
          instance.tickRate = tmp3;
          break;
          default:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionCreateModifierArea(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionCreateModifierArea(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes the debug message text as field 1; a null message leaves the tag 114 sub-message
    /// empty.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionDebugLog instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionDebugLog)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionDebugLog), instance.GetType());

      if(instance.message != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(instance.message, dest);
      }
    }
    /// <summary>
    /// Reads the debug message; a repeated field 1 keeps the last text.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionDebugLog Read(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionDebugLog instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionDebugLog(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.String tmp1;
          tmp1 = source.ReadString();
          instance.message = tmp1;
          break;
          default:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionDebugLog(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionDebugLog(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes a delayed action: the nested action under field 1 and the delay under field 2.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionDelayedAction instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionDelayedAction)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionDelayedAction), instance.GetType());

      if(instance.action != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token1 = global::ProtoBuf.ProtoWriter.StartSubItem(instance.action, dest);
        // action's static type is the base action, so this is the polymorphic writer and the
        // nested action carries its own tag. A delayed action may wrap another delayed action,
        // adding one sub-message level per wrap.
        Write(instance.action, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token1, dest);
      }
      // delay 0.5 goes as 15 00 00 00 3F; a zero delay is dropped.
      if(instance.delay != default(System.Single))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Fixed32, dest);
        global::ProtoBuf.ProtoWriter.WriteSingle(instance.delay, dest);
      }
    }
    /// <summary>
    /// Reads a delayed action; the nested action is decoded polymorphically.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionDelayedAction Read(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionDelayedAction instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionDelayedAction(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionBase newState1 = instance.action;
          ProtoBuf.SubItemToken token1 = global::ProtoBuf.ProtoReader.StartSubItem(source);
          // The nested action may come back as another type than the one held before, converted by
          // the base reader; the result replaces it.
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionBase newObject1 = Read(newState1, source);
          global::ProtoBuf.ProtoReader.EndSubItem(token1, source);
          if (newObject1 != null) instance.action = newObject1;
          break;
          case 2:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionDelayedAction(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Single tmp2;
          tmp2 = source.ReadSingle();
          instance.delay = tmp2;
          break;
          default:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionDelayedAction(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionDelayedAction(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes an animation-delayed action: the nested action under field 1, the animation event
    /// name under field 2 and the timeout under field 3.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionDelayedAnimationAction instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionDelayedAnimationAction)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionDelayedAnimationAction), instance.GetType());

      if(instance.action != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token1 = global::ProtoBuf.ProtoWriter.StartSubItem(instance.action, dest);
        // As with DelayedAction, the nested action goes through the polymorphic writer and carries
        // its own tag.
        Write(instance.action, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token1, dest);
      }
      if(instance.animationEventName != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(instance.animationEventName, dest);
      }
      // A timeout of 0 is not written, so 0 and an absent timeout read back the same.
      if(instance.timeout != default(System.Single))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Fixed32, dest);
        global::ProtoBuf.ProtoWriter.WriteSingle(instance.timeout, dest);
      }
    }
    /// <summary>
    /// Reads an animation-delayed action; the nested action goes through the polymorphic reader and
    /// may change type.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionDelayedAnimationAction Read(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionDelayedAnimationAction instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionDelayedAnimationAction(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionBase newState1 = instance.action;
          ProtoBuf.SubItemToken token1 = global::ProtoBuf.ProtoReader.StartSubItem(source);
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionBase newObject1 = Read(newState1, source);
          global::ProtoBuf.ProtoReader.EndSubItem(token1, source);
          if (newObject1 != null) instance.action = newObject1;
          break;
          case 2:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionDelayedAnimationAction(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.String tmp2;
          tmp2 = source.ReadString();
          instance.animationEventName = tmp2;
          break;
          case 3:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionDelayedAnimationAction(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Single tmp3;
          tmp3 = source.ReadSingle();
          instance.timeout = tmp3;
          break;
          default:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionDelayedAnimationAction(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionDelayedAnimationAction(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes a dodge: direction as an int, then distance and speed as Fixed32 fields 2 and 3.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionDodgeUnit instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionDodgeUnit)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionDodgeUnit), instance.GetType());

      // The direction enum's zero value is skipped; any other value is sent as its int.
      if(instance.direction != default(TorlaNex.RocketBoy.Contracts.UnitDirection))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32((int) instance.direction, dest);
      }
      if(instance.distance != default(System.Single))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Fixed32, dest);
        global::ProtoBuf.ProtoWriter.WriteSingle(instance.distance, dest);
      }
      if(instance.speed != default(System.Single))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Fixed32, dest);
        global::ProtoBuf.ProtoWriter.WriteSingle(instance.speed, dest);
      }
    }
    /// <summary>
    /// Reads a dodge; the direction int is cast without a range check.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionDodgeUnit Read(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionDodgeUnit instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionDodgeUnit(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.UnitDirection tmp1;
          tmp1 = (TorlaNex.RocketBoy.Contracts.UnitDirection)source.ReadInt32();
          instance.direction = tmp1;
          break;
          case 2:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionDodgeUnit(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Single tmp2;
          tmp2 = source.ReadSingle();
          instance.distance = tmp2;
          break;
          case 3:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionDodgeUnit(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Single tmp3;
          tmp3 = source.ReadSingle();
          instance.speed = tmp3;
          break;
          default:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionDodgeUnit(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionDodgeUnit(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes a look-at: the look targeter under field 1 and the duration under field 2.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionLookAt instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionLookAt)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionLookAt), instance.GetType());

      if(instance.lookTargeter != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token1 = global::ProtoBuf.ProtoWriter.StartSubItem(instance.lookTargeter, dest);
        Write(instance.lookTargeter, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token1, dest);
      }
      if(instance.duration != default(System.Single))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Fixed32, dest);
        global::ProtoBuf.ProtoWriter.WriteSingle(instance.duration, dest);
      }
    }
    /// <summary>
    /// Reads a look-at; the targeter is filled in place when the action already holds one.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionLookAt Read(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionLookAt instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionLookAt(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargeter newState1 = instance.lookTargeter;
          ProtoBuf.SubItemToken token1 = global::ProtoBuf.ProtoReader.StartSubItem(source);
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargeter newObject1 = Read(newState1, source);
          global::ProtoBuf.ProtoReader.EndSubItem(token1, source);
          if (newObject1 != null) instance.lookTargeter = newObject1;
          break;
          case 2:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionLookAt(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Single tmp2;
          tmp2 = source.ReadSingle();
          instance.duration = tmp2;
          break;
          default:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionLookAt(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionLookAt(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes a remove-modifier action with the same fields and numbers as ApplyModifier; only the
    /// enclosing tag, 102 rather than 101, tells them apart.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionRemoveModifier instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionRemoveModifier)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionRemoveModifier), instance.GetType());

      if(instance.modifierName != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(instance.modifierName, dest);
      }
      if(instance.target != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoWriter.StartSubItem(instance.target, dest);
        Write(instance.target, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token2, dest);
      }
    }
    /// <summary>
    /// Reads a remove-modifier action, name and target, in any order.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionRemoveModifier Read(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionRemoveModifier instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionRemoveModifier(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.String tmp1;
          tmp1 = source.ReadString();
          instance.modifierName = tmp1;
          break;
          case 2:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionRemoveModifier(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargeter newState2 = instance.target;
          ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoReader.StartSubItem(source);
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargeter newObject2 = Read(newState2, source);
          global::ProtoBuf.ProtoReader.EndSubItem(token2, source);
          if (newObject2 != null) instance.target = newObject2;
          break;
          default:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionRemoveModifier(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionRemoveModifier(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes a remove-movement-lock action; its layout matches AddMovementLock, and only tag 113
    /// versus 100 separates them.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionRemoveMovementLock instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionRemoveMovementLock)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionRemoveMovementLock), instance.GetType());

      if(instance.lockString != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(instance.lockString, dest);
      }
    }
    /// <summary>
    /// Reads the lock string of a remove-movement-lock action.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionRemoveMovementLock Read(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionRemoveMovementLock instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionRemoveMovementLock(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.String tmp1;
          tmp1 = source.ReadString();
          instance.lockString = tmp1;
          break;
          default:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionRemoveMovementLock(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionRemoveMovementLock(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes a set-targets action: the targeter, a VFX event flag, a minimum VFX event count, a
    /// maximum hit count and a VFX delay as fields 1 to 5.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionSetTargets instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionSetTargets)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionSetTargets), instance.GetType());

      if(instance.targeter != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token1 = global::ProtoBuf.ProtoWriter.StartSubItem(instance.targeter, dest);
        Write(instance.targeter, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token1, dest);
      }
      if(instance.fireVfxEvent != default(System.Boolean))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteBoolean(instance.fireVfxEvent, dest);
      }
      // minVfxEventCount and maxTargetHitCount skip 0, so a count of 0 and an absent count read
      // back the same.
      if(instance.minVfxEventCount != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.minVfxEventCount, dest);
      }
      if(instance.maxTargetHitCount != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.maxTargetHitCount, dest);
      }
      // vfxDelay 0.5 goes as 2D 00 00 00 3F.
      if(instance.vfxDelay != default(System.Single))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Fixed32, dest);
        global::ProtoBuf.ProtoWriter.WriteSingle(instance.vfxDelay, dest);
      }
    }
    /// <summary>
    /// Reads a set-targets action; the targeter is merged into any targeter the object already
    /// holds.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionSetTargets Read(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionSetTargets instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionSetTargets(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargeter newState1 = instance.targeter;
          ProtoBuf.SubItemToken token1 = global::ProtoBuf.ProtoReader.StartSubItem(source);
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargeter newObject1 = Read(newState1, source);
          global::ProtoBuf.ProtoReader.EndSubItem(token1, source);
          if (newObject1 != null) instance.targeter = newObject1;
          break;
          case 2:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionSetTargets(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Boolean tmp2;
          tmp2 = source.ReadBoolean();
          instance.fireVfxEvent = tmp2;
          break;
          case 3:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionSetTargets(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp3;
          tmp3 = source.ReadInt32();
          instance.minVfxEventCount = tmp3;
          break;
          case 4:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionSetTargets(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp4;
          tmp4 = source.ReadInt32();
          instance.maxTargetHitCount = tmp4;
          break;
          case 5:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionSetTargets(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Single tmp5;
          tmp5 = source.ReadSingle();
          instance.vfxDelay = tmp5;
          break;
          default:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionSetTargets(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionSetTargets(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes a spawn action: unit id, count, spawn center, radius, duration and the enabled
    /// ability ids as fields 1 to 6.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionSpawnUnit instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionSpawnUnit)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionSpawnUnit), instance.GetType());

      if(instance.unitID != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.unitID, dest);
      }
      if(instance.unitCount != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.unitCount, dest);
      }
      // spawnCenter skips the enum's zero value; a nonzero location is written as its int.
      if(instance.spawnCenter != default(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargetLocation))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32((int) instance.spawnCenter, dest);
      }
      if(instance.spawnRadius != default(System.Single))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Fixed32, dest);
        global::ProtoBuf.ProtoWriter.WriteSingle(instance.spawnRadius, dest);
      }
      if(instance.duration != default(System.Single))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Fixed32, dest);
        global::ProtoBuf.ProtoWriter.WriteSingle(instance.duration, dest);
      }
      // enabledAbilities are written unpacked, one header 0x30 per id, so ids {3, 7} become 30 03
      // 30 07.
      if(instance.enabledAbilities != null)
      {
        List<System.Int32> list6 = instance.enabledAbilities;
        {
          foreach(System.Int32 item in list6)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(item, dest);
          }
        }
      }
    }
    /// <summary>
    /// Reads a spawn action; enabled ability ids accept both packed and unpacked forms.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionSpawnUnit Read(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionSpawnUnit instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        ProtoBuf.SubItemToken token;
        int fieldNumber;
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionSpawnUnit(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp1;
          tmp1 = source.ReadInt32();
          instance.unitID = tmp1;
          break;
          case 2:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionSpawnUnit(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp2;
          tmp2 = source.ReadInt32();
          instance.unitCount = tmp2;
          break;
          case 3:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionSpawnUnit(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargetLocation tmp3;
          tmp3 = (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargetLocation)source.ReadInt32();
          instance.spawnCenter = tmp3;
          break;
          case 4:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionSpawnUnit(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Single tmp4;
          tmp4 = source.ReadSingle();
          instance.spawnRadius = tmp4;
          break;
          case 5:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionSpawnUnit(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Single tmp5;
          tmp5 = source.ReadSingle();
          instance.duration = tmp5;
          break;
          case 6:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionSpawnUnit(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          List<System.Int32> newList6;
          List<System.Int32> oldList6 = newList6 = instance.enabledAbilities;
          if(oldList6 == null) newList6 = new List<System.Int32>();
          fieldNumber = source.FieldNumber;
          // A packed block, header 0x32, holds all ids in one length-prefixed run; separate 0x30
          // entries go through the else branch.
          if(source.WireType == global::ProtoBuf.WireType.String)
          {
            token = global::ProtoBuf.ProtoReader.StartSubItem(source);
            while(global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
            {
              newList6.Add(source.ReadInt32());
            }
            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
          }
          else
          {
    do
    {
      // Each unpacked id is appended, and ids already on the object stay ahead of them.
      newList6.Add(source.ReadInt32());
    }
    while(source.TryReadFieldHeader(fieldNumber));
          }
    if(!ReferenceEquals(oldList6, newList6))
    {
      instance.enabledAbilities = newList6;
    }
          break;
          default:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionSpawnUnit(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionSpawnUnit(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes an ability swap: target ability id, replacement id, delay and duration as fields 1 to
    /// 4.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionSwapAbility instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionSwapAbility)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionSwapAbility), instance.GetType());

      // An id of 0 is not written, so 0 and an absent id read back the same.
      if(instance.targetAbilityId != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.targetAbilityId, dest);
      }
      if(instance.swapAbilityId != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.swapAbilityId, dest);
      }
      if(instance.delay != default(System.Single))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Fixed32, dest);
        global::ProtoBuf.ProtoWriter.WriteSingle(instance.delay, dest);
      }
      if(instance.duration != default(System.Single))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Fixed32, dest);
        global::ProtoBuf.ProtoWriter.WriteSingle(instance.duration, dest);
      }
    }
    /// <summary>
    /// Reads an ability swap; fields may come in any order.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionSwapAbility Read(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionSwapAbility instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionSwapAbility(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp1;
          tmp1 = source.ReadInt32();
          instance.targetAbilityId = tmp1;
          break;
          case 2:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionSwapAbility(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp2;
          tmp2 = source.ReadInt32();
          instance.swapAbilityId = tmp2;
          break;
          case 3:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionSwapAbility(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Single tmp3;
          tmp3 = source.ReadSingle();
          instance.delay = tmp3;
          break;
          case 4:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionSwapAbility(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Single tmp4;
          tmp4 = source.ReadSingle();
          instance.duration = tmp4;
          break;
          default:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionSwapAbility(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionSwapAbility(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes a skin swap: skin id, delay and duration as fields 1 to 3.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionSwapSkin instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionSwapSkin)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionSwapSkin), instance.GetType());

      if(instance.skinId != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.skinId, dest);
      }
      if(instance.delay != default(System.Single))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Fixed32, dest);
        global::ProtoBuf.ProtoWriter.WriteSingle(instance.delay, dest);
      }
      if(instance.duration != default(System.Single))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Fixed32, dest);
        global::ProtoBuf.ProtoWriter.WriteSingle(instance.duration, dest);
      }
    }
    /// <summary>
    /// Reads a skin swap into the passed action or a new one.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionSwapSkin Read(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionSwapSkin instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionSwapSkin(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp1;
          tmp1 = source.ReadInt32();
          instance.skinId = tmp1;
          break;
          case 2:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionSwapSkin(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Single tmp2;
          tmp2 = source.ReadSingle();
          instance.delay = tmp2;
          break;
          case 3:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionSwapSkin(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Single tmp3;
          tmp3 = source.ReadSingle();
          instance.duration = tmp3;
          break;
          default:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionSwapSkin(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionSwapSkin(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes a teleport: targeter, which location to teleport, time per target and whether to
    /// return, as fields 1 to 4.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionTeleportUnit instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionTeleportUnit)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionTeleportUnit), instance.GetType());

      if(instance.targeter != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token1 = global::ProtoBuf.ProtoWriter.StartSubItem(instance.targeter, dest);
        Write(instance.targeter, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token1, dest);
      }
      // targetToTeleport skips the enum's zero value; other values go as ints under header 0x10.
      if(instance.targetToTeleport != default(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargetLocation))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32((int) instance.targetToTeleport, dest);
      }
      if(instance.durationPerTarget != default(System.Single))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Fixed32, dest);
        global::ProtoBuf.ProtoWriter.WriteSingle(instance.durationPerTarget, dest);
      }
      // returnToPosition goes as 20 01, and only when true.
      if(instance.returnToPosition != default(System.Boolean))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteBoolean(instance.returnToPosition, dest);
      }
    }
    /// <summary>
    /// Reads a teleport; the location int is cast without a range check.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionTeleportUnit Read(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionTeleportUnit instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionTeleportUnit(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargeter newState1 = instance.targeter;
          ProtoBuf.SubItemToken token1 = global::ProtoBuf.ProtoReader.StartSubItem(source);
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargeter newObject1 = Read(newState1, source);
          global::ProtoBuf.ProtoReader.EndSubItem(token1, source);
          if (newObject1 != null) instance.targeter = newObject1;
          break;
          case 2:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionTeleportUnit(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargetLocation tmp2;
          tmp2 = (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargetLocation)source.ReadInt32();
          instance.targetToTeleport = tmp2;
          break;
          case 3:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionTeleportUnit(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Single tmp3;
          tmp3 = source.ReadSingle();
          instance.durationPerTarget = tmp3;
          break;
          case 4:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionTeleportUnit(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Boolean tmp4;
          tmp4 = source.ReadBoolean();
          instance.returnToPosition = tmp4;
          break;
          default:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionTeleportUnit(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionTeleportUnit(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes a callback: the triggering event as an int under field 1 and the action under field
    /// 2.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionCallback instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionCallback)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionCallback), instance.GetType());

      if(instance.triggerEvent != default(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityEvent))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32((int) instance.triggerEvent, dest);
      }
      if(instance.callback != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoWriter.StartSubItem(instance.callback, dest);
        // callback's static type is the base action, so this call is the polymorphic writer and
        // the action carries its tag inside field 2.
        Write(instance.callback, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token2, dest);
      }
    }
    /// <summary>
    /// Reads a callback; its action goes through the polymorphic reader and may replace the held
    /// action with another type.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionCallback Read(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionCallback instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionCallback(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityEvent tmp1;
          // The event int is cast without a range check.
          tmp1 = (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityEvent)source.ReadInt32();
          instance.triggerEvent = tmp1;
          break;
          case 2:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionCallback(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionBase newState2 = instance.callback;
          ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoReader.StartSubItem(source);
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionBase newObject2 = Read(newState2, source);
          global::ProtoBuf.ProtoReader.EndSubItem(token2, source);
          if (newObject2 != null) instance.callback = newObject2;
          break;
          default:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionCallback(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityActionCallback(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes a curve as its keyframes, each a separate field 1 sub-message in list order.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityCurve instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityCurve)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityCurve), instance.GetType());

      if(instance.keyframes != null)
      {
        List<TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityCurveKeyframe> list1 = instance.keyframes;
        {
          foreach(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityCurveKeyframe item in list1)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token1 = global::ProtoBuf.ProtoWriter.StartSubItem(item, dest);
            // Every keyframe gets its own sub-message even when all its fields are skipped, so the
            // keyframe count always survives.
            Write(item, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token1, dest);
          }
        }
      }
    }
    /// <summary>
    /// Reads a curve, appending keyframes to any list it already has.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityCurve Read(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityCurve instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        ProtoBuf.SubItemToken token;
        int fieldNumber;
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityCurve(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          List<TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityCurveKeyframe> newList1;
          List<TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityCurveKeyframe> oldList1 = newList1 = instance.keyframes;
          if(oldList1 == null) newList1 = new List<TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityCurveKeyframe>();
          fieldNumber = source.FieldNumber;

    do
    {
      token = global::ProtoBuf.ProtoReader.StartSubItem(source);
      // Keyframes are appended in wire order, so a curve written with ascending times reads back
      // in ascending times.
      newList1.Add(Read((AbilitySystem.DataDrivenAbilityCurveKeyframe)null, source));
      global::ProtoBuf.ProtoReader.EndSubItem(token, source);
    }
    while(source.TryReadFieldHeader(fieldNumber));
    if(!ReferenceEquals(oldList1, newList1))
    {
      instance.keyframes = newList1;
    }
          break;
          default:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityCurve(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityCurve(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes a keyframe's time, value, in and out tangents and tangent mode as fields 1 to 5.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityCurveKeyframe instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityCurveKeyframe)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityCurveKeyframe), instance.GetType());

      // A keyframe at time 0 with value 0, zero tangents and mode 0 writes no fields. The curve
      // writer still emits its empty sub-message (0A 00), and the reader turns that into one new
      // keyframe.
      if(instance.time != default(System.Single))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Fixed32, dest);
        global::ProtoBuf.ProtoWriter.WriteSingle(instance.time, dest);
      }
      if(instance.value != default(System.Single))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Fixed32, dest);
        global::ProtoBuf.ProtoWriter.WriteSingle(instance.value, dest);
      }
      if(instance.inTangent != default(System.Single))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Fixed32, dest);
        global::ProtoBuf.ProtoWriter.WriteSingle(instance.inTangent, dest);
      }
      if(instance.outTangent != default(System.Single))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Fixed32, dest);
        global::ProtoBuf.ProtoWriter.WriteSingle(instance.outTangent, dest);
      }
      // tangentMode is a plain int, written as a varint when nonzero.
      if(instance.tangentMode != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.tangentMode, dest);
      }
    }
    /// <summary>
    /// Reads a keyframe's five fields into the passed keyframe or a new one.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityCurveKeyframe Read(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityCurveKeyframe instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityCurveKeyframe(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Single tmp1;
          tmp1 = source.ReadSingle();
          instance.time = tmp1;
          break;
          case 2:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityCurveKeyframe(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Single tmp2;
          tmp2 = source.ReadSingle();
          instance.value = tmp2;
          break;
          case 3:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityCurveKeyframe(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Single tmp3;
          tmp3 = source.ReadSingle();
          instance.inTangent = tmp3;
          break;
          case 4:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityCurveKeyframe(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Single tmp4;
          tmp4 = source.ReadSingle();
          instance.outTangent = tmp4;
          break;
          case 5:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityCurveKeyframe(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp5;
          tmp5 = source.ReadInt32();
          instance.tangentMode = tmp5;
          break;
          default:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityCurveKeyframe(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityCurveKeyframe(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes an eligibility rule: condition, operation, comparison value, value type and two flags
    /// as fields 1 to 6.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityEligibility instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityEligibility)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityEligibility), instance.GetType());

      if(instance.condition != default(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityEligibleCondition))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32((int) instance.condition, dest);
      }
      if(instance.operation != default(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityEligibleOperation))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32((int) instance.operation, dest);
      }
      // value 1.5 goes as 1D 00 00 C0 3F; 0 is skipped.
      if(instance.value != default(System.Single))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Fixed32, dest);
        global::ProtoBuf.ProtoWriter.WriteSingle(instance.value, dest);
      }
      if(instance.valueType != default(TorlaNex.RocketBoy.Contracts.StatApplyType))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32((int) instance.valueType, dest);
      }
      // The two flags are written only when true, as 28 01 and 30 01.
      if(instance.resetOnUse != default(System.Boolean))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteBoolean(instance.resetOnUse, dest);
      }
      if(instance.abilitiesShareTracking != default(System.Boolean))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteBoolean(instance.abilitiesShareTracking, dest);
      }
    }
    /// <summary>
    /// Reads an eligibility rule; enum fields are cast from their ints without a range check.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityEligibility Read(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityEligibility instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityEligibility(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityEligibleCondition tmp1;
          tmp1 = (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityEligibleCondition)source.ReadInt32();
          instance.condition = tmp1;
          break;
          case 2:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityEligibility(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityEligibleOperation tmp2;
          tmp2 = (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityEligibleOperation)source.ReadInt32();
          instance.operation = tmp2;
          break;
          case 3:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityEligibility(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Single tmp3;
          tmp3 = source.ReadSingle();
          instance.value = tmp3;
          break;
          case 4:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityEligibility(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.StatApplyType tmp4;
          tmp4 = (TorlaNex.RocketBoy.Contracts.StatApplyType)source.ReadInt32();
          instance.valueType = tmp4;
          break;
          case 5:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityEligibility(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Boolean tmp5;
          tmp5 = source.ReadBoolean();
          instance.resetOnUse = tmp5;
          break;
          case 6:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityEligibility(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Boolean tmp6;
          tmp6 = source.ReadBoolean();
          instance.abilitiesShareTracking = tmp6;
          break;
          default:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityEligibility(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityEligibility(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes a modifier: name, duration, tick rate, then its property list and perk list as
    /// repeated fields 4 and 5.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityModifier instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityModifier)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityModifier), instance.GetType());

      if(instance.name != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(instance.name, dest);
      }
      if(instance.duration != default(System.Single))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Fixed32, dest);
        global::ProtoBuf.ProtoWriter.WriteSingle(instance.duration, dest);
      }
      if(instance.tickRate != default(System.Single))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Fixed32, dest);
        global::ProtoBuf.ProtoWriter.WriteSingle(instance.tickRate, dest);
      }
      // Each property goes out as its own field 4 sub-message, and each property may carry its own
      // perks inside it.
      if(instance.properties != null)
      {
        List<TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityModifierProperty> list4 = instance.properties;
        {
          foreach(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityModifierProperty item in list4)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token4 = global::ProtoBuf.ProtoWriter.StartSubItem(item, dest);
            Write(item, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token4, dest);
          }
        }
      }
      if(instance.perks != null)
      {
        List<TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityPerk> list5 = instance.perks;
        {
          foreach(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityPerk item in list5)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token5 = global::ProtoBuf.ProtoWriter.StartSubItem(item, dest);
            Write(item, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token5, dest);
          }
        }
      }
    }
    /// <summary>
    /// Reads a modifier; properties and perks are appended to lists the modifier already has.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityModifier Read(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityModifier instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        ProtoBuf.SubItemToken token;
        int fieldNumber;
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityModifier(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.String tmp1;
          tmp1 = source.ReadString();
          instance.name = tmp1;
          break;
          case 2:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityModifier(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Single tmp2;
          tmp2 = source.ReadSingle();
          instance.duration = tmp2;
          break;
          case 3:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityModifier(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Single tmp3;
          tmp3 = source.ReadSingle();
          instance.tickRate = tmp3;
          break;
          case 4:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityModifier(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          List<TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityModifierProperty> newList4;
          List<TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityModifierProperty> oldList4 = newList4 = instance.properties;
          if(oldList4 == null) newList4 = new List<TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityModifierProperty>();
          fieldNumber = source.FieldNumber;

    do
    {
      token = global::ProtoBuf.ProtoReader.StartSubItem(source);
      // Properties are read into fresh objects and appended in wire order.
      newList4.Add(Read((AbilitySystem.DataDrivenAbilityModifierProperty)null, source));
      global::ProtoBuf.ProtoReader.EndSubItem(token, source);
    }
    while(source.TryReadFieldHeader(fieldNumber));
    if(!ReferenceEquals(oldList4, newList4))
    {
      instance.properties = newList4;
    }
          break;
          case 5:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityModifier(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          List<TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityPerk> newList5;
          List<TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityPerk> oldList5 = newList5 = instance.perks;
          if(oldList5 == null) newList5 = new List<TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityPerk>();
          fieldNumber = source.FieldNumber;

    do
    {
      token = global::ProtoBuf.ProtoReader.StartSubItem(source);
      newList5.Add(Read((AbilitySystem.DataDrivenAbilityPerk)null, source));
      global::ProtoBuf.ProtoReader.EndSubItem(token, source);
    }
    while(source.TryReadFieldHeader(fieldNumber));
    if(!ReferenceEquals(oldList5, newList5))
    {
      instance.perks = newList5;
    }
          break;
          default:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityModifier(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityModifier(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes a modifier property: stat type, apply type, value, three flags and a perk list as
    /// fields 1 to 7.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityModifierProperty instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityModifierProperty)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityModifierProperty), instance.GetType());

      if(instance.type != default(TorlaNex.RocketBoy.Contracts.UnitStatType))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32((int) instance.type, dest);
      }
      if(instance.applyType != default(TorlaNex.RocketBoy.Contracts.StatApplyType))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32((int) instance.applyType, dest);
      }
      if(instance.value != default(System.Single))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Fixed32, dest);
        global::ProtoBuf.ProtoWriter.WriteSingle(instance.value, dest);
      }
      // isBuff, isPassive and isPurgable each appear only when true, as 20 01, 28 01 and 30 01.
      if(instance.isBuff != default(System.Boolean))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteBoolean(instance.isBuff, dest);
      }
      if(instance.isPassive != default(System.Boolean))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteBoolean(instance.isPassive, dest);
      }
      if(instance.isPurgable != default(System.Boolean))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteBoolean(instance.isPurgable, dest);
      }
      if(instance.perks != null)
      {
        List<TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityPerk> list7 = instance.perks;
        {
          foreach(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityPerk item in list7)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token7 = global::ProtoBuf.ProtoWriter.StartSubItem(item, dest);
            Write(item, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token7, dest);
          }
        }
      }
    }
    /// <summary>
    /// Reads a modifier property; an absent flag leaves the property's own value, which for a new
    /// object is whatever its constructor sets.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityModifierProperty Read(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityModifierProperty instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        ProtoBuf.SubItemToken token;
        int fieldNumber;
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityModifierProperty(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.UnitStatType tmp1;
          tmp1 = (TorlaNex.RocketBoy.Contracts.UnitStatType)source.ReadInt32();
          instance.type = tmp1;
          break;
          case 2:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityModifierProperty(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.StatApplyType tmp2;
          tmp2 = (TorlaNex.RocketBoy.Contracts.StatApplyType)source.ReadInt32();
          instance.applyType = tmp2;
          break;
          case 3:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityModifierProperty(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Single tmp3;
          tmp3 = source.ReadSingle();
          instance.value = tmp3;
          break;
          case 4:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityModifierProperty(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Boolean tmp4;
          tmp4 = source.ReadBoolean();
          instance.isBuff = tmp4;
          break;
          case 5:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityModifierProperty(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Boolean tmp5;
          tmp5 = source.ReadBoolean();
          instance.isPassive = tmp5;
          break;
          case 6:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityModifierProperty(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Boolean tmp6;
          tmp6 = source.ReadBoolean();
          instance.isPurgable = tmp6;
          break;
          case 7:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityModifierProperty(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          List<TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityPerk> newList7;
          List<TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityPerk> oldList7 = newList7 = instance.perks;
          if(oldList7 == null) newList7 = new List<TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityPerk>();
          fieldNumber = source.FieldNumber;

    do
    {
      token = global::ProtoBuf.ProtoReader.StartSubItem(source);
      newList7.Add(Read((AbilitySystem.DataDrivenAbilityPerk)null, source));
      global::ProtoBuf.ProtoReader.EndSubItem(token, source);
    }
    while(source.TryReadFieldHeader(fieldNumber));
    if(!ReferenceEquals(oldList7, newList7))
    {
      instance.perks = newList7;
    }
          break;
          default:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityModifierProperty(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityModifierProperty(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes a perk's slot, type, apply type and value as fields 1 to 4. A perk nests nothing, and
    /// the same layout is used wherever perks appear.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityPerk instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityPerk)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityPerk), instance.GetType());

      if(instance.slot != default(TorlaNex.RocketBoy.Contracts.AbilityPerkSlot))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32((int) instance.slot, dest);
      }
      if(instance.type != default(TorlaNex.RocketBoy.Contracts.AbilityPerkType))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32((int) instance.type, dest);
      }
      if(instance.applyType != default(TorlaNex.RocketBoy.Contracts.StatApplyType))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32((int) instance.applyType, dest);
      }
      // A value of 0 is skipped, so a perk whose four fields are all at zero is an empty
      // sub-message.
      if(instance.value != default(System.Single))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Fixed32, dest);
        global::ProtoBuf.ProtoWriter.WriteSingle(instance.value, dest);
      }
    }
    /// <summary>
    /// Reads a perk; its three enums are cast without range checks.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityPerk Read(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityPerk instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityPerk(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.AbilityPerkSlot tmp1;
          tmp1 = (TorlaNex.RocketBoy.Contracts.AbilityPerkSlot)source.ReadInt32();
          instance.slot = tmp1;
          break;
          case 2:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityPerk(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.AbilityPerkType tmp2;
          tmp2 = (TorlaNex.RocketBoy.Contracts.AbilityPerkType)source.ReadInt32();
          instance.type = tmp2;
          break;
          case 3:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityPerk(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.StatApplyType tmp3;
          tmp3 = (TorlaNex.RocketBoy.Contracts.StatApplyType)source.ReadInt32();
          instance.applyType = tmp3;
          break;
          case 4:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityPerk(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Single tmp4;
          tmp4 = source.ReadSingle();
          instance.value = tmp4;
          break;
          default:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityPerk(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityPerk(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes special data: its type as an int and its value as a Fixed32 float.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilitySpecialData instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilitySpecialData)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilitySpecialData), instance.GetType());

      if(instance.type != default(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilitySpecialDataType))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32((int) instance.type, dest);
      }
      if(instance.value != default(System.Single))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Fixed32, dest);
        global::ProtoBuf.ProtoWriter.WriteSingle(instance.value, dest);
      }
    }
    /// <summary>
    /// Reads special data into the passed entry or a new one.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilitySpecialData Read(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilitySpecialData instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilitySpecialData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilitySpecialDataType tmp1;
          tmp1 = (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilitySpecialDataType)source.ReadInt32();
          instance.type = tmp1;
          break;
          case 2:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilitySpecialData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Single tmp2;
          tmp2 = source.ReadSingle();
          instance.value = tmp2;
          break;
          default:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilitySpecialData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new AbilitySystem.DataDrivenAbilitySpecialData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes a synergy's ability id; an id of 0 leaves the sub-message empty, so synergy 0 reads
    /// back with whatever id a new synergy has.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilitySynergy instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilitySynergy)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilitySynergy), instance.GetType());

      if(instance.synergyAbilityId != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.synergyAbilityId, dest);
      }
    }
    /// <summary>
    /// Reads a synergy's ability id.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilitySynergy Read(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilitySynergy instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilitySynergy(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp1;
          tmp1 = source.ReadInt32();
          instance.synergyAbilityId = tmp1;
          break;
          default:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilitySynergy(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new AbilitySystem.DataDrivenAbilitySynergy(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes a targeter: center, shape, team, target mask, sort method, selection flags,
    /// distances, counts, lock-on settings, accuracy and perks as fields 1 to 14.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargeter instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargeter)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargeter), instance.GetType());

      if(instance.center != default(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargetLocation))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32((int) instance.center, dest);
      }
      // The shape is nested under header 0x12 and itself nests float values and custom locations,
      // so those sit three levels below the targeter.
      if(instance.targeterShape != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoWriter.StartSubItem(instance.targeterShape, dest);
        Write(instance.targeterShape, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token2, dest);
      }
      if(instance.team != default(TorlaNex.RocketBoy.Contracts.Team))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32((int) instance.team, dest);
      }
      // targetMask goes as one int; if two flags with values 1 and 4 are set, the varint is 05.
      if(instance.targetMask != default(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargetFlag))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32((int) instance.targetMask, dest);
      }
      // CLOSEST is 0, so it is never written; a reader that gets no field 5 keeps its own
      // sortTargets.
      if(instance.sortTargets != default(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargeterSortMethod))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32((int) instance.sortTargets, dest);
      }
      if(instance.randomTargets != default(System.Boolean))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteBoolean(instance.randomTargets, dest);
      }
      if(instance.requiresLineOfSight != default(System.Boolean))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteBoolean(instance.requiresLineOfSight, dest);
      }
      if(instance.minimumDistance != default(System.Single))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Fixed32, dest);
        global::ProtoBuf.ProtoWriter.WriteSingle(instance.minimumDistance, dest);
      }
      // maxTargets 0 is not written, so 0 and an absent count read back the same.
      if(instance.maxTargets != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.maxTargets, dest);
      }
      // rehitChance 0.5 goes as 55 00 00 00 3F (field 10, Fixed32).
      if(instance.rehitChance != default(System.Single))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Fixed32, dest);
        global::ProtoBuf.ProtoWriter.WriteSingle(instance.rehitChance, dest);
      }
      if(instance.lockOnTarget != default(System.Boolean))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteBoolean(instance.lockOnTarget, dest);
      }
      if(instance.lockOnDuration != default(System.Single))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.Fixed32, dest);
        global::ProtoBuf.ProtoWriter.WriteSingle(instance.lockOnDuration, dest);
      }
      if(instance.accuracyOffset != default(System.Single))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.Fixed32, dest);
        global::ProtoBuf.ProtoWriter.WriteSingle(instance.accuracyOffset, dest);
      }
      // Perks use header 0x72, one sub-message per perk.
      if(instance.perks != null)
      {
        List<TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityPerk> list14 = instance.perks;
        {
          foreach(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityPerk item in list14)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(14, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token14 = global::ProtoBuf.ProtoWriter.StartSubItem(item, dest);
            Write(item, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token14, dest);
          }
        }
      }
    }
    /// <summary>
    /// Reads a targeter; the shape is merged into any shape the targeter already holds, and perks
    /// are appended.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargeter Read(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargeter instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        ProtoBuf.SubItemToken token;
        int fieldNumber;
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityTargeter(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargetLocation tmp1;
          tmp1 = (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargetLocation)source.ReadInt32();
          instance.center = tmp1;
          break;
          case 2:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityTargeter(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargeterShape newState2 = instance.targeterShape;
          ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoReader.StartSubItem(source);
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargeterShape newObject2 = Read(newState2, source);
          global::ProtoBuf.ProtoReader.EndSubItem(token2, source);
          // The shape reader never returns null, so targeterShape is always set once field 2 is
          // read.
          if (newObject2 != null) instance.targeterShape = newObject2;
          break;
          case 3:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityTargeter(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.Team tmp3;
          tmp3 = (TorlaNex.RocketBoy.Contracts.Team)source.ReadInt32();
          instance.team = tmp3;
          break;
          case 4:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityTargeter(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargetFlag tmp4;
          // The mask int is cast without a check, so bit combinations with no named member are
          // kept as they are.
          tmp4 = (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargetFlag)source.ReadInt32();
          instance.targetMask = tmp4;
          break;
          case 5:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityTargeter(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargeterSortMethod tmp5;
          tmp5 = (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargeterSortMethod)source.ReadInt32();
          instance.sortTargets = tmp5;
          break;
          case 6:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityTargeter(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Boolean tmp6;
          tmp6 = source.ReadBoolean();
          instance.randomTargets = tmp6;
          break;
          case 7:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityTargeter(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Boolean tmp7;
          tmp7 = source.ReadBoolean();
          instance.requiresLineOfSight = tmp7;
          break;
          case 8:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityTargeter(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Single tmp8;
          tmp8 = source.ReadSingle();
          instance.minimumDistance = tmp8;
          break;
          case 9:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityTargeter(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp9;
          tmp9 = source.ReadInt32();
          instance.maxTargets = tmp9;
          break;
          case 10:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityTargeter(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Single tmp10;
          tmp10 = source.ReadSingle();
          instance.rehitChance = tmp10;
          break;
          case 11:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityTargeter(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Boolean tmp11;
          tmp11 = source.ReadBoolean();
          instance.lockOnTarget = tmp11;
          break;
          case 12:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityTargeter(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Single tmp12;
          tmp12 = source.ReadSingle();
          instance.lockOnDuration = tmp12;
          break;
          case 13:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityTargeter(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Single tmp13;
          tmp13 = source.ReadSingle();
          instance.accuracyOffset = tmp13;
          break;
          case 14:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityTargeter(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          List<TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityPerk> newList14;
          List<TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityPerk> oldList14 = newList14 = instance.perks;
          if(oldList14 == null) newList14 = new List<TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityPerk>();
          fieldNumber = source.FieldNumber;

    do
    {
      token = global::ProtoBuf.ProtoReader.StartSubItem(source);
      // Each perk is read into a new object and appended after any the targeter already has.
      newList14.Add(Read((AbilitySystem.DataDrivenAbilityPerk)null, source));
      global::ProtoBuf.ProtoReader.EndSubItem(token, source);
    }
    while(source.TryReadFieldHeader(fieldNumber));
    if(!ReferenceEquals(oldList14, newList14))
    {
      instance.perks = newList14;
    }
          break;
          default:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityTargeter(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityTargeter(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes a custom location: child name, x, y, z and point radius as fields 1 to 5.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargeterCustomLocation instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargeterCustomLocation)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargeterCustomLocation), instance.GetType());

      if(instance.childName != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(instance.childName, dest);
      }
      // Each coordinate is skipped at exactly 0, so a point at the origin with no child name and
      // radius 0 writes no fields and reads back as a new location.
      if(instance.x != default(System.Single))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Fixed32, dest);
        global::ProtoBuf.ProtoWriter.WriteSingle(instance.x, dest);
      }
      if(instance.y != default(System.Single))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Fixed32, dest);
        global::ProtoBuf.ProtoWriter.WriteSingle(instance.y, dest);
      }
      if(instance.z != default(System.Single))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Fixed32, dest);
        global::ProtoBuf.ProtoWriter.WriteSingle(instance.z, dest);
      }
      if(instance.pointRadius != default(System.Single))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Fixed32, dest);
        global::ProtoBuf.ProtoWriter.WriteSingle(instance.pointRadius, dest);
      }
    }
    /// <summary>
    /// Reads a custom location; absent coordinates keep the object's values.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargeterCustomLocation Read(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargeterCustomLocation instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityTargeterCustomLocation(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.String tmp1;
          tmp1 = source.ReadString();
          instance.childName = tmp1;
          break;
          case 2:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityTargeterCustomLocation(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Single tmp2;
          tmp2 = source.ReadSingle();
          instance.x = tmp2;
          break;
          case 3:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityTargeterCustomLocation(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Single tmp3;
          tmp3 = source.ReadSingle();
          instance.y = tmp3;
          break;
          case 4:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityTargeterCustomLocation(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Single tmp4;
          tmp4 = source.ReadSingle();
          instance.z = tmp4;
          break;
          case 5:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityTargeterCustomLocation(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Single tmp5;
          tmp5 = source.ReadSingle();
          instance.pointRadius = tmp5;
          break;
          default:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityTargeterCustomLocation(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityTargeterCustomLocation(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes a float value: mode, minimum, maximum, curve and perks as fields 1 to 5.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargeterFloatValue instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargeterFloatValue)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargeterFloatValue), instance.GetType());

      // CONSTANT is 0, so it is never written; RANDOM goes as 08 01 and CURVE as 08 02.
      if(instance.mode != default(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargeterFloatValueMode))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32((int) instance.mode, dest);
      }
      if(instance.minValue != default(System.Single))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Fixed32, dest);
        global::ProtoBuf.ProtoWriter.WriteSingle(instance.minValue, dest);
      }
      if(instance.maxValue != default(System.Single))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Fixed32, dest);
        global::ProtoBuf.ProtoWriter.WriteSingle(instance.maxValue, dest);
      }
      // The curve is nested under header 0x22 whenever it is present, whatever the mode.
      if(instance.curve != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token4 = global::ProtoBuf.ProtoWriter.StartSubItem(instance.curve, dest);
        Write(instance.curve, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token4, dest);
      }
      if(instance.perks != null)
      {
        List<TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityPerk> list5 = instance.perks;
        {
          foreach(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityPerk item in list5)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token5 = global::ProtoBuf.ProtoWriter.StartSubItem(item, dest);
            Write(item, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token5, dest);
          }
        }
      }
    }
    /// <summary>
    /// Reads a float value; the curve is merged into any curve already held, and perks are
    /// appended.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargeterFloatValue Read(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargeterFloatValue instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        ProtoBuf.SubItemToken token;
        int fieldNumber;
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityTargeterFloatValue(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargeterFloatValueMode tmp1;
          tmp1 = (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargeterFloatValueMode)source.ReadInt32();
          instance.mode = tmp1;
          break;
          case 2:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityTargeterFloatValue(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Single tmp2;
          tmp2 = source.ReadSingle();
          instance.minValue = tmp2;
          break;
          case 3:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityTargeterFloatValue(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Single tmp3;
          tmp3 = source.ReadSingle();
          instance.maxValue = tmp3;
          break;
          case 4:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityTargeterFloatValue(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityCurve newState4 = instance.curve;
          ProtoBuf.SubItemToken token4 = global::ProtoBuf.ProtoReader.StartSubItem(source);
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityCurve newObject4 = Read(newState4, source);
          global::ProtoBuf.ProtoReader.EndSubItem(token4, source);
          // The curve reader never returns null, so curve is always set once field 4 is read.
          if (newObject4 != null) instance.curve = newObject4;
          break;
          case 5:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityTargeterFloatValue(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          List<TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityPerk> newList5;
          List<TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityPerk> oldList5 = newList5 = instance.perks;
          if(oldList5 == null) newList5 = new List<TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityPerk>();
          fieldNumber = source.FieldNumber;

    do
    {
      token = global::ProtoBuf.ProtoReader.StartSubItem(source);
      // Perks are appended in wire order after any the float value already has.
      newList5.Add(Read((AbilitySystem.DataDrivenAbilityPerk)null, source));
      global::ProtoBuf.ProtoReader.EndSubItem(token, source);
    }
    while(source.TryReadFieldHeader(fieldNumber));
    if(!ReferenceEquals(oldList5, newList5))
    {
      instance.perks = newList5;
    }
          break;
          default:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityTargeterFloatValue(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityTargeterFloatValue(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes a targeter shape: shape type, size, range and custom locations as fields 1 to 4.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargeterShape instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargeterShape)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargeterShape), instance.GetType());

      // CIRCLE is 0 and is never written; CONE goes as 08 01, LINE as 08 02, SPHERECAST as 08 03
      // and CUSTOM as 08 04.
      if(instance.shape != default(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargeterShapeType))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32((int) instance.shape, dest);
      }
      // size and range each nest a float value, under headers 0x12 and 0x1A.
      if(instance.size != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoWriter.StartSubItem(instance.size, dest);
        Write(instance.size, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token2, dest);
      }
      if(instance.range != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token3 = global::ProtoBuf.ProtoWriter.StartSubItem(instance.range, dest);
        Write(instance.range, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token3, dest);
      }
      // The shape's constructor creates customTargetLocations, so this list is null only if it was
      // set to null later; an empty list writes nothing.
      if(instance.customTargetLocations != null)
      {
        List<TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargeterCustomLocation> list4 = instance.customTargetLocations;
        {
          foreach(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargeterCustomLocation item in list4)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token4 = global::ProtoBuf.ProtoWriter.StartSubItem(item, dest);
            Write(item, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token4, dest);
          }
        }
      }
    }
    /// <summary>
    /// Reads a targeter shape; size and range are merged into float values the shape already holds.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargeterShape Read(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargeterShape instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        ProtoBuf.SubItemToken token;
        int fieldNumber;
        switch(num)
        {
          case 1:
          // A shape created in this method comes from its constructor, which already holds an
          // empty location list.
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityTargeterShape(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargeterShapeType tmp1;
          tmp1 = (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargeterShapeType)source.ReadInt32();
          instance.shape = tmp1;
          break;
          case 2:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityTargeterShape(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargeterFloatValue newState2 = instance.size;
          ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoReader.StartSubItem(source);
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargeterFloatValue newObject2 = Read(newState2, source);
          global::ProtoBuf.ProtoReader.EndSubItem(token2, source);
          if (newObject2 != null) instance.size = newObject2;
          break;
          case 3:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityTargeterShape(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargeterFloatValue newState3 = instance.range;
          ProtoBuf.SubItemToken token3 = global::ProtoBuf.ProtoReader.StartSubItem(source);
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargeterFloatValue newObject3 = Read(newState3, source);
          global::ProtoBuf.ProtoReader.EndSubItem(token3, source);
          if (newObject3 != null) instance.range = newObject3;
          break;
          case 4:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityTargeterShape(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          List<TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargeterCustomLocation> newList4;
          // Because of that list, a newly created shape reuses it here, and the null branch below
          // does not run for it.
          List<TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargeterCustomLocation> oldList4 = newList4 = instance.customTargetLocations;
          if(oldList4 == null) newList4 = new List<TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargeterCustomLocation>();
          fieldNumber = source.FieldNumber;

    do
    {
      token = global::ProtoBuf.ProtoReader.StartSubItem(source);
      // Locations are read into new objects and appended after any entries the shape already has.
      newList4.Add(Read((AbilitySystem.DataDrivenAbilityTargeterCustomLocation)null, source));
      global::ProtoBuf.ProtoReader.EndSubItem(token, source);
    }
    while(source.TryReadFieldHeader(fieldNumber));
    if(!ReferenceEquals(oldList4, newList4))
    {
      instance.customTargetLocations = newList4;
    }
          break;
          default:
          if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityTargeterShape(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      // An empty sub-message yields a CIRCLE shape with null size and range and an empty location
      // list, as the constructor builds it.
      if(instance == null) { instance = new AbilitySystem.DataDrivenAbilityTargeterShape(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
  }

}

#pragma warning restore 1591, 0612, 3021
#endregion
