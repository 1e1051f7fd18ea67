/*
 * Reads and writes several contract types in the protobuf wire format, as hand-built routines on a
 * protobuf-net TypeModel. Each Read loops over field headers until the reader returns 0, switches
 * on the field number, and creates the target object lazily on the first field, registering it
 * with the reader through NoteObject. Repeated fields are appended to the object's existing list,
 * and nested messages are read inside StartSubItem/EndSubItem pairs. Each Write emits only
 * non-null and non-default members. PurchasableItem carries its subtypes inside nested fields
 * numbered 200 to 900, ahead of its own base fields.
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
    /// Returns the passed instance filled from the stream, or a new MatchmakingQueueGroup when null
    /// is passed. Fields already set on a passed instance stay unless the stream carries them
    /// again.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.MatchmakingQueueGroup Read(TorlaNex.RocketBoy.Contracts.MatchmakingQueueGroup instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      // ReadFieldHeader returns 0 at the end of the current message or sub-item, which is how this
      // loop stops inside a nested read.
      while ((num = source.ReadFieldHeader()) > 0)
      {
        System.Guid tmp;
        int fieldNumber;
        switch(num)
        {
          case 1:
          // The object is built only once a field arrives. Every case repeats this guard so the
          // first field to arrive, whatever its number, creates the object.
          if(instance == null) { instance = new MatchmakingQueueGroup(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          // Guid values are not a native protobuf type, so protobuf-net's BclHelpers decodes them
          // from the stream.
          tmp = global::ProtoBuf.BclHelpers.ReadGuid(source);
          instance.id = tmp;
          break;
          case 2:
          if(instance == null) { instance = new MatchmakingQueueGroup(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          List<System.String> newList2;
          // The existing list is reused, so incoming names are appended to any entries already
          // there rather than replacing them.
          List<System.String> oldList2 = newList2 = instance.memberPlayerIds;
          if(oldList2 == null) newList2 = new List<System.String>();
          // Keeping the current field number lets TryReadFieldHeader take any directly following
          // entries with the same number in this pass. For example, three consecutive field-2
          // strings are all added here, and a later field 2 after field 4 re-enters this case and
          // appends again.
          fieldNumber = source.FieldNumber;

    // The header for the first element has already been consumed by the loop condition, so the
    // first string is read before any further header is checked.
    do
    {
      newList2.Add(source.ReadString());
    }
    while(source.TryReadFieldHeader(fieldNumber));
    // The list is only assigned back when one was allocated above; an existing list was filled in
    // place.
    if(!ReferenceEquals(oldList2, newList2))
    {
      instance.memberPlayerIds = newList2;
    }
          break;
          case 3:
          if(instance == null) { instance = new MatchmakingQueueGroup(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          List<System.String> newList3;
          // Display names follow the same append-to-existing pattern as field 2, as a separate
          // list filled from field 3.
          List<System.String> oldList3 = newList3 = instance.memberDisplayNames;
          if(oldList3 == null) newList3 = new List<System.String>();
          fieldNumber = source.FieldNumber;

    do
    {
      newList3.Add(source.ReadString());
    }
    while(source.TryReadFieldHeader(fieldNumber));
    if(!ReferenceEquals(oldList3, newList3))
    {
      instance.memberDisplayNames = newList3;
    }
          break;
          case 4:
          if(instance == null) { instance = new MatchmakingQueueGroup(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Boolean tmp4;
          // Booleans arrive as varints. An absent field leaves the member untouched, which on a
          // new object means false.
          tmp4 = source.ReadBoolean();
          instance.isQueued = tmp4;
          break;
          case 5:
          if(instance == null) { instance = new MatchmakingQueueGroup(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Boolean tmp5;
          tmp5 = source.ReadBoolean();
          instance.isFull = tmp5;
          break;
          // Unknown field numbers are skipped so that payloads carrying extra fields still parse.
          default:
          if(instance == null) { instance = new MatchmakingQueueGroup(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      // An empty message still produces a non-null object with default members.
      if(instance == null) { instance = new MatchmakingQueueGroup(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes MissionData's own fields. The PurchasableItem writer calls it inside the field-600
    /// sub-item.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.MissionData instance, global::ProtoBuf.ProtoWriter dest)
    {
      // Only the exact MissionData type is accepted here; a further-derived object throws rather
      // than losing its extra data.
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.MissionData)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.MissionData), instance.GetType());

      // A null list writes nothing. Each scene is written as its own field-1 entry, and the
      // reader's repeated-field loop collects them back in order.
      if(instance.scenes != null)
      {
        List<System.String> list1 = instance.scenes;
        {
          foreach(System.String item in list1)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(item, dest);
          }
        }
      }
      // False is the default and is omitted; the reader then leaves skipBriefing at false, so the
      // value survives the round trip.
      if(instance.skipBriefing != default(System.Boolean))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteBoolean(instance.skipBriefing, dest);
      }
      if(instance.enabledTimes != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
        // StartSubItem returns a token that must be handed to the matching EndSubItem. The nested
        // TimeBasedAccess fields are written between the two calls.
        global::ProtoBuf.SubItemToken token3 = global::ProtoBuf.ProtoWriter.StartSubItem(instance.enabledTimes, dest);
        Write(instance.enabledTimes, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token3, dest);
      }
      if(instance.alwaysAvailable != default(System.Boolean))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteBoolean(instance.alwaysAvailable, dest);
      }
    }
    /// <summary>
    /// Mirrors the MissionData writer. It is also the target of the field-600 branch in the
    /// PurchasableItem reader, which may pass in an object that already holds base fields.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.MissionData Read(TorlaNex.RocketBoy.Contracts.MissionData instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        int fieldNumber;
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new MissionData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          List<System.String> newList2;
          List<System.String> oldList2 = newList2 = instance.scenes;
          if(oldList2 == null) newList2 = new List<System.String>();
          fieldNumber = source.FieldNumber;

    do
    {
      newList2.Add(source.ReadString());
    }
    while(source.TryReadFieldHeader(fieldNumber));
    if(!ReferenceEquals(oldList2, newList2))
    {
      instance.scenes = newList2;
    }
          break;
          case 2:
          if(instance == null) { instance = new MissionData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Boolean tmp2;
          tmp2 = source.ReadBoolean();
          instance.skipBriefing = tmp2;
          break;
          case 3:
          if(instance == null) { instance = new MissionData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          // The current enabledTimes is passed to the nested Read, so a second field-3 block
          // merges into the same object instead of starting over.
          TorlaNex.RocketBoy.Contracts.TimeBasedAccess newState3 = instance.enabledTimes;
          ProtoBuf.SubItemToken token3 = global::ProtoBuf.ProtoReader.StartSubItem(source);
          TorlaNex.RocketBoy.Contracts.TimeBasedAccess newObject3 = Read(newState3, source);
          global::ProtoBuf.ProtoReader.EndSubItem(token3, source);
          // The member is only replaced when the nested read produced an object, so an existing
          // value is kept otherwise.
          if (newObject3 != null) instance.enabledTimes = newObject3;
          break;
          case 4:
          if(instance == null) { instance = new MissionData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Boolean tmp4;
          tmp4 = source.ReadBoolean();
          instance.alwaysAvailable = tmp4;
          break;
          default:
          if(instance == null) { instance = new MissionData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      if(instance == null) { instance = new MissionData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes the subtype part first and the base PurchasableItem fields after. The first matching
    /// type check picks the nested field number: UnitData 200, SkinData 300, ShipData 400,
    /// MissionData 600, PremiumRevive 700, PurchasableItemCrate 800, PartyAuraData 900.
    /// </summary>
    private static void Write(PurchasableItem instance, global::ProtoBuf.ProtoWriter dest)
    {
      if(instance is TorlaNex.RocketBoy.Contracts.UnitData)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(200, global::ProtoBuf.WireType.String, dest);
        // The subtype's own Write runs inside this length-delimited sub-item, so its field numbers
        // do not collide with the base fields 1 to 5 written at the outer level.
        global::ProtoBuf.SubItemToken token200 = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
        TorlaNex.RocketBoy.Contracts.UnitData inst1 = (TorlaNex.RocketBoy.Contracts.UnitData)instance;
        Write(inst1, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token200, dest);
      }
      else if(instance is TorlaNex.RocketBoy.Contracts.SkinData)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(300, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token300 = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
        TorlaNex.RocketBoy.Contracts.SkinData inst2 = (TorlaNex.RocketBoy.Contracts.SkinData)instance;
        Write(inst2, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token300, dest);
      }
      else if(instance is TorlaNex.RocketBoy.Contracts.ShipData)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(400, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token400 = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
        TorlaNex.RocketBoy.Contracts.ShipData inst3 = (TorlaNex.RocketBoy.Contracts.ShipData)instance;
        Write(inst3, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token400, dest);
      }
      else if(instance is TorlaNex.RocketBoy.Contracts.MissionData)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(600, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token600 = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
        TorlaNex.RocketBoy.Contracts.MissionData inst4 = (TorlaNex.RocketBoy.Contracts.MissionData)instance;
        Write(inst4, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token600, dest);
      }
      else if(instance is TorlaNex.RocketBoy.Contracts.PremiumRevive)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(700, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token700 = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
        TorlaNex.RocketBoy.Contracts.PremiumRevive inst5 = (TorlaNex.RocketBoy.Contracts.PremiumRevive)instance;
        Write(inst5, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token700, dest);
      }
      else if(instance is TorlaNex.RocketBoy.Contracts.PurchasableItemCrate)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(800, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token800 = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
        TorlaNex.RocketBoy.Contracts.PurchasableItemCrate inst6 = (TorlaNex.RocketBoy.Contracts.PurchasableItemCrate)instance;
        Write(inst6, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token800, dest);
      }
      else if(instance is TorlaNex.RocketBoy.Contracts.PartyAuraData)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(900, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token900 = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
        TorlaNex.RocketBoy.Contracts.PartyAuraData inst7 = (TorlaNex.RocketBoy.Contracts.PartyAuraData)instance;
        Write(inst7, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token900, dest);
      }
      else if(!(instance is TorlaNex.RocketBoy.Contracts.UnitData) && !(instance is TorlaNex.RocketBoy.Contracts.SkinData) && !(instance is TorlaNex.RocketBoy.Contracts.ShipData) && !(instance is TorlaNex.RocketBoy.Contracts.MissionData) && !(instance is TorlaNex.RocketBoy.Contracts.PremiumRevive) && !(instance is TorlaNex.RocketBoy.Contracts.PurchasableItemCrate) && !(instance is TorlaNex.RocketBoy.Contracts.PartyAuraData))
      {
        if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.PurchasableItem)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.PurchasableItem), instance.GetType());
      }
      {
        // The base fields go in the outer message for every object. For example, a SkinData with
        // id 7 writes field 300 holding the skin fields, then field 1 with value 7.
        if(instance.id != default(System.Int32))
        {
          global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
          global::ProtoBuf.ProtoWriter.WriteInt32(instance.id, dest);
        }
        // Each cost becomes its own length-delimited field-2 entry, written by the PurchaseCost
        // overload.
        if(instance.costs != null)
        {
          List<TorlaNex.RocketBoy.Contracts.PurchaseCost> list2 = instance.costs;
          {
            foreach(TorlaNex.RocketBoy.Contracts.PurchaseCost item in list2)
            {
              global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
              global::ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoWriter.StartSubItem(item, dest);
              Write(item, dest);
              global::ProtoBuf.ProtoWriter.EndSubItem(token2, dest);
            }
          }
        }
        if(instance.quantity != default(System.Int32))
        {
          global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
          global::ProtoBuf.ProtoWriter.WriteInt32(instance.quantity, dest);
        }
        if(instance.requiresAllCosts != default(System.Boolean))
        {
          global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
          global::ProtoBuf.ProtoWriter.WriteBoolean(instance.requiresAllCosts, dest);
        }
        if(instance.enabledInShop != default(System.Boolean))
        {
          global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
          global::ProtoBuf.ProtoWriter.WriteBoolean(instance.enabledInShop, dest);
        }
      }
    }
    /// <summary>
    /// Returns the object the stream describes, which may be a subtype even though the declared
    /// type is PurchasableItem. Callers must use the return value, since the passed instance can be
    /// swapped for a new subtype object.
    /// </summary>
    private static TorlaNex.RocketBoy.Contracts.PurchasableItem Read(TorlaNex.RocketBoy.Contracts.PurchasableItem instance, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        ProtoBuf.SubItemToken token;
        int fieldNumber;
        switch(num)
        {
          case 1:
          if(instance == null) { instance = new PurchasableItem(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp;
          tmp = source.ReadInt32();
          instance.id = tmp;
          break;
          case 2:
          if(instance == null) { instance = new PurchasableItem(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          List<TorlaNex.RocketBoy.Contracts.PurchaseCost> newList2;
          List<TorlaNex.RocketBoy.Contracts.PurchaseCost> oldList2 = newList2 = instance.costs;
          if(oldList2 == null) newList2 = new List<TorlaNex.RocketBoy.Contracts.PurchaseCost>();
          fieldNumber = source.FieldNumber;

      do 
      {
        // Each cost is read into a new object inside its own sub-item bounds, then appended to the
        // list.
        token = global::ProtoBuf.ProtoReader.StartSubItem(source);
        newList2.Add(Read((PurchaseCost)null, source));
        global::ProtoBuf.ProtoReader.EndSubItem(token, source);
      }
      while(source.TryReadFieldHeader(fieldNumber));
      if(!ReferenceEquals(oldList2, newList2))
      {
        instance.costs = newList2;
      }
          break;
          case 3:
          if(instance == null) { instance = new PurchasableItem(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Int32 tmp3;
          tmp3 = source.ReadInt32();
          instance.quantity = tmp3;
          break;
          case 4:
          if(instance == null) { instance = new PurchasableItem(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Boolean tmp4;
          tmp4 = source.ReadBoolean();
          instance.requiresAllCosts = tmp4;
          break;
          case 5:
          if(instance == null) { instance = new PurchasableItem(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          System.Boolean tmp5;
          tmp5 = source.ReadBoolean();
          instance.enabledInShop = tmp5;
          break;
          // Field 200 holds UnitData's own fields, which switches the object to a UnitData.
          case 200:
          // An object may already exist, for example a plain PurchasableItem created when field 1
          // arrived first. In that case a UnitData is created and ProtoReader.Merge carries the
          // data read so far into it, so base fields are not lost.
          if(instance != null && !(instance is TorlaNex.RocketBoy.Contracts.UnitData))
          {
            TorlaNex.RocketBoy.Contracts.UnitData created200 = new TorlaNex.RocketBoy.Contracts.UnitData();
            global::ProtoBuf.ProtoReader.NoteObject(created200, source);
            instance = (TorlaNex.RocketBoy.Contracts.PurchasableItem)ProtoBuf.ProtoReader.Merge(source, instance, created200);
          }
          // When no object exists yet, this cast yields null and the nested Read creates the
          // UnitData itself.
          TorlaNex.RocketBoy.Contracts.UnitData newState200 = (TorlaNex.RocketBoy.Contracts.UnitData)instance;
          token = global::ProtoBuf.ProtoReader.StartSubItem(source);
          TorlaNex.RocketBoy.Contracts.UnitData newObject200 = Read(newState200, source);
          global::ProtoBuf.ProtoReader.EndSubItem(token, source);
          // From here the subtype object is the instance, so base fields that follow, such as id
          // or costs, are set on it.
          instance = newObject200;
          break;
          case 300:
          // Same switch as field 200, for SkinData; a plain base object read so far is merged into
          // a new SkinData.
          if(instance != null && !(instance is TorlaNex.RocketBoy.Contracts.SkinData))
          {
            TorlaNex.RocketBoy.Contracts.SkinData created300 = new TorlaNex.RocketBoy.Contracts.SkinData();
            global::ProtoBuf.ProtoReader.NoteObject(created300, source);
            instance = (TorlaNex.RocketBoy.Contracts.PurchasableItem)ProtoBuf.ProtoReader.Merge(source, instance, created300);
          }
          TorlaNex.RocketBoy.Contracts.SkinData newState300 = (TorlaNex.RocketBoy.Contracts.SkinData)instance;
          token = global::ProtoBuf.ProtoReader.StartSubItem(source);
          TorlaNex.RocketBoy.Contracts.SkinData newObject300 = Read(newState300, source);
          global::ProtoBuf.ProtoReader.EndSubItem(token, source);
          instance = newObject300;
          break;
          case 400:
          // ShipData follows the same pattern. A stream holding two different subtype fields
          // leaves the last one read as the resulting type.
          if(instance != null && !(instance is TorlaNex.RocketBoy.Contracts.ShipData))
          {
            TorlaNex.RocketBoy.Contracts.ShipData created400 = new TorlaNex.RocketBoy.Contracts.ShipData();
            global::ProtoBuf.ProtoReader.NoteObject(created400, source);
            instance = (TorlaNex.RocketBoy.Contracts.PurchasableItem)ProtoBuf.ProtoReader.Merge(source, instance, created400);
          }
          TorlaNex.RocketBoy.Contracts.ShipData newState400 = (TorlaNex.RocketBoy.Contracts.ShipData)instance;
          token = global::ProtoBuf.ProtoReader.StartSubItem(source);
          TorlaNex.RocketBoy.Contracts.ShipData newObject400 = Read(newState400, source);
          global::ProtoBuf.ProtoReader.EndSubItem(token, source);
          instance = newObject400;
          break;
          case 600:
          // MissionData arrives in field 600. Its reader gets the existing MissionData, or null,
          // and returns the filled object.
          if(instance != null && !(instance is TorlaNex.RocketBoy.Contracts.MissionData))
          {
            TorlaNex.RocketBoy.Contracts.MissionData created600 = new TorlaNex.RocketBoy.Contracts.MissionData();
            global::ProtoBuf.ProtoReader.NoteObject(created600, source);
            instance = (TorlaNex.RocketBoy.Contracts.PurchasableItem)ProtoBuf.ProtoReader.Merge(source, instance, created600);
          }
          TorlaNex.RocketBoy.Contracts.MissionData newState600 = (TorlaNex.RocketBoy.Contracts.MissionData)instance;
          token = global::ProtoBuf.ProtoReader.StartSubItem(source);
          TorlaNex.RocketBoy.Contracts.MissionData newObject600 = Read(newState600, source);
          global::ProtoBuf.ProtoReader.EndSubItem(token, source);
          instance = newObject600;
          break;
          case 700:
          // PremiumRevive arrives in field 700, with the same merge of earlier base data.
          if(instance != null && !(instance is TorlaNex.RocketBoy.Contracts.PremiumRevive))
          {
            TorlaNex.RocketBoy.Contracts.PremiumRevive created700 = new TorlaNex.RocketBoy.Contracts.PremiumRevive();
            global::ProtoBuf.ProtoReader.NoteObject(created700, source);
            instance = (TorlaNex.RocketBoy.Contracts.PurchasableItem)ProtoBuf.ProtoReader.Merge(source, instance, created700);
          }
          TorlaNex.RocketBoy.Contracts.PremiumRevive newState700 = (TorlaNex.RocketBoy.Contracts.PremiumRevive)instance;
          token = global::ProtoBuf.ProtoReader.StartSubItem(source);
          TorlaNex.RocketBoy.Contracts.PremiumRevive newObject700 = Read(newState700, source);
          global::ProtoBuf.ProtoReader.EndSubItem(token, source);
          instance = newObject700;
          break;
          case 800:
          // PurchasableItemCrate arrives in field 800, switched in by the same pattern.
          if(instance != null && !(instance is TorlaNex.RocketBoy.Contracts.PurchasableItemCrate))
          {
            TorlaNex.RocketBoy.Contracts.PurchasableItemCrate created800 = new TorlaNex.RocketBoy.Contracts.PurchasableItemCrate();
            global::ProtoBuf.ProtoReader.NoteObject(created800, source);
            instance = (TorlaNex.RocketBoy.Contracts.PurchasableItem)ProtoBuf.ProtoReader.Merge(source, instance, created800);
          }
          TorlaNex.RocketBoy.Contracts.PurchasableItemCrate newState800 = (TorlaNex.RocketBoy.Contracts.PurchasableItemCrate)instance;
          token = global::ProtoBuf.ProtoReader.StartSubItem(source);
          TorlaNex.RocketBoy.Contracts.PurchasableItemCrate newObject800 = Read(newState800, source);
          global::ProtoBuf.ProtoReader.EndSubItem(token, source);
          instance = newObject800;
          break;
          case 900:
          // PartyAuraData arrives in field 900, the last of the subtype fields this reader
          // recognises.
          if(instance != null && !(instance is TorlaNex.RocketBoy.Contracts.PartyAuraData))
          {
            TorlaNex.RocketBoy.Contracts.PartyAuraData created900 = new TorlaNex.RocketBoy.Contracts.PartyAuraData();
            global::ProtoBuf.ProtoReader.NoteObject(created900, source);
            instance = (TorlaNex.RocketBoy.Contracts.PurchasableItem)ProtoBuf.ProtoReader.Merge(source, instance, created900);
          }
          TorlaNex.RocketBoy.Contracts.PartyAuraData newState900 = (TorlaNex.RocketBoy.Contracts.PartyAuraData)instance;
          token = global::ProtoBuf.ProtoReader.StartSubItem(source);
          TorlaNex.RocketBoy.Contracts.PartyAuraData newObject900 = Read(newState900, source);
          global::ProtoBuf.ProtoReader.EndSubItem(token, source);
          instance = newObject900;
          break;
          default:
          // Skipping unknown fields still creates the base object first, so a message of only
          // unknown fields returns a plain PurchasableItem.
          if(instance == null) { instance = new PurchasableItem(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
          source.SkipField();
          break;
        }
      }
      // With no fields at all, the result is a plain PurchasableItem rather than null.
      if(instance == null) { instance = new PurchasableItem(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    /// <summary>
    /// Writes UnitData's own fields, called by the PurchasableItem writer inside the field-200
    /// sub-item.
    /// </summary>
    private static void Write(TorlaNex.RocketBoy.Contracts.UnitData instance, global::ProtoBuf.ProtoWriter dest)
    {
      // A type derived further from UnitData throws here instead of being written as UnitData.
      if(instance.GetType() != typeof(TorlaNex.RocketBoy.Contracts.UnitData)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorlaNex.RocketBoy.Contracts.UnitData), instance.GetType());

      if(instance.name != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(instance.name, dest);
      }
      if(instance.description != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(instance.description, dest);
      }
      if(instance.npc != default(System.Boolean))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteBoolean(instance.npc, dest);
      }
      // Enums are written as their integer value in a varint. The value 0 is the default and is
      // omitted.
      if(instance.affiliation != default(TorlaNex.RocketBoy.Contracts.UnitAffiliation))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32((int) instance.affiliation, dest);
      }
      if(instance.unitClass != default(TorlaNex.RocketBoy.Contracts.ObjectClassification))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
        // unitClass is mapped member by member to fixed numbers, so the numbers on the wire stay
        // the same even if the enum's underlying values change.
        switch (instance.unitClass)
        {
          case  default(TorlaNex.RocketBoy.Contracts.ObjectClassification):
          global::ProtoBuf.ProtoWriter.WriteInt32(0, dest);
          break;
          case TorlaNex.RocketBoy.Contracts.ObjectClassification.Fighter:
          global::ProtoBuf.ProtoWriter.WriteInt32(1, dest);
          break;
          case TorlaNex.RocketBoy.Contracts.ObjectClassification.Bomber:
          global::ProtoBuf.ProtoWriter.WriteInt32(2, dest);
          break;
          case TorlaNex.RocketBoy.Contracts.ObjectClassification.Defensive:
          global::ProtoBuf.ProtoWriter.WriteInt32(3, dest);
          break;
          case TorlaNex.RocketBoy.Contracts.ObjectClassification.Interceptor:
          global::ProtoBuf.ProtoWriter.WriteInt32(4, dest);
          break;
          // A unitClass value that is none of the listed members throws, so the message is not
          // completed.
          default:
          global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, instance.unitClass);
          break;
        }
      }
      if(instance.abilityQueueSize != default(System.Int32))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(instance.abilityQueueSize, dest);
      }
      if(instance.abilities != null)
      {
        List<System.Int32> list6 = instance.abilities;
        {
          // Each ability id becomes a separate field-7 varint, not a packed block. An empty list
          // writes nothing, just like a null one.
          foreach(System.Int32 item in list6)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(item, dest);
          }
        }
      }
      if(instance.lootTables != null)
      {
        List<System.Int32> list7 = instance.lootTables;
        {
          // Loot table ids are written the same way under field 8.
          foreach(System.Int32 item in list7)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(item, dest);
          }
        }
      }
      if(instance.skins != null)
      {
        List<TorlaNex.RocketBoy.Contracts.SkinData> list8 = instance.skins;
        {
          foreach(TorlaNex.RocketBoy.Contracts.SkinData item in list8)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token9 = global::ProtoBuf.ProtoWriter.StartSubItem(item, dest);
            // Each skin is written through the PurchasableItem writer, so it carries the field-300
            // subtype wrapper plus its base fields, and reads back as a SkinData.
            Write((TorlaNex.RocketBoy.Contracts.PurchasableItem)item, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token9, dest);
          }
        }
      }
      if(instance.classType != default(TorlaNex.RocketBoy.Contracts.UnitClassType))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32((int) instance.classType, dest);
      }
      // associatedZones is written as its integer value, so any combined value is sent as a single
      // number.
      if(instance.associatedZones != default(TorlaNex.RocketBoy.Contracts.WorldZone))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32((int) instance.associatedZones, dest);
      }
      if(instance.enabled != default(System.Boolean))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteBoolean(instance.enabled, dest);
      }
      if(instance.wormholeUnit != default(System.Boolean))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteBoolean(instance.wormholeUnit, dest);
      }
      if(instance.baseStats != null)
      {
        // Each stat pair becomes its own field-14 sub-message, written by the KeyValuePair
        // overload that holds the stat type and its float value.
        List<System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.UnitStatType,System.Single>> list14 = instance.baseStats;
        {
          foreach(System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.UnitStatType,System.Single> item in list14)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(14, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token14 = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
            Write((System.Collections.Generic.KeyValuePair<TorlaNex.RocketBoy.Contracts.UnitStatType,System.Single>)item, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token14, dest);
          }
        }
      }
      if(instance.hiredByDefault != default(System.Boolean))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(15, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteBoolean(instance.hiredByDefault, dest);
      }
      // unitFlags is cast to int and written as one varint. A value of 0 is omitted and reads back
      // as the enum default.
      if(instance.unitFlags != default(TorlaNex.RocketBoy.Contracts.UnitFlags))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(16, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32((int) instance.unitFlags, dest);
      }
    }
  }

}

#pragma warning restore 1591, 0612, 3021
#endregion
