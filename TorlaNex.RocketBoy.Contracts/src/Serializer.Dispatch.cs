/*
 * Maps contract types to numeric ids and routes protobuf-net's per-type serialize and deserialize
 * calls to this model's typed Write and Read overloads. The TypeModel base asks GetKeyImpl for a
 * type's id from knownTypes, then passes that id back into Serialize or Deserialize along with the
 * object. Because of that hand-off, the ids in knownTypes, the Serialize switch and the
 * Deserialize switch must stay in step: an id mapped to one type in the table and another type in
 * a switch breaks at the cast. The _NNN adapters let enum and struct ids accept a null value
 * during reads.
 */
using System;
using System.Collections.Generic;
using TorlaNex.RocketBoy.Contracts.AbilitySystem;
using ProtoBuf;
using ProtoBuf.Meta;

namespace TorlaNex.RocketBoy.Contracts
{
    public sealed partial class Serializer : ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// Type-to-id table, filled once by the static constructor.
        /// </summary>
        private static readonly Dictionary<Type, int> knownTypes;

        /// <summary>
        /// The id of a contract type, or -1 for a type this model does not know, which
        /// protobuf-net then handles itself (primitives, strings, lists of known types).
        /// </summary>
        protected override int GetKeyImpl(Type type)
        {
            int key;
            // The lookup matches the exact Type only. A subclass or closed generic that is not
            // itself in knownTypes gets no id here, even when its base type or another
            // instantiation of the same generic has one. A null type makes TryGetValue throw
            // ArgumentNullException rather than return -1.
            if (knownTypes.TryGetValue(type, out key))
                return key;
            // Any type outside the table lands here, so adding a contract type means adding it to
            // knownTypes as well as to both switches below.
            return -1;
        }

