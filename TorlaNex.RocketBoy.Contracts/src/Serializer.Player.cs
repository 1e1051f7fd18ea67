/*
 * Decodes a protobuf-net stream into PlayerData, and reads and writes three player status enums,
 * as part of the Serializer type model. Read loops over field headers and switches on the field
 * number. On the first field it creates the PlayerData and registers it with the reader. Repeated
 * fields are gathered by a do/while on TryReadFieldHeader. Map and message elements are each read
 * inside a StartSubItem/EndSubItem pair by other Read overloads, one per element type. Each enum
 * Write/Read pair accepts only a fixed number range and calls ThrowEnumException for any other
 * number.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;



namespace TorlaNex.RocketBoy.Contracts{
	/// <summary>
	/// The model for serializing the Contracts
	/// </summary>
	public sealed partial class Serializer : ProtoBuf.Meta.TypeModel
	{
		/// <summary>
		/// Pass an existing instance to merge into it, or null to have one created. Scalar fields
		/// overwrite, while list and dictionary fields append to whatever collection the instance
		/// already holds. Example: an instance whose devices list holds "a", read against a stream
		/// with device "b", ends with devices "a","b".
		/// </summary>
		private static global::TorlaNex.RocketBoy.Contracts.PlayerData Read(global::TorlaNex.RocketBoy.Contracts.PlayerData instance, ProtoReader r)
		{
			// Shared by both field 8 branches. It holds the last accepted FunnelEvent until
			// completedFunnelsList.Add stores it.
			global::TorlaNex.RocketBoy.Contracts.FunnelEvent value = default(global::TorlaNex.RocketBoy.Contracts.FunnelEvent);
			int field;
			int index;
			string text;
			// ReadFieldHeader returns 0 at the end of the message or sub-item, which ends the
			// loop. Field numbers are positive, so any real header keeps it running.
			while ((field = r.ReadFieldHeader()) > 0)
			{
				switch (field)
				{
					case 1:
						// Every case repeats this lazy creation, so the instance exists before any
						// value is stored. NoteObject registers it with the reader for
						// protobuf-net's object tracking. Field 1 then overwrites experience.
						if(instance == null) { instance = new global::TorlaNex.RocketBoy.Contracts.PlayerData();ProtoReader.NoteObject(instance, r); } instance.experience = r.ReadInt32();
						break;
					case 2:
						// Field 2's payload is skipped whatever its wire type, but an instance is
						// still created.
						if(instance == null) { instance = new global::TorlaNex.RocketBoy.Contracts.PlayerData();ProtoReader.NoteObject(instance, r); } r.SkipField();
						break;
					case 3:
						if(instance == null) { instance = new global::TorlaNex.RocketBoy.Contracts.PlayerData(); ProtoReader.NoteObject(instance, r); }
						System.Collections.Generic.Dictionary<System.Guid, TorlaNex.RocketBoy.Contracts.LootedItem> parentDict = instance.inventory;
						var reparentDict = parentDict;
						if(parentDict == null) parentDict = new System.Collections.Generic.Dictionary<System.Guid, TorlaNex.RocketBoy.Contracts.LootedItem>();
						// The current field number is captured before the loop.
						// TryReadFieldHeader(index) then consumes the next header only if it is
						// field 3 again, so a run of consecutive entries is read in one pass. A
						// later, non-adjacent field 3 re-enters this case and adds to the same
						// dictionary.
						index = r.FieldNumber;
						do
						{
							// Each map entry is its own length-delimited sub-message. The token
							// from StartSubItem must be handed to EndSubItem so the reader returns
							// to the outer message after the entry.
							var tail = ProtoReader.StartSubItem(r);
							var inventoryEntry = Read(default(System.Collections.Generic.KeyValuePair<System.Guid, TorlaNex.RocketBoy.Contracts.LootedItem>), r);
							ProtoReader.EndSubItem(tail, r);
							// Dictionary.Add throws ArgumentException on a key that is already
							// present. That includes a key repeated in the stream and a key
							// already in a dictionary being merged into.
							parentDict.Add(inventoryEntry.Key, inventoryEntry.Value);
						}
						while (r.TryReadFieldHeader(index));
						if(reparentDict != parentDict) instance.inventory = parentDict;
						break;
					case 4:
						if(instance == null) { instance = new global::TorlaNex.RocketBoy.Contracts.PlayerData(); ProtoReader.NoteObject(instance, r); }
						System.Collections.Generic.Dictionary<int, PlayerUnitData> unitsParentDict = instance.units;
						var reunitsParentDict = unitsParentDict;
						if(unitsParentDict == null) unitsParentDict = new System.Collections.Generic.Dictionary<int, TorlaNex.RocketBoy.Contracts.PlayerUnitData>();
						index = r.FieldNumber;
						do
						{
							var tailTwo = ProtoReader.StartSubItem(r);
							var unitsEntry = Read(default(System.Collections.Generic.KeyValuePair<int, TorlaNex.RocketBoy.Contracts.PlayerUnitData>), r);
							ProtoReader.EndSubItem(tailTwo, r);
							unitsParentDict.Add(unitsEntry.Key, unitsEntry.Value);
						}
						while (r.TryReadFieldHeader(index));
						if(reunitsParentDict != unitsParentDict) instance.units = unitsParentDict;
						break;
					case 5:
						// A null string leaves displayName as it was rather than clearing it. The
						// same pattern guards playerIdentifier, currentLanguage and clientVersion.
						if(instance == null) { instance = new global::TorlaNex.RocketBoy.Contracts.PlayerData();ProtoReader.NoteObject(instance, r); } text = r.ReadString(); if(text != null) instance.displayName = text;
						break;
					case 6:
						if(instance == null) { instance = new global::TorlaNex.RocketBoy.Contracts.PlayerData(); ProtoReader.NoteObject(instance, r); }
						System.Collections.Generic.List<string> devicesList = instance.devices;
						var redevicesList = devicesList;
						if(devicesList == null) devicesList = new System.Collections.Generic.List<string>();
						// Plain strings need no sub-item. Each element is read directly, and index
						// is refreshed inside the loop to the same field number, 6.
						do
						{
							devicesList.Add(r.ReadString());
							index = r.FieldNumber;
						}
						while (r.TryReadFieldHeader(index));
						if(redevicesList != devicesList) instance.devices = devicesList;
						break;
					case 7:
						// BclHelpers.ReadDateTime reads protobuf-net's own DateTime encoding, not
						// a plain integer.
						if(instance == null) { instance = new global::TorlaNex.RocketBoy.Contracts.PlayerData();ProtoReader.NoteObject(instance, r); } instance.lastModified = BclHelpers.ReadDateTime(r);
						break;
					case 8:
						if(instance == null) { instance = new global::TorlaNex.RocketBoy.Contracts.PlayerData(); ProtoReader.NoteObject(instance, r); }
						System.Collections.Generic.List<global::TorlaNex.RocketBoy.Contracts.FunnelEvent> completedFunnelsList = instance.completedFunnels;
						var recompletedFunnelsList = completedFunnelsList;
						if(completedFunnelsList == null) completedFunnelsList = new System.Collections.Generic.List<global::TorlaNex.RocketBoy.Contracts.FunnelEvent>();
						// WireType.String marks a packed encoding, where all values share one
						// length-delimited block. Any other wire type means each value has its own
						// header. Both forms decode to the same list.
						if (r.WireType != WireType.String)
						{
							do
							{
								int funnelNumber = r.ReadInt32();
								// Only 0 through 35 are accepted; any other number throws instead
								// of storing an undefined enum value. Adding a FunnelEvent member
								// requires widening this range in both branches.
								if (funnelNumber >= 0 && funnelNumber <= 35) value = (global::TorlaNex.RocketBoy.Contracts.FunnelEvent) funnelNumber;
								else r.ThrowEnumException(typeof(global::TorlaNex.RocketBoy.Contracts.FunnelEvent), funnelNumber);
								// Reached only when the number was in range, since
								// ThrowEnumException is called otherwise.
								completedFunnelsList.Add(value);
								index = r.FieldNumber;
							}
							while (r.TryReadFieldHeader(index));
						}
						else
						{
							// The packed block is opened as a sub-item. HasSubValue then reports
							// whether varint bytes remain before its end. Example: a block holding
							// varints 0, 5 and 35 adds three FunnelEvent values, while a block
							// holding 36 stops at the range check.
							SubItemToken packedToken = ProtoReader.StartSubItem(r);
							while ( ProtoReader.HasSubValue(WireType.Variant, r))
							{
								int funnelNumber = r.ReadInt32();
								if (funnelNumber >= 0 && funnelNumber <= 35) value = (global::TorlaNex.RocketBoy.Contracts.FunnelEvent) funnelNumber;
								else r.ThrowEnumException(typeof(global::TorlaNex.RocketBoy.Contracts.FunnelEvent), funnelNumber);
								// No header is read between packed values; only the block's length
								// bounds the loop.
								completedFunnelsList.Add(value);
							}
							// Closing the packed block returns the reader to PlayerData's field
							// stream before the next ReadFieldHeader.
							ProtoReader.EndSubItem(packedToken, r);
						}
						// The list is assigned back only when it was newly created; otherwise it
						// was filled in place.
						if(recompletedFunnelsList != completedFunnelsList) instance.completedFunnels = completedFunnelsList;
						break;
					case 9:
						if(instance == null) { instance = new global::TorlaNex.RocketBoy.Contracts.PlayerData(); ProtoReader.NoteObject(instance, r); }
						System.Collections.Generic.Dictionary<global::TorlaNex.RocketBoy.Contracts.ThirdPartyIdentifiers, System.String> thirdPartyIdentifiersEntryDict = instance.thirdPartyIdentifiers;
						var rethirdPartyIdentifiersEntryDict = thirdPartyIdentifiersEntryDict;
						if(thirdPartyIdentifiersEntryDict == null) thirdPartyIdentifiersEntryDict = new System.Collections.Generic.Dictionary<global::TorlaNex.RocketBoy.Contracts.ThirdPartyIdentifiers, System.String>();
						index = r.FieldNumber;
						do
						{
							var tailThree = ProtoReader.StartSubItem(r);
							var thirdPartyIdentifiersEntry = Read(default(System.Collections.Generic.KeyValuePair<global::TorlaNex.RocketBoy.Contracts.ThirdPartyIdentifiers, System.String>), r);
							ProtoReader.EndSubItem(tailThree, r);
							thirdPartyIdentifiersEntryDict.Add(thirdPartyIdentifiersEntry.Key, thirdPartyIdentifiersEntry.Value);
						}
						while (r.TryReadFieldHeader(index));
						if(rethirdPartyIdentifiersEntryDict != thirdPartyIdentifiersEntryDict) instance.thirdPartyIdentifiers = thirdPartyIdentifiersEntryDict;
						break;
					case 10:
						// Field 10 is consumed without being stored, like field 2.
						if(instance == null) { instance = new global::TorlaNex.RocketBoy.Contracts.PlayerData();ProtoReader.NoteObject(instance, r); } r.SkipField();
						break;
					case 11:
						if(instance == null) { instance = new global::TorlaNex.RocketBoy.Contracts.PlayerData(); ProtoReader.NoteObject(instance, r); }
						System.Collections.Generic.Dictionary<global::TorlaNex.RocketBoy.Contracts.CurrencyType, System.Int32> currencyDict = instance.currency;
						var recurrencyDict = currencyDict;
						if(currencyDict == null) currencyDict = new System.Collections.Generic.Dictionary<global::TorlaNex.RocketBoy.Contracts.CurrencyType, System.Int32>();
						index = r.FieldNumber;
						do
						{
							var tailFour = ProtoReader.StartSubItem(r);
							var currencyEntry = Read(default(System.Collections.Generic.KeyValuePair<global::TorlaNex.RocketBoy.Contracts.CurrencyType, System.Int32>), r);
							ProtoReader.EndSubItem(tailFour, r);
							currencyDict.Add(currencyEntry.Key, currencyEntry.Value);
						}
						while (r.TryReadFieldHeader(index));
						if(recurrencyDict != currencyDict) instance.currency = currencyDict;
						break;
					case 12:
						// version is read as an unsigned 64-bit varint.
						if(instance == null) { instance = new global::TorlaNex.RocketBoy.Contracts.PlayerData();ProtoReader.NoteObject(instance, r); } instance.version = r.ReadUInt64();
						break;
					case 13:
						if(instance == null) { instance = new global::TorlaNex.RocketBoy.Contracts.PlayerData(); ProtoReader.NoteObject(instance, r); }
						System.Collections.Generic.List<global::TorlaNex.RocketBoy.Contracts.TimedPurchasableItem> timedUnlockItemsList = instance.timedUnlockItems;
						var retimedUnlockItemsList = timedUnlockItemsList;
						if(timedUnlockItemsList == null) timedUnlockItemsList = new System.Collections.Generic.List<global::TorlaNex.RocketBoy.Contracts.TimedPurchasableItem>();
						// Each TimedPurchasableItem is a nested message. Passing default to Read
						// makes every element a separate object rather than a merge into one.
						index = r.FieldNumber;
						do
						{
							var timedUnlockItemsToken = ProtoReader.StartSubItem(r);
							var timedUnlockItems = Read(default(global::TorlaNex.RocketBoy.Contracts.TimedPurchasableItem), r);
							ProtoReader.EndSubItem(timedUnlockItemsToken, r);
							timedUnlockItemsList.Add(timedUnlockItems);
						}
						while (r.TryReadFieldHeader(index));
						if(retimedUnlockItemsList != timedUnlockItemsList) instance.timedUnlockItems = timedUnlockItemsList;
						break;
					case 14:
						if(instance == null) { instance = new global::TorlaNex.RocketBoy.Contracts.PlayerData(); ProtoReader.NoteObject(instance, r); }
						System.Collections.Generic.List<global::TorlaNex.RocketBoy.Contracts.FriendData> friendsListList = instance.friendsList;
						var refriendsListList = friendsListList;
						if(friendsListList == null) friendsListList = new System.Collections.Generic.List<global::TorlaNex.RocketBoy.Contracts.FriendData>();
						index = r.FieldNumber;
						do
						{
							var friendsListToken = ProtoReader.StartSubItem(r);
							var friendsList = Read(default(global::TorlaNex.RocketBoy.Contracts.FriendData), r);
							ProtoReader.EndSubItem(friendsListToken, r);
							friendsListList.Add(friendsList);
						}
						while (r.TryReadFieldHeader(index));
						if(refriendsListList != friendsListList) instance.friendsList = friendsListList;
						break;
					case 15:
						if(instance == null) { instance = new global::TorlaNex.RocketBoy.Contracts.PlayerData(); ProtoReader.NoteObject(instance, r); }
						// Ship values follow the same packed or unpacked split as field 8, but
						// with no range check on the integers.
						System.Collections.Generic.List<System.Int32> shipsList = null;
						var reshipsList = shipsList;
						if(shipsList == null) shipsList = new System.Collections.Generic.List<System.Int32>();
						// A length-delimited wire type selects the packed branch, and any other
						// wire type selects one value per header.
						if (r.WireType != WireType.String)
						{
							do
							{
								shipsList.Add(r.ReadInt32());
								index = r.FieldNumber;
							}
							while (r.TryReadFieldHeader(index));
						}
						else
						{
							SubItemToken packedToken = ProtoReader.StartSubItem(r);
							while ( ProtoReader.HasSubValue(WireType.Variant, r))
							{
								shipsList.Add(r.ReadInt32());
							}
							ProtoReader.EndSubItem(packedToken, r);
						}
						break;
					case 16:
						if(instance == null) { instance = new global::TorlaNex.RocketBoy.Contracts.PlayerData(); ProtoReader.NoteObject(instance, r); }
						System.Collections.Generic.List<System.Guid> chatRoomsList = instance.chatRooms;
						var rechatRoomsList = chatRoomsList;
						if(chatRoomsList == null) chatRoomsList = new System.Collections.Generic.List<System.Guid>();
						// Guids have no sub-item here. BclHelpers.ReadGuid consumes each element's
						// payload directly.
						do
						{
							chatRoomsList.Add(BclHelpers.ReadGuid(r));
							index = r.FieldNumber;
						}
						while (r.TryReadFieldHeader(index));
						if(rechatRoomsList != chatRoomsList) instance.chatRooms = chatRoomsList;
						break;
					case 17:
						if(instance == null) { instance = new global::TorlaNex.RocketBoy.Contracts.PlayerData();ProtoReader.NoteObject(instance, r); } text = r.ReadString(); if(text != null) instance.playerIdentifier = text;
						break;
					case 18:
						if(instance == null) { instance = new global::TorlaNex.RocketBoy.Contracts.PlayerData(); ProtoReader.NoteObject(instance, r); }
						System.Collections.Generic.Dictionary<System.Int32, System.Int32> achievementProgressDict = instance.achievementProgress;
						var reachievementProgressDict = achievementProgressDict;
						// Both key and value are Int32. An entry is still a sub-message read by
						// the KeyValuePair<int,int> overload.
						if(achievementProgressDict == null) achievementProgressDict = new System.Collections.Generic.Dictionary<System.Int32, System.Int32>();
						index = r.FieldNumber;
						do
						{
							var tailFive = ProtoReader.StartSubItem(r);
							var achievementProgressEntry = Read(default(System.Collections.Generic.KeyValuePair<System.Int32, System.Int32>), r);
							ProtoReader.EndSubItem(tailFive, r);
							// A repeated achievement key within the stream makes Add throw, as
							// with the other maps.
							achievementProgressDict.Add(achievementProgressEntry.Key, achievementProgressEntry.Value);
						}
						while (r.TryReadFieldHeader(index));
						if(reachievementProgressDict != achievementProgressDict) instance.achievementProgress = achievementProgressDict;
						break;
					case 19:
						if(instance == null) { instance = new global::TorlaNex.RocketBoy.Contracts.PlayerData(); ProtoReader.NoteObject(instance, r); }
						System.Collections.Generic.List<System.DateTime> latestLoginsList = instance.latestLogins;
						var relatestLoginsList = latestLoginsList;
						if(latestLoginsList == null) latestLoginsList = new System.Collections.Generic.List<System.DateTime>();
						do
						{
							// Each login timestamp uses the same BclHelpers DateTime encoding as
							// lastModified.
							latestLoginsList.Add(BclHelpers.ReadDateTime(r));
							index = r.FieldNumber;
						}
						while (r.TryReadFieldHeader(index));
						if(relatestLoginsList != latestLoginsList) instance.latestLogins = latestLoginsList;
						break;
					case 20:
						if(instance == null) { instance = new global::TorlaNex.RocketBoy.Contracts.PlayerData(); ProtoReader.NoteObject(instance, r); }
						System.Collections.Generic.List<string> pushNotificationIdentifiersList = instance.pushNotificationIdentifiers;
						var repushNotificationIdentifiersList = pushNotificationIdentifiersList;
						if(pushNotificationIdentifiersList == null) pushNotificationIdentifiersList = new System.Collections.Generic.List<string>();
						do
						{
							// Unpacked strings: one header per identifier, gathered while the next
							// header is field 20.
							pushNotificationIdentifiersList.Add(r.ReadString());
							index = r.FieldNumber;
						}
						while (r.TryReadFieldHeader(index));
						if(repushNotificationIdentifiersList != pushNotificationIdentifiersList) instance.pushNotificationIdentifiers = pushNotificationIdentifiersList;
						break;
					case 21:
						if(instance == null) { instance = new global::TorlaNex.RocketBoy.Contracts.PlayerData();ProtoReader.NoteObject(instance, r); } text = r.ReadString(); if(text != null) instance.currentLanguage = text;
						break;
					case 22:
						if(instance == null) { instance = new global::TorlaNex.RocketBoy.Contracts.PlayerData(); ProtoReader.NoteObject(instance, r); }
						System.Collections.Generic.Dictionary<System.Int32, System.DateTime> medallionsDict = instance.medallions;
						var remedallionsDict = medallionsDict;
						if(medallionsDict == null) medallionsDict = new System.Collections.Generic.Dictionary<System.Int32, System.DateTime>();
						// Field number 22 is captured so that only consecutive medallion entries
						// are read in this pass.
						index = r.FieldNumber;
						do
						{
							var tailSix = ProtoReader.StartSubItem(r);
							var medallionsEntry = Read(default(System.Collections.Generic.KeyValuePair<System.Int32, System.DateTime>), r);
							ProtoReader.EndSubItem(tailSix, r);
							medallionsDict.Add(medallionsEntry.Key, medallionsEntry.Value);
						}
						while (r.TryReadFieldHeader(index));
						if(remedallionsDict != medallionsDict) instance.medallions = medallionsDict;
						break;
					case 23:
						if(instance == null) { instance = new global::TorlaNex.RocketBoy.Contracts.PlayerData(); ProtoReader.NoteObject(instance, r); }
						System.Collections.Generic.List<global::TorlaNex.RocketBoy.Contracts.ItemInfo> unclaimedItemsList = instance.unclaimedItems;
						var reunclaimedItemsList = unclaimedItemsList;
						if(unclaimedItemsList == null) unclaimedItemsList = new System.Collections.Generic.List<global::TorlaNex.RocketBoy.Contracts.ItemInfo>();
						index = r.FieldNumber;
						do
						{
							var unclaimedItemsToken = ProtoReader.StartSubItem(r);
							// Each ItemInfo element is read as a fresh object from its own
							// sub-message.
							var unclaimedItems = Read(default(global::TorlaNex.RocketBoy.Contracts.ItemInfo), r);
							ProtoReader.EndSubItem(unclaimedItemsToken, r);
							unclaimedItemsList.Add(unclaimedItems);
						}
						while (r.TryReadFieldHeader(index));
						if(reunclaimedItemsList != unclaimedItemsList) instance.unclaimedItems = unclaimedItemsList;
						break;
					case 24:
						// dailyRewardCounter is overwritten by the last occurrence of field 24 in
						// the stream.
						if(instance == null) { instance = new global::TorlaNex.RocketBoy.Contracts.PlayerData();ProtoReader.NoteObject(instance, r); } instance.dailyRewardCounter = r.ReadInt32();
						break;
					case 25:
						if(instance == null) { instance = new global::TorlaNex.RocketBoy.Contracts.PlayerData();ProtoReader.NoteObject(instance, r); } text = r.ReadString(); if(text != null) instance.clientVersion = text;
						break;
					default:
						// Unknown field numbers are skipped rather than rejected, so payloads
						// carrying extra fields still load.
						if(instance == null) { instance = new global::TorlaNex.RocketBoy.Contracts.PlayerData(); ProtoReader.NoteObject(instance, r); } r.SkipField();
						break;
				}
			}
			// A stream with no fields still returns a new, registered PlayerData rather than null.
			// An instance passed in is returned unchanged.
			if(instance == null) { instance = new global::TorlaNex.RocketBoy.Contracts.PlayerData(); ProtoReader.NoteObject(instance, r); }
			return instance;
		}
		/// <summary>
		/// Writes its own field header: field 1 as a varint, then the number. Only 0 to 3 are
		/// written, so a cast value such as 4 calls ThrowEnumException instead of producing bytes.
		/// </summary>
		private static void Write(TorlaNex.RocketBoy.Contracts.PlayerFriendshipStatus value, ProtoWriter w)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, w);
			int number = (int) value;
			if (number >= 0 && number <= 3) ProtoWriter.WriteInt32(number, w);
			else ProtoWriter.ThrowEnumException(w, value);
		}
		/// <summary>
		/// Reads only the varint value; the caller must already have consumed field 1's header. It
		/// uses the same 0 to 3 range as the writer, so anything the writer accepts reads back.
		/// </summary>
		private static global::TorlaNex.RocketBoy.Contracts.PlayerFriendshipStatus Read(global::TorlaNex.RocketBoy.Contracts.PlayerFriendshipStatus value, ProtoReader r)
		{
			int number = r.ReadInt32();
			if (number >= 0 && number <= 3) return (global::TorlaNex.RocketBoy.Contracts.PlayerFriendshipStatus) number;
			r.ThrowEnumException(typeof(global::TorlaNex.RocketBoy.Contracts.PlayerFriendshipStatus), number);
			// This return runs only if ThrowEnumException returns instead of throwing, and it
			// yields the enum's zero value.
			return default(global::TorlaNex.RocketBoy.Contracts.PlayerFriendshipStatus);
		}
		/// <summary>
		/// Same shape as the friendship status writer, but the accepted range is 0 to 4.
		/// </summary>
		private static void Write(TorlaNex.RocketBoy.Contracts.PlayerFriendStatus value, ProtoWriter w)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, w);
			int number = (int) value;
			if (number >= 0 && number <= 4) ProtoWriter.WriteInt32(number, w);
			else ProtoWriter.ThrowEnumException(w, value);
		}
		/// <summary>
		/// Mirrors the writer's 0 to 4 range. Example: 4 is returned as PlayerFriendStatus, and 5
		/// goes to ThrowEnumException.
		/// </summary>
		private static global::TorlaNex.RocketBoy.Contracts.PlayerFriendStatus Read(global::TorlaNex.RocketBoy.Contracts.PlayerFriendStatus value, ProtoReader r)
		{
			int number = r.ReadInt32();
			if (number >= 0 && number <= 4) return (global::TorlaNex.RocketBoy.Contracts.PlayerFriendStatus) number;
			r.ThrowEnumException(typeof(global::TorlaNex.RocketBoy.Contracts.PlayerFriendStatus), number);
			return default(global::TorlaNex.RocketBoy.Contracts.PlayerFriendStatus);
		}
		/// <summary>
		/// Field 1 varint with values 0 to 4, matching the reader below.
		/// </summary>
		private static void Write(TorlaNex.RocketBoy.Contracts.PlayerOnlineStatus value, ProtoWriter w)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, w);
			int number = (int) value;
			if (number >= 0 && number <= 4) ProtoWriter.WriteInt32(number, w);
			else ProtoWriter.ThrowEnumException(w, value);
		}
		/// <summary>
		/// Reads a bare varint and accepts 0 to 4. Changing the enum's members means changing this
		/// range and the writer's range together.
		/// </summary>
		private static global::TorlaNex.RocketBoy.Contracts.PlayerOnlineStatus Read(global::TorlaNex.RocketBoy.Contracts.PlayerOnlineStatus value, ProtoReader r)
		{
			int number = r.ReadInt32();
			if (number >= 0 && number <= 4) return (global::TorlaNex.RocketBoy.Contracts.PlayerOnlineStatus) number;
			r.ThrowEnumException(typeof(global::TorlaNex.RocketBoy.Contracts.PlayerOnlineStatus), number);
			return default(global::TorlaNex.RocketBoy.Contracts.PlayerOnlineStatus);
		}
	}
}
