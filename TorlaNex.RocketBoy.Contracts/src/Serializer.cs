/*
 * Serializes a PlayerData into a protobuf-net output stream by writing each populated member under
 * its own field number. Scalars, strings and collections are each checked before writing. Each map
 * entry or list element becomes a separate repeated record. Nested records are written by other
 * Write overloads of this partial Serializer, each between a StartSubItem and EndSubItem pair.
 */
#pragma warning disable 1591, 0612, 3021
using ProtoBuf;
using ProtoBuf.Meta;

namespace TorlaNex.RocketBoy.Contracts
{
  public sealed partial class Serializer : ProtoBuf.Meta.TypeModel
  {
    /// <summary>
    /// Writes a PlayerData as protobuf fields 1 to 25, less the obsolete 2, 10 and 15, in ascending field order. Zero-valued
    /// scalars, null strings and null collections are omitted entirely, so a reader sees them as
    /// absent and gets its own defaults.
    /// </summary>
    static void Write(PlayerData obj, ProtoWriter dest)
    {
      // The check compares exact types, so a subclass of PlayerData is rejected instead of being
      // written with only its base members.
      if(obj.GetType() != typeof(PlayerData)) ThrowUnexpectedSubtype(typeof(PlayerData), obj.GetType());
      // Zero is the protobuf default for an int, so a player with 0 experience adds no bytes for
      // field 1, and a reader still ends up with 0.
      switch(obj.experience)
      {
        case 0: break;
        default:
        {
          ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
          ProtoWriter.WriteInt32(obj.experience, dest);
          break;
        }
      }
      // Each inventory entry is its own length-delimited field 3 record, written by the Write
      // overload for the entry's type. An empty map and a null map both leave nothing on the wire,
      // and entries follow the collection's enumeration order.
      if(obj.inventory != null)
      {
        var __map = obj.inventory;
        foreach(var key in __map)
        {
          ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
          // The token from StartSubItem must be handed back to EndSubItem after the nested Write,
          // so the nested body is closed as one length-delimited record.
          SubItemToken __value = ProtoWriter.StartSubItem(null, dest);
          Write(key, dest);
          ProtoWriter.EndSubItem(__value, dest);
        }
      }
      if(obj.units != null)
      {
        var __map = obj.units;
        foreach(var key in __map)
        {
          ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
          SubItemToken __value = ProtoWriter.StartSubItem(null, dest);
          Write(key, dest);
          ProtoWriter.EndSubItem(__value, dest);
        }
      }
      // Only null is skipped, so an empty display name is still written as a zero-length string.
      if(obj.displayName != null)
      {
        ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
        ProtoWriter.WriteString(obj.displayName, dest);
      }
      if(obj.devices != null)
      {
        // Devices are written unpacked, one header per string, so three devices give three
        // separate field 6 records.
        foreach(var item in obj.devices)
        {
          ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
          ProtoWriter.WriteString(item, dest);
        }
      }
      // Unlike the other members, lastModified has no default check and is written on every call,
      // as a nested DateTime record produced by BclHelpers.
      ProtoWriter.WriteFieldHeader(7, WireType.String, dest);
      BclHelpers.WriteDateTime(obj.lastModified, dest);
      if(obj.completedFunnels != null)
      {
        foreach(var item in obj.completedFunnels)
        {
          // Every funnel event gets its own header, so this list is unpacked just like devices.
          ProtoWriter.WriteFieldHeader(8, WireType.Variant, dest);
          // Enum members are mapped to fixed wire numbers rather than cast, so reordering the
          // FunnelEvent enum cannot change stored values. The later members 14 to 35 are written
          // as their number; any other value throws, which aborts the whole record.
          switch(item)
          {
            case FunnelEvent.FIRST_GAME_CRASH: ProtoWriter.WriteInt32(0, dest); break;
            case FunnelEvent.FIRST_GAME_ASTEROID: ProtoWriter.WriteInt32(1, dest); break;
            case FunnelEvent.FIRST_GAME_WIN: ProtoWriter.WriteInt32(2, dest); break;
            case FunnelEvent.FIRST_UNIT_HIRE: ProtoWriter.WriteInt32(3, dest); break;
            case FunnelEvent.FIRST_SHIP_UPGRADE: ProtoWriter.WriteInt32(4, dest); break;
            case FunnelEvent.FIRST_ITEM_CRAFT: ProtoWriter.WriteInt32(5, dest); break;
            case FunnelEvent.FIRST_MULTIPLIER_UPDATE: ProtoWriter.WriteInt32(6, dest); break;
            case FunnelEvent.FIRST_IAP_PURCHASE: ProtoWriter.WriteInt32(7, dest); break;
            case FunnelEvent.FIRST_FRIEND_INVITED: ProtoWriter.WriteInt32(8, dest); break;
            case FunnelEvent.FIRST_FRIEND_ACCEPTED: ProtoWriter.WriteInt32(9, dest); break;
            case FunnelEvent.FIRST_MOD_UNLOCK: ProtoWriter.WriteInt32(10, dest); break;
            case FunnelEvent.FIRST_MEDALLION_OBTAINED: ProtoWriter.WriteInt32(11, dest); break;
            case FunnelEvent.FIRST_DAILY_REWARD_CLAIMED: ProtoWriter.WriteInt32(12, dest); break;
            case FunnelEvent.FIRST_CHAT_SENT: ProtoWriter.WriteInt32(13, dest); break;
            default: if((int)item >= 14 && (int)item <= 35) ProtoWriter.WriteInt32((int)item, dest); else ProtoWriter.ThrowEnumException(dest, item); break;
          }
        }
      }
      // Third-party identifier entries are nested records under field 9, written the same way as
      // the inventory entries.
      if(obj.thirdPartyIdentifiers != null)
      {
        var __map = obj.thirdPartyIdentifiers;
        foreach(var key in __map)
        {
          ProtoWriter.WriteFieldHeader(9, WireType.String, dest);
          SubItemToken __value = ProtoWriter.StartSubItem(null, dest);
          Write(key, dest);
          ProtoWriter.EndSubItem(__value, dest);
        }
      }
      if(obj.currency != null)
      {
        var __map = obj.currency;
        foreach(var key in __map)
        {
          // Currency entries use field 11, because field 10 is never written.
          ProtoWriter.WriteFieldHeader(11, WireType.String, dest);
          SubItemToken __value = ProtoWriter.StartSubItem(null, dest);
          Write(key, dest);
          ProtoWriter.EndSubItem(__value, dest);
        }
      }
      // version is an unsigned 64-bit varint and, like the int scalars, is left out when it is 0.
      switch(obj.version)
      {
        case 0: break;
        default:
        {
          ProtoWriter.WriteFieldHeader(12, WireType.Variant, dest);
          ProtoWriter.WriteUInt64(obj.version, dest);
          break;
        }
      }
      if(obj.timedUnlockItems != null)
      {
        foreach(var item in obj.timedUnlockItems)
        {
          ProtoWriter.WriteFieldHeader(13, WireType.String, dest);
          // Here the element itself is passed to StartSubItem, whereas the map loops above pass
          // null.
          SubItemToken __value = ProtoWriter.StartSubItem(item, dest);
          Write(item, dest);
          ProtoWriter.EndSubItem(__value, dest);
        }
      }
      if(obj.friendsList != null)
      {
        foreach(var item in obj.friendsList)
        {
          ProtoWriter.WriteFieldHeader(14, WireType.String, dest);
          SubItemToken __value = ProtoWriter.StartSubItem(item, dest);
          Write(item, dest);
          ProtoWriter.EndSubItem(__value, dest);
        }
      }
      if(obj.chatRooms != null)
      {
        foreach(var item in obj.chatRooms)
        {
          // Field 15 is never written. Each chat room Guid becomes its own field 16 record built
          // by BclHelpers.
          ProtoWriter.WriteFieldHeader(16, WireType.String, dest);
          BclHelpers.WriteGuid(item, dest);
        }
      }
      // The player identifier is skipped only when null, so an empty string is still written.
      if(obj.playerIdentifier != null)
      {
        ProtoWriter.WriteFieldHeader(17, WireType.String, dest);
        ProtoWriter.WriteString(obj.playerIdentifier, dest);
      }
      if(obj.achievementProgress != null)
      {
        var __map = obj.achievementProgress;
        foreach(var key in __map)
        {
          ProtoWriter.WriteFieldHeader(18, WireType.String, dest);
          SubItemToken __value = ProtoWriter.StartSubItem(null, dest);
          Write(key, dest);
          ProtoWriter.EndSubItem(__value, dest);
        }
      }
      if(obj.latestLogins != null)
      {
        // Each login time becomes a separate field 19 DateTime record, in list order, so two
        // logins give two records.
        foreach(var item in obj.latestLogins)
        {
          ProtoWriter.WriteFieldHeader(19, WireType.String, dest);
          BclHelpers.WriteDateTime(item, dest);
        }
      }
      // Push notification identifiers are unpacked strings under field 20, one header each.
      if(obj.pushNotificationIdentifiers != null)
      {
        foreach(var item in obj.pushNotificationIdentifiers)
        {
          ProtoWriter.WriteFieldHeader(20, WireType.String, dest);
          ProtoWriter.WriteString(item, dest);
        }
      }
      if(obj.currentLanguage != null)
      {
        ProtoWriter.WriteFieldHeader(21, WireType.String, dest);
        ProtoWriter.WriteString(obj.currentLanguage, dest);
      }
      if(obj.medallions != null)
      {
        var __map = obj.medallions;
        foreach(var key in __map)
        {
          ProtoWriter.WriteFieldHeader(22, WireType.String, dest);
          SubItemToken __value = ProtoWriter.StartSubItem(null, dest);
          Write(key, dest);
          ProtoWriter.EndSubItem(__value, dest);
        }
      }
      // Each unclaimed item is its own nested field 23 record, passed to StartSubItem the same way
      // as the timed unlock items.
      if(obj.unclaimedItems != null)
      {
        foreach(var item in obj.unclaimedItems)
        {
          ProtoWriter.WriteFieldHeader(23, WireType.String, dest);
          SubItemToken __value = ProtoWriter.StartSubItem(item, dest);
          Write(item, dest);
          ProtoWriter.EndSubItem(__value, dest);
        }
      }
      // The daily reward counter follows the same rule as experience: a value of 0 is omitted, and
      // any other value is a field 24 varint.
      switch(obj.dailyRewardCounter)
      {
        case 0: break;
        default:
        {
          ProtoWriter.WriteFieldHeader(24, WireType.Variant, dest);
          ProtoWriter.WriteInt32(obj.dailyRewardCounter, dest);
          break;
        }
      }
      // Field 25 is the highest number written, so when present it closes the record; an empty
      // version string is still written.
      if(obj.clientVersion != null)
      {
        ProtoWriter.WriteFieldHeader(25, WireType.String, dest);
        ProtoWriter.WriteString(obj.clientVersion, dest);
      }
    }
  }
}
#pragma warning restore 1591, 0612, 3021