        /// <summary>
        /// Writes a value by its id. Ids shared by a hierarchy go to the root writer, which
        /// wraps the subtype in its ProtoInclude field.
        /// </summary>
        protected override void Serialize(int key, object value, ProtoWriter dest)
        {
            // Each case casts value to the type registered under that id. If knownTypes and this
            // switch disagree, the cast fails. It throws InvalidCastException for a wrong type.
            // For an enum or struct id given null, unboxing throws NullReferenceException. An id
            // with no case falls out of the switch and writes nothing, with no error.
            switch (key)
            {
                // Ids here run consecutively from 26 to 181 with one case per type. Deserialize
                // uses the same numbers, so renumbering one switch without the other would make a
                // value written under one type read back as another.
                case 26:
                    // AbilityCategory is passed as a value, so the overload chosen is the one
                    // whose parameter is exactly that type; C# overload resolution picks it from
                    // the cast.
                    Write((AbilityCategory)value, dest);
                    return;
                case 27:
                    Write((AbilityDamage)value, dest);
                    return;
                case 28:
                    Write((AbilityPerkSlot)value, dest);
                    return;
                case 29:
                    Write((AbilityPerkType)value, dest);
                    return;
                case 30:
                    Write((DataDrivenAbility)value, dest);
                    return;
                case 31:
                    // ActionBase and ActionCallback each have their own id. Writing goes by the id
                    // that GetKeyImpl returned for the object's exact runtime type, not by any
                    // base type.
                    Write((DataDrivenAbilityActionBase)value, dest);
                    return;
                case 32:
                    Write((DataDrivenAbilityActionCallback)value, dest);
                    return;
                case 33:
                    Write((DataDrivenAbilityBehavior)value, dest);
                    return;
                case 34:
                    Write((DataDrivenAbilityCurve)value, dest);
                    return;
                case 35:
                    Write((DataDrivenAbilityCurveKeyframe)value, dest);
                    return;
                case 36:
                    Write((DataDrivenAbilityEligibility)value, dest);
                    return;
                case 37:
                    Write((DataDrivenAbilityEligibleCondition)value, dest);
                    return;
                case 38:
                    Write((DataDrivenAbilityEligibleOperation)value, dest);
                    return;
                case 39:
                    Write((DataDrivenAbilityEvent)value, dest);
                    return;
                case 40:
                    Write((DataDrivenAbilityModifier)value, dest);
                    return;
                case 41:
                    Write((DataDrivenAbilityModifierProperty)value, dest);
                    return;
                case 42:
                    Write((DataDrivenAbilityPerk)value, dest);
                    return;
                case 43:
                    Write((DataDrivenAbilitySpecialData)value, dest);
                    return;
                case 44:
                    Write((DataDrivenAbilitySpecialDataType)value, dest);
                    return;
                case 45:
                    Write((DataDrivenAbilitySynergy)value, dest);
                    return;
                case 46:
                    Write((DataDrivenAbilityTargeter)value, dest);
                    return;
                case 47:
                    Write((DataDrivenAbilityTargeterCustomLocation)value, dest);
                    return;
                case 48:
                    Write((DataDrivenAbilityTargeterFloatValue)value, dest);
                    return;
                case 49:
                    Write((DataDrivenAbilityTargeterFloatValueMode)value, dest);
                    return;
                case 50:
                    Write((DataDrivenAbilityTargeterShape)value, dest);
                    return;
                case 51:
                    Write((DataDrivenAbilityTargeterShapeType)value, dest);
                    return;
                case 52:
                    Write((DataDrivenAbilityTargeterSortMethod)value, dest);
                    return;
                case 53:
                    Write((DataDrivenAbilityTargetFlag)value, dest);
                    return;
                case 54:
                    Write((DataDrivenAbilityTargetLocation)value, dest);
                    return;
                case 55:
                    Write((DataDrivenAbilityUnitAction)value, dest);
                    return;
                case 56:
                    Write((DataDrivenUnitAbilityUITemplate)value, dest);
                    return;
                case 57:
                    // Ids from 57 on cover the contract types outside the AbilitySystem namespace.
                    // The order of ids is not alphabetical throughout (99 sits between 98 and 100
                    // out of name order), so look ids up rather than inferring them from names.
                    Write((AchievementData)value, dest);
                    return;
                case 58:
                    Write((AuthenticationType)value, dest);
                    return;
                case 59:
                    Write((ChatMessage)value, dest);
                    return;
                case 60:
                    Write((ChatRoom)value, dest);
                    return;
                case 61:
                    Write((ChatRoomType)value, dest);
                    return;
                case 62:
                    Write((ConnectionState)value, dest);
                    return;
                case 63:
                    Write((CrateType)value, dest);
                    return;
                case 64:
                    Write((CurrencyType)value, dest);
                    return;
                case 65:
                    Write((DailyReward)value, dest);
                    return;
                case 66:
                    Write((DisplayedStats)value, dest);
                    return;
                case 67:
                    Write((EquipmentSlotType)value, dest);
                    return;
                case 68:
                    Write((FriendConnectionModel)value, dest);
                    return;
                case 69:
                    Write((FriendData)value, dest);
                    return;
                case 70:
                    Write((FriendStatus)value, dest);
                    return;
                case 71:
                    Write((FunnelEvent)value, dest);
                    return;
                case 72:
                    Write((GameDataGlobals)value, dest);
                    return;
                case 73:
                    Write((GameMetaData)value, dest);
                    return;
                case 74:
                    Write((GameState)value, dest);
                    return;
                case 75:
                    Write((GameUnitSyncState)value, dest);
                    return;
                case 76:
                    Write((GenericMessageData)value, dest);
                    return;
                case 77:
                    Write((GenericMessageParameters)value, dest);
                    return;
                case 78:
                    Write((GlobalGameState)value, dest);
                    return;
                case 79:
                    Write((InstantiateModel)value, dest);
                    return;
                case 80:
                    Write((ItemInfo)value, dest);
                    return;
                case 81:
                    Write((ItemRarity)value, dest);
                    return;
                case 82:
                    Write((ItemType)value, dest);
                    return;
                case 83:
                    Write((JoinQueueModel)value, dest);
                    return;
                case 84:
                    Write((Leaderboard)value, dest);
                    return;
                case 85:
                    Write((LeaderboardMetadata)value, dest);
                    return;
                case 86:
                    Write((LeaderboardPageModel)value, dest);
                    return;
                case 87:
                    Write((LeaderboardReward)value, dest);
                    return;
                case 88:
                    Write((LeaderboardScore)value, dest);
                    return;
                case 89:
                    Write((LeaderboardScoreModel)value, dest);
                    return;
                case 90:
                    Write((LeaderboardType)value, dest);
                    return;
                case 91:
                    Write((LevelDifficulty)value, dest);
                    return;
                case 92:
                    Write((LootDropChance)value, dest);
                    return;
                case 93:
                    Write((LootedItem)value, dest);
                    return;
                case 94:
                    Write((LootedItemStat)value, dest);
                    return;
                case 95:
                    Write((LootTable)value, dest);
                    return;
                case 96:
                    Write((LootTableItem)value, dest);
                    return;
                case 97:
                    Write((LootTableItemStat)value, dest);
                    return;
                case 98:
                    Write((MatchmakingQueueGroup)value, dest);
                    return;
                case 99:
                    Write((PurchasableItem)value, dest);
                    return;
                case 100:
                    Write((MissionObjectiveResult)value, dest);
                    return;
                case 101:
                    Write((MsgType)value, dest);
                    return;
                case 102:
                    Write((NetRoomDataModel)value, dest);
                    return;
                case 103:
                    Write((NetRoomPlayerData)value, dest);
                    return;
                case 104:
                    Write((NetViewStateModel)value, dest);
                    return;
                case 105:
                    Write((ObjectClassification)value, dest);
                    return;
                case 106:
                    Write((PlanetData)value, dest);
                    return;
                case 107:
                    Write((PlayerData)value, dest);
                    return;
                case 108:
                    Write((PlayerFriendshipStatus)value, dest);
                    return;
                case 109:
                    Write((PlayerFriendStatus)value, dest);
                    return;
                case 110:
                    Write((PlayerOnlineStatus)value, dest);
                    return;
                case 111:
                    Write((PlayerProperty)value, dest);
                    return;
                case 112:
                    Write((PlayerUnitData)value, dest);
                    return;
                case 113:
                    Write((PrivateMessageStatus)value, dest);
                    return;
                case 114:
                    Write((PurchasableItemCrateItemGroup)value, dest);
                    return;
                case 115:
                    Write((PurchaseCost)value, dest);
                    return;
                case 116:
                    Write((Quest)value, dest);
                    return;
                case 117:
                    Write((QuestAction)value, dest);
                    return;
                case 118:
                    Write((QuestActionType)value, dest);
                    return;
                case 119:
                    Write((QueueUpdateModel)value, dest);
                    return;
                case 120:
                    Write((ReceiptValidation)value, dest);
                    return;
                case 121:
                    Write((RoomProperty)value, dest);
                    return;
                case 122:
                    Write((RPCModel)value, dest);
                    return;
                case 123:
                    Write((SendChatMessageModel)value, dest);
                    return;
                case 124:
                    Write((SerializedAnimatorState)value, dest);
                    return;
                case 125:
                    Write((SerializedMessage)value, dest);
                    return;
                case 126:
                    Write((SerializedVector3)value, dest);
                    return;
                case 127:
                    Write((ServerInfo)value, dest);
                    return;
                case 128:
                    Write((StatApplyType)value, dest);
                    return;
                case 129:
                    Write((StateAnimatorState)value, dest);
                    return;
                case 130:
                    Write((TargetingSortingType)value, dest);
                    return;
                case 131:
                    Write((TargetingType)value, dest);
                    return;
                case 132:
                    Write((Team)value, dest);
                    return;
                case 133:
                    Write((ThirdPartyIdentifiers)value, dest);
                    return;
                case 134:
                    Write((ThirdPartyStore)value, dest);
                    return;
                case 135:
                    Write((TimeBasedAccess)value, dest);
                    return;
                case 136:
                    Write((TimedPurchasableItem)value, dest);
                    return;
                case 137:
                    Write((UnitAffiliation)value, dest);
                    return;
                case 138:
                    Write((UnitClassType)value, dest);
                    return;
                case 139:
                    Write((UnitDirection)value, dest);
                    return;
                case 140:
                    Write((UnitFlags)value, dest);
                    return;
                case 141:
                    Write((UnitStatType)value, dest);
                    return;
                case 142:
                    Write((UnityGooglePayload)value, dest);
                    return;
                case 143:
                    Write((UnityPurchaseReceipt)value, dest);
                    return;
                case 144:
                    Write((WorldZone)value, dest);
                    return;
                case 145:
                    Write((WormholeEventState)value, dest);
                    return;
                case 146:
                    // From 146 the ids cover closed KeyValuePair types, the entry type
                    // protobuf-net uses when it writes a dictionary as repeated key/value entries.
                    // Each closed generic is a distinct Type, so each needs its own id, its own
                    // case and its own Write overload.
                    Write((KeyValuePair<UnitStatType, int>)value, dest);
                    return;
                case 147:
                    Write((KeyValuePair<ThirdPartyIdentifiers, string>)value, dest);
                    return;
                case 148:
                    Write((KeyValuePair<string, FriendStatus>)value, dest);
                    return;
                case 149:
                    // KeyValuePair<UnitClassType, int> here and the List<LootDropChance> pair at
                    // 150 share a key type but are different closed types, so they take different
                    // ids.
                    Write((KeyValuePair<UnitClassType, int>)value, dest);
                    return;
                case 150:
                    // The value side of this pair is a whole List, so a single entry can carry
                    // many LootDropChance items under one UnitClassType key.
                    Write((KeyValuePair<UnitClassType, List<LootDropChance>>)value, dest);
                    return;
                case 151:
                    Write((KeyValuePair<ItemRarity, float>)value, dest);
                    return;
                case 152:
                    Write((KeyValuePair<UnitAffiliation, float>)value, dest);
                    return;
                case 153:
                    Write((KeyValuePair<ItemRarity, int>)value, dest);
                    return;
                case 154:
                    Write((KeyValuePair<UnitStatType, float>)value, dest);
                    return;
                case 155:
                    Write((KeyValuePair<int, UnitData>)value, dest);
                    return;
                case 156:
                    Write((KeyValuePair<int, AchievementData>)value, dest);
                    return;
                case 157:
                    Write((KeyValuePair<int, MissionData>)value, dest);
                    return;
                case 158:
                    Write((KeyValuePair<int, LootTable>)value, dest);
                    return;
                case 159:
                    Write((KeyValuePair<int, PartyAuraData>)value, dest);
                    return;
                case 160:
                    Write((KeyValuePair<int, LootTableItem>)value, dest);
                    return;
                case 161:
                    Write((KeyValuePair<int, ShipData>)value, dest);
                    return;
                case 162:
                    Write((KeyValuePair<int, Quest>)value, dest);
                    return;
                case 163:
                    Write((KeyValuePair<int, DataDrivenAbility>)value, dest);
                    return;
                case 164:
                    Write((KeyValuePair<int, PurchasableItemCrate>)value, dest);
                    return;
                case 165:
                    Write((KeyValuePair<int, DailyReward>)value, dest);
                    return;
                case 166:
                    Write((KeyValuePair<string, string>)value, dest);
                    return;
                case 167:
                    Write((KeyValuePair<RoomProperty, GenericMessageData>)value, dest);
                    return;
                case 168:
                    // Guid keys appear at 168 and 170. Guid is a struct, so these pairs can never
                    // have a null key, unlike the string-keyed pairs at 148 and 166.
                    Write((KeyValuePair<Guid, NetRoomPlayerData>)value, dest);
                    return;
                case 169:
                    Write((KeyValuePair<PlayerProperty, GenericMessageData>)value, dest);
                    return;
                case 170:
                    Write((KeyValuePair<Guid, LootedItem>)value, dest);
                    return;
                case 171:
                    Write((KeyValuePair<int, PlayerUnitData>)value, dest);
                    return;
                case 172:
                    Write((KeyValuePair<CurrencyType, int>)value, dest);
                    return;
                case 173:
                    Write((KeyValuePair<int, int>)value, dest);
                    return;
                case 174:
                    // DateTime is a System struct. Its on-wire form is whatever the matching Write
                    // overload chooses, so reads must use the same model to get the same value
                    // back.
                    Write((KeyValuePair<int, DateTime>)value, dest);
                    return;
                case 175:
                    Write((KeyValuePair<AbilityPerkSlot, int>)value, dest);
                    return;
                case 176:
                    Write((KeyValuePair<int, QuestAction>)value, dest);
                    return;
                case 177:
                    Write((KeyValuePair<int, List<bool>>)value, dest);
                    return;
                case 178:
                    Write((KeyValuePair<int, List<int>>)value, dest);
                    return;
                case 179:
                    Write((KeyValuePair<int, List<float>>)value, dest);
                    return;
                case 180:
                    Write((KeyValuePair<DayOfWeek, bool>)value, dest);
                    return;
                case 181:
                    // DayOfWeek is a System enum rather than a contract type. It still has its own
                    // id, so it goes through this model's own Write overload like the contract
                    // enums.
                    Write((DayOfWeek)value, dest);
                    return;
            }
        }

