/*
 * Converts the game's contract objects to and from the protocol buffers wire format through
 * protobuf-net. Most types get a pair of static Write and Read overloads on a TypeModel. Write
 * checks the exact runtime type, then emits each non-default field as a numbered header and a
 * value. Objects, list elements and dictionary entries are nested in length-delimited sub-items
 * that the matching overload fills. Read loops over headers until the reader reports zero, merges
 * values into the instance it is given or creates one, and skips unknown numbers. The ProtoWriter
 * or ProtoReader passed down each recursive call is the only shared state.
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
    /// Serializes one AbilityDamage into dest as fields 1 to 6. Each scalar is written only when it
    /// differs from its type default, so an instance with every field at default produces zero
    /// bytes. The reader then rebuilds it as a fresh AbilityDamage holding the same defaults.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.AbilityDamage instance, global::ProtoBuf.ProtoWriter dest)
    {
      // Exact type check: GetType() must equal AbilityDamage itself. A derived instance therefore
      // throws through ThrowUnexpectedSubtype instead of being written as its base and losing its
      // extra fields. A null instance fails one step earlier, because GetType() on null raises
      // NullReferenceException.
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.AbilityDamage)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.AbilityDamage), instance.GetType());

      // Zero is never written for senderID. A value such as 5 costs two bytes: header byte 8
      // (field 1 shifted left three bits, with Variant wire type 0), then 5 as a one-byte varint.
      // WriteInt32 sign-extends a negative ID, so it takes ten varint bytes.
      if(instance.senderID != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.senderID, dest);
      }
      if(instance.receiverID != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.receiverID, dest);
      }
      // A null dictionary and an empty one both write nothing for field 3. The reader cannot tell
      // the two apart, so the target field keeps whatever it held before the read.
      if(instance.values != null)
      {
        // Each dictionary entry becomes its own occurrence of field 3, so the map travels as a
        // repeated sub-message rather than as one block.
        System.Collections.Generic.Dictionary<TorlaNex.RocketBoy.Contracts.UnitStatType,System.Int32> dict3 = instance.values;
        {
          // Entries go out in the dictionary's enumeration order, which .NET does not define, so
          // two dictionaries with equal content can produce different byte sequences. Changing the
          // dictionary while this loop runs makes the enumerator throw InvalidOperationException.
          foreach(System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.UnitStatType,System.Int32> item in dict3)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
            // Opens a length-delimited block. The first argument names the object being nested;
            // entries pass null because a KeyValuePair is a struct copy, not a shared object. The
            // returned token must go back to EndSubItem, and blocks close in the reverse order
            // they opened.
            global::ProtoBuf.SubItemToken token3 = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
            // The cast only selects the KeyValuePair<UnitStatType,Int32> overload, which encodes
            // the key and value inside the block just opened.
            Write((System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.UnitStatType,System.Int32>)item, dest);
            // Closes the entry block and returns the writer to the AbilityDamage message, so the
            // next header lands at the outer level.
            global::ProtoBuf.ProtoWriter.EndSubItem(token3, dest);
          }
        }
      }
      // Only null is skipped. Any other string is written under field 4 as a length prefix
      // followed by its UTF-8 bytes, whatever its length.
      if(instance.displayStr != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(instance.displayStr, dest);
      }
      // Only true reaches the wire for ignoreVisuals, as header byte 40 (field 5, Variant)
      // followed by 1. False is left out because it equals the default.
      if(instance.ignoreVisuals != default(System.Boolean))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteBoolean(instance.ignoreVisuals, dest);
      }
      // The enum is compared with its default, the member whose numeric value is 0, and sent as
      // its underlying int. Whatever int the variable holds is sent, whether or not
      // DataDrivenAbilityEvent names it.
      if(instance.triggerEvent != default(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityEvent))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32((int) instance.triggerEvent, dest);
      }
    }
    /// <summary>
    /// Fills an AbilityDamage from source. With a non-null instance the decoded fields are merged
    /// into it and the same object is returned, so fields absent from the stream keep their values.
    /// With null a new object is created on first use. The result is never null.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.AbilityDamage Read(TorlaNex.RocketBoy.Contracts.AbilityDamage instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      // ReadFieldHeader returns 0 at the end of the current message or sub-item, which ends the
      // loop. Each positive result is a field number to dispatch on, and its wire type stays on
      // the reader for the case that consumes the value.
      while ((num = source.ReadFieldHeader()) > 0)
      {
        ProtoBuf.SubItemToken token;
        int fieldNumber;
        switch(num)
        {
          case 1:
          // The object is created lazily on the first field and registered with the reader through
          // NoteObject before any value is stored. Every case repeats this guard because any field
          // may be the first to arrive.
          if(instance == null) { instance = new AbilityDamage(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp1;
          // Write never sends 0 here, because zero is skipped. Reading into an existing instance
          // therefore keeps its previous senderID whenever the sender's value was 0.
          tmp1 = source.ReadInt32();
          instance.senderID = tmp1;
          break;
          case 2:
          if(instance == null) { instance = new AbilityDamage(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp2;
          tmp2 = source.ReadInt32();
          instance.receiverID = tmp2;
          break;
          case 3:
          if(instance == null) { instance = new AbilityDamage(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Collections.Generic.Dictionary<TorlaNex.RocketBoy.Contracts.UnitStatType,System.Int32> newDict3;
          // Merging reuses the existing dictionary. oldDict3 and newDict3 start as the same
          // reference, and a new dictionary is made only when the field is null, so entries
          // already present stay and decoded ones are added beside them.
          System.Collections.Generic.Dictionary<TorlaNex.RocketBoy.Contracts.UnitStatType,System.Int32> oldDict3 = newDict3 = instance.values;
          if(oldDict3 == null) newDict3 = new System.Collections.Generic.Dictionary<TorlaNex.RocketBoy.Contracts.UnitStatType,System.Int32>();
          // The field number is captured so the loop below can keep consuming consecutive
          // occurrences of field 3 without going back through the switch.
          fieldNumber = source.FieldNumber;

    // The first entry belongs to the header the outer loop already read, so the body runs before
    // any check. TryReadFieldHeader then consumes the next header only when it carries the same
    // number; any other number is left for the outer ReadFieldHeader. If field 3 shows up again
    // after other fields, this case runs again and adds to the same dictionary.
    do
    {
      // Each entry sits in its own length-delimited block. StartSubItem limits the pair reader to
      // that block, and EndSubItem returns the reader to the enclosing message.
      token = global::ProtoBuf.ProtoReader.StartSubItem(source);
      // default(KeyValuePair) is passed only to pick the overload; the pair is built entirely from
      // the block's contents.
      System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.UnitStatType,System.Int32> entry3 = Read(default(System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.UnitStatType,System.Int32>), source);
      global::ProtoBuf.ProtoReader.EndSubItem(token, source);
      // Dictionary.Add throws ArgumentException on a key already present. A stream that repeats a
      // stat key fails the whole read, and so does a key that the merged-into dictionary already
      // holds. Example: values already maps a stat to 10 and the stream carries that stat with 3;
      // Add throws instead of overwriting.
      newDict3.Add(entry3.Key, entry3.Value);
    }
    while(source.TryReadFieldHeader(fieldNumber));
    // The setter runs only when a new dictionary was made, that is when the field was null.
    // Otherwise the entries went into the existing dictionary in place.
    if(!ReferenceEquals(oldDict3, newDict3))
    {
      instance.values = newDict3;
    }
          break;
          case 4:
          if(instance == null) { instance = new AbilityDamage(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.String tmp4;
          tmp4 = source.ReadString();
          instance.displayStr = tmp4;
          break;
          case 5:
          if(instance == null) { instance = new AbilityDamage(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Boolean tmp5;
          tmp5 = source.ReadBoolean();
          instance.ignoreVisuals = tmp5;
          break;
          case 6:
          if(instance == null) { instance = new AbilityDamage(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityEvent tmp6;
          // The int is cast straight to the enum, and C# does no range check. An unnamed number
          // from the stream is kept as an enum value that DataDrivenAbilityEvent does not name,
          // rather than failing.
          tmp6 = (TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityEvent)source.ReadInt32();
          instance.triggerEvent = tmp6;
          break;
          default:
          if(instance == null) { instance = new AbilityDamage(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          // Unrecognised field numbers are skipped according to their wire type, so a stream with
          // extra fields still reads. Their contents are discarded and are not kept for a later
          // Write.
          source.SkipField();
          break;
        }
      }
      // Covers an empty message. With no fields the loop body never runs, so the object is made
      // here, and an empty AbilityDamage block decodes to a new default object.
      if(instance == null) { instance = new AbilityDamage(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes AchievementData as fields 1 to 7. Scalars go out when non-default;
    /// platformIdentifiers goes out as one entry block per key under field 6, and rewards as one
    /// PurchaseCost block per element under field 7.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.AchievementData instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.AchievementData)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.AchievementData), instance.GetType());

      // An id of 0 is indistinguishable from an absent id on the wire, since both produce no field
      // 1.
      if(instance.id != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.id, dest);
      }
      if(instance.name != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(instance.name, dest);
      }
      // requiredCompletedAchievement is sent only when non-zero, so 0 and an absent field read
      // back the same way.
      if(instance.requiredCompletedAchievement != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.requiredCompletedAchievement, dest);
      }
      if(instance.isIncremental != default(System.Boolean))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteBoolean(instance.isIncremental, dest);
      }
      if(instance.maxProgress != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.maxProgress, dest);
      }
      if(instance.platformIdentifiers != null)
      {
        // Each ThirdPartyIdentifiers key and its string value share one entry block under field 6;
        // the pair overload encodes both parts.
        System.Collections.Generic.Dictionary<TorlaNex.RocketBoy.Contracts.ThirdPartyIdentifiers,System.String> dict6 = instance.platformIdentifiers;
        {
          foreach(System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.ThirdPartyIdentifiers,System.String> item in dict6)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token6 = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
            Write((System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.ThirdPartyIdentifiers,System.String>)item, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token6, dest);
          }
        }
      }
      // Every element of rewards is written, including one whose fields are all default, so the
      // list length survives the round trip. Elements must be non-null: a null element reaches the
      // PurchaseCost overload, whose GetType() call throws.
      if(instance.rewards != null)
      {
        List<TorlaNex.RocketBoy.Contracts.PurchaseCost> list7 = instance.rewards;
        {
          foreach(TorlaNex.RocketBoy.Contracts.PurchaseCost item in list7)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, dest);
            // Class elements pass themselves to StartSubItem as the nested object, unlike
            // dictionary entries, which pass null.
            global::ProtoBuf.SubItemToken token7 = global::ProtoBuf.ProtoWriter.StartSubItem(item, dest);
            Write(item, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token7, dest);
          }
        }
      }
    }
    /// <summary>
    /// Reads AchievementData with the same merge rules as the other readers. Decoded scalars
    /// overwrite existing values, while platformIdentifiers and rewards receive new entries beside
    /// whatever they already hold.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.AchievementData Read(TorlaNex.RocketBoy.Contracts.AchievementData instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        ProtoBuf.SubItemToken token;
        int fieldNumber;
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new AchievementData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp1;
          tmp1 = source.ReadInt32();
          instance.id = tmp1;
          break;
          case 2:
          if(instance == null) { instance = new AchievementData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.String tmp2;
          tmp2 = source.ReadString();
          instance.name = tmp2;
          break;
          case 3:
          if(instance == null) { instance = new AchievementData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp3;
          tmp3 = source.ReadInt32();
          instance.requiredCompletedAchievement = tmp3;
          break;
          case 4:
          if(instance == null) { instance = new AchievementData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Boolean tmp4;
          tmp4 = source.ReadBoolean();
          instance.isIncremental = tmp4;
          break;
          case 5:
          if(instance == null) { instance = new AchievementData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp5;
          tmp5 = source.ReadInt32();
          instance.maxProgress = tmp5;
          break;
          case 6:
          if(instance == null) { instance = new AchievementData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Collections.Generic.Dictionary<TorlaNex.RocketBoy.Contracts.ThirdPartyIdentifiers,System.String> newDict6;
          // The existing platformIdentifiers dictionary is kept when present, so decoded
          // identifiers are added to it rather than replacing it.
          System.Collections.Generic.Dictionary<TorlaNex.RocketBoy.Contracts.ThirdPartyIdentifiers,System.String> oldDict6 = newDict6 = instance.platformIdentifiers;
          if(oldDict6 == null) newDict6 = new System.Collections.Generic.Dictionary<TorlaNex.RocketBoy.Contracts.ThirdPartyIdentifiers,System.String>();
          fieldNumber = source.FieldNumber;

    do
    {
      token = global::ProtoBuf.ProtoReader.StartSubItem(source);
      System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.ThirdPartyIdentifiers,System.String> entry6 = Read(default(System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.ThirdPartyIdentifiers,System.String>), source);
      global::ProtoBuf.ProtoReader.EndSubItem(token, source);
      // A duplicate ThirdPartyIdentifiers key, within the stream or against an entry already
      // present, makes Add throw ArgumentException and ends the read.
      newDict6.Add(entry6.Key, entry6.Value);
    }
    while(source.TryReadFieldHeader(fieldNumber));
    if(!ReferenceEquals(oldDict6, newDict6))
    {
      instance.platformIdentifiers = newDict6;
    }
          break;
          case 7:
          if(instance == null) { instance = new AchievementData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          List<TorlaNex.RocketBoy.Contracts.PurchaseCost> newList7;
          // rewards follows the same reuse rule as the dictionaries: the existing list is extended
          // in place, and a new list exists only when the field was null.
          List<TorlaNex.RocketBoy.Contracts.PurchaseCost> oldList7 = newList7 = instance.rewards;
          if(oldList7 == null) newList7 = new List<TorlaNex.RocketBoy.Contracts.PurchaseCost>();
          fieldNumber = source.FieldNumber;

    do
    {
      token = global::ProtoBuf.ProtoReader.StartSubItem(source);
      // The null argument, cast only to pick the PurchaseCost overload, makes every element a new
      // object. Earlier list elements are never merged into; a reread list grows by the decoded
      // count.
      newList7.Add(Read((PurchaseCost)null, source));
      global::ProtoBuf.ProtoReader.EndSubItem(token, source);
    }
    while(source.TryReadFieldHeader(fieldNumber));
    if(!ReferenceEquals(oldList7, newList7))
    {
      instance.rewards = newList7;
    }
          break;
          default:
          if(instance == null) { instance = new AchievementData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new AchievementData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes a chat message as seven fields. sendTime is the one member with no default check.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.ChatMessage instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.ChatMessage)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.ChatMessage), instance.GetType());

      // Guid.Empty counts as unset and is skipped. A non-empty Guid goes through BclHelpers as a
      // small nested message, hence the String wire type rather than a bare 16-byte value.
      if(instance.messageId != default(System.Guid))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.BclHelpers.WriteGuid(instance.messageId, dest);
      }
      if(instance.senderId != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(instance.senderId, dest);
      }
      // No default check: this DateTime field is emitted on every call. An unset default(DateTime)
      // costs a header and a BclHelpers block just like a real timestamp, so every ChatMessage
      // block contains at least field 3.
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
      global::ProtoBuf.BclHelpers.WriteDateTime(instance.sendTime, dest);
      if(instance.chatRoomId != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(instance.chatRoomId, dest);
      }
      if(instance.senderDisplayName != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(instance.senderDisplayName, dest);
      }
      // language is a plain int, sent only when non-zero.
      if(instance.language != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.language, dest);
      }
      if(instance.message != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(instance.message, dest);
      }
    }
    /// <summary>
    /// Reads a chat message into the given instance or a new one. Because Write always emits
    /// sendTime, a message produced by Write always overwrites sendTime when read into an existing
    /// object, while zero or null fields leave the existing values alone.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.ChatMessage Read(TorlaNex.RocketBoy.Contracts.ChatMessage instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new ChatMessage(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Guid tmp1;
          // BclHelpers.ReadGuid reads the nested Guid block itself, so no StartSubItem and
          // EndSubItem pair appears here, unlike the object-valued fields.
          tmp1 = global::ProtoBuf.BclHelpers.ReadGuid(source);
          instance.messageId = tmp1;
          break;
          case 2:
          if(instance == null) { instance = new ChatMessage(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.String tmp2;
          tmp2 = source.ReadString();
          instance.senderId = tmp2;
          break;
          case 3:
          if(instance == null) { instance = new ChatMessage(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.DateTime tmp3;
          // ReadDateTime decodes the BclHelpers block that WriteDateTime produced on the other
          // side.
          tmp3 = global::ProtoBuf.BclHelpers.ReadDateTime(source);
          instance.sendTime = tmp3;
          break;
          case 4:
          if(instance == null) { instance = new ChatMessage(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.String tmp4;
          tmp4 = source.ReadString();
          instance.chatRoomId = tmp4;
          break;
          case 5:
          if(instance == null) { instance = new ChatMessage(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.String tmp5;
          tmp5 = source.ReadString();
          instance.senderDisplayName = tmp5;
          break;
          case 6:
          if(instance == null) { instance = new ChatMessage(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp6;
          tmp6 = source.ReadInt32();
          instance.language = tmp6;
          break;
          case 7:
          if(instance == null) { instance = new ChatMessage(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.String tmp7;
          tmp7 = source.ReadString();
          instance.message = tmp7;
          break;
          default:
          if(instance == null) { instance = new ChatMessage(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new ChatMessage(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes a chat room: id, then each ChatMessage as its own field-2 block, then userCount and
    /// type when non-default.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.ChatRoom instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.ChatRoom)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.ChatRoom), instance.GetType());

      if(instance.id != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(instance.id, dest);
      }
      if(instance.messages != null)
      {
        List<TorlaNex.RocketBoy.Contracts.ChatMessage> list2 = instance.messages;
        {
          foreach(TorlaNex.RocketBoy.Contracts.ChatMessage item in list2)
          {
            // Each message is nested through the ChatMessage overload above. Since that overload
            // always writes sendTime, no message block is ever empty.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoWriter.StartSubItem(item, dest);
            Write(item, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token2, dest);
          }
        }
      }
      if(instance.userCount != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.userCount, dest);
      }
      // A type equal to the enum member with value 0 is not sent, so the reader keeps its own type
      // for that case.
      if(instance.type != default(TorlaNex.RocketBoy.Contracts.ChatRoomType))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32((int) instance.type, dest);
      }
    }
    /// <summary>
    /// Reads a room. Messages are appended to any list the instance already holds, so reading a
    /// room twice into the same object doubles its messages; nothing here removes duplicates by
    /// messageId.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.ChatRoom Read(TorlaNex.RocketBoy.Contracts.ChatRoom instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        ProtoBuf.SubItemToken token;
        int fieldNumber;
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new ChatRoom(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.String tmp1;
          tmp1 = source.ReadString();
          instance.id = tmp1;
          break;
          case 2:
          if(instance == null) { instance = new ChatRoom(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          List<TorlaNex.RocketBoy.Contracts.ChatMessage> newList2;
          List<TorlaNex.RocketBoy.Contracts.ChatMessage> oldList2 = newList2 = instance.messages;
          if(oldList2 == null) newList2 = new List<TorlaNex.RocketBoy.Contracts.ChatMessage>();
          fieldNumber = source.FieldNumber;

    do
    {
      token = global::ProtoBuf.ProtoReader.StartSubItem(source);
      // Each message is read from a null start and so is always a new ChatMessage object.
      newList2.Add(Read((ChatMessage)null, source));
      global::ProtoBuf.ProtoReader.EndSubItem(token, source);
    }
    while(source.TryReadFieldHeader(fieldNumber));
    if(!ReferenceEquals(oldList2, newList2))
    {
      instance.messages = newList2;
    }
          break;
          case 3:
          if(instance == null) { instance = new ChatRoom(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp3;
          tmp3 = source.ReadInt32();
          instance.userCount = tmp3;
          break;
          case 4:
          if(instance == null) { instance = new ChatRoom(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.ChatRoomType tmp4;
          tmp4 = (TorlaNex.RocketBoy.Contracts.ChatRoomType)source.ReadInt32();
          instance.type = tmp4;
          break;
          default:
          if(instance == null) { instance = new ChatRoom(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new ChatRoom(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes a daily reward: id, name, and each ItemInfo in rewards as a field-3 block through the
    /// ItemInfo overload.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.DailyReward instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.DailyReward)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.DailyReward), instance.GetType());

      if(instance.id != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.id, dest);
      }
      if(instance.name != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(instance.name, dest);
      }
      if(instance.rewards != null)
      {
        List<TorlaNex.RocketBoy.Contracts.ItemInfo> list3 = instance.rewards;
        {
          foreach(TorlaNex.RocketBoy.Contracts.ItemInfo item in list3)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token3 = global::ProtoBuf.ProtoWriter.StartSubItem(item, dest);
            Write(item, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token3, dest);
          }
        }
      }
    }
    /// <summary>
    /// Reads a daily reward; rewards are appended to an existing list and never replace it.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.DailyReward Read(TorlaNex.RocketBoy.Contracts.DailyReward instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        ProtoBuf.SubItemToken token;
        int fieldNumber;
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new DailyReward(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp1;
          tmp1 = source.ReadInt32();
          instance.id = tmp1;
          break;
          case 2:
          if(instance == null) { instance = new DailyReward(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.String tmp2;
          tmp2 = source.ReadString();
          instance.name = tmp2;
          break;
          case 3:
          if(instance == null) { instance = new DailyReward(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          List<TorlaNex.RocketBoy.Contracts.ItemInfo> newList3;
          List<TorlaNex.RocketBoy.Contracts.ItemInfo> oldList3 = newList3 = instance.rewards;
          if(oldList3 == null) newList3 = new List<TorlaNex.RocketBoy.Contracts.ItemInfo>();
          fieldNumber = source.FieldNumber;

    do
    {
      token = global::ProtoBuf.ProtoReader.StartSubItem(source);
      // Each reward element is built fresh through the ItemInfo overload from a null start.
      newList3.Add(Read((ItemInfo)null, source));
      global::ProtoBuf.ProtoReader.EndSubItem(token, source);
    }
    while(source.TryReadFieldHeader(fieldNumber));
    if(!ReferenceEquals(oldList3, newList3))
    {
      instance.rewards = newList3;
    }
          break;
          default:
          if(instance == null) { instance = new DailyReward(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new DailyReward(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// DisplayedStats has no serialized fields here. After the exact-type check nothing is written,
    /// so its block inside any parent is empty.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.DisplayedStats instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.DisplayedStats)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.DisplayedStats), instance.GetType());

    }
    /// <summary>
    /// Every field number falls to the default branch and is skipped. The result is the given
    /// instance untouched, or a new DisplayedStats when none was passed.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.DisplayedStats Read(TorlaNex.RocketBoy.Contracts.DisplayedStats instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          default:
          if(instance == null) { instance = new DisplayedStats(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new DisplayedStats(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes a friend connection: the playerId string and the status enum, each only when set.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.FriendConnectionModel instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.FriendConnectionModel)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.FriendConnectionModel), instance.GetType());

      if(instance.playerId != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(instance.playerId, dest);
      }
      // A status equal to PlayerFriendStatus's zero member is not sent; the reader then keeps
      // whatever status its instance already holds.
      if(instance.status != default(TorlaNex.RocketBoy.Contracts.PlayerFriendStatus))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32((int) instance.status, dest);
      }
    }
    /// <summary>
    /// Reads a friend connection, overwriting only the fields present in the stream.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.FriendConnectionModel Read(TorlaNex.RocketBoy.Contracts.FriendConnectionModel instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new FriendConnectionModel(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.String tmp1;
          tmp1 = source.ReadString();
          instance.playerId = tmp1;
          break;
          case 2:
          if(instance == null) { instance = new FriendConnectionModel(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.PlayerFriendStatus tmp2;
          // Any int is accepted and cast without checking that PlayerFriendStatus names it.
          tmp2 = (TorlaNex.RocketBoy.Contracts.PlayerFriendStatus)source.ReadInt32();
          instance.status = tmp2;
          break;
          default:
          if(instance == null) { instance = new FriendConnectionModel(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new FriendConnectionModel(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes friend data: chatRoomId, the statuses dictionary keyed by string, and
    /// friendShipStatus.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.FriendData instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.FriendData)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.FriendData), instance.GetType());

      if(instance.chatRoomId != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(instance.chatRoomId, dest);
      }
      if(instance.statuses != null)
      {
        // Values are FriendStatus objects; the pair overload for string keys and FriendStatus
        // values encodes each entry inside its field-2 block.
        System.Collections.Generic.Dictionary<System.String,TorlaNex.RocketBoy.Contracts.FriendStatus> dict2 = instance.statuses;
        {
          foreach(System.Collections.Generic.KeyValuePair<System.String,TorlaNex.RocketBoy.Contracts.FriendStatus> item in dict2)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
            Write((System.Collections.Generic.KeyValuePair<System.String,TorlaNex.RocketBoy.Contracts.FriendStatus>)item, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token2, dest);
          }
        }
      }
      if(instance.friendShipStatus != default(TorlaNex.RocketBoy.Contracts.PlayerFriendshipStatus))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32((int) instance.friendShipStatus, dest);
      }
    }
    /// <summary>
    /// Reads friend data. Statuses are added to an existing dictionary, so an instance that already
    /// holds a key present in the stream cannot be reread without Add throwing.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.FriendData Read(TorlaNex.RocketBoy.Contracts.FriendData instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        ProtoBuf.SubItemToken token;
        int fieldNumber;
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new FriendData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.String tmp1;
          tmp1 = source.ReadString();
          instance.chatRoomId = tmp1;
          break;
          case 2:
          if(instance == null) { instance = new FriendData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Collections.Generic.Dictionary<System.String,TorlaNex.RocketBoy.Contracts.FriendStatus> newDict2;
          System.Collections.Generic.Dictionary<System.String,TorlaNex.RocketBoy.Contracts.FriendStatus> oldDict2 = newDict2 = instance.statuses;
          if(oldDict2 == null) newDict2 = new System.Collections.Generic.Dictionary<System.String,TorlaNex.RocketBoy.Contracts.FriendStatus>();
          fieldNumber = source.FieldNumber;

    do
    {
      token = global::ProtoBuf.ProtoReader.StartSubItem(source);
      System.Collections.Generic.KeyValuePair<System.String,TorlaNex.RocketBoy.Contracts.FriendStatus> entry2 = Read(default(System.Collections.Generic.KeyValuePair<System.String,TorlaNex.RocketBoy.Contracts.FriendStatus>), source);
      global::ProtoBuf.ProtoReader.EndSubItem(token, source);
      // Keys compare with the default string comparer, which is ordinal and case-sensitive. Keys
      // that differ only in letter case become separate entries, while a repeated identical key
      // makes Add throw ArgumentException.
      newDict2.Add(entry2.Key, entry2.Value);
    }
    while(source.TryReadFieldHeader(fieldNumber));
    if(!ReferenceEquals(oldDict2, newDict2))
    {
      instance.statuses = newDict2;
    }
          break;
          case 3:
          if(instance == null) { instance = new FriendData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.PlayerFriendshipStatus tmp3;
          tmp3 = (TorlaNex.RocketBoy.Contracts.PlayerFriendshipStatus)source.ReadInt32();
          instance.friendShipStatus = tmp3;
          break;
          default:
          if(instance == null) { instance = new FriendData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new FriendData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes one friend's status as displayName, friendStatus and onlineStatus. Each enum is sent
    /// only when it differs from its zero member.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.FriendStatus instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.FriendStatus)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.FriendStatus), instance.GetType());

      if(instance.displayName != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(instance.displayName, dest);
      }
      if(instance.friendStatus != default(TorlaNex.RocketBoy.Contracts.PlayerFriendStatus))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32((int) instance.friendStatus, dest);
      }
      if(instance.onlineStatus != default(TorlaNex.RocketBoy.Contracts.PlayerOnlineStatus))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32((int) instance.onlineStatus, dest);
      }
    }
    /// <summary>
    /// Reads a friend status. It is also reached for dictionary values inside FriendData, through
    /// the pair reader.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.FriendStatus Read(TorlaNex.RocketBoy.Contracts.FriendStatus instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new FriendStatus(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.String tmp1;
          tmp1 = source.ReadString();
          instance.displayName = tmp1;
          break;
          case 2:
          if(instance == null) { instance = new FriendStatus(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.PlayerFriendStatus tmp2;
          tmp2 = (TorlaNex.RocketBoy.Contracts.PlayerFriendStatus)source.ReadInt32();
          instance.friendStatus = tmp2;
          break;
          case 3:
          if(instance == null) { instance = new FriendStatus(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.PlayerOnlineStatus tmp3;
          // The online status int is cast without a range check, like every enum read in this
          // class.
          tmp3 = (TorlaNex.RocketBoy.Contracts.PlayerOnlineStatus)source.ReadInt32();
          instance.onlineStatus = tmp3;
          break;
          default:
          if(instance == null) { instance = new FriendStatus(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new FriendStatus(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes the global tuning table, fields 1 to 42. Ints and enums go out as varints and floats
    /// as fixed four-byte values; premiumRevive is nested, and nine dictionaries and four
    /// PurchaseCost lists go out as repeated blocks. Every scalar equal to its default is skipped,
    /// so a multiplier or radius of zero is absent from the output.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.GameDataGlobals instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.GameDataGlobals)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.GameDataGlobals), instance.GetType());

      // Field 1 with Variant gives header byte 8; a maxLevel of 50 then takes one more byte, two
      // in all.
      if(instance.maxLevel != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.maxLevel, dest);
      }
      if(instance.basePlayerXP != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.basePlayerXP, dest);
      }
      // Fixed32 floats cost a header plus four bytes. The check is float equality: -0.0f equals 0
      // and is dropped, while NaN equals nothing and is always written.
      if(instance.allyReviveDuration != default(System.Single))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Fixed32, dest);
        global::ProtoBuf.ProtoWriter.WriteSingle(instance.allyReviveDuration, dest);
      }
      if(instance.allyReviveDistance != default(System.Single))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Fixed32, dest);
        global::ProtoBuf.ProtoWriter.WriteSingle(instance.allyReviveDistance, dest);
      }
      if(instance.aiCompanionMaxWanderDistance != default(System.Single))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Fixed32, dest);
        global::ProtoBuf.ProtoWriter.WriteSingle(instance.aiCompanionMaxWanderDistance, dest);
      }
      if(instance.premiumAllyReviveDistance != default(System.Single))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Fixed32, dest);
        global::ProtoBuf.ProtoWriter.WriteSingle(instance.premiumAllyReviveDistance, dest);
      }
      // premiumRevive is nested under field 7 only when non-null. On the read side a null result
      // never clears the existing value.
      if(instance.premiumRevive != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token7 = global::ProtoBuf.ProtoWriter.StartSubItem(instance.premiumRevive, dest);
        // The upcast selects the PurchasableItem overload rather than the PremiumRevive overload
        // in this class, so the object is encoded through its base type's writer.
        Write((TorlaNex.RocketBoy.Contracts.PurchasableItem)instance.premiumRevive, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token7, dest);
      }
      // missionFailedTimeout is an int; a timeout of 0 is not sent and reads back as whatever the
      // receiving instance held.
      if(instance.missionFailedTimeout != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.missionFailedTimeout, dest);
      }
      if(instance.unitKillXPAmounts != null)
      {
        // Per-class kill XP as UnitClassType-to-int entries under field 9, one block per class.
        System.Collections.Generic.Dictionary<TorlaNex.RocketBoy.Contracts.UnitClassType,System.Int32> dict9 = instance.unitKillXPAmounts;
        {
          foreach(System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.UnitClassType,System.Int32> item in dict9)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token9 = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
            Write((System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.UnitClassType,System.Int32>)item, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token9, dest);
          }
        }
      }
      if(instance.unitDropChances != null)
      {
        // Each value here is itself a List<LootDropChance>. The pair overload for this key and
        // list type encodes the whole list inside the one entry block.
        System.Collections.Generic.Dictionary<TorlaNex.RocketBoy.Contracts.UnitClassType,List<TorlaNex.RocketBoy.Contracts.LootDropChance>> dict10 = instance.unitDropChances;
        {
          foreach(System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.UnitClassType,List<TorlaNex.RocketBoy.Contracts.LootDropChance>> item in dict10)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token10 = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
            Write((System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.UnitClassType,List<TorlaNex.RocketBoy.Contracts.LootDropChance>>)item, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token10, dest);
          }
        }
      }
      if(instance.minimumItemsPerMission != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.minimumItemsPerMission, dest);
      }
      // The four cost lists use separate field numbers, 12 to 15, so each keeps its own contents.
      // A null list and an empty list both write nothing.
      if(instance.missionExtraItem1Cost != null)
      {
        List<TorlaNex.RocketBoy.Contracts.PurchaseCost> list12 = instance.missionExtraItem1Cost;
        {
          foreach(TorlaNex.RocketBoy.Contracts.PurchaseCost item in list12)
          {
            // Every PurchaseCost element is written, even one with all-default fields, so list
            // positions are preserved.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token12 = global::ProtoBuf.ProtoWriter.StartSubItem(item, dest);
            Write(item, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token12, dest);
          }
        }
      }
      if(instance.missionExtraItem2Cost != null)
      {
        List<TorlaNex.RocketBoy.Contracts.PurchaseCost> list13 = instance.missionExtraItem2Cost;
        {
          foreach(TorlaNex.RocketBoy.Contracts.PurchaseCost item in list13)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token13 = global::ProtoBuf.ProtoWriter.StartSubItem(item, dest);
            Write(item, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token13, dest);
          }
        }
      }
      if(instance.missionExtraItem3Cost != null)
      {
        List<TorlaNex.RocketBoy.Contracts.PurchaseCost> list14 = instance.missionExtraItem3Cost;
        {
          foreach(TorlaNex.RocketBoy.Contracts.PurchaseCost item in list14)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(14, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token14 = global::ProtoBuf.ProtoWriter.StartSubItem(item, dest);
            Write(item, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token14, dest);
          }
        }
      }
      if(instance.missionAllItemsCost != null)
      {
        List<TorlaNex.RocketBoy.Contracts.PurchaseCost> list15 = instance.missionAllItemsCost;
        {
          foreach(TorlaNex.RocketBoy.Contracts.PurchaseCost item in list15)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(15, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token15 = global::ProtoBuf.ProtoWriter.StartSubItem(item, dest);
            Write(item, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token15, dest);
          }
        }
      }
      // From field 16 on, headers need two varint bytes. Field 16 with Fixed32 (wire type 5) gives
      // 16 × 8 + 5 = 133, which is above 127, so globalBaseMoveSpeed costs two header bytes plus
      // four float bytes, six in all.
      if(instance.globalBaseMoveSpeed != default(System.Single))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(16, global::ProtoBuf.WireType.Fixed32, dest);
        global::ProtoBuf.ProtoWriter.WriteSingle(instance.globalBaseMoveSpeed, dest);
      }
      if(instance.synergyActivationRadius != default(System.Single))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(17, global::ProtoBuf.WireType.Fixed32, dest);
        global::ProtoBuf.ProtoWriter.WriteSingle(instance.synergyActivationRadius, dest);
      }
      // A critDamageMultiplier of 0 is skipped; a receiver that merges into existing globals keeps
      // its previous multiplier in that case.
      if(instance.critDamageMultiplier != default(System.Single))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(18, global::ProtoBuf.WireType.Fixed32, dest);
        global::ProtoBuf.ProtoWriter.WriteSingle(instance.critDamageMultiplier, dest);
      }
      // currencyBaseMissionReward is an int, unlike the neighbouring currency factors, which are
      // floats.
      if(instance.currencyBaseMissionReward != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(19, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.currencyBaseMissionReward, dest);
      }
      if(instance.currencyLevelMultiplier != default(System.Single))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(20, global::ProtoBuf.WireType.Fixed32, dest);
        global::ProtoBuf.ProtoWriter.WriteSingle(instance.currencyLevelMultiplier, dest);
      }
      if(instance.currencyBalancedPartyBonus != default(System.Single))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(21, global::ProtoBuf.WireType.Fixed32, dest);
        global::ProtoBuf.ProtoWriter.WriteSingle(instance.currencyBalancedPartyBonus, dest);
      }
      if(instance.currencySubBossBonus != default(System.Single))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(22, global::ProtoBuf.WireType.Fixed32, dest);
        global::ProtoBuf.ProtoWriter.WriteSingle(instance.currencySubBossBonus, dest);
      }
      if(instance.currencyBossBonus != default(System.Single))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(23, global::ProtoBuf.WireType.Fixed32, dest);
        global::ProtoBuf.ProtoWriter.WriteSingle(instance.currencyBossBonus, dest);
      }
      // Fields 24 to 29 are six independent scalers: three for selling and three for buying, each
      // covering property, total property and level.
      if(instance.itemSellPropertyScaler != default(System.Single))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(24, global::ProtoBuf.WireType.Fixed32, dest);
        global::ProtoBuf.ProtoWriter.WriteSingle(instance.itemSellPropertyScaler, dest);
      }
      if(instance.itemSellTotalPropScaler != default(System.Single))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(25, global::ProtoBuf.WireType.Fixed32, dest);
        global::ProtoBuf.ProtoWriter.WriteSingle(instance.itemSellTotalPropScaler, dest);
      }
      if(instance.itemSellLevelScaler != default(System.Single))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(26, global::ProtoBuf.WireType.Fixed32, dest);
        global::ProtoBuf.ProtoWriter.WriteSingle(instance.itemSellLevelScaler, dest);
      }
      if(instance.itemBuyPropertyScaler != default(System.Single))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(27, global::ProtoBuf.WireType.Fixed32, dest);
        global::ProtoBuf.ProtoWriter.WriteSingle(instance.itemBuyPropertyScaler, dest);
      }
      if(instance.itemBuyTotalPropScaler != default(System.Single))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(28, global::ProtoBuf.WireType.Fixed32, dest);
        global::ProtoBuf.ProtoWriter.WriteSingle(instance.itemBuyTotalPropScaler, dest);
      }
      if(instance.itemBuyLevelScaler != default(System.Single))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(29, global::ProtoBuf.WireType.Fixed32, dest);
        global::ProtoBuf.ProtoWriter.WriteSingle(instance.itemBuyLevelScaler, dest);
      }
      // Fields 30 and 31 carry the sell and buy rarity maps with identical key and value types;
      // only the field number tells them apart.
      if(instance.itemSellRarityMod != null)
      {
        System.Collections.Generic.Dictionary<TorlaNex.RocketBoy.Contracts.ItemRarity,System.Single> dict30 = instance.itemSellRarityMod;
        {
          foreach(System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.ItemRarity,System.Single> item in dict30)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(30, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token30 = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
            Write((System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.ItemRarity,System.Single>)item, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token30, dest);
          }
        }
      }
      if(instance.itemBuyRarityMod != null)
      {
        System.Collections.Generic.Dictionary<TorlaNex.RocketBoy.Contracts.ItemRarity,System.Single> dict31 = instance.itemBuyRarityMod;
        {
          foreach(System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.ItemRarity,System.Single> item in dict31)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(31, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token31 = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
            Write((System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.ItemRarity,System.Single>)item, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token31, dest);
          }
        }
      }
      // Fields 32, 33 and 34 are three UnitAffiliation-to-float maps, each with its own entry
      // blocks. An affiliation missing from one map does not affect the others.
      if(instance.unitAffiliationHealthScalar != null)
      {
        System.Collections.Generic.Dictionary<TorlaNex.RocketBoy.Contracts.UnitAffiliation,System.Single> dict32 = instance.unitAffiliationHealthScalar;
        {
          foreach(System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.UnitAffiliation,System.Single> item in dict32)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(32, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token32 = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
            Write((System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.UnitAffiliation,System.Single>)item, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token32, dest);
          }
        }
      }
      if(instance.unitAffiliationHealthMultiplier != null)
      {
        System.Collections.Generic.Dictionary<TorlaNex.RocketBoy.Contracts.UnitAffiliation,System.Single> dict33 = instance.unitAffiliationHealthMultiplier;
        {
          foreach(System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.UnitAffiliation,System.Single> item in dict33)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(33, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token33 = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
            Write((System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.UnitAffiliation,System.Single>)item, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token33, dest);
          }
        }
      }
      if(instance.unitAffiliationDamageScalar != null)
      {
        System.Collections.Generic.Dictionary<TorlaNex.RocketBoy.Contracts.UnitAffiliation,System.Single> dict34 = instance.unitAffiliationDamageScalar;
        {
          foreach(System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.UnitAffiliation,System.Single> item in dict34)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(34, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token34 = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
            Write((System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.UnitAffiliation,System.Single>)item, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token34, dest);
          }
        }
      }
      // missionCycleInterval is an int sent only when non-zero.
      if(instance.missionCycleInterval != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(35, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.missionCycleInterval, dest);
      }
      if(instance.itemPropertyLevelScaler != default(System.Single))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(36, global::ProtoBuf.WireType.Fixed32, dest);
        global::ProtoBuf.ProtoWriter.WriteSingle(instance.itemPropertyLevelScaler, dest);
      }
      // defaultItemRarityChances holds int values, unlike the float rarity modifiers at fields 30
      // and 31.
      if(instance.defaultItemRarityChances != null)
      {
        System.Collections.Generic.Dictionary<TorlaNex.RocketBoy.Contracts.ItemRarity,System.Int32> dict37 = instance.defaultItemRarityChances;
        {
          foreach(System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.ItemRarity,System.Int32> item in dict37)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(37, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token37 = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
            Write((System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.ItemRarity,System.Int32>)item, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token37, dest);
          }
        }
      }
      if(instance.xpScalar != default(System.Single))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(38, global::ProtoBuf.WireType.Fixed32, dest);
        global::ProtoBuf.ProtoWriter.WriteSingle(instance.xpScalar, dest);
      }
      // Stat caps are floats keyed by UnitStatType under field 39.
      if(instance.maxStatCaps != null)
      {
        System.Collections.Generic.Dictionary<TorlaNex.RocketBoy.Contracts.UnitStatType,System.Single> dict39 = instance.maxStatCaps;
        {
          foreach(System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.UnitStatType,System.Single> item in dict39)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(39, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token39 = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
            Write((System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.UnitStatType,System.Single>)item, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token39, dest);
          }
        }
      }
      // itemDmgScalar is written like the other scalers: skipped at 0, fixed four bytes otherwise.
      if(instance.itemDmgScalar != default(System.Single))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(40, global::ProtoBuf.WireType.Fixed32, dest);
        global::ProtoBuf.ProtoWriter.WriteSingle(instance.itemDmgScalar, dest);
      }
      if(instance.randomItemsPerDay != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(41, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.randomItemsPerDay, dest);
      }
      // Field 42 is the last field of this type; its header 42 × 8 + 5 = 341 also needs two varint
      // bytes.
      if(instance.credsToGSMScalar != default(System.Single))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(42, global::ProtoBuf.WireType.Fixed32, dest);
        global::ProtoBuf.ProtoWriter.WriteSingle(instance.credsToGSMScalar, dest);
      }
    }
    /// <summary>
    /// Reads the globals with merge semantics. Each scalar present overwrites, each dictionary and
    /// list grows by what arrives, and any of fields 1 to 42 that is absent keeps its current
    /// value.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.GameDataGlobals Read(TorlaNex.RocketBoy.Contracts.GameDataGlobals instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        ProtoBuf.SubItemToken token;
        int fieldNumber;
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new GameDataGlobals(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp1;
          tmp1 = source.ReadInt32();
          instance.maxLevel = tmp1;
          break;
          case 2:
          if(instance == null) { instance = new GameDataGlobals(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp2;
          tmp2 = source.ReadInt32();
          instance.basePlayerXP = tmp2;
          break;
          case 3:
          if(instance == null) { instance = new GameDataGlobals(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Single tmp3;
          // ReadSingle takes the next four bytes as an IEEE float, matching the Fixed32 value
          // WriteSingle produced.
          tmp3 = source.ReadSingle();
          instance.allyReviveDuration = tmp3;
          break;
          case 4:
          if(instance == null) { instance = new GameDataGlobals(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Single tmp4;
          tmp4 = source.ReadSingle();
          instance.allyReviveDistance = tmp4;
          break;
          case 5:
          if(instance == null) { instance = new GameDataGlobals(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Single tmp5;
          tmp5 = source.ReadSingle();
          instance.aiCompanionMaxWanderDistance = tmp5;
          break;
          case 6:
          if(instance == null) { instance = new GameDataGlobals(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Single tmp6;
          tmp6 = source.ReadSingle();
          instance.premiumAllyReviveDistance = tmp6;
          break;
          case 7:
          if(instance == null) { instance = new GameDataGlobals(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          // The current premiumRevive is handed in so the nested reader can update it in place
          // instead of always building a new one.
          TorlaNex.RocketBoy.Contracts.PremiumRevive newState7 = instance.premiumRevive;
          ProtoBuf.SubItemToken token7 = global::ProtoBuf.ProtoReader.StartSubItem(source);
          // The value is upcast so the PurchasableItem overload reads into it, and the result is
          // cast back. The cast needs that overload to return a PremiumRevive or null; any other
          // type ends the read with InvalidCastException.
          TorlaNex.RocketBoy.Contracts.PremiumRevive newObject7 = (TorlaNex.RocketBoy.Contracts.PremiumRevive)Read((TorlaNex.RocketBoy.Contracts.PurchasableItem)newState7, source);
          global::ProtoBuf.ProtoReader.EndSubItem(token7, source);
          // A null result leaves the field alone. Otherwise the returned object, possibly the same
          // instance merged in place, is stored.
          if (newObject7 != null) instance.premiumRevive = newObject7;
          break;
          case 8:
          if(instance == null) { instance = new GameDataGlobals(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp8;
          tmp8 = source.ReadInt32();
          instance.missionFailedTimeout = tmp8;
          break;
          case 9:
          if(instance == null) { instance = new GameDataGlobals(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Collections.Generic.Dictionary<TorlaNex.RocketBoy.Contracts.UnitClassType,System.Int32> newDict9;
          System.Collections.Generic.Dictionary<TorlaNex.RocketBoy.Contracts.UnitClassType,System.Int32> oldDict9 = newDict9 = instance.unitKillXPAmounts;
          if(oldDict9 == null) newDict9 = new System.Collections.Generic.Dictionary<TorlaNex.RocketBoy.Contracts.UnitClassType,System.Int32>();
          fieldNumber = source.FieldNumber;

    do
    {
      token = global::ProtoBuf.ProtoReader.StartSubItem(source);
      System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.UnitClassType,System.Int32> entry9 = Read(default(System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.UnitClassType,System.Int32>), source);
      global::ProtoBuf.ProtoReader.EndSubItem(token, source);
      // Dictionary.Add rejects a UnitClassType already present, whether it came earlier in the
      // stream or was in the dictionary before the read.
      newDict9.Add(entry9.Key, entry9.Value);
    }
    while(source.TryReadFieldHeader(fieldNumber));
    if(!ReferenceEquals(oldDict9, newDict9))
    {
      instance.unitKillXPAmounts = newDict9;
    }
          break;
          case 10:
          if(instance == null) { instance = new GameDataGlobals(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Collections.Generic.Dictionary<TorlaNex.RocketBoy.Contracts.UnitClassType,List<TorlaNex.RocketBoy.Contracts.LootDropChance>> newDict10;
          System.Collections.Generic.Dictionary<TorlaNex.RocketBoy.Contracts.UnitClassType,List<TorlaNex.RocketBoy.Contracts.LootDropChance>> oldDict10 = newDict10 = instance.unitDropChances;
          if(oldDict10 == null) newDict10 = new System.Collections.Generic.Dictionary<TorlaNex.RocketBoy.Contracts.UnitClassType,List<TorlaNex.RocketBoy.Contracts.LootDropChance>>();
          fieldNumber = source.FieldNumber;

    do
    {
      token = global::ProtoBuf.ProtoReader.StartSubItem(source);
      // Each entry's drop-chance list is read whole inside its block. For a class key already in
      // the dictionary, Add throws instead of merging the two lists.
      System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.UnitClassType,List<TorlaNex.RocketBoy.Contracts.LootDropChance>> entry10 = Read(default(System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.UnitClassType,List<TorlaNex.RocketBoy.Contracts.LootDropChance>>), source);
      global::ProtoBuf.ProtoReader.EndSubItem(token, source);
      newDict10.Add(entry10.Key, entry10.Value);
    }
    while(source.TryReadFieldHeader(fieldNumber));
    if(!ReferenceEquals(oldDict10, newDict10))
    {
      instance.unitDropChances = newDict10;
    }
          break;
          case 11:
          if(instance == null) { instance = new GameDataGlobals(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp11;
          tmp11 = source.ReadInt32();
          instance.minimumItemsPerMission = tmp11;
          break;
          case 12:
          if(instance == null) { instance = new GameDataGlobals(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          List<TorlaNex.RocketBoy.Contracts.PurchaseCost> newList12;
          // Field 12 targets missionExtraItem1Cost only; fields 13, 14 and 15 below repeat the
          // pattern for the other three cost lists.
          List<TorlaNex.RocketBoy.Contracts.PurchaseCost> oldList12 = newList12 = instance.missionExtraItem1Cost;
          if(oldList12 == null) newList12 = new List<TorlaNex.RocketBoy.Contracts.PurchaseCost>();
          fieldNumber = source.FieldNumber;

    do
    {
      token = global::ProtoBuf.ProtoReader.StartSubItem(source);
      // Each cost is a new PurchaseCost appended to the list, so rereading into populated globals
      // doubles the entries.
      newList12.Add(Read((PurchaseCost)null, source));
      global::ProtoBuf.ProtoReader.EndSubItem(token, source);
    }
    while(source.TryReadFieldHeader(fieldNumber));
    if(!ReferenceEquals(oldList12, newList12))
    {
      instance.missionExtraItem1Cost = newList12;
    }
          break;
          case 13:
          if(instance == null) { instance = new GameDataGlobals(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          List<TorlaNex.RocketBoy.Contracts.PurchaseCost> newList13;
          List<TorlaNex.RocketBoy.Contracts.PurchaseCost> oldList13 = newList13 = instance.missionExtraItem2Cost;
          if(oldList13 == null) newList13 = new List<TorlaNex.RocketBoy.Contracts.PurchaseCost>();
          fieldNumber = source.FieldNumber;

    do
    {
      token = global::ProtoBuf.ProtoReader.StartSubItem(source);
      newList13.Add(Read((PurchaseCost)null, source));
      global::ProtoBuf.ProtoReader.EndSubItem(token, source);
    }
    while(source.TryReadFieldHeader(fieldNumber));
    if(!ReferenceEquals(oldList13, newList13))
    {
      instance.missionExtraItem2Cost = newList13;
    }
          break;
          case 14:
          if(instance == null) { instance = new GameDataGlobals(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          List<TorlaNex.RocketBoy.Contracts.PurchaseCost> newList14;
          List<TorlaNex.RocketBoy.Contracts.PurchaseCost> oldList14 = newList14 = instance.missionExtraItem3Cost;
          if(oldList14 == null) newList14 = new List<TorlaNex.RocketBoy.Contracts.PurchaseCost>();
          fieldNumber = source.FieldNumber;

    do
    {
      token = global::ProtoBuf.ProtoReader.StartSubItem(source);
      newList14.Add(Read((PurchaseCost)null, source));
      global::ProtoBuf.ProtoReader.EndSubItem(token, source);
    }
    while(source.TryReadFieldHeader(fieldNumber));
    if(!ReferenceEquals(oldList14, newList14))
    {
      instance.missionExtraItem3Cost = newList14;
    }
          break;
          case 15:
          if(instance == null) { instance = new GameDataGlobals(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          List<TorlaNex.RocketBoy.Contracts.PurchaseCost> newList15;
          List<TorlaNex.RocketBoy.Contracts.PurchaseCost> oldList15 = newList15 = instance.missionAllItemsCost;
          if(oldList15 == null) newList15 = new List<TorlaNex.RocketBoy.Contracts.PurchaseCost>();
          fieldNumber = source.FieldNumber;

    do
    {
      token = global::ProtoBuf.ProtoReader.StartSubItem(source);
      newList15.Add(Read((PurchaseCost)null, source));
      global::ProtoBuf.ProtoReader.EndSubItem(token, source);
    }
    while(source.TryReadFieldHeader(fieldNumber));
    if(!ReferenceEquals(oldList15, newList15))
    {
      instance.missionAllItemsCost = newList15;
    }
          break;
          case 16:
          if(instance == null) { instance = new GameDataGlobals(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Single tmp16;
          // A missing field 16 keeps the existing globalBaseMoveSpeed, because 0 is never written
          // for it.
          tmp16 = source.ReadSingle();
          instance.globalBaseMoveSpeed = tmp16;
          break;
          case 17:
          if(instance == null) { instance = new GameDataGlobals(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Single tmp17;
          tmp17 = source.ReadSingle();
          instance.synergyActivationRadius = tmp17;
          break;
          case 18:
          if(instance == null) { instance = new GameDataGlobals(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Single tmp18;
          tmp18 = source.ReadSingle();
          instance.critDamageMultiplier = tmp18;
          break;
          case 19:
          if(instance == null) { instance = new GameDataGlobals(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp19;
          tmp19 = source.ReadInt32();
          instance.currencyBaseMissionReward = tmp19;
          break;
          case 20:
          if(instance == null) { instance = new GameDataGlobals(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Single tmp20;
          tmp20 = source.ReadSingle();
          instance.currencyLevelMultiplier = tmp20;
          break;
          case 21:
          if(instance == null) { instance = new GameDataGlobals(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Single tmp21;
          tmp21 = source.ReadSingle();
          instance.currencyBalancedPartyBonus = tmp21;
          break;
          case 22:
          if(instance == null) { instance = new GameDataGlobals(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Single tmp22;
          tmp22 = source.ReadSingle();
          instance.currencySubBossBonus = tmp22;
          break;
          case 23:
          if(instance == null) { instance = new GameDataGlobals(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Single tmp23;
          tmp23 = source.ReadSingle();
          instance.currencyBossBonus = tmp23;
          break;
          case 24:
          if(instance == null) { instance = new GameDataGlobals(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Single tmp24;
          tmp24 = source.ReadSingle();
          instance.itemSellPropertyScaler = tmp24;
          break;
          case 25:
          if(instance == null) { instance = new GameDataGlobals(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Single tmp25;
          tmp25 = source.ReadSingle();
          instance.itemSellTotalPropScaler = tmp25;
          break;
          case 26:
          if(instance == null) { instance = new GameDataGlobals(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Single tmp26;
          tmp26 = source.ReadSingle();
          instance.itemSellLevelScaler = tmp26;
          break;
          case 27:
          if(instance == null) { instance = new GameDataGlobals(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Single tmp27;
          tmp27 = source.ReadSingle();
          instance.itemBuyPropertyScaler = tmp27;
          break;
          case 28:
          if(instance == null) { instance = new GameDataGlobals(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Single tmp28;
          tmp28 = source.ReadSingle();
          instance.itemBuyTotalPropScaler = tmp28;
          break;
          case 29:
          if(instance == null) { instance = new GameDataGlobals(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Single tmp29;
          tmp29 = source.ReadSingle();
          instance.itemBuyLevelScaler = tmp29;
          break;
          case 30:
          if(instance == null) { instance = new GameDataGlobals(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Collections.Generic.Dictionary<TorlaNex.RocketBoy.Contracts.ItemRarity,System.Single> newDict30;
          System.Collections.Generic.Dictionary<TorlaNex.RocketBoy.Contracts.ItemRarity,System.Single> oldDict30 = newDict30 = instance.itemSellRarityMod;
          if(oldDict30 == null) newDict30 = new System.Collections.Generic.Dictionary<TorlaNex.RocketBoy.Contracts.ItemRarity,System.Single>();
          fieldNumber = source.FieldNumber;

    do
    {
      token = global::ProtoBuf.ProtoReader.StartSubItem(source);
      System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.ItemRarity,System.Single> entry30 = Read(default(System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.ItemRarity,System.Single>), source);
      global::ProtoBuf.ProtoReader.EndSubItem(token, source);
      // Field 30 fills itemSellRarityMod and field 31 fills itemBuyRarityMod with the same entry
      // reader. Swapping the numbers on one side alone would cross the sell and buy tables.
      newDict30.Add(entry30.Key, entry30.Value);
    }
    while(source.TryReadFieldHeader(fieldNumber));
    if(!ReferenceEquals(oldDict30, newDict30))
    {
      instance.itemSellRarityMod = newDict30;
    }
          break;
          case 31:
          if(instance == null) { instance = new GameDataGlobals(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Collections.Generic.Dictionary<TorlaNex.RocketBoy.Contracts.ItemRarity,System.Single> newDict31;
          System.Collections.Generic.Dictionary<TorlaNex.RocketBoy.Contracts.ItemRarity,System.Single> oldDict31 = newDict31 = instance.itemBuyRarityMod;
          if(oldDict31 == null) newDict31 = new System.Collections.Generic.Dictionary<TorlaNex.RocketBoy.Contracts.ItemRarity,System.Single>();
          fieldNumber = source.FieldNumber;

    do
    {
      token = global::ProtoBuf.ProtoReader.StartSubItem(source);
      System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.ItemRarity,System.Single> entry31 = Read(default(System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.ItemRarity,System.Single>), source);
      global::ProtoBuf.ProtoReader.EndSubItem(token, source);
      newDict31.Add(entry31.Key, entry31.Value);
    }
    while(source.TryReadFieldHeader(fieldNumber));
    if(!ReferenceEquals(oldDict31, newDict31))
    {
      instance.itemBuyRarityMod = newDict31;
    }
          break;
          case 32:
          if(instance == null) { instance = new GameDataGlobals(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Collections.Generic.Dictionary<TorlaNex.RocketBoy.Contracts.UnitAffiliation,System.Single> newDict32;
          System.Collections.Generic.Dictionary<TorlaNex.RocketBoy.Contracts.UnitAffiliation,System.Single> oldDict32 = newDict32 = instance.unitAffiliationHealthScalar;
          if(oldDict32 == null) newDict32 = new System.Collections.Generic.Dictionary<TorlaNex.RocketBoy.Contracts.UnitAffiliation,System.Single>();
          fieldNumber = source.FieldNumber;

    do
    {
      token = global::ProtoBuf.ProtoReader.StartSubItem(source);
      System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.UnitAffiliation,System.Single> entry32 = Read(default(System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.UnitAffiliation,System.Single>), source);
      global::ProtoBuf.ProtoReader.EndSubItem(token, source);
      // The three affiliation maps, fields 32 to 34, each reject duplicate UnitAffiliation keys
      // independently.
      newDict32.Add(entry32.Key, entry32.Value);
    }
    while(source.TryReadFieldHeader(fieldNumber));
    if(!ReferenceEquals(oldDict32, newDict32))
    {
      instance.unitAffiliationHealthScalar = newDict32;
    }
          break;
          case 33:
          if(instance == null) { instance = new GameDataGlobals(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Collections.Generic.Dictionary<TorlaNex.RocketBoy.Contracts.UnitAffiliation,System.Single> newDict33;
          System.Collections.Generic.Dictionary<TorlaNex.RocketBoy.Contracts.UnitAffiliation,System.Single> oldDict33 = newDict33 = instance.unitAffiliationHealthMultiplier;
          if(oldDict33 == null) newDict33 = new System.Collections.Generic.Dictionary<TorlaNex.RocketBoy.Contracts.UnitAffiliation,System.Single>();
          fieldNumber = source.FieldNumber;

    do
    {
      token = global::ProtoBuf.ProtoReader.StartSubItem(source);
      System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.UnitAffiliation,System.Single> entry33 = Read(default(System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.UnitAffiliation,System.Single>), source);
      global::ProtoBuf.ProtoReader.EndSubItem(token, source);
      newDict33.Add(entry33.Key, entry33.Value);
    }
    while(source.TryReadFieldHeader(fieldNumber));
    if(!ReferenceEquals(oldDict33, newDict33))
    {
      instance.unitAffiliationHealthMultiplier = newDict33;
    }
          break;
          case 34:
          if(instance == null) { instance = new GameDataGlobals(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Collections.Generic.Dictionary<TorlaNex.RocketBoy.Contracts.UnitAffiliation,System.Single> newDict34;
          System.Collections.Generic.Dictionary<TorlaNex.RocketBoy.Contracts.UnitAffiliation,System.Single> oldDict34 = newDict34 = instance.unitAffiliationDamageScalar;
          if(oldDict34 == null) newDict34 = new System.Collections.Generic.Dictionary<TorlaNex.RocketBoy.Contracts.UnitAffiliation,System.Single>();
          fieldNumber = source.FieldNumber;

    do
    {
      token = global::ProtoBuf.ProtoReader.StartSubItem(source);
      System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.UnitAffiliation,System.Single> entry34 = Read(default(System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.UnitAffiliation,System.Single>), source);
      global::ProtoBuf.ProtoReader.EndSubItem(token, source);
      newDict34.Add(entry34.Key, entry34.Value);
    }
    while(source.TryReadFieldHeader(fieldNumber));
    if(!ReferenceEquals(oldDict34, newDict34))
    {
      instance.unitAffiliationDamageScalar = newDict34;
    }
          break;
          case 35:
          if(instance == null) { instance = new GameDataGlobals(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp35;
          tmp35 = source.ReadInt32();
          instance.missionCycleInterval = tmp35;
          break;
          case 36:
          if(instance == null) { instance = new GameDataGlobals(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Single tmp36;
          tmp36 = source.ReadSingle();
          instance.itemPropertyLevelScaler = tmp36;
          break;
          case 37:
          if(instance == null) { instance = new GameDataGlobals(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Collections.Generic.Dictionary<TorlaNex.RocketBoy.Contracts.ItemRarity,System.Int32> newDict37;
          System.Collections.Generic.Dictionary<TorlaNex.RocketBoy.Contracts.ItemRarity,System.Int32> oldDict37 = newDict37 = instance.defaultItemRarityChances;
          if(oldDict37 == null) newDict37 = new System.Collections.Generic.Dictionary<TorlaNex.RocketBoy.Contracts.ItemRarity,System.Int32>();
          fieldNumber = source.FieldNumber;

    do
    {
      token = global::ProtoBuf.ProtoReader.StartSubItem(source);
      System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.ItemRarity,System.Int32> entry37 = Read(default(System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.ItemRarity,System.Int32>), source);
      global::ProtoBuf.ProtoReader.EndSubItem(token, source);
      // Rarity chances are ints here; an ItemRarity key seen twice makes Add throw.
      newDict37.Add(entry37.Key, entry37.Value);
    }
    while(source.TryReadFieldHeader(fieldNumber));
    if(!ReferenceEquals(oldDict37, newDict37))
    {
      instance.defaultItemRarityChances = newDict37;
    }
          break;
          case 38:
          if(instance == null) { instance = new GameDataGlobals(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Single tmp38;
          tmp38 = source.ReadSingle();
          instance.xpScalar = tmp38;
          break;
          case 39:
          if(instance == null) { instance = new GameDataGlobals(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Collections.Generic.Dictionary<TorlaNex.RocketBoy.Contracts.UnitStatType,System.Single> newDict39;
          System.Collections.Generic.Dictionary<TorlaNex.RocketBoy.Contracts.UnitStatType,System.Single> oldDict39 = newDict39 = instance.maxStatCaps;
          if(oldDict39 == null) newDict39 = new System.Collections.Generic.Dictionary<TorlaNex.RocketBoy.Contracts.UnitStatType,System.Single>();
          fieldNumber = source.FieldNumber;

    do
    {
      token = global::ProtoBuf.ProtoReader.StartSubItem(source);
      System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.UnitStatType,System.Single> entry39 = Read(default(System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.UnitStatType,System.Single>), source);
      global::ProtoBuf.ProtoReader.EndSubItem(token, source);
      // maxStatCaps adds one cap per UnitStatType; a repeated stat key throws instead of replacing
      // the cap.
      newDict39.Add(entry39.Key, entry39.Value);
    }
    while(source.TryReadFieldHeader(fieldNumber));
    if(!ReferenceEquals(oldDict39, newDict39))
    {
      instance.maxStatCaps = newDict39;
    }
          break;
          case 40:
          if(instance == null) { instance = new GameDataGlobals(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Single tmp40;
          tmp40 = source.ReadSingle();
          instance.itemDmgScalar = tmp40;
          break;
          case 41:
          if(instance == null) { instance = new GameDataGlobals(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp41;
          tmp41 = source.ReadInt32();
          instance.randomItemsPerDay = tmp41;
          break;
          case 42:
          if(instance == null) { instance = new GameDataGlobals(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Single tmp42;
          tmp42 = source.ReadSingle();
          instance.credsToGSMScalar = tmp42;
          break;
          default:
          if(instance == null) { instance = new GameDataGlobals(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          // Field numbers above 42, or any this reader does not list, are skipped.
          source.SkipField();
          break;
        }
      }
      // An empty globals block still yields a GameDataGlobals with default values.
      if(instance == null) { instance = new GameDataGlobals(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes the whole game data bundle. It holds the version string, the nested GameDataGlobals
    /// under field 2, and eleven Int32-keyed dictionaries under fields 3 to 13. Each dictionary
    /// entry is a block holding the id and its object.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.GameMetaData instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.GameMetaData)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.GameMetaData), instance.GetType());

      if(instance.version != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(instance.version, dest);
      }
      if(instance.globals != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
        // globals is nested through the GameDataGlobals overload, so its fields 1 to 42 live
        // inside this block and do not collide with the numbers used here.
        global::ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoWriter.StartSubItem(instance.globals, dest);
        Write(instance.globals, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token2, dest);
      }
      if(instance.units != null)
      {
        // The dictionary key is written apart from any id field inside the value; the two are
        // encoded independently.
        System.Collections.Generic.Dictionary<System.Int32,TorlaNex.RocketBoy.Contracts.UnitData> dict3 = instance.units;
        {
          foreach(System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.UnitData> item in dict3)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token3 = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
            Write((System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.UnitData>)item, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token3, dest);
          }
        }
      }
      if(instance.achievements != null)
      {
        System.Collections.Generic.Dictionary<System.Int32,TorlaNex.RocketBoy.Contracts.AchievementData> dict4 = instance.achievements;
        {
          foreach(System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.AchievementData> item in dict4)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token4 = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
            Write((System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.AchievementData>)item, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token4, dest);
          }
        }
      }
      if(instance.missions != null)
      {
        System.Collections.Generic.Dictionary<System.Int32,TorlaNex.RocketBoy.Contracts.MissionData> dict5 = instance.missions;
        {
          foreach(System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.MissionData> item in dict5)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token5 = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
            Write((System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.MissionData>)item, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token5, dest);
          }
        }
      }
      // Loot tables, loot table items and party auras go out as separate maps under fields 6, 8
      // and 7. Each is keyed by its own int.
      if(instance.lootTables != null)
      {
        System.Collections.Generic.Dictionary<System.Int32,TorlaNex.RocketBoy.Contracts.LootTable> dict6 = instance.lootTables;
        {
          foreach(System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.LootTable> item in dict6)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token6 = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
            Write((System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.LootTable>)item, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token6, dest);
          }
        }
      }
      if(instance.partyAuras != null)
      {
        System.Collections.Generic.Dictionary<System.Int32,TorlaNex.RocketBoy.Contracts.PartyAuraData> dict7 = instance.partyAuras;
        {
          foreach(System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.PartyAuraData> item in dict7)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token7 = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
            Write((System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.PartyAuraData>)item, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token7, dest);
          }
        }
      }
      if(instance.lootTableItems != null)
      {
        System.Collections.Generic.Dictionary<System.Int32,TorlaNex.RocketBoy.Contracts.LootTableItem> dict8 = instance.lootTableItems;
        {
          foreach(System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.LootTableItem> item in dict8)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token8 = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
            Write((System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.LootTableItem>)item, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token8, dest);
          }
        }
      }
      if(instance.ships != null)
      {
        System.Collections.Generic.Dictionary<System.Int32,TorlaNex.RocketBoy.Contracts.ShipData> dict9 = instance.ships;
        {
          foreach(System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.ShipData> item in dict9)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token9 = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
            Write((System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.ShipData>)item, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token9, dest);
          }
        }
      }
      if(instance.quests != null)
      {
        System.Collections.Generic.Dictionary<System.Int32,TorlaNex.RocketBoy.Contracts.Quest> dict10 = instance.quests;
        {
          foreach(System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.Quest> item in dict10)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token10 = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
            Write((System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.Quest>)item, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token10, dest);
          }
        }
      }
      // abilityData values come from the AbilitySystem namespace; the pair overload for that value
      // type encodes each one.
      if(instance.abilityData != null)
      {
        System.Collections.Generic.Dictionary<System.Int32,TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbility> dict11 = instance.abilityData;
        {
          foreach(System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbility> item in dict11)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token11 = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
            Write((System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbility>)item, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token11, dest);
          }
        }
      }
      if(instance.purchasableItemCrates != null)
      {
        System.Collections.Generic.Dictionary<System.Int32,TorlaNex.RocketBoy.Contracts.PurchasableItemCrate> dict12 = instance.purchasableItemCrates;
        {
          foreach(System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.PurchasableItemCrate> item in dict12)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token12 = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
            Write((System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.PurchasableItemCrate>)item, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token12, dest);
          }
        }
      }
      // dailyRewards, field 13, is the last map. Each value goes through the DailyReward writer
      // inside its entry block.
      if(instance.dailyRewards != null)
      {
        System.Collections.Generic.Dictionary<System.Int32,TorlaNex.RocketBoy.Contracts.DailyReward> dict13 = instance.dailyRewards;
        {
          foreach(System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.DailyReward> item in dict13)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token13 = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
            Write((System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.DailyReward>)item, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token13, dest);
          }
        }
      }
    }
    /// <summary>
    /// Reads the bundle into an existing GameMetaData or a new one. Every map adds its entries to
    /// what is already there, so loading a second bundle into the same object throws on the first
    /// id the two share.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.GameMetaData Read(TorlaNex.RocketBoy.Contracts.GameMetaData instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        ProtoBuf.SubItemToken token;
        int fieldNumber;
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new GameMetaData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.String tmp1;
          tmp1 = source.ReadString();
          instance.version = tmp1;
          break;
          case 2:
          if(instance == null) { instance = new GameMetaData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          // The existing globals object is passed down so its fields are updated in place. Globals
          // absent from the stream leave it untouched.
          TorlaNex.RocketBoy.Contracts.GameDataGlobals newState2 = instance.globals;
          ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoReader.StartSubItem(source);
          TorlaNex.RocketBoy.Contracts.GameDataGlobals newObject2 = Read(newState2, source);
          global::ProtoBuf.ProtoReader.EndSubItem(token2, source);
          // globals is replaced only when the nested reader returns an object, which it always
          // does once field 2 is present.
          if (newObject2 != null) instance.globals = newObject2;
          break;
          case 3:
          if(instance == null) { instance = new GameMetaData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Collections.Generic.Dictionary<System.Int32,TorlaNex.RocketBoy.Contracts.UnitData> newDict3;
          System.Collections.Generic.Dictionary<System.Int32,TorlaNex.RocketBoy.Contracts.UnitData> oldDict3 = newDict3 = instance.units;
          if(oldDict3 == null) newDict3 = new System.Collections.Generic.Dictionary<System.Int32,TorlaNex.RocketBoy.Contracts.UnitData>();
          fieldNumber = source.FieldNumber;

    do
    {
      token = global::ProtoBuf.ProtoReader.StartSubItem(source);
      System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.UnitData> entry3 = Read(default(System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.UnitData>), source);
      global::ProtoBuf.ProtoReader.EndSubItem(token, source);
      // units entries are added by id; an id repeated within the stream makes Add throw
      // ArgumentException.
      newDict3.Add(entry3.Key, entry3.Value);
    }
    while(source.TryReadFieldHeader(fieldNumber));
    if(!ReferenceEquals(oldDict3, newDict3))
    {
      instance.units = newDict3;
    }
          break;
          case 4:
          if(instance == null) { instance = new GameMetaData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Collections.Generic.Dictionary<System.Int32,TorlaNex.RocketBoy.Contracts.AchievementData> newDict4;
          System.Collections.Generic.Dictionary<System.Int32,TorlaNex.RocketBoy.Contracts.AchievementData> oldDict4 = newDict4 = instance.achievements;
          if(oldDict4 == null) newDict4 = new System.Collections.Generic.Dictionary<System.Int32,TorlaNex.RocketBoy.Contracts.AchievementData>();
          fieldNumber = source.FieldNumber;

    do
    {
      token = global::ProtoBuf.ProtoReader.StartSubItem(source);
      System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.AchievementData> entry4 = Read(default(System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.AchievementData>), source);
      global::ProtoBuf.ProtoReader.EndSubItem(token, source);
      // Achievement ids follow the same rule; the id inside each AchievementData is not consulted
      // here.
      newDict4.Add(entry4.Key, entry4.Value);
    }
    while(source.TryReadFieldHeader(fieldNumber));
    if(!ReferenceEquals(oldDict4, newDict4))
    {
      instance.achievements = newDict4;
    }
          break;
          case 5:
          if(instance == null) { instance = new GameMetaData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Collections.Generic.Dictionary<System.Int32,TorlaNex.RocketBoy.Contracts.MissionData> newDict5;
          System.Collections.Generic.Dictionary<System.Int32,TorlaNex.RocketBoy.Contracts.MissionData> oldDict5 = newDict5 = instance.missions;
          if(oldDict5 == null) newDict5 = new System.Collections.Generic.Dictionary<System.Int32,TorlaNex.RocketBoy.Contracts.MissionData>();
          fieldNumber = source.FieldNumber;

    do
    {
      token = global::ProtoBuf.ProtoReader.StartSubItem(source);
      System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.MissionData> entry5 = Read(default(System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.MissionData>), source);
      global::ProtoBuf.ProtoReader.EndSubItem(token, source);
      newDict5.Add(entry5.Key, entry5.Value);
    }
    while(source.TryReadFieldHeader(fieldNumber));
    if(!ReferenceEquals(oldDict5, newDict5))
    {
      instance.missions = newDict5;
    }
          break;
          case 6:
          if(instance == null) { instance = new GameMetaData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Collections.Generic.Dictionary<System.Int32,TorlaNex.RocketBoy.Contracts.LootTable> newDict6;
          System.Collections.Generic.Dictionary<System.Int32,TorlaNex.RocketBoy.Contracts.LootTable> oldDict6 = newDict6 = instance.lootTables;
          if(oldDict6 == null) newDict6 = new System.Collections.Generic.Dictionary<System.Int32,TorlaNex.RocketBoy.Contracts.LootTable>();
          fieldNumber = source.FieldNumber;

    do
    {
      token = global::ProtoBuf.ProtoReader.StartSubItem(source);
      System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.LootTable> entry6 = Read(default(System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.LootTable>), source);
      global::ProtoBuf.ProtoReader.EndSubItem(token, source);
      newDict6.Add(entry6.Key, entry6.Value);
    }
    while(source.TryReadFieldHeader(fieldNumber));
    if(!ReferenceEquals(oldDict6, newDict6))
    {
      instance.lootTables = newDict6;
    }
          break;
          case 7:
          if(instance == null) { instance = new GameMetaData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Collections.Generic.Dictionary<System.Int32,TorlaNex.RocketBoy.Contracts.PartyAuraData> newDict7;
          System.Collections.Generic.Dictionary<System.Int32,TorlaNex.RocketBoy.Contracts.PartyAuraData> oldDict7 = newDict7 = instance.partyAuras;
          if(oldDict7 == null) newDict7 = new System.Collections.Generic.Dictionary<System.Int32,TorlaNex.RocketBoy.Contracts.PartyAuraData>();
          fieldNumber = source.FieldNumber;

    do
    {
      token = global::ProtoBuf.ProtoReader.StartSubItem(source);
      System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.PartyAuraData> entry7 = Read(default(System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.PartyAuraData>), source);
      global::ProtoBuf.ProtoReader.EndSubItem(token, source);
      newDict7.Add(entry7.Key, entry7.Value);
    }
    while(source.TryReadFieldHeader(fieldNumber));
    if(!ReferenceEquals(oldDict7, newDict7))
    {
      instance.partyAuras = newDict7;
    }
          break;
          case 8:
          if(instance == null) { instance = new GameMetaData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Collections.Generic.Dictionary<System.Int32,TorlaNex.RocketBoy.Contracts.LootTableItem> newDict8;
          System.Collections.Generic.Dictionary<System.Int32,TorlaNex.RocketBoy.Contracts.LootTableItem> oldDict8 = newDict8 = instance.lootTableItems;
          if(oldDict8 == null) newDict8 = new System.Collections.Generic.Dictionary<System.Int32,TorlaNex.RocketBoy.Contracts.LootTableItem>();
          fieldNumber = source.FieldNumber;

    do
    {
      token = global::ProtoBuf.ProtoReader.StartSubItem(source);
      System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.LootTableItem> entry8 = Read(default(System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.LootTableItem>), source);
      global::ProtoBuf.ProtoReader.EndSubItem(token, source);
      newDict8.Add(entry8.Key, entry8.Value);
    }
    while(source.TryReadFieldHeader(fieldNumber));
    if(!ReferenceEquals(oldDict8, newDict8))
    {
      instance.lootTableItems = newDict8;
    }
          break;
          case 9:
          if(instance == null) { instance = new GameMetaData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Collections.Generic.Dictionary<System.Int32,TorlaNex.RocketBoy.Contracts.ShipData> newDict9;
          System.Collections.Generic.Dictionary<System.Int32,TorlaNex.RocketBoy.Contracts.ShipData> oldDict9 = newDict9 = instance.ships;
          if(oldDict9 == null) newDict9 = new System.Collections.Generic.Dictionary<System.Int32,TorlaNex.RocketBoy.Contracts.ShipData>();
          fieldNumber = source.FieldNumber;

    do
    {
      token = global::ProtoBuf.ProtoReader.StartSubItem(source);
      System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.ShipData> entry9 = Read(default(System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.ShipData>), source);
      global::ProtoBuf.ProtoReader.EndSubItem(token, source);
      newDict9.Add(entry9.Key, entry9.Value);
    }
    while(source.TryReadFieldHeader(fieldNumber));
    if(!ReferenceEquals(oldDict9, newDict9))
    {
      instance.ships = newDict9;
    }
          break;
          case 10:
          if(instance == null) { instance = new GameMetaData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Collections.Generic.Dictionary<System.Int32,TorlaNex.RocketBoy.Contracts.Quest> newDict10;
          System.Collections.Generic.Dictionary<System.Int32,TorlaNex.RocketBoy.Contracts.Quest> oldDict10 = newDict10 = instance.quests;
          if(oldDict10 == null) newDict10 = new System.Collections.Generic.Dictionary<System.Int32,TorlaNex.RocketBoy.Contracts.Quest>();
          fieldNumber = source.FieldNumber;

    do
    {
      token = global::ProtoBuf.ProtoReader.StartSubItem(source);
      System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.Quest> entry10 = Read(default(System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.Quest>), source);
      global::ProtoBuf.ProtoReader.EndSubItem(token, source);
      newDict10.Add(entry10.Key, entry10.Value);
    }
    while(source.TryReadFieldHeader(fieldNumber));
    if(!ReferenceEquals(oldDict10, newDict10))
    {
      instance.quests = newDict10;
    }
          break;
          case 11:
          if(instance == null) { instance = new GameMetaData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Collections.Generic.Dictionary<System.Int32,TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbility> newDict11;
          System.Collections.Generic.Dictionary<System.Int32,TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbility> oldDict11 = newDict11 = instance.abilityData;
          if(oldDict11 == null) newDict11 = new System.Collections.Generic.Dictionary<System.Int32,TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbility>();
          fieldNumber = source.FieldNumber;

    do
    {
      token = global::ProtoBuf.ProtoReader.StartSubItem(source);
      System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbility> entry11 = Read(default(System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbility>), source);
      global::ProtoBuf.ProtoReader.EndSubItem(token, source);
      newDict11.Add(entry11.Key, entry11.Value);
    }
    while(source.TryReadFieldHeader(fieldNumber));
    if(!ReferenceEquals(oldDict11, newDict11))
    {
      instance.abilityData = newDict11;
    }
          break;
          case 12:
          if(instance == null) { instance = new GameMetaData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Collections.Generic.Dictionary<System.Int32,TorlaNex.RocketBoy.Contracts.PurchasableItemCrate> newDict12;
          System.Collections.Generic.Dictionary<System.Int32,TorlaNex.RocketBoy.Contracts.PurchasableItemCrate> oldDict12 = newDict12 = instance.purchasableItemCrates;
          if(oldDict12 == null) newDict12 = new System.Collections.Generic.Dictionary<System.Int32,TorlaNex.RocketBoy.Contracts.PurchasableItemCrate>();
          fieldNumber = source.FieldNumber;

    do
    {
      token = global::ProtoBuf.ProtoReader.StartSubItem(source);
      System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.PurchasableItemCrate> entry12 = Read(default(System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.PurchasableItemCrate>), source);
      global::ProtoBuf.ProtoReader.EndSubItem(token, source);
      // Crates are keyed by int like every other map in this bundle, and a repeated id throws.
      newDict12.Add(entry12.Key, entry12.Value);
    }
    while(source.TryReadFieldHeader(fieldNumber));
    if(!ReferenceEquals(oldDict12, newDict12))
    {
      instance.purchasableItemCrates = newDict12;
    }
          break;
          case 13:
          if(instance == null) { instance = new GameMetaData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Collections.Generic.Dictionary<System.Int32,TorlaNex.RocketBoy.Contracts.DailyReward> newDict13;
          System.Collections.Generic.Dictionary<System.Int32,TorlaNex.RocketBoy.Contracts.DailyReward> oldDict13 = newDict13 = instance.dailyRewards;
          if(oldDict13 == null) newDict13 = new System.Collections.Generic.Dictionary<System.Int32,TorlaNex.RocketBoy.Contracts.DailyReward>();
          fieldNumber = source.FieldNumber;

    do
    {
      token = global::ProtoBuf.ProtoReader.StartSubItem(source);
      System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.DailyReward> entry13 = Read(default(System.Collections.Generic.KeyValuePair<System.Int32,TorlaNex.RocketBoy.Contracts.DailyReward>), source);
      global::ProtoBuf.ProtoReader.EndSubItem(token, source);
      newDict13.Add(entry13.Key, entry13.Value);
    }
    while(source.TryReadFieldHeader(fieldNumber));
    if(!ReferenceEquals(oldDict13, newDict13))
    {
      instance.dailyRewards = newDict13;
    }
          break;
          default:
          if(instance == null) { instance = new GameMetaData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new GameMetaData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes a unit's sync snapshot. position and forward go out as nested vectors, level as a
    /// byte, then health, the immune flag, team, animation state, immuneDirections and a version
    /// counter.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.GameUnitSyncState instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.GameUnitSyncState)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.GameUnitSyncState), instance.GetType());

      if(instance.position != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
        // position goes through the SerializedVector3 overload. A SerializedQuaternion stored here
        // is therefore written with its w nested under field 100 inside this block.
        global::ProtoBuf.SubItemToken token1 = global::ProtoBuf.ProtoWriter.StartSubItem(instance.position, dest);
        Write(instance.position, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token1, dest);
      }
      if(instance.forward != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoWriter.StartSubItem(instance.forward, dest);
        // forward uses the same vector encoding; a zero vector writes an empty block, since all
        // three components are skipped.
        Write(instance.forward, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token2, dest);
      }
      // level is a byte sent as a varint. Values up to 127 take one byte and 128 to 255 take two;
      // zero is skipped like other defaults.
      if(instance.level != default(System.Byte))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteByte(instance.level, dest);
      }
      // health 0 is not sent. A receiver merging into its existing state therefore keeps the
      // previous health when a unit reaches 0.
      if(instance.health != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.health, dest);
      }
      // immune is sent only when true, so a merge cannot turn a true flag back to false.
      if(instance.immune != default(System.Boolean))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteBoolean(instance.immune, dest);
      }
      if(instance.team != default(TorlaNex.RocketBoy.Contracts.Team))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32((int) instance.team, dest);
      }
      if(instance.animationState != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token7 = global::ProtoBuf.ProtoWriter.StartSubItem(instance.animationState, dest);
        Write(instance.animationState, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token7, dest);
      }
      // immuneDirections is written as the int value of the UnitDirection enum, like the other
      // enums here.
      if(instance.immuneDirections != default(TorlaNex.RocketBoy.Contracts.UnitDirection))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32((int) instance.immuneDirections, dest);
      }
      // version is unsigned, so WriteUInt32 keeps every value within five varint bytes; 0 is
      // skipped.
      if(instance.version != default(System.UInt32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteUInt32(instance.version, dest);
      }
    }
    /// <summary>
    /// Reads a snapshot, updating the given instance field by field. Nested vectors and the
    /// animator state are merged into their current objects rather than rebuilt.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.GameUnitSyncState Read(TorlaNex.RocketBoy.Contracts.GameUnitSyncState instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new GameUnitSyncState(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.SerializedVector3 newState1 = instance.position;
          ProtoBuf.SubItemToken token1 = global::ProtoBuf.ProtoReader.StartSubItem(source);
          // The current vector is passed in so it can be updated in place. If the block carries
          // field 100, the vector reader may return a SerializedQuaternion in its place, which is
          // why the returned object is what gets stored.
          TorlaNex.RocketBoy.Contracts.SerializedVector3 newObject1 = Read(newState1, source);
          global::ProtoBuf.ProtoReader.EndSubItem(token1, source);
          if (newObject1 != null) instance.position = newObject1;
          break;
          case 2:
          if(instance == null) { instance = new GameUnitSyncState(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.SerializedVector3 newState2 = instance.forward;
          ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoReader.StartSubItem(source);
          TorlaNex.RocketBoy.Contracts.SerializedVector3 newObject2 = Read(newState2, source);
          global::ProtoBuf.ProtoReader.EndSubItem(token2, source);
          if (newObject2 != null) instance.forward = newObject2;
          break;
          case 3:
          if(instance == null) { instance = new GameUnitSyncState(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Byte tmp3;
          // ReadByte reads the varint that WriteByte produced.
          tmp3 = source.ReadByte();
          instance.level = tmp3;
          break;
          case 4:
          if(instance == null) { instance = new GameUnitSyncState(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp4;
          tmp4 = source.ReadInt32();
          instance.health = tmp4;
          break;
          case 5:
          if(instance == null) { instance = new GameUnitSyncState(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Boolean tmp5;
          tmp5 = source.ReadBoolean();
          instance.immune = tmp5;
          break;
          case 6:
          if(instance == null) { instance = new GameUnitSyncState(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.Team tmp6;
          tmp6 = (TorlaNex.RocketBoy.Contracts.Team)source.ReadInt32();
          instance.team = tmp6;
          break;
          case 7:
          if(instance == null) { instance = new GameUnitSyncState(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.StateAnimatorState newState7 = instance.animationState;
          ProtoBuf.SubItemToken token7 = global::ProtoBuf.ProtoReader.StartSubItem(source);
          // animationState is merged into the existing StateAnimatorState, so its sequence
          // dictionaries grow rather than reset.
          TorlaNex.RocketBoy.Contracts.StateAnimatorState newObject7 = Read(newState7, source);
          global::ProtoBuf.ProtoReader.EndSubItem(token7, source);
          if (newObject7 != null) instance.animationState = newObject7;
          break;
          case 8:
          if(instance == null) { instance = new GameUnitSyncState(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.UnitDirection tmp8;
          tmp8 = (TorlaNex.RocketBoy.Contracts.UnitDirection)source.ReadInt32();
          instance.immuneDirections = tmp8;
          break;
          case 9:
          if(instance == null) { instance = new GameUnitSyncState(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.UInt32 tmp9;
          // ReadUInt32 matches the unsigned encoding used on write.
          tmp9 = source.ReadUInt32();
          instance.version = tmp9;
          break;
          default:
          if(instance == null) { instance = new GameUnitSyncState(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new GameUnitSyncState(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes a type-tagged payload. The object first refreshes its serialized form; then
    /// serializedData goes out as raw bytes under field 1 and serializedType as an int under field
    /// 2.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.GenericMessageData instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.GenericMessageData)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.GenericMessageData), instance.GetType());

      // SerializeData runs before the fields are examined, so whatever it leaves in serializedData
      // and serializedType is what gets written. It is called on every Write, including nested
      // writes from NetViewStateModel.
      instance.SerializeData();
      if(instance.serializedData != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
        // WriteBytes writes a length prefix and then the array as it is. A null array is skipped,
        // while a zero-length array still produces a field with length 0.
        global::ProtoBuf.ProtoWriter.WriteBytes(instance.serializedData, dest);
      }
      if(instance.serializedType != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.serializedType, dest);
      }
    }
    /// <summary>
    /// Collects the raw fields first and calls DeserializeData only after the loop. By then
    /// serializedData and serializedType hold their final values, whichever order they arrived in.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.GenericMessageData Read(TorlaNex.RocketBoy.Contracts.GenericMessageData instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new GenericMessageData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Byte[] tmp1;
          // AppendBytes receives the current array, so a second occurrence of field 1, or a read
          // into an instance that already has bytes, extends the data rather than replacing it.
          // Example: 3 existing bytes plus an incoming 5-byte field leave 8 bytes.
          tmp1 = global::ProtoBuf.ProtoReader.AppendBytes(instance.serializedData, source);
          instance.serializedData = tmp1;
          break;
          case 2:
          if(instance == null) { instance = new GenericMessageData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp2;
          tmp2 = source.ReadInt32();
          instance.serializedType = tmp2;
          break;
          default:
          if(instance == null) { instance = new GenericMessageData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new GenericMessageData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      // Runs on every read, including an empty message where both fields are still at their
      // initial values.
      instance.DeserializeData();
      return instance;
    }
    /// <summary>
    /// Writes a parameter list as two repeated fields: each parameter's bytes under field 1 and
    /// each type code under field 2. SerializeParameters runs first.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.GenericMessageParameters instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.GenericMessageParameters)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.GenericMessageParameters), instance.GetType());

      // SerializeParameters is called before either list is read, so the lists it leaves behind
      // are what gets written.
      instance.SerializeParameters();
      if(instance.serializedParameters != null)
      {
        List<System.Byte[]> list1 = instance.serializedParameters;
        {
          // Every array, including a zero-length one, becomes its own field-1 occurrence, so the
          // element count is preserved.
          foreach(System.Byte[] item in list1)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteBytes(item, dest);
          }
        }
      }
      if(instance.serializedTypes != null)
      {
        List<System.Int32> list2 = instance.serializedTypes;
        {
          // Type codes are written unpacked, one header per value. Zero codes are kept, since list
          // elements are not filtered by default. Codes 1, 2 and 300 cost three header bytes of 16
          // plus value bytes 1, 1 and 2, seven bytes in all.
          foreach(System.Int32 item in list2)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(item, dest);
          }
        }
      }
    }
    /// <summary>
    /// Rebuilds both lists, appending to any already present, and only then calls
    /// DeserializeParameters, so the hook sees complete lists.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.GenericMessageParameters Read(TorlaNex.RocketBoy.Contracts.GenericMessageParameters instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        ProtoBuf.SubItemToken token;
        int fieldNumber;
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new GenericMessageParameters(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          List<System.Byte[]> newList1;
          List<System.Byte[]> oldList1 = newList1 = instance.serializedParameters;
          if(oldList1 == null) newList1 = new List<System.Byte[]>();
          fieldNumber = source.FieldNumber;

    do
    {
      // AppendBytes with null returns a new array for each occurrence, so every field-1 block
      // becomes a separate list element rather than being concatenated.
      newList1.Add(global::ProtoBuf.ProtoReader.AppendBytes(null, source));
    }
    while(source.TryReadFieldHeader(fieldNumber));
    if(!ReferenceEquals(oldList1, newList1))
    {
      instance.serializedParameters = newList1;
    }
          break;
          case 2:
          if(instance == null) { instance = new GenericMessageParameters(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          List<System.Int32> newList2;
          List<System.Int32> oldList2 = newList2 = instance.serializedTypes;
          if(oldList2 == null) newList2 = new List<System.Int32>();
          fieldNumber = source.FieldNumber;
          // Both encodings of repeated ints are accepted. A length-delimited wire type means a
          // packed block, read by the HasSubValue loop until the block runs out; any other wire
          // type means one value per header. Packed, the codes 1, 2 and 300 take header 18, length
          // byte 4 and four value bytes, six bytes in all.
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
      // Unpacked path: the first value belongs to the header already read, so the body reads
      // before checking for another field-2 header.
      newList2.Add(source.ReadInt32());
    }
    while(source.TryReadFieldHeader(fieldNumber));
          }
    if(!ReferenceEquals(oldList2, newList2))
    {
      instance.serializedTypes = newList2;
    }
          break;
          default:
          if(instance == null) { instance = new GenericMessageParameters(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new GenericMessageParameters(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      // Called once per read after the loop, so both lists are complete when it runs, even when
      // the message carried neither field.
      instance.DeserializeParameters();
      return instance;
    }
    /// <summary>
    /// Writes the global state: the online player count and each current Leaderboard as a field-2
    /// block.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.GlobalGameState instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.GlobalGameState)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.GlobalGameState), instance.GetType());

      if(instance.playersOnline != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.playersOnline, dest);
      }
      if(instance.currentLeaderboards != null)
      {
        List<TorlaNex.RocketBoy.Contracts.Leaderboard> list2 = instance.currentLeaderboards;
        {
          foreach(TorlaNex.RocketBoy.Contracts.Leaderboard item in list2)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoWriter.StartSubItem(item, dest);
            // Each leaderboard nests through the Leaderboard overload, which always writes its
            // start and end times.
            Write(item, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token2, dest);
          }
        }
      }
    }
    /// <summary>
    /// Reads the global state; leaderboards are appended to any existing list.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.GlobalGameState Read(TorlaNex.RocketBoy.Contracts.GlobalGameState instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        ProtoBuf.SubItemToken token;
        int fieldNumber;
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new GlobalGameState(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp1;
          tmp1 = source.ReadInt32();
          instance.playersOnline = tmp1;
          break;
          case 2:
          if(instance == null) { instance = new GlobalGameState(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          List<TorlaNex.RocketBoy.Contracts.Leaderboard> newList2;
          List<TorlaNex.RocketBoy.Contracts.Leaderboard> oldList2 = newList2 = instance.currentLeaderboards;
          if(oldList2 == null) newList2 = new List<TorlaNex.RocketBoy.Contracts.Leaderboard>();
          fieldNumber = source.FieldNumber;

    do
    {
      token = global::ProtoBuf.ProtoReader.StartSubItem(source);
      // Every leaderboard element is a new object read from a null start.
      newList2.Add(Read((Leaderboard)null, source));
      global::ProtoBuf.ProtoReader.EndSubItem(token, source);
    }
    while(source.TryReadFieldHeader(fieldNumber));
    if(!ReferenceEquals(oldList2, newList2))
    {
      instance.currentLeaderboards = newList2;
    }
          break;
          default:
          if(instance == null) { instance = new GlobalGameState(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new GlobalGameState(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes a spawn request: objectId, resourcePath, the transform array of vectors, an optional
    /// parameter object and the recyclable flag.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.InstantiateModel instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.InstantiateModel)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.InstantiateModel), instance.GetType());

      if(instance.objectId != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.objectId, dest);
      }
      if(instance.resourcePath != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(instance.resourcePath, dest);
      }
      if(instance.transform != null)
      {
        // transform is an array, written as one field-3 block per element. A SerializedQuaternion
        // element is nested under field 100 inside its own block.
        TorlaNex.RocketBoy.Contracts.SerializedVector3[] list3 = instance.transform;
        {
          foreach(TorlaNex.RocketBoy.Contracts.SerializedVector3 item in list3)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token3 = global::ProtoBuf.ProtoWriter.StartSubItem(item, dest);
            Write(item, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token3, dest);
          }
        }
      }
      if(instance.data != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token4 = global::ProtoBuf.ProtoWriter.StartSubItem(instance.data, dest);
        // data goes through the GenericMessageParameters writer, which calls SerializeParameters
        // before writing its lists.
        Write(instance.data, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token4, dest);
      }
      if(instance.recyclable != default(System.Boolean))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteBoolean(instance.recyclable, dest);
      }
    }
    /// <summary>
    /// Reads a spawn request, merging into the given instance. The transform array is rebuilt from
    /// old plus new elements.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.InstantiateModel Read(TorlaNex.RocketBoy.Contracts.InstantiateModel instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        ProtoBuf.SubItemToken token;
        int fieldNumber;
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new InstantiateModel(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp1;
          tmp1 = source.ReadInt32();
          instance.objectId = tmp1;
          break;
          case 2:
          if(instance == null) { instance = new InstantiateModel(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.String tmp2;
          tmp2 = source.ReadString();
          instance.resourcePath = tmp2;
          break;
          case 3:
          if(instance == null) { instance = new InstantiateModel(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          // Arrays cannot grow, so new elements are collected in a list first and the existing
          // array, if any, is placed in front before converting back. Example: an instance holding
          // 2 vectors that reads 3 from the stream ends with 5, the old 2 first.
          TorlaNex.RocketBoy.Contracts.SerializedVector3[] oldArray3 = instance.transform;
          List<TorlaNex.RocketBoy.Contracts.SerializedVector3> newList3 = new List<TorlaNex.RocketBoy.Contracts.SerializedVector3>();
          fieldNumber = source.FieldNumber;

    do
    {
      token = global::ProtoBuf.ProtoReader.StartSubItem(source);
      // With a null start the vector reader builds a SerializedVector3, or a SerializedQuaternion
      // if the element's block carries field 100.
      newList3.Add(Read((SerializedVector3)null, source));
      global::ProtoBuf.ProtoReader.EndSubItem(token, source);
    }
    while(source.TryReadFieldHeader(fieldNumber));
    if(oldArray3 != null) newList3.InsertRange(0, oldArray3);
    // A new array is always assigned, even when one existed. Code holding the previous array
    // reference does not see the added elements.
    instance.transform = newList3.ToArray();
          break;
          case 4:
          if(instance == null) { instance = new InstantiateModel(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.GenericMessageParameters newState4 = instance.data;
          ProtoBuf.SubItemToken token4 = global::ProtoBuf.ProtoReader.StartSubItem(source);
          // The existing parameter object is merged into; its DeserializeParameters hook runs when
          // the nested read ends.
          TorlaNex.RocketBoy.Contracts.GenericMessageParameters newObject4 = Read(newState4, source);
          global::ProtoBuf.ProtoReader.EndSubItem(token4, source);
          if (newObject4 != null) instance.data = newObject4;
          break;
          case 5:
          if(instance == null) { instance = new InstantiateModel(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Boolean tmp5;
          tmp5 = source.ReadBoolean();
          instance.recyclable = tmp5;
          break;
          default:
          if(instance == null) { instance = new InstantiateModel(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new InstantiateModel(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes an item descriptor: itemType, itemId, currencyType and currencyAmount, each only when
    /// non-default.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.ItemInfo instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.ItemInfo)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.ItemInfo), instance.GetType());

      // An itemType equal to ItemType's zero member is not sent, so a reader keeps its current
      // itemType in that case.
      if(instance.itemType != default(TorlaNex.RocketBoy.Contracts.ItemType))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32((int) instance.itemType, dest);
      }
      if(instance.itemId != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.itemId, dest);
      }
      if(instance.currencyType != default(TorlaNex.RocketBoy.Contracts.CurrencyType))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32((int) instance.currencyType, dest);
      }
      if(instance.currencyAmount != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.currencyAmount, dest);
      }
    }
    /// <summary>
    /// Reads an item descriptor. It serves the reward lists of DailyReward, LeaderboardReward and
    /// PurchasableItemCrateItemGroup.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.ItemInfo Read(TorlaNex.RocketBoy.Contracts.ItemInfo instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new ItemInfo(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.ItemType tmp1;
          tmp1 = (TorlaNex.RocketBoy.Contracts.ItemType)source.ReadInt32();
          instance.itemType = tmp1;
          break;
          case 2:
          if(instance == null) { instance = new ItemInfo(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp2;
          tmp2 = source.ReadInt32();
          instance.itemId = tmp2;
          break;
          case 3:
          if(instance == null) { instance = new ItemInfo(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.CurrencyType tmp3;
          // The currency enum is cast from the raw int without checking that CurrencyType names
          // the value.
          tmp3 = (TorlaNex.RocketBoy.Contracts.CurrencyType)source.ReadInt32();
          instance.currencyType = tmp3;
          break;
          case 4:
          if(instance == null) { instance = new ItemInfo(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp4;
          tmp4 = source.ReadInt32();
          instance.currencyAmount = tmp4;
          break;
          default:
          if(instance == null) { instance = new ItemInfo(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new ItemInfo(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes a queue request: each mission string in the array as its own field-1 occurrence, then
    /// singlePlayer when true.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.JoinQueueModel instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.JoinQueueModel)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.JoinQueueModel), instance.GetType());

      if(instance.missions != null)
      {
        System.String[] list1 = instance.missions;
        {
          // Array order is kept on the wire, one header per string.
          foreach(System.String item in list1)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(item, dest);
          }
        }
      }
      if(instance.singlePlayer != default(System.Boolean))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteBoolean(instance.singlePlayer, dest);
      }
    }
    /// <summary>
    /// Reads a queue request; missions are appended after any array the instance already holds.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.JoinQueueModel Read(TorlaNex.RocketBoy.Contracts.JoinQueueModel instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        int fieldNumber;
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new JoinQueueModel(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          // Same array growth as transform: decoded strings are gathered in a list, the old array
          // is inserted in front, and a new array replaces the field.
          System.String[] oldArray1 = instance.missions;
          List<System.String> newList1 = new List<System.String>();
          fieldNumber = source.FieldNumber;

    do
    {
      // Strings are read unpacked only, one value per field-1 header.
      newList1.Add(source.ReadString());
    }
    while(source.TryReadFieldHeader(fieldNumber));
    if(oldArray1 != null) newList1.InsertRange(0, oldArray1);
    instance.missions = newList1.ToArray();
          break;
          case 2:
          if(instance == null) { instance = new JoinQueueModel(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Boolean tmp2;
          tmp2 = source.ReadBoolean();
          instance.singlePlayer = tmp2;
          break;
          default:
          if(instance == null) { instance = new JoinQueueModel(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new JoinQueueModel(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes a leaderboard: id, totalPlayers, both times, type, the rewards list and the
    /// additionalInfo map.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.Leaderboard instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.Leaderboard)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.Leaderboard), instance.GetType());

      if(instance.id != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(instance.id, dest);
      }
      if(instance.totalPlayers != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.totalPlayers, dest);
      }
      // startTime and endTime have no default check and are written on every call, four fields'
      // worth of header plus BclHelpers blocks, even when unset.
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
      global::ProtoBuf.BclHelpers.WriteDateTime(instance.startTime, dest);
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
      global::ProtoBuf.BclHelpers.WriteDateTime(instance.endTime, dest);
      if(instance.type != default(TorlaNex.RocketBoy.Contracts.LeaderboardType))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32((int) instance.type, dest);
      }
      // Each LeaderboardReward nests under field 6 through its own overload.
      if(instance.rewards != null)
      {
        List<TorlaNex.RocketBoy.Contracts.LeaderboardReward> list6 = instance.rewards;
        {
          foreach(TorlaNex.RocketBoy.Contracts.LeaderboardReward item in list6)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token6 = global::ProtoBuf.ProtoWriter.StartSubItem(item, dest);
            Write(item, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token6, dest);
          }
        }
      }
      if(instance.additionalInfo != null)
      {
        // additionalInfo is a string-to-string map written one entry block per key under field 7.
        System.Collections.Generic.Dictionary<System.String,System.String> dict7 = instance.additionalInfo;
        {
          foreach(System.Collections.Generic.KeyValuePair<System.String,System.String> item in dict7)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token7 = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
            Write((System.Collections.Generic.KeyValuePair<System.String,System.String>)item, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token7, dest);
          }
        }
      }
    }
    /// <summary>
    /// Reads a leaderboard. Because Write always sends both times, a leaderboard read into an
    /// existing object always gets its times overwritten.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.Leaderboard Read(TorlaNex.RocketBoy.Contracts.Leaderboard instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        ProtoBuf.SubItemToken token;
        int fieldNumber;
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new Leaderboard(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.String tmp1;
          tmp1 = source.ReadString();
          instance.id = tmp1;
          break;
          case 2:
          if(instance == null) { instance = new Leaderboard(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp2;
          tmp2 = source.ReadInt32();
          instance.totalPlayers = tmp2;
          break;
          case 3:
          if(instance == null) { instance = new Leaderboard(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.DateTime tmp3;
          tmp3 = global::ProtoBuf.BclHelpers.ReadDateTime(source);
          instance.startTime = tmp3;
          break;
          case 4:
          if(instance == null) { instance = new Leaderboard(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.DateTime tmp4;
          tmp4 = global::ProtoBuf.BclHelpers.ReadDateTime(source);
          instance.endTime = tmp4;
          break;
          case 5:
          if(instance == null) { instance = new Leaderboard(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.LeaderboardType tmp5;
          tmp5 = (TorlaNex.RocketBoy.Contracts.LeaderboardType)source.ReadInt32();
          instance.type = tmp5;
          break;
          case 6:
          if(instance == null) { instance = new Leaderboard(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          List<TorlaNex.RocketBoy.Contracts.LeaderboardReward> newList6;
          List<TorlaNex.RocketBoy.Contracts.LeaderboardReward> oldList6 = newList6 = instance.rewards;
          if(oldList6 == null) newList6 = new List<TorlaNex.RocketBoy.Contracts.LeaderboardReward>();
          fieldNumber = source.FieldNumber;

    do
    {
      token = global::ProtoBuf.ProtoReader.StartSubItem(source);
      // Rewards are new objects appended to any existing list.
      newList6.Add(Read((LeaderboardReward)null, source));
      global::ProtoBuf.ProtoReader.EndSubItem(token, source);
    }
    while(source.TryReadFieldHeader(fieldNumber));
    if(!ReferenceEquals(oldList6, newList6))
    {
      instance.rewards = newList6;
    }
          break;
          case 7:
          if(instance == null) { instance = new Leaderboard(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Collections.Generic.Dictionary<System.String,System.String> newDict7;
          System.Collections.Generic.Dictionary<System.String,System.String> oldDict7 = newDict7 = instance.additionalInfo;
          if(oldDict7 == null) newDict7 = new System.Collections.Generic.Dictionary<System.String,System.String>();
          fieldNumber = source.FieldNumber;

    do
    {
      token = global::ProtoBuf.ProtoReader.StartSubItem(source);
      System.Collections.Generic.KeyValuePair<System.String,System.String> entry7 = Read(default(System.Collections.Generic.KeyValuePair<System.String,System.String>), source);
      global::ProtoBuf.ProtoReader.EndSubItem(token, source);
      // A repeated additionalInfo key, compared ordinally and case-sensitively, makes Add throw
      // ArgumentException.
      newDict7.Add(entry7.Key, entry7.Value);
    }
    while(source.TryReadFieldHeader(fieldNumber));
    if(!ReferenceEquals(oldDict7, newDict7))
    {
      instance.additionalInfo = newDict7;
    }
          break;
          default:
          if(instance == null) { instance = new Leaderboard(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new Leaderboard(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// LeaderboardMetadata has no serialized fields: only the exact-type check runs.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.LeaderboardMetadata instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.LeaderboardMetadata)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.LeaderboardMetadata), instance.GetType());

    }
    /// <summary>
    /// Every incoming field is skipped, so the result carries no data from the stream.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.LeaderboardMetadata Read(TorlaNex.RocketBoy.Contracts.LeaderboardMetadata instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          default:
          if(instance == null) { instance = new LeaderboardMetadata(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new LeaderboardMetadata(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes a page request: leaderboardId and the start and end positions.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.LeaderboardPageModel instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.LeaderboardPageModel)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.LeaderboardPageModel), instance.GetType());

      if(instance.leaderboardId != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(instance.leaderboardId, dest);
      }
      // A start of 0 is not written, so a page beginning at 0 travels without field 2 and reads
      // back as 0 only on a fresh instance.
      if(instance.start != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.start, dest);
      }
      if(instance.end != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.end, dest);
      }
    }
    /// <summary>
    /// Reads a page request into the given or a new instance.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.LeaderboardPageModel Read(TorlaNex.RocketBoy.Contracts.LeaderboardPageModel instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new LeaderboardPageModel(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.String tmp1;
          tmp1 = source.ReadString();
          instance.leaderboardId = tmp1;
          break;
          case 2:
          if(instance == null) { instance = new LeaderboardPageModel(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp2;
          tmp2 = source.ReadInt32();
          instance.start = tmp2;
          break;
          case 3:
          if(instance == null) { instance = new LeaderboardPageModel(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp3;
          tmp3 = source.ReadInt32();
          instance.end = tmp3;
          break;
          default:
          if(instance == null) { instance = new LeaderboardPageModel(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new LeaderboardPageModel(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes a leaderboard reward tier: a float percentage and the ItemInfo rewards under field 2.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.LeaderboardReward instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.LeaderboardReward)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.LeaderboardReward), instance.GetType());

      // A percentage of exactly 0 is skipped; any other float, including NaN, is written as four
      // bytes.
      if(instance.percentage != default(System.Single))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Fixed32, dest);
        global::ProtoBuf.ProtoWriter.WriteSingle(instance.percentage, dest);
      }
      if(instance.itemRewards != null)
      {
        List<TorlaNex.RocketBoy.Contracts.ItemInfo> list2 = instance.itemRewards;
        {
          foreach(TorlaNex.RocketBoy.Contracts.ItemInfo item in list2)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoWriter.StartSubItem(item, dest);
            Write(item, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token2, dest);
          }
        }
      }
    }
    /// <summary>
    /// Reads a reward tier; itemRewards are appended to any existing list.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.LeaderboardReward Read(TorlaNex.RocketBoy.Contracts.LeaderboardReward instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        ProtoBuf.SubItemToken token;
        int fieldNumber;
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new LeaderboardReward(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Single tmp1;
          tmp1 = source.ReadSingle();
          instance.percentage = tmp1;
          break;
          case 2:
          if(instance == null) { instance = new LeaderboardReward(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          List<TorlaNex.RocketBoy.Contracts.ItemInfo> newList2;
          List<TorlaNex.RocketBoy.Contracts.ItemInfo> oldList2 = newList2 = instance.itemRewards;
          if(oldList2 == null) newList2 = new List<TorlaNex.RocketBoy.Contracts.ItemInfo>();
          fieldNumber = source.FieldNumber;

    do
    {
      token = global::ProtoBuf.ProtoReader.StartSubItem(source);
      newList2.Add(Read((ItemInfo)null, source));
      global::ProtoBuf.ProtoReader.EndSubItem(token, source);
    }
    while(source.TryReadFieldHeader(fieldNumber));
    if(!ReferenceEquals(oldList2, newList2))
    {
      instance.itemRewards = newList2;
    }
          break;
          default:
          if(instance == null) { instance = new LeaderboardReward(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new LeaderboardReward(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes one score row: leaderboardId, playerId, playerDisplayName, score and position.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.LeaderboardScore instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.LeaderboardScore)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.LeaderboardScore), instance.GetType());

      if(instance.leaderboardId != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(instance.leaderboardId, dest);
      }
      if(instance.playerId != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(instance.playerId, dest);
      }
      if(instance.playerDisplayName != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(instance.playerDisplayName, dest);
      }
      if(instance.score != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.score, dest);
      }
      // A position or score of 0 is not written; both read back as 0 only on a fresh instance.
      if(instance.position != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.position, dest);
      }
    }
    /// <summary>
    /// Reads a score row, overwriting only the fields present.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.LeaderboardScore Read(TorlaNex.RocketBoy.Contracts.LeaderboardScore instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new LeaderboardScore(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.String tmp1;
          tmp1 = source.ReadString();
          instance.leaderboardId = tmp1;
          break;
          case 2:
          if(instance == null) { instance = new LeaderboardScore(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.String tmp2;
          tmp2 = source.ReadString();
          instance.playerId = tmp2;
          break;
          case 3:
          if(instance == null) { instance = new LeaderboardScore(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.String tmp3;
          tmp3 = source.ReadString();
          instance.playerDisplayName = tmp3;
          break;
          case 4:
          if(instance == null) { instance = new LeaderboardScore(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp4;
          tmp4 = source.ReadInt32();
          instance.score = tmp4;
          break;
          case 5:
          if(instance == null) { instance = new LeaderboardScore(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp5;
          tmp5 = source.ReadInt32();
          instance.position = tmp5;
          break;
          default:
          if(instance == null) { instance = new LeaderboardScore(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new LeaderboardScore(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes a score submission: the leaderboard id and the score.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.LeaderboardScoreModel instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.LeaderboardScoreModel)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.LeaderboardScoreModel), instance.GetType());

      if(instance.leaderboardId != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(instance.leaderboardId, dest);
      }
      if(instance.score != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.score, dest);
      }
    }
    /// <summary>
    /// Reads a score submission.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.LeaderboardScoreModel Read(TorlaNex.RocketBoy.Contracts.LeaderboardScoreModel instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new LeaderboardScoreModel(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.String tmp1;
          tmp1 = source.ReadString();
          instance.leaderboardId = tmp1;
          break;
          case 2:
          if(instance == null) { instance = new LeaderboardScoreModel(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp2;
          tmp2 = source.ReadInt32();
          instance.score = tmp2;
          break;
          default:
          if(instance == null) { instance = new LeaderboardScoreModel(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new LeaderboardScoreModel(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes one drop chance: rarity as an int enum, dropChance as a fixed float.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.LootDropChance instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.LootDropChance)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.LootDropChance), instance.GetType());

      if(instance.rarity != default(TorlaNex.RocketBoy.Contracts.ItemRarity))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32((int) instance.rarity, dest);
      }
      if(instance.dropChance != default(System.Single))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Fixed32, dest);
        global::ProtoBuf.ProtoWriter.WriteSingle(instance.dropChance, dest);
      }
    }
    /// <summary>
    /// Reads a drop chance. It is reached for each element of the lists stored in unitDropChances.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.LootDropChance Read(TorlaNex.RocketBoy.Contracts.LootDropChance instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new LootDropChance(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.ItemRarity tmp1;
          tmp1 = (TorlaNex.RocketBoy.Contracts.ItemRarity)source.ReadInt32();
          instance.rarity = tmp1;
          break;
          case 2:
          if(instance == null) { instance = new LootDropChance(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Single tmp2;
          tmp2 = source.ReadSingle();
          instance.dropChance = tmp2;
          break;
          default:
          if(instance == null) { instance = new LootDropChance(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new LootDropChance(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes a looted item, which may be the LootedPartyAura subtype. A LootedPartyAura's own
    /// fields go first, nested as field 100, and the base fields 1 to 15 follow at the outer level.
    /// Any other derived type is rejected.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.LootedItem instance, global::ProtoBuf.ProtoWriter dest)
    {
      // Subtype data comes before the base fields, so a reader meets field 100 first and can
      // switch to the derived object before base values arrive. The header for field 100 with wire
      // type 2 is 802, sent as two varint bytes.
      if(instance is TorlaNex.RocketBoy.Contracts.LootedPartyAura)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(100, global::ProtoBuf.WireType.String, dest);
        // The subtype block passes null as the nested object, like the dictionary entries do.
        global::ProtoBuf.SubItemToken token100 = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
        TorlaNex.RocketBoy.Contracts.LootedPartyAura inst1 = (TorlaNex.RocketBoy.Contracts.LootedPartyAura)instance;
        // The cast selects the LootedPartyAura overload, which writes only that type's own two
        // fields inside this block.
        Write(inst1, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token100, dest);
      }
      else if(!(instance is TorlaNex.RocketBoy.Contracts.LootedPartyAura))
      {
        // A plain LootedItem passes. Any other derived type throws, because only LootedPartyAura
        // has a field number here.
        if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.LootedItem)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.LootedItem), instance.GetType());
      }
      {
        // Shared base-field block, reached in both the plain and the derived case. For a
        // LootedPartyAura these fields sit beside field 100 in the same message.
        if(instance.id != default(System.Guid))
        {
          global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
          global::ProtoBuf.BclHelpers.WriteGuid(instance.id, dest);
        }
        if(instance.level != default(System.Int32))
        {
          global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
          global::ProtoBuf.ProtoWriter.WriteInt32(instance.level, dest);
        }
        if(instance.sourceLootItemId != default(System.Int32))
        {
          global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
          global::ProtoBuf.ProtoWriter.WriteInt32(instance.sourceLootItemId, dest);
        }
        if(instance.sourceLootTable != default(System.Int32))
        {
          global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
          global::ProtoBuf.ProtoWriter.WriteInt32(instance.sourceLootTable, dest);
        }
        if(instance.abilityId != default(System.Int32))
        {
          global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
          global::ProtoBuf.ProtoWriter.WriteInt32(instance.abilityId, dest);
        }
        if(instance.slotType != default(TorlaNex.RocketBoy.Contracts.EquipmentSlotType))
        {
          global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
          global::ProtoBuf.ProtoWriter.WriteInt32((int) instance.slotType, dest);
        }
        if(instance.classification != default(TorlaNex.RocketBoy.Contracts.ObjectClassification))
        {
          global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, dest);
          global::ProtoBuf.ProtoWriter.WriteInt32((int) instance.classification, dest);
        }
        // allowedClasses is a UnitClassType written as its int value, skipped when it equals the
        // zero member.
        if(instance.allowedClasses != default(TorlaNex.RocketBoy.Contracts.UnitClassType))
        {
          global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, dest);
          global::ProtoBuf.ProtoWriter.WriteInt32((int) instance.allowedClasses, dest);
        }
        if(instance.equipmentSet != default(System.Int32))
        {
          global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, dest);
          global::ProtoBuf.ProtoWriter.WriteInt32(instance.equipmentSet, dest);
        }
        if(instance.iconId != default(System.Int32))
        {
          global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Variant, dest);
          global::ProtoBuf.ProtoWriter.WriteInt32(instance.iconId, dest);
        }
        if(instance.rarity != default(TorlaNex.RocketBoy.Contracts.ItemRarity))
        {
          global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.Variant, dest);
          global::ProtoBuf.ProtoWriter.WriteInt32((int) instance.rarity, dest);
        }
        // equippedSlot and equippedUnit are plain ints; 0 is not sent for either.
        if(instance.equippedSlot != default(System.Int32))
        {
          global::ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.Variant, dest);
          global::ProtoBuf.ProtoWriter.WriteInt32(instance.equippedSlot, dest);
        }
        if(instance.equippedUnit != default(System.Int32))
        {
          global::ProtoBuf.ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.Variant, dest);
          global::ProtoBuf.ProtoWriter.WriteInt32(instance.equippedUnit, dest);
        }
        // Each LootedItemStat element nests under field 14 in list order.
        if(instance.stats != null)
        {
          List<TorlaNex.RocketBoy.Contracts.LootedItemStat> list14 = instance.stats;
          {
            foreach(TorlaNex.RocketBoy.Contracts.LootedItemStat item in list14)
            {
              global::ProtoBuf.ProtoWriter.WriteFieldHeader(14, global::ProtoBuf.WireType.String, dest);
              global::ProtoBuf.SubItemToken token14 = global::ProtoBuf.ProtoWriter.StartSubItem(item, dest);
              Write(item, dest);
              global::ProtoBuf.ProtoWriter.EndSubItem(token14, dest);
            }
          }
        }
        if(instance.name != null)
        {
          global::ProtoBuf.ProtoWriter.WriteFieldHeader(15, global::ProtoBuf.WireType.String, dest);
          global::ProtoBuf.ProtoWriter.WriteString(instance.name, dest);
        }
      }
    }
    /// <summary>
    /// Reads a LootedItem, or a LootedPartyAura when field 100 appears. Base fields fill whatever
    /// object instance currently refers to, so after the switch to the subtype later base fields go
    /// into the derived object.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.LootedItem Read(TorlaNex.RocketBoy.Contracts.LootedItem instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        ProtoBuf.SubItemToken token;
        int fieldNumber;
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new LootedItem(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Guid tmp1;
          tmp1 = global::ProtoBuf.BclHelpers.ReadGuid(source);
          instance.id = tmp1;
          break;
          case 2:
          if(instance == null) { instance = new LootedItem(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp2;
          tmp2 = source.ReadInt32();
          instance.level = tmp2;
          break;
          case 3:
          if(instance == null) { instance = new LootedItem(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp3;
          tmp3 = source.ReadInt32();
          instance.sourceLootItemId = tmp3;
          break;
          case 4:
          if(instance == null) { instance = new LootedItem(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp4;
          tmp4 = source.ReadInt32();
          instance.sourceLootTable = tmp4;
          break;
          case 5:
          if(instance == null) { instance = new LootedItem(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp5;
          tmp5 = source.ReadInt32();
          instance.abilityId = tmp5;
          break;
          case 6:
          if(instance == null) { instance = new LootedItem(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.EquipmentSlotType tmp6;
          tmp6 = (TorlaNex.RocketBoy.Contracts.EquipmentSlotType)source.ReadInt32();
          instance.slotType = tmp6;
          break;
          case 7:
          if(instance == null) { instance = new LootedItem(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.ObjectClassification tmp7;
          tmp7 = (TorlaNex.RocketBoy.Contracts.ObjectClassification)source.ReadInt32();
          instance.classification = tmp7;
          break;
          case 8:
          if(instance == null) { instance = new LootedItem(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.UnitClassType tmp8;
          tmp8 = (TorlaNex.RocketBoy.Contracts.UnitClassType)source.ReadInt32();
          instance.allowedClasses = tmp8;
          break;
          case 9:
          if(instance == null) { instance = new LootedItem(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp9;
          tmp9 = source.ReadInt32();
          instance.equipmentSet = tmp9;
          break;
          case 10:
          if(instance == null) { instance = new LootedItem(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp10;
          tmp10 = source.ReadInt32();
          instance.iconId = tmp10;
          break;
          case 11:
          if(instance == null) { instance = new LootedItem(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.ItemRarity tmp11;
          tmp11 = (TorlaNex.RocketBoy.Contracts.ItemRarity)source.ReadInt32();
          instance.rarity = tmp11;
          break;
          case 12:
          if(instance == null) { instance = new LootedItem(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp12;
          tmp12 = source.ReadInt32();
          instance.equippedSlot = tmp12;
          break;
          case 13:
          if(instance == null) { instance = new LootedItem(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp13;
          tmp13 = source.ReadInt32();
          instance.equippedUnit = tmp13;
          break;
          case 14:
          if(instance == null) { instance = new LootedItem(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          List<TorlaNex.RocketBoy.Contracts.LootedItemStat> newList14;
          List<TorlaNex.RocketBoy.Contracts.LootedItemStat> oldList14 = newList14 = instance.stats;
          if(oldList14 == null) newList14 = new List<TorlaNex.RocketBoy.Contracts.LootedItemStat>();
          fieldNumber = source.FieldNumber;

    do
    {
      token = global::ProtoBuf.ProtoReader.StartSubItem(source);
      // Stats are new objects appended to any existing stats list.
      newList14.Add(Read((LootedItemStat)null, source));
      global::ProtoBuf.ProtoReader.EndSubItem(token, source);
    }
    while(source.TryReadFieldHeader(fieldNumber));
    if(!ReferenceEquals(oldList14, newList14))
    {
      instance.stats = newList14;
    }
          break;
          case 15:
          if(instance == null) { instance = new LootedItem(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.String tmp15;
          tmp15 = source.ReadString();
          instance.name = tmp15;
          break;
          case 100:
          // Field 100 marks the subtype. When a plain LootedItem already exists, a LootedPartyAura
          // is created, registered with NoteObject, and ProtoReader.Merge carries the existing
          // object's state over to it. Base fields read before field 100 are therefore kept.
          if(instance != null && !(instance is TorlaNex.RocketBoy.Contracts.LootedPartyAura))
          {
            TorlaNex.RocketBoy.Contracts.LootedPartyAura created100 = new TorlaNex.RocketBoy.Contracts.LootedPartyAura();
            global::ProtoBuf.ProtoReader.NoteObject(created100, source);
            // Merge hands back the target object, which is cast to the base type so instance can
            // hold it.
            instance = (TorlaNex.RocketBoy.Contracts.LootedItem)ProtoBuf.ProtoReader.Merge(source, instance, created100);
          }
          // If instance was still null, this cast yields null and the LootedPartyAura reader
          // creates the object. If it was already a LootedPartyAura, that object is merged into
          // directly.
          TorlaNex.RocketBoy.Contracts.LootedPartyAura newState100 = (TorlaNex.RocketBoy.Contracts.LootedPartyAura)instance;
          token = global::ProtoBuf.ProtoReader.StartSubItem(source);
          // Inside this block, fields 1 and 2 are the subtype's charges and partyAuraDataId, not
          // the base id and level, because they belong to the inner message.
          TorlaNex.RocketBoy.Contracts.LootedPartyAura newObject100 = Read(newState100, source);
          global::ProtoBuf.ProtoReader.EndSubItem(token, source);
          // The reference can change type here. Callers must therefore use the returned object
          // rather than the one they passed in.
          instance = newObject100;
          break;
          default:
          if(instance == null) { instance = new LootedItem(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new LootedItem(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes only the two subtype fields. It runs inside the field-100 block opened by the
    /// LootedItem writer, so numbers 1 and 2 here do not clash with the base item's id and level.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.LootedPartyAura instance, global::ProtoBuf.ProtoWriter dest)
    {
      // Exact check again: a class derived from LootedPartyAura throws instead of being written as
      // one.
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.LootedPartyAura)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.LootedPartyAura), instance.GetType());

      if(instance.charges != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.charges, dest);
      }
      if(instance.partyAuraDataId != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.partyAuraDataId, dest);
      }
    }
    /// <summary>
    /// Reads charges and partyAuraDataId. When called from the LootedItem reader it starts with the
    /// already-merged derived object.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.LootedPartyAura Read(TorlaNex.RocketBoy.Contracts.LootedPartyAura instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new LootedPartyAura(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp1;
          tmp1 = source.ReadInt32();
          instance.charges = tmp1;
          break;
          case 2:
          if(instance == null) { instance = new LootedPartyAura(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp2;
          tmp2 = source.ReadInt32();
          instance.partyAuraDataId = tmp2;
          break;
          default:
          if(instance == null) { instance = new LootedPartyAura(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new LootedPartyAura(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes a rolled item stat: applyType, stat and value, each only when non-default.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.LootedItemStat instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.LootedItemStat)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.LootedItemStat), instance.GetType());

      if(instance.applyType != default(TorlaNex.RocketBoy.Contracts.StatApplyType))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32((int) instance.applyType, dest);
      }
      if(instance.stat != default(TorlaNex.RocketBoy.Contracts.UnitStatType))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32((int) instance.stat, dest);
      }
      // A stat value of 0 is skipped, so it reads back as 0 only on a fresh LootedItemStat.
      if(instance.value != default(System.Single))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Fixed32, dest);
        global::ProtoBuf.ProtoWriter.WriteSingle(instance.value, dest);
      }
    }
    /// <summary>
    /// Reads a rolled stat; the two enums are taken from raw ints without range checks.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.LootedItemStat Read(TorlaNex.RocketBoy.Contracts.LootedItemStat instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new LootedItemStat(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.StatApplyType tmp1;
          tmp1 = (TorlaNex.RocketBoy.Contracts.StatApplyType)source.ReadInt32();
          instance.applyType = tmp1;
          break;
          case 2:
          if(instance == null) { instance = new LootedItemStat(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.UnitStatType tmp2;
          tmp2 = (TorlaNex.RocketBoy.Contracts.UnitStatType)source.ReadInt32();
          instance.stat = tmp2;
          break;
          case 3:
          if(instance == null) { instance = new LootedItemStat(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Single tmp3;
          tmp3 = source.ReadSingle();
          instance.value = tmp3;
          break;
          default:
          if(instance == null) { instance = new LootedItemStat(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new LootedItemStat(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes a loot table: id, name and the itemIds list.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.LootTable instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.LootTable)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.LootTable), instance.GetType());

      if(instance.id != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.id, dest);
      }
      if(instance.name != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(instance.name, dest);
      }
      if(instance.itemIds != null)
      {
        List<System.Int32> list3 = instance.itemIds;
        {
          // itemIds go out unpacked, one header and varint per id, with zeros kept. The reader
          // also accepts the packed form.
          foreach(System.Int32 item in list3)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(item, dest);
          }
        }
      }
    }
    /// <summary>
    /// Reads a loot table; item ids are appended to any list already present.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.LootTable Read(TorlaNex.RocketBoy.Contracts.LootTable instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        ProtoBuf.SubItemToken token;
        int fieldNumber;
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new LootTable(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp1;
          tmp1 = source.ReadInt32();
          instance.id = tmp1;
          break;
          case 2:
          if(instance == null) { instance = new LootTable(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.String tmp2;
          tmp2 = source.ReadString();
          instance.name = tmp2;
          break;
          case 3:
          if(instance == null) { instance = new LootTable(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          List<System.Int32> newList3;
          List<System.Int32> oldList3 = newList3 = instance.itemIds;
          if(oldList3 == null) newList3 = new List<System.Int32>();
          fieldNumber = source.FieldNumber;
          // A length-delimited wire type on field 3 means a packed block of varints; otherwise
          // each id has its own header.
          if(source.WireType == global::ProtoBuf.WireType.String)
          {
            token = global::ProtoBuf.ProtoReader.StartSubItem(source);
            while(global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
            {
              newList3.Add(source.ReadInt32());
            }
            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
          }
          else
          {
    do
    {
      newList3.Add(source.ReadInt32());
    }
    while(source.TryReadFieldHeader(fieldNumber));
          }
    if(!ReferenceEquals(oldList3, newList3))
    {
      instance.itemIds = newList3;
    }
          break;
          default:
          if(instance == null) { instance = new LootTable(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new LootTable(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes a loot table item definition, fields 1 to 14. These are the id and name, ability and
    /// unit-restriction lists, display and slot data, the rarity and level ranges, and stat
    /// templates.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.LootTableItem instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.LootTableItem)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.LootTableItem), instance.GetType());

      if(instance.id != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.id, dest);
      }
      if(instance.name != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(instance.name, dest);
      }
      // possibleAbilities and unitRestrictions, fields 3 and 9, both use the unpacked int-list
      // form.
      if(instance.possibleAbilities != null)
      {
        List<System.Int32> list3 = instance.possibleAbilities;
        {
          foreach(System.Int32 item in list3)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(item, dest);
          }
        }
      }
      if(instance.iconId != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.iconId, dest);
      }
      if(instance.equipmentSet != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.equipmentSet, dest);
      }
      if(instance.slotType != default(TorlaNex.RocketBoy.Contracts.EquipmentSlotType))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32((int) instance.slotType, dest);
      }
      if(instance.classification != default(TorlaNex.RocketBoy.Contracts.ObjectClassification))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32((int) instance.classification, dest);
      }
      if(instance.allowedClasses != default(TorlaNex.RocketBoy.Contracts.UnitClassType))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32((int) instance.allowedClasses, dest);
      }
      if(instance.unitRestrictions != null)
      {
        List<System.Int32> list9 = instance.unitRestrictions;
        {
          foreach(System.Int32 item in list9)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(item, dest);
          }
        }
      }
      // minRarity equal to ItemRarity's zero member is not sent; maxRarity follows the same rule
      // independently.
      if(instance.minRarity != default(TorlaNex.RocketBoy.Contracts.ItemRarity))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32((int) instance.minRarity, dest);
      }
      if(instance.maxRarity != default(TorlaNex.RocketBoy.Contracts.ItemRarity))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32((int) instance.maxRarity, dest);
      }
      // minLevel and maxLevel are each skipped at 0, so a range starting at 0 travels as field 13
      // alone.
      if(instance.minLevel != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.minLevel, dest);
      }
      if(instance.maxLevel != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.maxLevel, dest);
      }
      if(instance.stats != null)
      {
        // Each LootTableItemStat template nests under field 14.
        List<TorlaNex.RocketBoy.Contracts.LootTableItemStat> list14 = instance.stats;
        {
          foreach(TorlaNex.RocketBoy.Contracts.LootTableItemStat item in list14)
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
    /// Reads a loot table item. The two int lists accept packed or unpacked input, and stats are
    /// appended.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.LootTableItem Read(TorlaNex.RocketBoy.Contracts.LootTableItem instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        ProtoBuf.SubItemToken token;
        int fieldNumber;
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new LootTableItem(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp1;
          tmp1 = source.ReadInt32();
          instance.id = tmp1;
          break;
          case 2:
          if(instance == null) { instance = new LootTableItem(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.String tmp2;
          tmp2 = source.ReadString();
          instance.name = tmp2;
          break;
          case 3:
          if(instance == null) { instance = new LootTableItem(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          List<System.Int32> newList3;
          List<System.Int32> oldList3 = newList3 = instance.possibleAbilities;
          if(oldList3 == null) newList3 = new List<System.Int32>();
          fieldNumber = source.FieldNumber;
          // possibleAbilities: a packed block is read to its end through HasSubValue; an unpacked
          // run goes through the do loop.
          if(source.WireType == global::ProtoBuf.WireType.String)
          {
            token = global::ProtoBuf.ProtoReader.StartSubItem(source);
            while(global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
            {
              newList3.Add(source.ReadInt32());
            }
            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
          }
          else
          {
    do
    {
      newList3.Add(source.ReadInt32());
    }
    while(source.TryReadFieldHeader(fieldNumber));
          }
    if(!ReferenceEquals(oldList3, newList3))
    {
      instance.possibleAbilities = newList3;
    }
          break;
          case 4:
          if(instance == null) { instance = new LootTableItem(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp4;
          tmp4 = source.ReadInt32();
          instance.iconId = tmp4;
          break;
          case 5:
          if(instance == null) { instance = new LootTableItem(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp5;
          tmp5 = source.ReadInt32();
          instance.equipmentSet = tmp5;
          break;
          case 6:
          if(instance == null) { instance = new LootTableItem(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.EquipmentSlotType tmp6;
          tmp6 = (TorlaNex.RocketBoy.Contracts.EquipmentSlotType)source.ReadInt32();
          instance.slotType = tmp6;
          break;
          case 7:
          if(instance == null) { instance = new LootTableItem(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.ObjectClassification tmp7;
          tmp7 = (TorlaNex.RocketBoy.Contracts.ObjectClassification)source.ReadInt32();
          instance.classification = tmp7;
          break;
          case 8:
          if(instance == null) { instance = new LootTableItem(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.UnitClassType tmp8;
          tmp8 = (TorlaNex.RocketBoy.Contracts.UnitClassType)source.ReadInt32();
          instance.allowedClasses = tmp8;
          break;
          case 9:
          if(instance == null) { instance = new LootTableItem(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          List<System.Int32> newList9;
          List<System.Int32> oldList9 = newList9 = instance.unitRestrictions;
          if(oldList9 == null) newList9 = new List<System.Int32>();
          fieldNumber = source.FieldNumber;
          // unitRestrictions uses the same two-form handling as field 3.
          if(source.WireType == global::ProtoBuf.WireType.String)
          {
            token = global::ProtoBuf.ProtoReader.StartSubItem(source);
            while(global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
            {
              newList9.Add(source.ReadInt32());
            }
            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
          }
          else
          {
    do
    {
      newList9.Add(source.ReadInt32());
    }
    while(source.TryReadFieldHeader(fieldNumber));
          }
    if(!ReferenceEquals(oldList9, newList9))
    {
      instance.unitRestrictions = newList9;
    }
          break;
          case 10:
          if(instance == null) { instance = new LootTableItem(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.ItemRarity tmp10;
          tmp10 = (TorlaNex.RocketBoy.Contracts.ItemRarity)source.ReadInt32();
          instance.minRarity = tmp10;
          break;
          case 11:
          if(instance == null) { instance = new LootTableItem(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.ItemRarity tmp11;
          tmp11 = (TorlaNex.RocketBoy.Contracts.ItemRarity)source.ReadInt32();
          instance.maxRarity = tmp11;
          break;
          case 12:
          if(instance == null) { instance = new LootTableItem(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp12;
          tmp12 = source.ReadInt32();
          instance.minLevel = tmp12;
          break;
          case 13:
          if(instance == null) { instance = new LootTableItem(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp13;
          tmp13 = source.ReadInt32();
          instance.maxLevel = tmp13;
          break;
          case 14:
          if(instance == null) { instance = new LootTableItem(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          List<TorlaNex.RocketBoy.Contracts.LootTableItemStat> newList14;
          List<TorlaNex.RocketBoy.Contracts.LootTableItemStat> oldList14 = newList14 = instance.stats;
          if(oldList14 == null) newList14 = new List<TorlaNex.RocketBoy.Contracts.LootTableItemStat>();
          fieldNumber = source.FieldNumber;

    do
    {
      token = global::ProtoBuf.ProtoReader.StartSubItem(source);
      // Each stat template is a new object read from a null start.
      newList14.Add(Read((LootTableItemStat)null, source));
      global::ProtoBuf.ProtoReader.EndSubItem(token, source);
    }
    while(source.TryReadFieldHeader(fieldNumber));
    if(!ReferenceEquals(oldList14, newList14))
    {
      instance.stats = newList14;
    }
          break;
          default:
          if(instance == null) { instance = new LootTableItem(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new LootTableItem(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes a stat template: applyType, stat, a min and max value, and finalStatRandomization.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.LootTableItemStat instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.LootTableItemStat)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.LootTableItemStat), instance.GetType());

      if(instance.applyType != default(TorlaNex.RocketBoy.Contracts.StatApplyType))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32((int) instance.applyType, dest);
      }
      if(instance.stat != default(TorlaNex.RocketBoy.Contracts.UnitStatType))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32((int) instance.stat, dest);
      }
      // minValue and maxValue are separate floats, each dropped at 0. A template spanning 0 to 5
      // sends only maxValue.
      if(instance.minValue != default(System.Single))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Fixed32, dest);
        global::ProtoBuf.ProtoWriter.WriteSingle(instance.minValue, dest);
      }
      if(instance.maxValue != default(System.Single))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Fixed32, dest);
        global::ProtoBuf.ProtoWriter.WriteSingle(instance.maxValue, dest);
      }
      if(instance.finalStatRandomization != default(System.Single))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Fixed32, dest);
        global::ProtoBuf.ProtoWriter.WriteSingle(instance.finalStatRandomization, dest);
      }
    }
    /// <summary>
    /// Reads a stat template, overwriting only the fields present.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.LootTableItemStat Read(TorlaNex.RocketBoy.Contracts.LootTableItemStat instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new LootTableItemStat(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.StatApplyType tmp1;
          tmp1 = (TorlaNex.RocketBoy.Contracts.StatApplyType)source.ReadInt32();
          instance.applyType = tmp1;
          break;
          case 2:
          if(instance == null) { instance = new LootTableItemStat(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.UnitStatType tmp2;
          tmp2 = (TorlaNex.RocketBoy.Contracts.UnitStatType)source.ReadInt32();
          instance.stat = tmp2;
          break;
          case 3:
          if(instance == null) { instance = new LootTableItemStat(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Single tmp3;
          tmp3 = source.ReadSingle();
          instance.minValue = tmp3;
          break;
          case 4:
          if(instance == null) { instance = new LootTableItemStat(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Single tmp4;
          tmp4 = source.ReadSingle();
          instance.maxValue = tmp4;
          break;
          case 5:
          if(instance == null) { instance = new LootTableItemStat(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Single tmp5;
          tmp5 = source.ReadSingle();
          instance.finalStatRandomization = tmp5;
          break;
          default:
          if(instance == null) { instance = new LootTableItemStat(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new LootTableItemStat(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes a queue group: its Guid id, member ids and display names as two repeated string
    /// fields, and the isQueued and isFull flags.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.MatchmakingQueueGroup instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.MatchmakingQueueGroup)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.MatchmakingQueueGroup), instance.GetType());

      if(instance.id != default(System.Guid))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.BclHelpers.WriteGuid(instance.id, dest);
      }
      if(instance.memberPlayerIds != null)
      {
        // memberPlayerIds and memberDisplayNames are written independently, each in its own list
        // order. Their lengths are not compared here.
        List<System.String> list2 = instance.memberPlayerIds;
        {
          foreach(System.String item in list2)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(item, dest);
          }
        }
      }
      if(instance.memberDisplayNames != null)
      {
        List<System.String> list3 = instance.memberDisplayNames;
        {
          foreach(System.String item in list3)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(item, dest);
          }
        }
      }
      // isQueued and isFull are sent only when true.
      if(instance.isQueued != default(System.Boolean))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteBoolean(instance.isQueued, dest);
      }
      if(instance.isFull != default(System.Boolean))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteBoolean(instance.isFull, dest);
      }
    }
    /// <summary>
    /// Writes a party aura definition: name, lootItemId and charges.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.PartyAuraData instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.PartyAuraData)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.PartyAuraData), instance.GetType());

      if(instance.name != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(instance.name, dest);
      }
      if(instance.lootItemId != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.lootItemId, dest);
      }
      if(instance.charges != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.charges, dest);
      }
    }
    /// <summary>
    /// Reads a party aura definition. The GameMetaData reader reaches it for each partyAuras entry.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.PartyAuraData Read(TorlaNex.RocketBoy.Contracts.PartyAuraData instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new PartyAuraData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.String tmp1;
          tmp1 = source.ReadString();
          instance.name = tmp1;
          break;
          case 2:
          if(instance == null) { instance = new PartyAuraData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp2;
          tmp2 = source.ReadInt32();
          instance.lootItemId = tmp2;
          break;
          case 3:
          if(instance == null) { instance = new PartyAuraData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp3;
          tmp3 = source.ReadInt32();
          instance.charges = tmp3;
          break;
          default:
          if(instance == null) { instance = new PartyAuraData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new PartyAuraData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// PremiumRevive has no fields of its own here: only the exact-type check runs and nothing is
    /// written.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.PremiumRevive instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.PremiumRevive)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.PremiumRevive), instance.GetType());

    }
    /// <summary>
    /// Every field is skipped; the object carries no data from the stream through this overload.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.PremiumRevive Read(TorlaNex.RocketBoy.Contracts.PremiumRevive instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          default:
          if(instance == null) { instance = new PremiumRevive(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new PremiumRevive(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes a crate: name, displayPrefabId, and each PurchasableItemCrateItemGroup under field 3.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.PurchasableItemCrate instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.PurchasableItemCrate)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.PurchasableItemCrate), instance.GetType());

      if(instance.name != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(instance.name, dest);
      }
      if(instance.displayPrefabId != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.displayPrefabId, dest);
      }
      if(instance.itemGroups != null)
      {
        List<TorlaNex.RocketBoy.Contracts.PurchasableItemCrateItemGroup> list3 = instance.itemGroups;
        {
          foreach(TorlaNex.RocketBoy.Contracts.PurchasableItemCrateItemGroup item in list3)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token3 = global::ProtoBuf.ProtoWriter.StartSubItem(item, dest);
            Write(item, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token3, dest);
          }
        }
      }
    }
    /// <summary>
    /// Reads a crate; item groups are appended to any existing list.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.PurchasableItemCrate Read(TorlaNex.RocketBoy.Contracts.PurchasableItemCrate instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        ProtoBuf.SubItemToken token;
        int fieldNumber;
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new PurchasableItemCrate(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.String tmp1;
          tmp1 = source.ReadString();
          instance.name = tmp1;
          break;
          case 2:
          if(instance == null) { instance = new PurchasableItemCrate(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp2;
          tmp2 = source.ReadInt32();
          instance.displayPrefabId = tmp2;
          break;
          case 3:
          if(instance == null) { instance = new PurchasableItemCrate(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          List<TorlaNex.RocketBoy.Contracts.PurchasableItemCrateItemGroup> newList3;
          List<TorlaNex.RocketBoy.Contracts.PurchasableItemCrateItemGroup> oldList3 = newList3 = instance.itemGroups;
          if(oldList3 == null) newList3 = new List<TorlaNex.RocketBoy.Contracts.PurchasableItemCrateItemGroup>();
          fieldNumber = source.FieldNumber;

    do
    {
      token = global::ProtoBuf.ProtoReader.StartSubItem(source);
      // Each group is a new object filled by the group reader.
      newList3.Add(Read((PurchasableItemCrateItemGroup)null, source));
      global::ProtoBuf.ProtoReader.EndSubItem(token, source);
    }
    while(source.TryReadFieldHeader(fieldNumber));
    if(!ReferenceEquals(oldList3, newList3))
    {
      instance.itemGroups = newList3;
    }
          break;
          default:
          if(instance == null) { instance = new PurchasableItemCrate(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new PurchasableItemCrate(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// ShipData has no serialized fields here: nothing follows the type check.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.ShipData instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.ShipData)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.ShipData), instance.GetType());

    }
    /// <summary>
    /// All incoming fields are skipped.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.ShipData Read(TorlaNex.RocketBoy.Contracts.ShipData instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          default:
          if(instance == null) { instance = new ShipData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new ShipData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes a skin's name only.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.SkinData instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.SkinData)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.SkinData), instance.GetType());

      if(instance.name != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(instance.name, dest);
      }
    }
    /// <summary>
    /// Reads a skin's name; every other field number is skipped.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.SkinData Read(TorlaNex.RocketBoy.Contracts.SkinData instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new SkinData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.String tmp1;
          tmp1 = source.ReadString();
          instance.name = tmp1;
          break;
          default:
          if(instance == null) { instance = new SkinData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new SkinData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Reads a unit definition, fields 1 to 16, merging into an existing UnitData. abilities and
    /// lootTables accept packed or unpacked ints; skins go through the PurchasableItem overload;
    /// baseStats is a list of stat pairs, not a dictionary.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.UnitData Read(TorlaNex.RocketBoy.Contracts.UnitData instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        ProtoBuf.SubItemToken token;
        int fieldNumber;
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new UnitData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.String tmp1;
          tmp1 = source.ReadString();
          instance.name = tmp1;
          break;
          case 2:
          if(instance == null) { instance = new UnitData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.String tmp2;
          tmp2 = source.ReadString();
          instance.description = tmp2;
          break;
          case 3:
          if(instance == null) { instance = new UnitData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Boolean tmp3;
          tmp3 = source.ReadBoolean();
          instance.npc = tmp3;
          break;
          case 4:
          if(instance == null) { instance = new UnitData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.UnitAffiliation tmp4;
          tmp4 = (TorlaNex.RocketBoy.Contracts.UnitAffiliation)source.ReadInt32();
          instance.affiliation = tmp4;
          break;
          case 5:
          if(instance == null) { instance = new UnitData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.ObjectClassification tmp5;
          tmp5 = (TorlaNex.RocketBoy.Contracts.ObjectClassification)source.ReadInt32();
          // The ObjectClassification value lands in unitClass, while field 10 sets classType from
          // a UnitClassType; they are separate fields.
          instance.unitClass = tmp5;
          break;
          case 6:
          if(instance == null) { instance = new UnitData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp6;
          tmp6 = source.ReadInt32();
          instance.abilityQueueSize = tmp6;
          break;
          case 7:
          if(instance == null) { instance = new UnitData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          List<System.Int32> newList7;
          List<System.Int32> oldList7 = newList7 = instance.abilities;
          if(oldList7 == null) newList7 = new List<System.Int32>();
          fieldNumber = source.FieldNumber;
          // abilities: packed blocks and unpacked runs both append to the same list.
          if(source.WireType == global::ProtoBuf.WireType.String)
          {
            token = global::ProtoBuf.ProtoReader.StartSubItem(source);
            while(global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
            {
              newList7.Add(source.ReadInt32());
            }
            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
          }
          else
          {
    do
    {
      newList7.Add(source.ReadInt32());
    }
    while(source.TryReadFieldHeader(fieldNumber));
          }
    if(!ReferenceEquals(oldList7, newList7))
    {
      instance.abilities = newList7;
    }
          break;
          case 8:
          if(instance == null) { instance = new UnitData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          List<System.Int32> newList8;
          List<System.Int32> oldList8 = newList8 = instance.lootTables;
          if(oldList8 == null) newList8 = new List<System.Int32>();
          fieldNumber = source.FieldNumber;
          // lootTables holds int ids here, unlike the GameMetaData map of the same name, which
          // holds LootTable objects.
          if(source.WireType == global::ProtoBuf.WireType.String)
          {
            token = global::ProtoBuf.ProtoReader.StartSubItem(source);
            while(global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
            {
              newList8.Add(source.ReadInt32());
            }
            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
          }
          else
          {
    do
    {
      newList8.Add(source.ReadInt32());
    }
    while(source.TryReadFieldHeader(fieldNumber));
          }
    if(!ReferenceEquals(oldList8, newList8))
    {
      instance.lootTables = newList8;
    }
          break;
          case 9:
          if(instance == null) { instance = new UnitData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          List<TorlaNex.RocketBoy.Contracts.SkinData> newList9;
          List<TorlaNex.RocketBoy.Contracts.SkinData> oldList9 = newList9 = instance.skins;
          if(oldList9 == null) newList9 = new List<TorlaNex.RocketBoy.Contracts.SkinData>();
          fieldNumber = source.FieldNumber;

    do
    {
      token = global::ProtoBuf.ProtoReader.StartSubItem(source);
      // Each skin is read by the PurchasableItem overload from a null start and cast to SkinData.
      // That overload must return a SkinData for every element; otherwise InvalidCastException
      // stops the read.
      newList9.Add((TorlaNex.RocketBoy.Contracts.SkinData)Read((PurchasableItem)null, source));
      global::ProtoBuf.ProtoReader.EndSubItem(token, source);
    }
    while(source.TryReadFieldHeader(fieldNumber));
    if(!ReferenceEquals(oldList9, newList9))
    {
      instance.skins = newList9;
    }
          break;
          case 10:
          if(instance == null) { instance = new UnitData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.UnitClassType tmp10;
          tmp10 = (TorlaNex.RocketBoy.Contracts.UnitClassType)source.ReadInt32();
          instance.classType = tmp10;
          break;
          case 11:
          if(instance == null) { instance = new UnitData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.WorldZone tmp11;
          tmp11 = (TorlaNex.RocketBoy.Contracts.WorldZone)source.ReadInt32();
          // associatedZones is cast from a raw int to WorldZone with no range check.
          instance.associatedZones = tmp11;
          break;
          case 12:
          if(instance == null) { instance = new UnitData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Boolean tmp12;
          tmp12 = source.ReadBoolean();
          instance.enabled = tmp12;
          break;
          case 13:
          if(instance == null) { instance = new UnitData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Boolean tmp13;
          tmp13 = source.ReadBoolean();
          instance.wormholeUnit = tmp13;
          break;
          case 14:
          if(instance == null) { instance = new UnitData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          List<System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.UnitStatType,System.Single>> newList14;
          List<System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.UnitStatType,System.Single>> oldList14 = newList14 = instance.baseStats;
          if(oldList14 == null) newList14 = new List<System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.UnitStatType,System.Single>>();
          fieldNumber = source.FieldNumber;

    do
    {
      token = global::ProtoBuf.ProtoReader.StartSubItem(source);
      // baseStats is a List of KeyValuePair, not a dictionary. Repeated stat keys are all kept in
      // arrival order, and no duplicate check applies.
      newList14.Add(Read(default(System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.UnitStatType,System.Single>), source));
      global::ProtoBuf.ProtoReader.EndSubItem(token, source);
    }
    while(source.TryReadFieldHeader(fieldNumber));
    if(!ReferenceEquals(oldList14, newList14))
    {
      instance.baseStats = newList14;
    }
          break;
          case 15:
          if(instance == null) { instance = new UnitData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Boolean tmp15;
          tmp15 = source.ReadBoolean();
          instance.hiredByDefault = tmp15;
          break;
          case 16:
          if(instance == null) { instance = new UnitData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.UnitFlags tmp16;
          // unitFlags is a UnitFlags cast from a raw int, like the other enums.
          tmp16 = (TorlaNex.RocketBoy.Contracts.UnitFlags)source.ReadInt32();
          instance.unitFlags = tmp16;
          break;
          default:
          if(instance == null) { instance = new UnitData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new UnitData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// MissionObjectiveResult has no serialized fields here.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.MissionObjectiveResult instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.MissionObjectiveResult)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.MissionObjectiveResult), instance.GetType());

    }
    /// <summary>
    /// All incoming fields are skipped.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.MissionObjectiveResult Read(TorlaNex.RocketBoy.Contracts.MissionObjectiveResult instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          default:
          if(instance == null) { instance = new MissionObjectiveResult(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new MissionObjectiveResult(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes a network room: missionId, per-player data keyed by Guid, room properties keyed by
    /// RoomProperty, and the usedRooms strings.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.NetRoomDataModel instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.NetRoomDataModel)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.NetRoomDataModel), instance.GetType());

      if(instance.missionId != default(System.Guid))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.BclHelpers.WriteGuid(instance.missionId, dest);
      }
      if(instance.playerData != null)
      {
        // playerData entries nest one block per player under field 2.
        System.Collections.Generic.Dictionary<System.Guid,TorlaNex.RocketBoy.Contracts.NetRoomPlayerData> dict2 = instance.playerData;
        {
          foreach(System.Collections.Generic.KeyValuePair<System.Guid,TorlaNex.RocketBoy.Contracts.NetRoomPlayerData> item in dict2)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
            Write((System.Collections.Generic.KeyValuePair<System.Guid,TorlaNex.RocketBoy.Contracts.NetRoomPlayerData>)item, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token2, dest);
          }
        }
      }
      if(instance.properties != null)
      {
        // properties values are GenericMessageData objects, one entry block per RoomProperty under
        // field 3.
        System.Collections.Generic.Dictionary<TorlaNex.RocketBoy.Contracts.RoomProperty,TorlaNex.RocketBoy.Contracts.GenericMessageData> dict3 = instance.properties;
        {
          foreach(System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.RoomProperty,TorlaNex.RocketBoy.Contracts.GenericMessageData> item in dict3)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token3 = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
            Write((System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.RoomProperty,TorlaNex.RocketBoy.Contracts.GenericMessageData>)item, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token3, dest);
          }
        }
      }
      if(instance.usedRooms != null)
      {
        // usedRooms strings are written one header per string in list order.
        List<System.String> list4 = instance.usedRooms;
        {
          foreach(System.String item in list4)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(item, dest);
          }
        }
      }
    }
    /// <summary>
    /// Reads a room. Both maps add entries to existing dictionaries, and usedRooms appends.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.NetRoomDataModel Read(TorlaNex.RocketBoy.Contracts.NetRoomDataModel instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        ProtoBuf.SubItemToken token;
        int fieldNumber;
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new NetRoomDataModel(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Guid tmp1;
          tmp1 = global::ProtoBuf.BclHelpers.ReadGuid(source);
          instance.missionId = tmp1;
          break;
          case 2:
          if(instance == null) { instance = new NetRoomDataModel(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Collections.Generic.Dictionary<System.Guid,TorlaNex.RocketBoy.Contracts.NetRoomPlayerData> newDict2;
          System.Collections.Generic.Dictionary<System.Guid,TorlaNex.RocketBoy.Contracts.NetRoomPlayerData> oldDict2 = newDict2 = instance.playerData;
          if(oldDict2 == null) newDict2 = new System.Collections.Generic.Dictionary<System.Guid,TorlaNex.RocketBoy.Contracts.NetRoomPlayerData>();
          fieldNumber = source.FieldNumber;

    do
    {
      token = global::ProtoBuf.ProtoReader.StartSubItem(source);
      System.Collections.Generic.KeyValuePair<System.Guid,TorlaNex.RocketBoy.Contracts.NetRoomPlayerData> entry2 = Read(default(System.Collections.Generic.KeyValuePair<System.Guid,TorlaNex.RocketBoy.Contracts.NetRoomPlayerData>), source);
      global::ProtoBuf.ProtoReader.EndSubItem(token, source);
      // A Guid key already present makes Add throw, so reading the same player twice into one room
      // fails.
      newDict2.Add(entry2.Key, entry2.Value);
    }
    while(source.TryReadFieldHeader(fieldNumber));
    if(!ReferenceEquals(oldDict2, newDict2))
    {
      instance.playerData = newDict2;
    }
          break;
          case 3:
          if(instance == null) { instance = new NetRoomDataModel(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Collections.Generic.Dictionary<TorlaNex.RocketBoy.Contracts.RoomProperty,TorlaNex.RocketBoy.Contracts.GenericMessageData> newDict3;
          System.Collections.Generic.Dictionary<TorlaNex.RocketBoy.Contracts.RoomProperty,TorlaNex.RocketBoy.Contracts.GenericMessageData> oldDict3 = newDict3 = instance.properties;
          if(oldDict3 == null) newDict3 = new System.Collections.Generic.Dictionary<TorlaNex.RocketBoy.Contracts.RoomProperty,TorlaNex.RocketBoy.Contracts.GenericMessageData>();
          fieldNumber = source.FieldNumber;

    do
    {
      token = global::ProtoBuf.ProtoReader.StartSubItem(source);
      System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.RoomProperty,TorlaNex.RocketBoy.Contracts.GenericMessageData> entry3 = Read(default(System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.RoomProperty,TorlaNex.RocketBoy.Contracts.GenericMessageData>), source);
      global::ProtoBuf.ProtoReader.EndSubItem(token, source);
      // A RoomProperty key seen twice throws instead of replacing the earlier property.
      newDict3.Add(entry3.Key, entry3.Value);
    }
    while(source.TryReadFieldHeader(fieldNumber));
    if(!ReferenceEquals(oldDict3, newDict3))
    {
      instance.properties = newDict3;
    }
          break;
          case 4:
          if(instance == null) { instance = new NetRoomDataModel(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          List<System.String> newList4;
          List<System.String> oldList4 = newList4 = instance.usedRooms;
          if(oldList4 == null) newList4 = new List<System.String>();
          fieldNumber = source.FieldNumber;

    do
    {
      // Strings are appended; the same room name may appear more than once.
      newList4.Add(source.ReadString());
    }
    while(source.TryReadFieldHeader(fieldNumber));
    if(!ReferenceEquals(oldList4, newList4))
    {
      instance.usedRooms = newList4;
    }
          break;
          default:
          if(instance == null) { instance = new NetRoomDataModel(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new NetRoomDataModel(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes one player's room entry: playerId as a Guid and the properties map keyed by
    /// PlayerProperty.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.NetRoomPlayerData instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.NetRoomPlayerData)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.NetRoomPlayerData), instance.GetType());

      if(instance.playerId != default(System.Guid))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.BclHelpers.WriteGuid(instance.playerId, dest);
      }
      if(instance.properties != null)
      {
        System.Collections.Generic.Dictionary<TorlaNex.RocketBoy.Contracts.PlayerProperty,TorlaNex.RocketBoy.Contracts.GenericMessageData> dict2 = instance.properties;
        {
          foreach(System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.PlayerProperty,TorlaNex.RocketBoy.Contracts.GenericMessageData> item in dict2)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
            Write((System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.PlayerProperty,TorlaNex.RocketBoy.Contracts.GenericMessageData>)item, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token2, dest);
          }
        }
      }
    }
    /// <summary>
    /// Reads one player's room entry; properties are added to any existing dictionary.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.NetRoomPlayerData Read(TorlaNex.RocketBoy.Contracts.NetRoomPlayerData instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        ProtoBuf.SubItemToken token;
        int fieldNumber;
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new NetRoomPlayerData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Guid tmp1;
          tmp1 = global::ProtoBuf.BclHelpers.ReadGuid(source);
          instance.playerId = tmp1;
          break;
          case 2:
          if(instance == null) { instance = new NetRoomPlayerData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Collections.Generic.Dictionary<TorlaNex.RocketBoy.Contracts.PlayerProperty,TorlaNex.RocketBoy.Contracts.GenericMessageData> newDict2;
          System.Collections.Generic.Dictionary<TorlaNex.RocketBoy.Contracts.PlayerProperty,TorlaNex.RocketBoy.Contracts.GenericMessageData> oldDict2 = newDict2 = instance.properties;
          if(oldDict2 == null) newDict2 = new System.Collections.Generic.Dictionary<TorlaNex.RocketBoy.Contracts.PlayerProperty,TorlaNex.RocketBoy.Contracts.GenericMessageData>();
          fieldNumber = source.FieldNumber;

    do
    {
      token = global::ProtoBuf.ProtoReader.StartSubItem(source);
      System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.PlayerProperty,TorlaNex.RocketBoy.Contracts.GenericMessageData> entry2 = Read(default(System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.PlayerProperty,TorlaNex.RocketBoy.Contracts.GenericMessageData>), source);
      global::ProtoBuf.ProtoReader.EndSubItem(token, source);
      // A PlayerProperty repeated within the stream throws ArgumentException.
      newDict2.Add(entry2.Key, entry2.Value);
    }
    while(source.TryReadFieldHeader(fieldNumber));
    if(!ReferenceEquals(oldDict2, newDict2))
    {
      instance.properties = newDict2;
    }
          break;
          default:
          if(instance == null) { instance = new NetRoomPlayerData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new NetRoomPlayerData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes a view state update: objectId, index, and the state payload nested under field 3.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.NetViewStateModel instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.NetViewStateModel)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.NetViewStateModel), instance.GetType());

      if(instance.objectId != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.objectId, dest);
      }
      if(instance.index != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.index, dest);
      }
      if(instance.state != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token3 = global::ProtoBuf.ProtoWriter.StartSubItem(instance.state, dest);
        // state goes through the GenericMessageData writer, so SerializeData runs on the payload
        // before its bytes are written.
        Write(instance.state, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token3, dest);
      }
    }
    /// <summary>
    /// Reads a view state update.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.NetViewStateModel Read(TorlaNex.RocketBoy.Contracts.NetViewStateModel instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new NetViewStateModel(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp1;
          tmp1 = source.ReadInt32();
          instance.objectId = tmp1;
          break;
          case 2:
          if(instance == null) { instance = new NetViewStateModel(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp2;
          tmp2 = source.ReadInt32();
          instance.index = tmp2;
          break;
          case 3:
          if(instance == null) { instance = new NetViewStateModel(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.GenericMessageData newState3 = instance.state;
          ProtoBuf.SubItemToken token3 = global::ProtoBuf.ProtoReader.StartSubItem(source);
          // The GenericMessageData reader runs DeserializeData on the payload before returning it
          // here.
          TorlaNex.RocketBoy.Contracts.GenericMessageData newObject3 = Read(newState3, source);
          global::ProtoBuf.ProtoReader.EndSubItem(token3, source);
          if (newObject3 != null) instance.state = newObject3;
          break;
          default:
          if(instance == null) { instance = new NetViewStateModel(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new NetViewStateModel(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes a planet: id, name, visibleToPlayer, requiredPlanets and levels as unpacked int
    /// lists, and prefabName.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.PlanetData instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.PlanetData)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.PlanetData), instance.GetType());

      if(instance.id != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.id, dest);
      }
      if(instance.name != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(instance.name, dest);
      }
      if(instance.visibleToPlayer != default(System.Boolean))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteBoolean(instance.visibleToPlayer, dest);
      }
      if(instance.requiredPlanets != null)
      {
        List<System.Int32> list4 = instance.requiredPlanets;
        {
          // Each required planet id gets its own field-4 header; zero ids are kept.
          foreach(System.Int32 item in list4)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(item, dest);
          }
        }
      }
      if(instance.levels != null)
      {
        List<System.Int32> list5 = instance.levels;
        {
          foreach(System.Int32 item in list5)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(item, dest);
          }
        }
      }
      if(instance.prefabName != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(instance.prefabName, dest);
      }
    }
    /// <summary>
    /// Reads a planet; both int lists accept packed or unpacked input and append to existing lists.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.PlanetData Read(TorlaNex.RocketBoy.Contracts.PlanetData instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        ProtoBuf.SubItemToken token;
        int fieldNumber;
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new PlanetData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp1;
          tmp1 = source.ReadInt32();
          instance.id = tmp1;
          break;
          case 2:
          if(instance == null) { instance = new PlanetData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.String tmp2;
          tmp2 = source.ReadString();
          instance.name = tmp2;
          break;
          case 3:
          if(instance == null) { instance = new PlanetData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Boolean tmp3;
          tmp3 = source.ReadBoolean();
          instance.visibleToPlayer = tmp3;
          break;
          case 4:
          if(instance == null) { instance = new PlanetData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          List<System.Int32> newList4;
          List<System.Int32> oldList4 = newList4 = instance.requiredPlanets;
          if(oldList4 == null) newList4 = new List<System.Int32>();
          fieldNumber = source.FieldNumber;
          // requiredPlanets: packed when the wire type is length-delimited, otherwise one value
          // per header.
          if(source.WireType == global::ProtoBuf.WireType.String)
          {
            token = global::ProtoBuf.ProtoReader.StartSubItem(source);
            while(global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
            {
              newList4.Add(source.ReadInt32());
            }
            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
          }
          else
          {
    do
    {
      newList4.Add(source.ReadInt32());
    }
    while(source.TryReadFieldHeader(fieldNumber));
          }
    if(!ReferenceEquals(oldList4, newList4))
    {
      instance.requiredPlanets = newList4;
    }
          break;
          case 5:
          if(instance == null) { instance = new PlanetData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          List<System.Int32> newList5;
          List<System.Int32> oldList5 = newList5 = instance.levels;
          if(oldList5 == null) newList5 = new List<System.Int32>();
          fieldNumber = source.FieldNumber;
          // levels follows the same two-form reading as requiredPlanets.
          if(source.WireType == global::ProtoBuf.WireType.String)
          {
            token = global::ProtoBuf.ProtoReader.StartSubItem(source);
            while(global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
            {
              newList5.Add(source.ReadInt32());
            }
            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
          }
          else
          {
    do
    {
      newList5.Add(source.ReadInt32());
    }
    while(source.TryReadFieldHeader(fieldNumber));
          }
    if(!ReferenceEquals(oldList5, newList5))
    {
      instance.levels = newList5;
    }
          break;
          case 6:
          if(instance == null) { instance = new PlanetData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.String tmp6;
          tmp6 = source.ReadString();
          instance.prefabName = tmp6;
          break;
          default:
          if(instance == null) { instance = new PlanetData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new PlanetData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes a player's unit: ids, level, deaths, hired flag, item Guids, skins, experience,
    /// backpack and perk upgrades.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.PlayerUnitData instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.PlayerUnitData)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.PlayerUnitData), instance.GetType());

      if(instance.unitId != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.unitId, dest);
      }
      if(instance.level != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.level, dest);
      }
      if(instance.deaths != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.deaths, dest);
      }
      if(instance.hired != default(System.Boolean))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteBoolean(instance.hired, dest);
      }
      if(instance.items != null)
      {
        List<System.Guid> list5 = instance.items;
        {
          // Every Guid in items is written, including Guid.Empty, because list elements are not
          // filtered by default; each goes out as a BclHelpers block under field 5.
          foreach(System.Guid item in list5)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.BclHelpers.WriteGuid(item, dest);
          }
        }
      }
      if(instance.unlockedSkins != null)
      {
        List<System.Int32> list6 = instance.unlockedSkins;
        {
          // unlockedSkins ids go out unpacked with zeros kept.
          foreach(System.Int32 item in list6)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(item, dest);
          }
        }
      }
      if(instance.selectedSkin != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.selectedSkin, dest);
      }
      if(instance.experience != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.experience, dest);
      }
      if(instance.selectedBackpack != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.selectedBackpack, dest);
      }
      if(instance.perkUpgrades != null)
      {
        // perkUpgrades is an AbilityPerkSlot-to-int map, one entry block per slot.
        System.Collections.Generic.Dictionary<TorlaNex.RocketBoy.Contracts.AbilityPerkSlot,System.Int32> dict10 = instance.perkUpgrades;
        {
          foreach(System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.AbilityPerkSlot,System.Int32> item in dict10)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token10 = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
            Write((System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.AbilityPerkSlot,System.Int32>)item, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token10, dest);
          }
        }
      }
    }
    /// <summary>
    /// Reads a player's unit, merging lists and the perk map into existing collections.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.PlayerUnitData Read(TorlaNex.RocketBoy.Contracts.PlayerUnitData instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        ProtoBuf.SubItemToken token;
        int fieldNumber;
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new PlayerUnitData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp1;
          tmp1 = source.ReadInt32();
          instance.unitId = tmp1;
          break;
          case 2:
          if(instance == null) { instance = new PlayerUnitData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp2;
          tmp2 = source.ReadInt32();
          instance.level = tmp2;
          break;
          case 3:
          if(instance == null) { instance = new PlayerUnitData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp3;
          tmp3 = source.ReadInt32();
          instance.deaths = tmp3;
          break;
          case 4:
          if(instance == null) { instance = new PlayerUnitData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Boolean tmp4;
          tmp4 = source.ReadBoolean();
          instance.hired = tmp4;
          break;
          case 5:
          if(instance == null) { instance = new PlayerUnitData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          List<System.Guid> newList5;
          List<System.Guid> oldList5 = newList5 = instance.items;
          if(oldList5 == null) newList5 = new List<System.Guid>();
          fieldNumber = source.FieldNumber;

    do
    {
      // ReadGuid consumes each element's nested block itself. Empty Guids are kept as list
      // elements.
      newList5.Add(global::ProtoBuf.BclHelpers.ReadGuid(source));
    }
    while(source.TryReadFieldHeader(fieldNumber));
    if(!ReferenceEquals(oldList5, newList5))
    {
      instance.items = newList5;
    }
          break;
          case 6:
          if(instance == null) { instance = new PlayerUnitData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          List<System.Int32> newList6;
          List<System.Int32> oldList6 = newList6 = instance.unlockedSkins;
          if(oldList6 == null) newList6 = new List<System.Int32>();
          fieldNumber = source.FieldNumber;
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
      newList6.Add(source.ReadInt32());
    }
    while(source.TryReadFieldHeader(fieldNumber));
          }
    if(!ReferenceEquals(oldList6, newList6))
    {
      instance.unlockedSkins = newList6;
    }
          break;
          case 7:
          if(instance == null) { instance = new PlayerUnitData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp7;
          tmp7 = source.ReadInt32();
          instance.selectedSkin = tmp7;
          break;
          case 8:
          if(instance == null) { instance = new PlayerUnitData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp8;
          tmp8 = source.ReadInt32();
          instance.experience = tmp8;
          break;
          case 9:
          if(instance == null) { instance = new PlayerUnitData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp9;
          tmp9 = source.ReadInt32();
          instance.selectedBackpack = tmp9;
          break;
          case 10:
          if(instance == null) { instance = new PlayerUnitData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Collections.Generic.Dictionary<TorlaNex.RocketBoy.Contracts.AbilityPerkSlot,System.Int32> newDict10;
          System.Collections.Generic.Dictionary<TorlaNex.RocketBoy.Contracts.AbilityPerkSlot,System.Int32> oldDict10 = newDict10 = instance.perkUpgrades;
          if(oldDict10 == null) newDict10 = new System.Collections.Generic.Dictionary<TorlaNex.RocketBoy.Contracts.AbilityPerkSlot,System.Int32>();
          fieldNumber = source.FieldNumber;

    do
    {
      token = global::ProtoBuf.ProtoReader.StartSubItem(source);
      System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.AbilityPerkSlot,System.Int32> entry10 = Read(default(System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.AbilityPerkSlot,System.Int32>), source);
      global::ProtoBuf.ProtoReader.EndSubItem(token, source);
      // A perk slot already present, in the stream or the existing map, makes Add throw.
      newDict10.Add(entry10.Key, entry10.Value);
    }
    while(source.TryReadFieldHeader(fieldNumber));
    if(!ReferenceEquals(oldDict10, newDict10))
    {
      instance.perkUpgrades = newDict10;
    }
          break;
          default:
          if(instance == null) { instance = new PlayerUnitData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new PlayerUnitData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes a crate item group: possibleItems, possibleItemChances and itemRarityChances.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.PurchasableItemCrateItemGroup instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.PurchasableItemCrateItemGroup)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.PurchasableItemCrateItemGroup), instance.GetType());

      if(instance.possibleItems != null)
      {
        List<TorlaNex.RocketBoy.Contracts.ItemInfo> list1 = instance.possibleItems;
        {
          foreach(TorlaNex.RocketBoy.Contracts.ItemInfo item in list1)
          {
            // Each possible item nests through the ItemInfo overload in list order.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token1 = global::ProtoBuf.ProtoWriter.StartSubItem(item, dest);
            Write(item, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token1, dest);
          }
        }
      }
      if(instance.possibleItemChances != null)
      {
        // Chances are written one per element, zeros included, so a chance of 0 still occupies its
        // position and the two lists keep the same positions on the wire.
        List<System.Int32> list2 = instance.possibleItemChances;
        {
          foreach(System.Int32 item in list2)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(item, dest);
          }
        }
      }
      if(instance.itemRarityChances != null)
      {
        System.Collections.Generic.Dictionary<TorlaNex.RocketBoy.Contracts.ItemRarity,System.Int32> dict3 = instance.itemRarityChances;
        {
          // Rarity chances go out as ItemRarity-to-int entry blocks under field 3.
          foreach(System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.ItemRarity,System.Int32> item in dict3)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token3 = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
            Write((System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.ItemRarity,System.Int32>)item, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token3, dest);
          }
        }
      }
    }
    /// <summary>
    /// Reads an item group. Items and chances are appended to existing lists; on a reused instance
    /// both grow by what the stream carries.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.PurchasableItemCrateItemGroup Read(TorlaNex.RocketBoy.Contracts.PurchasableItemCrateItemGroup instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        ProtoBuf.SubItemToken token;
        int fieldNumber;
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new PurchasableItemCrateItemGroup(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          List<TorlaNex.RocketBoy.Contracts.ItemInfo> newList1;
          List<TorlaNex.RocketBoy.Contracts.ItemInfo> oldList1 = newList1 = instance.possibleItems;
          if(oldList1 == null) newList1 = new List<TorlaNex.RocketBoy.Contracts.ItemInfo>();
          fieldNumber = source.FieldNumber;

    do
    {
      token = global::ProtoBuf.ProtoReader.StartSubItem(source);
      newList1.Add(Read((ItemInfo)null, source));
      global::ProtoBuf.ProtoReader.EndSubItem(token, source);
    }
    while(source.TryReadFieldHeader(fieldNumber));
    if(!ReferenceEquals(oldList1, newList1))
    {
      instance.possibleItems = newList1;
    }
          break;
          case 2:
          if(instance == null) { instance = new PurchasableItemCrateItemGroup(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          List<System.Int32> newList2;
          List<System.Int32> oldList2 = newList2 = instance.possibleItemChances;
          if(oldList2 == null) newList2 = new List<System.Int32>();
          fieldNumber = source.FieldNumber;
          // Chances accept packed or unpacked input, like every int list in this class.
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
      instance.possibleItemChances = newList2;
    }
          break;
          case 3:
          if(instance == null) { instance = new PurchasableItemCrateItemGroup(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Collections.Generic.Dictionary<TorlaNex.RocketBoy.Contracts.ItemRarity,System.Int32> newDict3;
          System.Collections.Generic.Dictionary<TorlaNex.RocketBoy.Contracts.ItemRarity,System.Int32> oldDict3 = newDict3 = instance.itemRarityChances;
          if(oldDict3 == null) newDict3 = new System.Collections.Generic.Dictionary<TorlaNex.RocketBoy.Contracts.ItemRarity,System.Int32>();
          fieldNumber = source.FieldNumber;

    do
    {
      token = global::ProtoBuf.ProtoReader.StartSubItem(source);
      System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.ItemRarity,System.Int32> entry3 = Read(default(System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.ItemRarity,System.Int32>), source);
      global::ProtoBuf.ProtoReader.EndSubItem(token, source);
      // A repeated ItemRarity key makes Add throw ArgumentException.
      newDict3.Add(entry3.Key, entry3.Value);
    }
    while(source.TryReadFieldHeader(fieldNumber));
    if(!ReferenceEquals(oldDict3, newDict3))
    {
      instance.itemRarityChances = newDict3;
    }
          break;
          default:
          if(instance == null) { instance = new PurchasableItemCrateItemGroup(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new PurchasableItemCrateItemGroup(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes a cost: currencyType and amount, each skipped at default.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.PurchaseCost instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.PurchaseCost)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.PurchaseCost), instance.GetType());

      if(instance.currencyType != default(TorlaNex.RocketBoy.Contracts.CurrencyType))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32((int) instance.currencyType, dest);
      }
      if(instance.amount != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.amount, dest);
      }
    }
    /// <summary>
    /// Reads a cost. It serves the reward and cost lists of AchievementData and GameDataGlobals.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.PurchaseCost Read(TorlaNex.RocketBoy.Contracts.PurchaseCost instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new PurchaseCost(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.CurrencyType tmp1;
          tmp1 = (TorlaNex.RocketBoy.Contracts.CurrencyType)source.ReadInt32();
          instance.currencyType = tmp1;
          break;
          case 2:
          if(instance == null) { instance = new PurchaseCost(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp2;
          tmp2 = source.ReadInt32();
          instance.amount = tmp2;
          break;
          default:
          if(instance == null) { instance = new PurchaseCost(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new PurchaseCost(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Quest has no serialized fields here: only the type check runs.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.Quest instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.Quest)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.Quest), instance.GetType());

    }
    /// <summary>
    /// Every field is skipped.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.Quest Read(TorlaNex.RocketBoy.Contracts.Quest instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          default:
          if(instance == null) { instance = new Quest(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new Quest(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// QuestAction has no serialized fields here.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.QuestAction instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.QuestAction)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.QuestAction), instance.GetType());

    }
    /// <summary>
    /// Every field is skipped.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.QuestAction Read(TorlaNex.RocketBoy.Contracts.QuestAction instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          default:
          if(instance == null) { instance = new QuestAction(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new QuestAction(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes a queue update: count and the mission string.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.QueueUpdateModel instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.QueueUpdateModel)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.QueueUpdateModel), instance.GetType());

      if(instance.count != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.count, dest);
      }
      if(instance.mission != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(instance.mission, dest);
      }
    }
    /// <summary>
    /// Reads a queue update.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.QueueUpdateModel Read(TorlaNex.RocketBoy.Contracts.QueueUpdateModel instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new QueueUpdateModel(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp1;
          tmp1 = source.ReadInt32();
          instance.count = tmp1;
          break;
          case 2:
          if(instance == null) { instance = new QueueUpdateModel(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.String tmp2;
          tmp2 = source.ReadString();
          instance.mission = tmp2;
          break;
          default:
          if(instance == null) { instance = new QueueUpdateModel(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new QueueUpdateModel(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes a receipt validation record: store, productId, purchaseDate, transactionId, the
    /// nested receipt, userId, and the isValid and sandbox flags.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.ReceiptValidation instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.ReceiptValidation)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.ReceiptValidation), instance.GetType());

      if(instance.store != default(TorlaNex.RocketBoy.Contracts.ThirdPartyStore))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32((int) instance.store, dest);
      }
      if(instance.productId != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(instance.productId, dest);
      }
      // purchaseDate has no default check and is written on every call.
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
      global::ProtoBuf.BclHelpers.WriteDateTime(instance.purchaseDate, dest);
      if(instance.transactionId != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(instance.transactionId, dest);
      }
      if(instance.receipt != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token5 = global::ProtoBuf.ProtoWriter.StartSubItem(instance.receipt, dest);
        // receipt nests through the UnityPurchaseReceipt overload, which carries only its Store
        // string.
        Write(instance.receipt, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token5, dest);
      }
      if(instance.userId != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(instance.userId, dest);
      }
      // isValid and sandbox are each sent only when true.
      if(instance.isValid != default(System.Boolean))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteBoolean(instance.isValid, dest);
      }
      if(instance.sandbox != default(System.Boolean))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteBoolean(instance.sandbox, dest);
      }
    }
    /// <summary>
    /// Reads a validation record. purchaseDate is always overwritten when the message came from
    /// Write.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.ReceiptValidation Read(TorlaNex.RocketBoy.Contracts.ReceiptValidation instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new ReceiptValidation(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.ThirdPartyStore tmp1;
          tmp1 = (TorlaNex.RocketBoy.Contracts.ThirdPartyStore)source.ReadInt32();
          instance.store = tmp1;
          break;
          case 2:
          if(instance == null) { instance = new ReceiptValidation(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.String tmp2;
          tmp2 = source.ReadString();
          instance.productId = tmp2;
          break;
          case 3:
          if(instance == null) { instance = new ReceiptValidation(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.DateTime tmp3;
          tmp3 = global::ProtoBuf.BclHelpers.ReadDateTime(source);
          instance.purchaseDate = tmp3;
          break;
          case 4:
          if(instance == null) { instance = new ReceiptValidation(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.String tmp4;
          tmp4 = source.ReadString();
          instance.transactionId = tmp4;
          break;
          case 5:
          if(instance == null) { instance = new ReceiptValidation(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.UnityPurchaseReceipt newState5 = instance.receipt;
          ProtoBuf.SubItemToken token5 = global::ProtoBuf.ProtoReader.StartSubItem(source);
          // The existing receipt object is merged into when present.
          TorlaNex.RocketBoy.Contracts.UnityPurchaseReceipt newObject5 = Read(newState5, source);
          global::ProtoBuf.ProtoReader.EndSubItem(token5, source);
          if (newObject5 != null) instance.receipt = newObject5;
          break;
          case 6:
          if(instance == null) { instance = new ReceiptValidation(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.String tmp6;
          tmp6 = source.ReadString();
          instance.userId = tmp6;
          break;
          case 7:
          if(instance == null) { instance = new ReceiptValidation(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Boolean tmp7;
          tmp7 = source.ReadBoolean();
          instance.isValid = tmp7;
          break;
          case 8:
          if(instance == null) { instance = new ReceiptValidation(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Boolean tmp8;
          tmp8 = source.ReadBoolean();
          instance.sandbox = tmp8;
          break;
          default:
          if(instance == null) { instance = new ReceiptValidation(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new ReceiptValidation(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes a remote call: objectId, the rpc byte, and its parameters nested under field 3.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.RPCModel instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.RPCModel)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.RPCModel), instance.GetType());

      if(instance.objectId != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.objectId, dest);
      }
      // rpc is a byte; 0 is skipped, so a call numbered 0 sends no field 2 and reads back as 0
      // only on a fresh instance.
      if(instance.rpc != default(System.Byte))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteByte(instance.rpc, dest);
      }
      if(instance.parameters != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token3 = global::ProtoBuf.ProtoWriter.StartSubItem(instance.parameters, dest);
        // The parameters writer calls SerializeParameters before writing, so the nested block
        // reflects the current parameter values.
        Write(instance.parameters, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token3, dest);
      }
    }
    /// <summary>
    /// Reads a remote call.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.RPCModel Read(TorlaNex.RocketBoy.Contracts.RPCModel instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new RPCModel(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp1;
          tmp1 = source.ReadInt32();
          instance.objectId = tmp1;
          break;
          case 2:
          if(instance == null) { instance = new RPCModel(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Byte tmp2;
          tmp2 = source.ReadByte();
          instance.rpc = tmp2;
          break;
          case 3:
          if(instance == null) { instance = new RPCModel(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.GenericMessageParameters newState3 = instance.parameters;
          ProtoBuf.SubItemToken token3 = global::ProtoBuf.ProtoReader.StartSubItem(source);
          // Parameters are merged into the existing object when present, and DeserializeParameters
          // runs at the end of that nested read.
          TorlaNex.RocketBoy.Contracts.GenericMessageParameters newObject3 = Read(newState3, source);
          global::ProtoBuf.ProtoReader.EndSubItem(token3, source);
          if (newObject3 != null) instance.parameters = newObject3;
          break;
          default:
          if(instance == null) { instance = new RPCModel(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new RPCModel(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes an outgoing chat message: roomId, language and message.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.SendChatMessageModel instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.SendChatMessageModel)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.SendChatMessageModel), instance.GetType());

      if(instance.roomId != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(instance.roomId, dest);
      }
      if(instance.language != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.language, dest);
      }
      if(instance.message != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(instance.message, dest);
      }
    }
    /// <summary>
    /// Reads an outgoing chat message.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.SendChatMessageModel Read(TorlaNex.RocketBoy.Contracts.SendChatMessageModel instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new SendChatMessageModel(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.String tmp1;
          tmp1 = source.ReadString();
          instance.roomId = tmp1;
          break;
          case 2:
          if(instance == null) { instance = new SendChatMessageModel(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp2;
          tmp2 = source.ReadInt32();
          instance.language = tmp2;
          break;
          case 3:
          if(instance == null) { instance = new SendChatMessageModel(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.String tmp3;
          tmp3 = source.ReadString();
          instance.message = tmp3;
          break;
          default:
          if(instance == null) { instance = new SendChatMessageModel(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new SendChatMessageModel(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes an animator state as int-to-int entries under field 1.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.SerializedAnimatorState instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.SerializedAnimatorState)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.SerializedAnimatorState), instance.GetType());

      if(instance.state != null)
      {
        System.Collections.Generic.Dictionary<System.Int32,System.Int32> dict1 = instance.state;
        {
          foreach(System.Collections.Generic.KeyValuePair<System.Int32,System.Int32> item in dict1)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token1 = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
            Write((System.Collections.Generic.KeyValuePair<System.Int32,System.Int32>)item, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token1, dest);
          }
        }
      }
    }
    /// <summary>
    /// Reads an animator state; entries are added to any existing dictionary.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.SerializedAnimatorState Read(TorlaNex.RocketBoy.Contracts.SerializedAnimatorState instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        ProtoBuf.SubItemToken token;
        int fieldNumber;
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new SerializedAnimatorState(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Collections.Generic.Dictionary<System.Int32,System.Int32> newDict1;
          System.Collections.Generic.Dictionary<System.Int32,System.Int32> oldDict1 = newDict1 = instance.state;
          if(oldDict1 == null) newDict1 = new System.Collections.Generic.Dictionary<System.Int32,System.Int32>();
          fieldNumber = source.FieldNumber;

    do
    {
      token = global::ProtoBuf.ProtoReader.StartSubItem(source);
      System.Collections.Generic.KeyValuePair<System.Int32,System.Int32> entry1 = Read(default(System.Collections.Generic.KeyValuePair<System.Int32,System.Int32>), source);
      global::ProtoBuf.ProtoReader.EndSubItem(token, source);
      // A key already present makes Add throw, so reading a second state into the same object
      // fails on the first shared key.
      newDict1.Add(entry1.Key, entry1.Value);
    }
    while(source.TryReadFieldHeader(fieldNumber));
    if(!ReferenceEquals(oldDict1, newDict1))
    {
      instance.state = newDict1;
    }
          break;
          default:
          if(instance == null) { instance = new SerializedAnimatorState(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new SerializedAnimatorState(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes a framed message: the type byte, the sender Guid and the raw data bytes.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.SerializedMessage instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.SerializedMessage)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.SerializedMessage), instance.GetType());

      if(instance.type != default(System.Byte))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteByte(instance.type, dest);
      }
      if(instance.senderId != default(System.Guid))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.BclHelpers.WriteGuid(instance.senderId, dest);
      }
      if(instance.data != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
        // data is written as length plus bytes. A null array is skipped, while an empty array is
        // written with length 0.
        global::ProtoBuf.ProtoWriter.WriteBytes(instance.data, dest);
      }
    }
    /// <summary>
    /// Reads a framed message.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.SerializedMessage Read(TorlaNex.RocketBoy.Contracts.SerializedMessage instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new SerializedMessage(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Byte tmp1;
          tmp1 = source.ReadByte();
          instance.type = tmp1;
          break;
          case 2:
          if(instance == null) { instance = new SerializedMessage(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Guid tmp2;
          tmp2 = global::ProtoBuf.BclHelpers.ReadGuid(source);
          instance.senderId = tmp2;
          break;
          case 3:
          if(instance == null) { instance = new SerializedMessage(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Byte[] tmp3;
          // AppendBytes extends any data already on the instance. Reading into a reused
          // SerializedMessage concatenates payloads.
          tmp3 = global::ProtoBuf.ProtoReader.AppendBytes(instance.data, source);
          instance.data = tmp3;
          break;
          default:
          if(instance == null) { instance = new SerializedMessage(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new SerializedMessage(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes a vector, or a SerializedQuaternion, which adds w under field 100. A vector at the
    /// origin writes nothing. A quaternion (0, 0, 0, 1) writes only a field-100 block holding w.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.SerializedVector3 instance, global::ProtoBuf.ProtoWriter dest)
    {
      // Subtype first, as with LootedItem: the w block precedes x, y and z, so a reader switches
      // to the quaternion before filling the components.
      if(instance is TorlaNex.RocketBoy.Contracts.SerializedQuaternion)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(100, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token100 = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
        TorlaNex.RocketBoy.Contracts.SerializedQuaternion inst1 = (TorlaNex.RocketBoy.Contracts.SerializedQuaternion)instance;
        Write(inst1, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token100, dest);
      }
      else if(!(instance is TorlaNex.RocketBoy.Contracts.SerializedQuaternion))
      {
        // A plain SerializedVector3 passes; any other derived type throws.
        if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.SerializedVector3)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.SerializedVector3), instance.GetType());
      }
      {
        // Each component is a Fixed32 float skipped at 0, so an axis-aligned vector such as (0, 1,
        // 0) costs one header and four bytes.
        if(instance.x != default(System.Single))
        {
          global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Fixed32, dest);
          global::ProtoBuf.ProtoWriter.WriteSingle(instance.x, dest);
        }
        if(instance.y != default(System.Single))
        {
          global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Fixed32, dest);
          global::ProtoBuf.ProtoWriter.WriteSingle(instance.y, dest);
        }
        if(instance.z != default(System.Single))
        {
          global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Fixed32, dest);
          global::ProtoBuf.ProtoWriter.WriteSingle(instance.z, dest);
        }
      }
    }
    /// <summary>
    /// Reads a vector, or a quaternion when field 100 appears. Components read after the switch
    /// land on the quaternion object.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.SerializedVector3 Read(TorlaNex.RocketBoy.Contracts.SerializedVector3 instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        ProtoBuf.SubItemToken token;
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new SerializedVector3(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Single tmp1;
          tmp1 = source.ReadSingle();
          instance.x = tmp1;
          break;
          case 2:
          if(instance == null) { instance = new SerializedVector3(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Single tmp2;
          tmp2 = source.ReadSingle();
          instance.y = tmp2;
          break;
          case 3:
          if(instance == null) { instance = new SerializedVector3(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Single tmp3;
          tmp3 = source.ReadSingle();
          instance.z = tmp3;
          break;
          case 100:
          // A plain vector already under construction is replaced by a new SerializedQuaternion.
          // Merge carries the x, y and z already read over to it.
          if(instance != null && !(instance is TorlaNex.RocketBoy.Contracts.SerializedQuaternion))
          {
            TorlaNex.RocketBoy.Contracts.SerializedQuaternion created100 = new TorlaNex.RocketBoy.Contracts.SerializedQuaternion();
            global::ProtoBuf.ProtoReader.NoteObject(created100, source);
            instance = (TorlaNex.RocketBoy.Contracts.SerializedVector3)ProtoBuf.ProtoReader.Merge(source, instance, created100);
          }
          // If instance was null the cast yields null and the quaternion reader creates the
          // object.
          TorlaNex.RocketBoy.Contracts.SerializedQuaternion newState100 = (TorlaNex.RocketBoy.Contracts.SerializedQuaternion)instance;
          token = global::ProtoBuf.ProtoReader.StartSubItem(source);
          TorlaNex.RocketBoy.Contracts.SerializedQuaternion newObject100 = Read(newState100, source);
          global::ProtoBuf.ProtoReader.EndSubItem(token, source);
          // The caller receives the quaternion in place of the vector it passed in.
          instance = newObject100;
          break;
          default:
          if(instance == null) { instance = new SerializedVector3(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new SerializedVector3(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes only w; it runs inside the field-100 block, so field 1 here does not clash with x.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.SerializedQuaternion instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.SerializedQuaternion)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.SerializedQuaternion), instance.GetType());

      if(instance.w != default(System.Single))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Fixed32, dest);
        global::ProtoBuf.ProtoWriter.WriteSingle(instance.w, dest);
      }
    }
    /// <summary>
    /// Reads w from inside the field-100 block.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.SerializedQuaternion Read(TorlaNex.RocketBoy.Contracts.SerializedQuaternion instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new SerializedQuaternion(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Single tmp1;
          tmp1 = source.ReadSingle();
          instance.w = tmp1;
          break;
          default:
          if(instance == null) { instance = new SerializedQuaternion(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new SerializedQuaternion(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// ServerInfo has no serialized fields here.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.ServerInfo instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.ServerInfo)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.ServerInfo), instance.GetType());

    }
    /// <summary>
    /// Every field is skipped.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.ServerInfo Read(TorlaNex.RocketBoy.Contracts.ServerInfo instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          default:
          if(instance == null) { instance = new ServerInfo(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new ServerInfo(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes three parameter maps keyed by int: bool, int and float sequences under fields 1, 2
    /// and 3. Each value is a whole list inside its entry block.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.StateAnimatorState instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.StateAnimatorState)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.StateAnimatorState), instance.GetType());

      if(instance.boolValueSequences != null)
      {
        System.Collections.Generic.Dictionary<System.Int32,List<System.Boolean>> dict1 = instance.boolValueSequences;
        {
          foreach(System.Collections.Generic.KeyValuePair<System.Int32,List<System.Boolean>> item in dict1)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token1 = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
            Write((System.Collections.Generic.KeyValuePair<System.Int32,List<System.Boolean>>)item, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token1, dest);
          }
        }
      }
      if(instance.intValueSequences != null)
      {
        System.Collections.Generic.Dictionary<System.Int32,List<System.Int32>> dict2 = instance.intValueSequences;
        {
          foreach(System.Collections.Generic.KeyValuePair<System.Int32,List<System.Int32>> item in dict2)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
            Write((System.Collections.Generic.KeyValuePair<System.Int32,List<System.Int32>>)item, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token2, dest);
          }
        }
      }
      if(instance.floatValueSequences != null)
      {
        System.Collections.Generic.Dictionary<System.Int32,List<System.Single>> dict3 = instance.floatValueSequences;
        {
          foreach(System.Collections.Generic.KeyValuePair<System.Int32,List<System.Single>> item in dict3)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token3 = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
            Write((System.Collections.Generic.KeyValuePair<System.Int32,List<System.Single>>)item, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token3, dest);
          }
        }
      }
    }
    /// <summary>
    /// Reads the three sequence maps, adding entries to existing dictionaries.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.StateAnimatorState Read(TorlaNex.RocketBoy.Contracts.StateAnimatorState instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        ProtoBuf.SubItemToken token;
        int fieldNumber;
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new StateAnimatorState(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Collections.Generic.Dictionary<System.Int32,List<System.Boolean>> newDict1;
          System.Collections.Generic.Dictionary<System.Int32,List<System.Boolean>> oldDict1 = newDict1 = instance.boolValueSequences;
          if(oldDict1 == null) newDict1 = new System.Collections.Generic.Dictionary<System.Int32,List<System.Boolean>>();
          fieldNumber = source.FieldNumber;

    do
    {
      token = global::ProtoBuf.ProtoReader.StartSubItem(source);
      System.Collections.Generic.KeyValuePair<System.Int32,List<System.Boolean>> entry1 = Read(default(System.Collections.Generic.KeyValuePair<System.Int32,List<System.Boolean>>), source);
      global::ProtoBuf.ProtoReader.EndSubItem(token, source);
      // A key already present throws instead of extending that key's list.
      newDict1.Add(entry1.Key, entry1.Value);
    }
    while(source.TryReadFieldHeader(fieldNumber));
    if(!ReferenceEquals(oldDict1, newDict1))
    {
      instance.boolValueSequences = newDict1;
    }
          break;
          case 2:
          if(instance == null) { instance = new StateAnimatorState(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Collections.Generic.Dictionary<System.Int32,List<System.Int32>> newDict2;
          System.Collections.Generic.Dictionary<System.Int32,List<System.Int32>> oldDict2 = newDict2 = instance.intValueSequences;
          if(oldDict2 == null) newDict2 = new System.Collections.Generic.Dictionary<System.Int32,List<System.Int32>>();
          fieldNumber = source.FieldNumber;

    do
    {
      token = global::ProtoBuf.ProtoReader.StartSubItem(source);
      System.Collections.Generic.KeyValuePair<System.Int32,List<System.Int32>> entry2 = Read(default(System.Collections.Generic.KeyValuePair<System.Int32,List<System.Int32>>), source);
      global::ProtoBuf.ProtoReader.EndSubItem(token, source);
      newDict2.Add(entry2.Key, entry2.Value);
    }
    while(source.TryReadFieldHeader(fieldNumber));
    if(!ReferenceEquals(oldDict2, newDict2))
    {
      instance.intValueSequences = newDict2;
    }
          break;
          case 3:
          if(instance == null) { instance = new StateAnimatorState(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Collections.Generic.Dictionary<System.Int32,List<System.Single>> newDict3;
          System.Collections.Generic.Dictionary<System.Int32,List<System.Single>> oldDict3 = newDict3 = instance.floatValueSequences;
          if(oldDict3 == null) newDict3 = new System.Collections.Generic.Dictionary<System.Int32,List<System.Single>>();
          fieldNumber = source.FieldNumber;

    do
    {
      token = global::ProtoBuf.ProtoReader.StartSubItem(source);
      System.Collections.Generic.KeyValuePair<System.Int32,List<System.Single>> entry3 = Read(default(System.Collections.Generic.KeyValuePair<System.Int32,List<System.Single>>), source);
      global::ProtoBuf.ProtoReader.EndSubItem(token, source);
      newDict3.Add(entry3.Key, entry3.Value);
    }
    while(source.TryReadFieldHeader(fieldNumber));
    if(!ReferenceEquals(oldDict3, newDict3))
    {
      instance.floatValueSequences = newDict3;
    }
          break;
          default:
          if(instance == null) { instance = new StateAnimatorState(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new StateAnimatorState(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes access rules as DayOfWeek-to-bool entries. At most seven distinct keys exist, one per
    /// day.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.TimeBasedAccess instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.TimeBasedAccess)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.TimeBasedAccess), instance.GetType());

      if(instance.days != null)
      {
        System.Collections.Generic.Dictionary<System.DayOfWeek,System.Boolean> dict1 = instance.days;
        {
          foreach(System.Collections.Generic.KeyValuePair<System.DayOfWeek,System.Boolean> item in dict1)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token1 = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
            Write((System.Collections.Generic.KeyValuePair<System.DayOfWeek,System.Boolean>)item, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token1, dest);
          }
        }
      }
    }
    /// <summary>
    /// Reads access rules; a day repeated in the stream or already present makes Add throw.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.TimeBasedAccess Read(TorlaNex.RocketBoy.Contracts.TimeBasedAccess instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        ProtoBuf.SubItemToken token;
        int fieldNumber;
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new TimeBasedAccess(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Collections.Generic.Dictionary<System.DayOfWeek,System.Boolean> newDict1;
          System.Collections.Generic.Dictionary<System.DayOfWeek,System.Boolean> oldDict1 = newDict1 = instance.days;
          if(oldDict1 == null) newDict1 = new System.Collections.Generic.Dictionary<System.DayOfWeek,System.Boolean>();
          fieldNumber = source.FieldNumber;

    do
    {
      token = global::ProtoBuf.ProtoReader.StartSubItem(source);
      System.Collections.Generic.KeyValuePair<System.DayOfWeek,System.Boolean> entry1 = Read(default(System.Collections.Generic.KeyValuePair<System.DayOfWeek,System.Boolean>), source);
      global::ProtoBuf.ProtoReader.EndSubItem(token, source);
      newDict1.Add(entry1.Key, entry1.Value);
    }
    while(source.TryReadFieldHeader(fieldNumber));
    if(!ReferenceEquals(oldDict1, newDict1))
    {
      instance.days = newDict1;
    }
          break;
          default:
          if(instance == null) { instance = new TimeBasedAccess(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new TimeBasedAccess(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes a timed item: itemId, itemType, and unlockedEndTime.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.TimedPurchasableItem instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.TimedPurchasableItem)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.TimedPurchasableItem), instance.GetType());

      if(instance.itemId != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.itemId, dest);
      }
      if(instance.itemType != default(TorlaNex.RocketBoy.Contracts.ItemType))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32((int) instance.itemType, dest);
      }
      // unlockedEndTime has no default check and is written on every call.
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
      global::ProtoBuf.BclHelpers.WriteDateTime(instance.unlockedEndTime, dest);
    }
    /// <summary>
    /// Reads a timed item; unlockedEndTime is always overwritten when the message came from Write.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.TimedPurchasableItem Read(TorlaNex.RocketBoy.Contracts.TimedPurchasableItem instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new TimedPurchasableItem(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp1;
          tmp1 = source.ReadInt32();
          instance.itemId = tmp1;
          break;
          case 2:
          if(instance == null) { instance = new TimedPurchasableItem(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.ItemType tmp2;
          tmp2 = (TorlaNex.RocketBoy.Contracts.ItemType)source.ReadInt32();
          instance.itemType = tmp2;
          break;
          case 3:
          if(instance == null) { instance = new TimedPurchasableItem(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.DateTime tmp3;
          tmp3 = global::ProtoBuf.BclHelpers.ReadDateTime(source);
          instance.unlockedEndTime = tmp3;
          break;
          default:
          if(instance == null) { instance = new TimedPurchasableItem(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new TimedPurchasableItem(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// UnityGooglePayload has no serialized fields here.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.UnityGooglePayload instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.UnityGooglePayload)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.UnityGooglePayload), instance.GetType());

    }
    /// <summary>
    /// Every field is skipped.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.UnityGooglePayload Read(TorlaNex.RocketBoy.Contracts.UnityGooglePayload instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          default:
          if(instance == null) { instance = new UnityGooglePayload(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new UnityGooglePayload(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes the receipt's Store string only.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.UnityPurchaseReceipt instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.UnityPurchaseReceipt)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.UnityPurchaseReceipt), instance.GetType());

      if(instance.Store != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(instance.Store, dest);
      }
    }
    /// <summary>
    /// Reads the Store string and skips everything else.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.UnityPurchaseReceipt Read(TorlaNex.RocketBoy.Contracts.UnityPurchaseReceipt instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new UnityPurchaseReceipt(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.String tmp1;
          tmp1 = source.ReadString();
          instance.Store = tmp1;
          break;
          default:
          if(instance == null) { instance = new UnityPurchaseReceipt(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new UnityPurchaseReceipt(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes an event state: three flags, the star goal and count, durationInHours, start and end
    /// dates, associated missions and zones.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.WormholeEventState instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.WormholeEventState)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.WormholeEventState), instance.GetType());

      if(instance.enabled != default(System.Boolean))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteBoolean(instance.enabled, dest);
      }
      if(instance.active != default(System.Boolean))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteBoolean(instance.active, dest);
      }
      if(instance.completed != default(System.Boolean))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteBoolean(instance.completed, dest);
      }
      // starGoal and starCount are skipped at 0, so an event with no stars yet sends no field 5.
      if(instance.starGoal != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.starGoal, dest);
      }
      if(instance.starCount != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.starCount, dest);
      }
      if(instance.durationInHours != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.durationInHours, dest);
      }
      // startDate and endDate have no default check and are written on every call.
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, dest);
      global::ProtoBuf.BclHelpers.WriteDateTime(instance.startDate, dest);
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.String, dest);
      global::ProtoBuf.BclHelpers.WriteDateTime(instance.endDate, dest);
      if(instance.associatedMissions != null)
      {
        List<System.String> list9 = instance.associatedMissions;
        {
          // Mission names go out one header per string, in list order.
          foreach(System.String item in list9)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(item, dest);
          }
        }
      }
      if(instance.associatedZones != default(TorlaNex.RocketBoy.Contracts.WorldZone))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32((int) instance.associatedZones, dest);
      }
    }
    /// <summary>
    /// Reads an event state. Both dates are always overwritten by a message from Write, and
    /// associatedMissions appends to any existing list.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.WormholeEventState Read(TorlaNex.RocketBoy.Contracts.WormholeEventState instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        int fieldNumber;
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new WormholeEventState(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Boolean tmp1;
          tmp1 = source.ReadBoolean();
          instance.enabled = tmp1;
          break;
          case 2:
          if(instance == null) { instance = new WormholeEventState(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Boolean tmp2;
          tmp2 = source.ReadBoolean();
          instance.active = tmp2;
          break;
          case 3:
          if(instance == null) { instance = new WormholeEventState(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Boolean tmp3;
          tmp3 = source.ReadBoolean();
          instance.completed = tmp3;
          break;
          case 4:
          if(instance == null) { instance = new WormholeEventState(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp4;
          tmp4 = source.ReadInt32();
          instance.starGoal = tmp4;
          break;
          case 5:
          if(instance == null) { instance = new WormholeEventState(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp5;
          tmp5 = source.ReadInt32();
          instance.starCount = tmp5;
          break;
          case 6:
          if(instance == null) { instance = new WormholeEventState(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp6;
          tmp6 = source.ReadInt32();
          instance.durationInHours = tmp6;
          break;
          case 7:
          if(instance == null) { instance = new WormholeEventState(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.DateTime tmp7;
          tmp7 = global::ProtoBuf.BclHelpers.ReadDateTime(source);
          instance.startDate = tmp7;
          break;
          case 8:
          if(instance == null) { instance = new WormholeEventState(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.DateTime tmp8;
          tmp8 = global::ProtoBuf.BclHelpers.ReadDateTime(source);
          instance.endDate = tmp8;
          break;
          case 9:
          if(instance == null) { instance = new WormholeEventState(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          List<System.String> newList9;
          List<System.String> oldList9 = newList9 = instance.associatedMissions;
          if(oldList9 == null) newList9 = new List<System.String>();
          fieldNumber = source.FieldNumber;

    do
    {
      // Strings are appended; reading into a reused state repeats mission names already present.
      newList9.Add(source.ReadString());
    }
    while(source.TryReadFieldHeader(fieldNumber));
    if(!ReferenceEquals(oldList9, newList9))
    {
      instance.associatedMissions = newList9;
    }
          break;
          case 10:
          if(instance == null) { instance = new WormholeEventState(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          TorlaNex.RocketBoy.Contracts.WorldZone tmp10;
          tmp10 = (TorlaNex.RocketBoy.Contracts.WorldZone)source.ReadInt32();
          // associatedZones is cast from a raw int to WorldZone, matching the UnitData field of
          // the same name.
          instance.associatedZones = tmp10;
          break;
          default:
          if(instance == null) { instance = new WormholeEventState(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new WormholeEventState(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
  }

}

#pragma warning restore 1591, 0612, 3021
#endregion