        /// <summary>
        /// Reads a value by its id, merging into value when it is not null. Value types go
        /// through the _NNN adapters, which unbox safely.
        /// </summary>
        protected override object Deserialize(int key, object value, ProtoReader source)
        {
            // value is null when a fresh object is wanted and holds an existing instance when
            // merging. Every branch returns the resulting object, and callers must use that return
            // value. For enums and structs the result is a new box, never the box that was passed
            // in.
            switch (key)
            {
                // A cast of the form (T)value passes null through unchanged only when T is a
                // reference type. For an enum or struct, the same cast of null throws. That is why
                // those ids route through an _NNN adapter, which substitutes default(T) first.
                case 26:
                    return _26(value, source);
                case 27:
                    // Id 27 casts directly, so whatever arrives as value reaches Read as an
                    // AbilityDamage, null included.
                    return Read((AbilityDamage)value, source);
                case 28:
                    return _28(value, source);
                case 29:
                    return _29(value, source);
                case 30:
                    return Read((DataDrivenAbility)value, source);
                case 31:
                    return Read((DataDrivenAbilityActionBase)value, source);
                case 32:
                    return Read((DataDrivenAbilityActionCallback)value, source);
                case 33:
                    // Adapter ids are scattered through the table, not grouped. Whether an id uses
                    // an adapter follows from its type, not from its position.
                    return _33(value, source);
                case 34:
                    return Read((DataDrivenAbilityCurve)value, source);
                case 35:
                    return Read((DataDrivenAbilityCurveKeyframe)value, source);
                case 36:
                    return Read((DataDrivenAbilityEligibility)value, source);
                case 37:
                    return _37(value, source);
                case 38:
                    return _38(value, source);
                case 39:
                    return _39(value, source);
                case 40:
                    return Read((DataDrivenAbilityModifier)value, source);
                case 41:
                    return Read((DataDrivenAbilityModifierProperty)value, source);
                case 42:
                    return Read((DataDrivenAbilityPerk)value, source);
                case 43:
                    return Read((DataDrivenAbilitySpecialData)value, source);
                case 44:
                    return _44(value, source);
                case 45:
                    return Read((DataDrivenAbilitySynergy)value, source);
                case 46:
                    return Read((DataDrivenAbilityTargeter)value, source);
                case 47:
                    return Read((DataDrivenAbilityTargeterCustomLocation)value, source);
                case 48:
                    return Read((DataDrivenAbilityTargeterFloatValue)value, source);
                case 49:
                    return _49(value, source);
                case 50:
                    return Read((DataDrivenAbilityTargeterShape)value, source);
                case 51:
                    return _51(value, source);
                case 52:
                    return _52(value, source);
                case 53:
                    return _53(value, source);
                case 54:
                    return _54(value, source);
                case 55:
                    return _55(value, source);
                case 56:
                    return _56(value, source);
                case 57:
                    return Read((AchievementData)value, source);
                case 58:
                    return _58(value, source);
                case 59:
                    return Read((ChatMessage)value, source);
                case 60:
                    return Read((ChatRoom)value, source);
                case 61:
                    return _61(value, source);
                case 62:
                    return _62(value, source);
                case 63:
                    return _63(value, source);
                case 64:
                    return _64(value, source);
                case 65:
                    return Read((DailyReward)value, source);
                case 66:
                    return Read((DisplayedStats)value, source);
                case 67:
                    return _67(value, source);
                case 68:
                    return Read((FriendConnectionModel)value, source);
                case 69:
                    return Read((FriendData)value, source);
                case 70:
                    // Id 70 casts directly like the other non-adapter ids, and the
                    // KeyValuePair<string, FriendStatus> at 148 reuses the same FriendStatus type
                    // as its value.
                    return Read((FriendStatus)value, source);
                case 71:
                    return _71(value, source);
                case 72:
                    return Read((GameDataGlobals)value, source);
                case 73:
                    return Read((GameMetaData)value, source);
                case 74:
                    return _74(value, source);
                case 75:
                    return Read((GameUnitSyncState)value, source);
                case 76:
                    return Read((GenericMessageData)value, source);
                case 77:
                    return Read((GenericMessageParameters)value, source);
                case 78:
                    return Read((GlobalGameState)value, source);
                case 79:
                    return Read((InstantiateModel)value, source);
                case 80:
                    return Read((ItemInfo)value, source);
                case 81:
                    return _81(value, source);
                case 82:
                    return _82(value, source);
                case 83:
                    return Read((JoinQueueModel)value, source);
                case 84:
                    return Read((Leaderboard)value, source);
                case 85:
                    return Read((LeaderboardMetadata)value, source);
                case 86:
                    return Read((LeaderboardPageModel)value, source);
                case 87:
                    return Read((LeaderboardReward)value, source);
                case 88:
                    return Read((LeaderboardScore)value, source);
                case 89:
                    return Read((LeaderboardScoreModel)value, source);
                case 90:
                    return _90(value, source);
                case 91:
                    return _91(value, source);
                case 92:
                    return Read((LootDropChance)value, source);
                case 93:
                    return Read((LootedItem)value, source);
                case 94:
                    return Read((LootedItemStat)value, source);
                case 95:
                    return Read((LootTable)value, source);
                case 96:
                    return Read((LootTableItem)value, source);
                case 97:
                    return Read((LootTableItemStat)value, source);
                case 98:
                    return Read((MatchmakingQueueGroup)value, source);
                case 99:
                    return Read((PurchasableItem)value, source);
                case 100:
                    return Read((MissionObjectiveResult)value, source);
                case 101:
                    return _101(value, source);
                case 102:
                    return Read((NetRoomDataModel)value, source);
                case 103:
                    return Read((NetRoomPlayerData)value, source);
                case 104:
                    return Read((NetViewStateModel)value, source);
                case 105:
                    return _105(value, source);
                case 106:
                    return Read((PlanetData)value, source);
                case 107:
                    return Read((PlayerData)value, source);
                case 108:
                    return _108(value, source);
                case 109:
                    return _109(value, source);
                case 110:
                    return _110(value, source);
                case 111:
                    return _111(value, source);
                case 112:
                    return Read((PlayerUnitData)value, source);
                case 113:
                    return _113(value, source);
                case 114:
                    return Read((PurchasableItemCrateItemGroup)value, source);
                case 115:
                    return Read((PurchaseCost)value, source);
                case 116:
                    return Read((Quest)value, source);
                case 117:
                    return Read((QuestAction)value, source);
                case 118:
                    return _118(value, source);
                case 119:
                    return Read((QueueUpdateModel)value, source);
                case 120:
                    return Read((ReceiptValidation)value, source);
                case 121:
                    return _121(value, source);
                case 122:
                    return Read((RPCModel)value, source);
                case 123:
                    return Read((SendChatMessageModel)value, source);
                case 124:
                    return Read((SerializedAnimatorState)value, source);
                case 125:
                    return Read((SerializedMessage)value, source);
                case 126:
                    return Read((SerializedVector3)value, source);
                case 127:
                    return Read((ServerInfo)value, source);
                case 128:
                    return _128(value, source);
                case 129:
                    return Read((StateAnimatorState)value, source);
                case 130:
                    return _130(value, source);
                case 131:
                    return _131(value, source);
                case 132:
                    return _132(value, source);
                case 133:
                    return _133(value, source);
                case 134:
                    return _134(value, source);
                case 135:
                    return Read((TimeBasedAccess)value, source);
                case 136:
                    return Read((TimedPurchasableItem)value, source);
                case 137:
                    return _137(value, source);
                case 138:
                    return _138(value, source);
                case 139:
                    return _139(value, source);
                case 140:
                    return _140(value, source);
                case 141:
                    return _141(value, source);
                case 142:
                    return Read((UnityGooglePayload)value, source);
                case 143:
                    return Read((UnityPurchaseReceipt)value, source);
                case 144:
                    return _144(value, source);
                case 145:
                    return Read((WormholeEventState)value, source);
                case 146:
                    // Every id from 146 through 181 goes through an adapter, because KeyValuePair
                    // is a struct and DayOfWeek is an enum. Neither survives a direct cast from
                    // null.
                    return _146(value, source);
                case 147:
                    return _147(value, source);
                case 148:
                    return _148(value, source);
                case 149:
                    return _149(value, source);
                case 150:
                    return _150(value, source);
                case 151:
                    return _151(value, source);
                case 152:
                    return _152(value, source);
                case 153:
                    return _153(value, source);
                case 154:
                    return _154(value, source);
                case 155:
                    return _155(value, source);
                case 156:
                    return _156(value, source);
                case 157:
                    return _157(value, source);
                case 158:
                    return _158(value, source);
                case 159:
                    return _159(value, source);
                case 160:
                    return _160(value, source);
                case 161:
                    return _161(value, source);
                case 162:
                    return _162(value, source);
                case 163:
                    return _163(value, source);
                case 164:
                    return _164(value, source);
                case 165:
                    return _165(value, source);
                case 166:
                    return _166(value, source);
                case 167:
                    return _167(value, source);
                case 168:
                    return _168(value, source);
                case 169:
                    return _169(value, source);
                case 170:
                    return _170(value, source);
                case 171:
                    return _171(value, source);
                case 172:
                    return _172(value, source);
                case 173:
                    return _173(value, source);
                case 174:
                    return _174(value, source);
                case 175:
                    return _175(value, source);
                case 176:
                    return _176(value, source);
                case 177:
                    return _177(value, source);
                case 178:
                    return _178(value, source);
                case 179:
                    return _179(value, source);
                case 180:
                    return _180(value, source);
                case 181:
                    // DayOfWeek uses adapter _181 for the same reason as the contract enums: a
                    // null merge target must become default(DayOfWeek), which is Sunday, value 0.
                    return _181(value, source);
            }
            // An unknown id returns null rather than throwing. A key missing from this switch
            // therefore shows up later as a null result instead of an error at this point.
            return null;
        }

        /// <summary>
        /// Adapter for id 26. It turns an object that may be null into a typed AbilityCategory
        /// before calling Read, and returns the boxed result. The method is internal static, so
        /// other code in the assembly can call it with a boxed value directly.
        /// </summary>
        internal static object _26(object value, ProtoReader reader)
        {
            // A non-null value is unboxed and handed to Read as the starting value. For example, a
            // boxed AbilityCategory whose underlying number is 3 arrives at Read as that same 3.
            if (value != null)
                return Read((AbilityCategory)value, reader);
            // With no value to merge into, Read starts from default(AbilityCategory), which is the
            // enum's zero value even if no named member equals 0.
            return Read(default(AbilityCategory), reader);
        }

        /// <summary>
        /// Same null-to-default pattern as _26, here for id 28 and AbilityPerkSlot. That type also
        /// appears as the key of the pair at id 175, so both reads share this enum.
        /// </summary>
        internal static object _28(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((AbilityPerkSlot)value, reader);
            return Read(default(AbilityPerkSlot), reader);
        }

        internal static object _29(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((AbilityPerkType)value, reader);
            return Read(default(AbilityPerkType), reader);
        }

        /// <summary>
        /// Id 33 adapter; DataDrivenAbilityBehavior follows the same unbox-or-default rule. Without
        /// it, a null merge target would throw at the unboxing cast inside Deserialize.
        /// </summary>
        internal static object _33(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((DataDrivenAbilityBehavior)value, reader);
            return Read(default(DataDrivenAbilityBehavior), reader);
        }

        internal static object _37(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((DataDrivenAbilityEligibleCondition)value, reader);
            return Read(default(DataDrivenAbilityEligibleCondition), reader);
        }

        internal static object _38(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((DataDrivenAbilityEligibleOperation)value, reader);
            return Read(default(DataDrivenAbilityEligibleOperation), reader);
        }

        internal static object _39(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((DataDrivenAbilityEvent)value, reader);
            return Read(default(DataDrivenAbilityEvent), reader);
        }

        internal static object _44(object value, ProtoReader reader)
        {
            // The null check must come before the cast. Writing
            // Read((DataDrivenAbilitySpecialDataType)value, reader) unconditionally would throw
            // for null, which is exactly the fresh-object case.
            if (value != null)
                return Read((DataDrivenAbilitySpecialDataType)value, reader);
            return Read(default(DataDrivenAbilitySpecialDataType), reader);
        }

        internal static object _49(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((DataDrivenAbilityTargeterFloatValueMode)value, reader);
            return Read(default(DataDrivenAbilityTargeterFloatValueMode), reader);
        }

        internal static object _51(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((DataDrivenAbilityTargeterShapeType)value, reader);
            return Read(default(DataDrivenAbilityTargeterShapeType), reader);
        }

        internal static object _52(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((DataDrivenAbilityTargeterSortMethod)value, reader);
            return Read(default(DataDrivenAbilityTargeterSortMethod), reader);
        }

        /// <summary>
        /// Id 53 adapter for DataDrivenAbilityTargetFlag. A null value starts Read from 0, the
        /// all-zero value of the enum.
        /// </summary>
        internal static object _53(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((DataDrivenAbilityTargetFlag)value, reader);
            return Read(default(DataDrivenAbilityTargetFlag), reader);
        }

        internal static object _54(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((DataDrivenAbilityTargetLocation)value, reader);
            return Read(default(DataDrivenAbilityTargetLocation), reader);
        }

        internal static object _55(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((DataDrivenAbilityUnitAction)value, reader);
            return Read(default(DataDrivenAbilityUnitAction), reader);
        }

        internal static object _56(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((DataDrivenUnitAbilityUITemplate)value, reader);
            return Read(default(DataDrivenUnitAbilityUITemplate), reader);
        }

        /// <summary>
        /// AuthenticationType, id 58, uses the same pattern. Only the null test decides which Read
        /// call is made; the enum's value itself is not checked.
        /// </summary>
        internal static object _58(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((AuthenticationType)value, reader);
            return Read(default(AuthenticationType), reader);
        }

        internal static object _61(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((ChatRoomType)value, reader);
            return Read(default(ChatRoomType), reader);
        }

        internal static object _62(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((ConnectionState)value, reader);
            return Read(default(ConnectionState), reader);
        }

        internal static object _63(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((CrateType)value, reader);
            return Read(default(CrateType), reader);
        }

        /// <summary>
        /// CurrencyType, id 64, is also the key type of the pair at id 172. A mistake in this
        /// adapter would not affect that pair, which goes through its own adapter.
        /// </summary>
        internal static object _64(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((CurrencyType)value, reader);
            return Read(default(CurrencyType), reader);
        }

        internal static object _67(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((EquipmentSlotType)value, reader);
            return Read(default(EquipmentSlotType), reader);
        }

        internal static object _71(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((FunnelEvent)value, reader);
            return Read(default(FunnelEvent), reader);
        }

        internal static object _74(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((GameState)value, reader);
            return Read(default(GameState), reader);
        }

        internal static object _81(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((ItemRarity)value, reader);
            return Read(default(ItemRarity), reader);
        }

        internal static object _82(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((ItemType)value, reader);
            return Read(default(ItemType), reader);
        }

        internal static object _90(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((LeaderboardType)value, reader);
            return Read(default(LeaderboardType), reader);
        }

        internal static object _91(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((LevelDifficulty)value, reader);
            return Read(default(LevelDifficulty), reader);
        }

        /// <summary>
        /// MsgType, id 101, follows the same pattern. The returned object is a fresh box, so a
        /// caller holding the old boxed value must replace it with the return value.
        /// </summary>
        internal static object _101(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((MsgType)value, reader);
            return Read(default(MsgType), reader);
        }

        internal static object _105(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((ObjectClassification)value, reader);
            return Read(default(ObjectClassification), reader);
        }

        internal static object _108(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((PlayerFriendshipStatus)value, reader);
            return Read(default(PlayerFriendshipStatus), reader);
        }

        internal static object _109(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((PlayerFriendStatus)value, reader);
            return Read(default(PlayerFriendStatus), reader);
        }

        internal static object _110(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((PlayerOnlineStatus)value, reader);
            return Read(default(PlayerOnlineStatus), reader);
        }

        /// <summary>
        /// PlayerProperty, id 111, is also the key of the pair at 169, as RoomProperty at 1077 is
        /// for 167. Each enum has its own adapter regardless of its use as a key.
        /// </summary>
        internal static object _111(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((PlayerProperty)value, reader);
            return Read(default(PlayerProperty), reader);
        }

        internal static object _113(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((PrivateMessageStatus)value, reader);
            return Read(default(PrivateMessageStatus), reader);
        }

        internal static object _118(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((QuestActionType)value, reader);
            return Read(default(QuestActionType), reader);
        }

        internal static object _121(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((RoomProperty)value, reader);
            return Read(default(RoomProperty), reader);
        }

        internal static object _128(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((StatApplyType)value, reader);
            return Read(default(StatApplyType), reader);
        }

        internal static object _130(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((TargetingSortingType)value, reader);
            return Read(default(TargetingSortingType), reader);
        }

        internal static object _131(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((TargetingType)value, reader);
            return Read(default(TargetingType), reader);
        }

        /// <summary>
        /// Team, id 132: if value is null, Read receives default(Team), the zero value.
        /// </summary>
        internal static object _132(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((Team)value, reader);
            return Read(default(Team), reader);
        }

        internal static object _133(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((ThirdPartyIdentifiers)value, reader);
            return Read(default(ThirdPartyIdentifiers), reader);
        }

        internal static object _134(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((ThirdPartyStore)value, reader);
            return Read(default(ThirdPartyStore), reader);
        }

        internal static object _137(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((UnitAffiliation)value, reader);
            return Read(default(UnitAffiliation), reader);
        }

        internal static object _138(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((UnitClassType)value, reader);
            return Read(default(UnitClassType), reader);
        }

        internal static object _139(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((UnitDirection)value, reader);
            return Read(default(UnitDirection), reader);
        }

        /// <summary>
        /// UnitFlags, id 140: the null case starts from default(UnitFlags), the enum with every bit
        /// clear, since its underlying value is 0.
        /// </summary>
        internal static object _140(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((UnitFlags)value, reader);
            return Read(default(UnitFlags), reader);
        }

        internal static object _141(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((UnitStatType)value, reader);
            return Read(default(UnitStatType), reader);
        }

        /// <summary>
        /// WorldZone, id 144, is the last enum adapter in this block. From id 146 the adapters take
        /// KeyValuePair types instead.
        /// </summary>
        internal static object _144(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((WorldZone)value, reader);
            return Read(default(WorldZone), reader);
        }

        /// <summary>
        /// KeyValuePair has no setters, so Read cannot change the pair passed in and must hand back
        /// a new one. The adapter's return value is the only place the decoded pair exists.
        /// </summary>
        internal static object _146(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((KeyValuePair<UnitStatType, int>)value, reader);
            // default(KeyValuePair<UnitStatType, int>) has Key equal to the zero UnitStatType and
            // Value equal to 0. That is the starting pair when nothing is merged.
            return Read(default(KeyValuePair<UnitStatType, int>), reader);
        }

        /// <summary>
        /// Id 147 adapter. Its default pair has Key equal to the zero ThirdPartyIdentifiers value
        /// and Value null, since string is a reference type.
        /// </summary>
        internal static object _147(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((KeyValuePair<ThirdPartyIdentifiers, string>)value, reader);
            return Read(default(KeyValuePair<ThirdPartyIdentifiers, string>), reader);
        }

        internal static object _148(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((KeyValuePair<string, FriendStatus>)value, reader);
            // For id 148 the default pair has a null string Key. Any code that later puts such a
            // pair into a Dictionary throws ArgumentNullException unless Read supplies a key.
            return Read(default(KeyValuePair<string, FriendStatus>), reader);
        }

        /// <summary>
        /// Id 149 pairs a UnitClassType with an int. The default pair is (zero UnitClassType, 0).
        /// </summary>
        internal static object _149(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((KeyValuePair<UnitClassType, int>)value, reader);
            return Read(default(KeyValuePair<UnitClassType, int>), reader);
        }

        /// <summary>
        /// Id 150 adapter. In the default pair the Key is the zero UnitClassType and the Value is a
        /// null List&lt;LootDropChance&gt;, not an empty list.
        /// </summary>
        internal static object _150(object value, ProtoReader reader)
        {
            // Unboxing here requires value to be exactly a boxed KeyValuePair<UnitClassType,
            // List<LootDropChance>>. A pair of any other closed type throws InvalidCastException.
            if (value != null)
                return Read((KeyValuePair<UnitClassType, List<LootDropChance>>)value, reader);
            return Read(default(KeyValuePair<UnitClassType, List<LootDropChance>>), reader);
        }
    }
}
