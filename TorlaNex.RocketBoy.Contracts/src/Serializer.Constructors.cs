/*
 * Builds the Serializer's static table that maps contract types to integer numbers, and supplies
 * small adapters that turn an untyped value into a typed one before it is read. Each adapter takes
 * a boxed value that may be null and unboxes it to one exact KeyValuePair shape, or to DayOfWeek.
 * When the value is null it substitutes that type's default instead. It then passes the typed
 * value and the ProtoReader to the matching Read overload and returns the result boxed as object.
 * Each adapter's suffix equals the number the static constructor gives the same type in
 * knownTypes, so 151 through 181 line up one to one. The static constructor fills knownTypes once,
 * before the class is first used, and several types share a single number.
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
        /// Handles the KeyValuePair&lt;ItemRarity, float&gt; case, which knownTypes numbers 151. A
        /// non-null value must be a boxed pair of exactly this type; a pair of any other shape,
        /// even KeyValuePair&lt;ItemRarity, int&gt;, makes the unboxing cast throw
        /// InvalidCastException. A null value is not an error and falls through to the default
        /// pair.
        /// </summary>
        internal static object _151(object value, ProtoReader reader)
        {
            // The null test comes first because unboxing a null reference to a struct throws
            // NullReferenceException. The typed pair then goes to the overload chosen at compile
            // time by its static type.
            if (value != null)
                return Read((KeyValuePair<ItemRarity, float>)value, reader);
            // With no value supplied, Read gets Key set to the enum's zero value and Value set to
            // 0f. For example, _151(null, reader) behaves exactly like passing a boxed pair of (0,
            // 0f).
            return Read(default(KeyValuePair<ItemRarity, float>), reader);
        }

        /// <summary>
        /// Handles KeyValuePair&lt;UnitAffiliation, float&gt;, which knownTypes numbers 152. It
        /// uses the same null-or-unbox pattern as _151, so a boxed pair of any other type throws on
        /// the cast.
        /// </summary>
        internal static object _152(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((KeyValuePair<UnitAffiliation, float>)value, reader);
            // On null, the starting pair is the zero UnitAffiliation with Value 0f.
            return Read(default(KeyValuePair<UnitAffiliation, float>), reader);
        }

        /// <summary>
        /// Handles KeyValuePair&lt;ItemRarity, int&gt;, which knownTypes numbers 153. It has the
        /// same key type as _151 but a different value type, so each adapter accepts only its own
        /// boxed shape.
        /// </summary>
        internal static object _153(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((KeyValuePair<ItemRarity, int>)value, reader);
            // On null, the pair starts as the zero ItemRarity with Value 0.
            return Read(default(KeyValuePair<ItemRarity, int>), reader);
        }

        /// <summary>
        /// Handles KeyValuePair&lt;UnitStatType, float&gt;, which knownTypes numbers 154.
        /// </summary>
        internal static object _154(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((KeyValuePair<UnitStatType, float>)value, reader);
            // On null, the pair starts as the zero UnitStatType with Value 0f.
            return Read(default(KeyValuePair<UnitStatType, float>), reader);
        }

        /// <summary>
        /// Handles KeyValuePair&lt;int, UnitData&gt;, which knownTypes numbers 155. This adapter
        /// and the int-keyed ones after it differ only in the value type they unbox.
        /// </summary>
        internal static object _155(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((KeyValuePair<int, UnitData>)value, reader);
            // On null, Key starts at 0 and Value at default(UnitData).
            return Read(default(KeyValuePair<int, UnitData>), reader);
        }

        /// <summary>
        /// Handles KeyValuePair&lt;int, AchievementData&gt;, which knownTypes numbers 156.
        /// </summary>
        internal static object _156(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((KeyValuePair<int, AchievementData>)value, reader);
            // On null, Key is 0 and Value is default(AchievementData).
            return Read(default(KeyValuePair<int, AchievementData>), reader);
        }

        /// <summary>
        /// Handles KeyValuePair&lt;int, MissionData&gt;, which knownTypes numbers 157.
        /// </summary>
        internal static object _157(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((KeyValuePair<int, MissionData>)value, reader);
            return Read(default(KeyValuePair<int, MissionData>), reader);
        }

        /// <summary>
        /// Handles KeyValuePair&lt;int, LootTable&gt;, which knownTypes numbers 158.
        /// </summary>
        internal static object _158(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((KeyValuePair<int, LootTable>)value, reader);
            return Read(default(KeyValuePair<int, LootTable>), reader);
        }

        /// <summary>
        /// Handles KeyValuePair&lt;int, PartyAuraData&gt;, which knownTypes numbers 159.
        /// </summary>
        internal static object _159(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((KeyValuePair<int, PartyAuraData>)value, reader);
            return Read(default(KeyValuePair<int, PartyAuraData>), reader);
        }

        /// <summary>
        /// Handles KeyValuePair&lt;int, LootTableItem&gt;, which knownTypes numbers 160.
        /// </summary>
        internal static object _160(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((KeyValuePair<int, LootTableItem>)value, reader);
            return Read(default(KeyValuePair<int, LootTableItem>), reader);
        }

        /// <summary>
        /// Handles KeyValuePair&lt;int, ShipData&gt;, which knownTypes numbers 161. ShipData itself
        /// also maps to 99 in knownTypes, but this adapter deals only with the pair type.
        /// </summary>
        internal static object _161(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((KeyValuePair<int, ShipData>)value, reader);
            return Read(default(KeyValuePair<int, ShipData>), reader);
        }

        /// <summary>
        /// Handles KeyValuePair&lt;int, Quest&gt;, which knownTypes numbers 162.
        /// </summary>
        internal static object _162(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((KeyValuePair<int, Quest>)value, reader);
            return Read(default(KeyValuePair<int, Quest>), reader);
        }

        /// <summary>
        /// Handles KeyValuePair&lt;int, DataDrivenAbility&gt;, which knownTypes numbers 163.
        /// DataDrivenAbility comes from the AbilitySystem namespace brought in by the using
        /// directive.
        /// </summary>
        internal static object _163(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((KeyValuePair<int, DataDrivenAbility>)value, reader);
            return Read(default(KeyValuePair<int, DataDrivenAbility>), reader);
        }

        /// <summary>
        /// Handles KeyValuePair&lt;int, PurchasableItemCrate&gt;, which knownTypes numbers 164.
        /// </summary>
        internal static object _164(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((KeyValuePair<int, PurchasableItemCrate>)value, reader);
            return Read(default(KeyValuePair<int, PurchasableItemCrate>), reader);
        }

        /// <summary>
        /// Handles KeyValuePair&lt;int, DailyReward&gt;, which knownTypes numbers 165.
        /// </summary>
        internal static object _165(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((KeyValuePair<int, DailyReward>)value, reader);
            return Read(default(KeyValuePair<int, DailyReward>), reader);
        }

        /// <summary>
        /// Handles KeyValuePair&lt;string, string&gt;, which knownTypes numbers 166.
        /// </summary>
        internal static object _166(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((KeyValuePair<string, string>)value, reader);
            // Both members of the default pair are null strings, because string is a reference
            // type. Read therefore starts from (null, null) when no value is given.
            return Read(default(KeyValuePair<string, string>), reader);
        }

        /// <summary>
        /// Handles KeyValuePair&lt;RoomProperty, GenericMessageData&gt;, which knownTypes numbers
        /// 167.
        /// </summary>
        internal static object _167(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((KeyValuePair<RoomProperty, GenericMessageData>)value, reader);
            // On null, Key is the zero RoomProperty and Value is default(GenericMessageData).
            return Read(default(KeyValuePair<RoomProperty, GenericMessageData>), reader);
        }

        /// <summary>
        /// Handles KeyValuePair&lt;Guid, NetRoomPlayerData&gt;, which knownTypes numbers 168. Guid
        /// here resolves through the using System directive to the same type as System.Guid in the
        /// table below.
        /// </summary>
        internal static object _168(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((KeyValuePair<Guid, NetRoomPlayerData>)value, reader);
            // On null, Key is default(Guid) and Value is default(NetRoomPlayerData).
            return Read(default(KeyValuePair<Guid, NetRoomPlayerData>), reader);
        }

        /// <summary>
        /// Handles KeyValuePair&lt;PlayerProperty, GenericMessageData&gt;, which knownTypes numbers
        /// 169. It shares its value type with _167 but has its own key type, so it is a distinct
        /// closed generic type with its own number.
        /// </summary>
        internal static object _169(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((KeyValuePair<PlayerProperty, GenericMessageData>)value, reader);
            return Read(default(KeyValuePair<PlayerProperty, GenericMessageData>), reader);
        }

        /// <summary>
        /// Handles KeyValuePair&lt;Guid, LootedItem&gt;, which knownTypes numbers 170.
        /// </summary>
        internal static object _170(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((KeyValuePair<Guid, LootedItem>)value, reader);
            return Read(default(KeyValuePair<Guid, LootedItem>), reader);
        }

        /// <summary>
        /// Handles KeyValuePair&lt;int, PlayerUnitData&gt;, which knownTypes numbers 171.
        /// </summary>
        internal static object _171(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((KeyValuePair<int, PlayerUnitData>)value, reader);
            return Read(default(KeyValuePair<int, PlayerUnitData>), reader);
        }

        /// <summary>
        /// Handles KeyValuePair&lt;CurrencyType, int&gt;, which knownTypes numbers 172.
        /// </summary>
        internal static object _172(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((KeyValuePair<CurrencyType, int>)value, reader);
            // On null, the pair starts as the zero CurrencyType with Value 0.
            return Read(default(KeyValuePair<CurrencyType, int>), reader);
        }

        /// <summary>
        /// Handles KeyValuePair&lt;int, int&gt;, which knownTypes numbers 173. For example, passing
        /// a boxed pair (3, 7) unboxes to that pair, while passing null sends (0, 0).
        /// </summary>
        internal static object _173(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((KeyValuePair<int, int>)value, reader);
            return Read(default(KeyValuePair<int, int>), reader);
        }

        /// <summary>
        /// Handles KeyValuePair&lt;int, DateTime&gt;, which knownTypes numbers 174.
        /// </summary>
        internal static object _174(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((KeyValuePair<int, DateTime>)value, reader);
            // On null, Key is 0 and Value is default(DateTime), which is DateTime.MinValue.
            return Read(default(KeyValuePair<int, DateTime>), reader);
        }

        /// <summary>
        /// Handles KeyValuePair&lt;AbilityPerkSlot, int&gt;, which knownTypes numbers 175.
        /// </summary>
        internal static object _175(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((KeyValuePair<AbilityPerkSlot, int>)value, reader);
            return Read(default(KeyValuePair<AbilityPerkSlot, int>), reader);
        }

        /// <summary>
        /// Handles KeyValuePair&lt;int, QuestAction&gt;, which knownTypes numbers 176.
        /// </summary>
        internal static object _176(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((KeyValuePair<int, QuestAction>)value, reader);
            return Read(default(KeyValuePair<int, QuestAction>), reader);
        }

        /// <summary>
        /// Handles KeyValuePair&lt;int, List&lt;bool&gt;&gt;, which knownTypes numbers 177. The
        /// boxed value must have exactly List&lt;bool&gt; as its value type; a pair holding
        /// List&lt;int&gt; is a different type and fails the cast.
        /// </summary>
        internal static object _177(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((KeyValuePair<int, List<bool>>)value, reader);
            // On null, Value is a null list reference rather than an empty list, because
            // List<bool> is a reference type.
            return Read(default(KeyValuePair<int, List<bool>>), reader);
        }

        /// <summary>
        /// Handles KeyValuePair&lt;int, List&lt;int&gt;&gt;, which knownTypes numbers 178.
        /// </summary>
        internal static object _178(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((KeyValuePair<int, List<int>>)value, reader);
            // On null, Key is 0 and Value is a null List<int>.
            return Read(default(KeyValuePair<int, List<int>>), reader);
        }

        /// <summary>
        /// Handles KeyValuePair&lt;int, List&lt;float&gt;&gt;, which knownTypes numbers 179.
        /// </summary>
        internal static object _179(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((KeyValuePair<int, List<float>>)value, reader);
            return Read(default(KeyValuePair<int, List<float>>), reader);
        }

        /// <summary>
        /// Handles KeyValuePair&lt;DayOfWeek, bool&gt;, which knownTypes numbers 180.
        /// </summary>
        internal static object _180(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((KeyValuePair<DayOfWeek, bool>)value, reader);
            // On null, the pair is (DayOfWeek.Sunday, false), because Sunday is the zero member of
            // DayOfWeek.
            return Read(default(KeyValuePair<DayOfWeek, bool>), reader);
        }

        /// <summary>
        /// Handles a bare DayOfWeek rather than a pair; knownTypes numbers it 181, the last entry
        /// in the table. A boxed value of another enum type, or a boxed int, fails the unboxing
        /// cast.
        /// </summary>
        internal static object _181(object value, ProtoReader reader)
        {
            if (value != null)
                return Read((DayOfWeek)value, reader);
            // default(DayOfWeek) is DayOfWeek.Sunday, the zero value. It is held in a local first,
            // but the call works the same way as the inline defaults in the other adapters.
            var defaultDay = default(DayOfWeek);
            return Read(defaultDay, reader);
        }

        /// <summary>
        /// The body is empty, so an instance relies on the TypeModel base constructor. By the time
        /// it runs, the static constructor has already filled knownTypes.
        /// </summary>
        public Serializer()
        {
        }

        /// <summary>
        /// The runtime runs this once, before the first instance is created or any static member is
        /// accessed. If any Add below throws, the type fails to initialize, and every later use of
        /// Serializer throws TypeInitializationException.
        /// </summary>
        static Serializer()
        {
            // The capacity of 182 equals the number of Add calls that follow, so the dictionary is
            // filled without growing. Adding or removing entries changes that match, but not the
            // correctness of lookups.
            knownTypes = new Dictionary<System.Type, int>(182);
            // These 17 action types all map to 31, the same number given to
            // DataDrivenAbilityActionBase further down, so a lookup for any of them returns 31
            // rather than a number of its own. The dictionary matches exact Type objects, so a
            // type that is not listed is not found, even when it is related to a listed one.
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionAddMovementLock), 31);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionApplyModifier), 31);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionRemoveModifier), 31);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionSpawnUnit), 31);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionDelayedAction), 31);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionLookAt), 31);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionSetTargets), 31);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionTeleportUnit), 31);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionDelayedAnimationAction), 31);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionChargeMovement), 31);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionCreateModifierArea), 31);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionDodgeUnit), 31);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionAnimationParameterAction), 31);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionRemoveMovementLock), 31);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionDebugLog), 31);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionSwapSkin), 31);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionSwapAbility), 31);
            // LootedPartyAura shares 93 with LootedItem, which is added later. Entries that share
            // a number may be added in any order, because only the Type keys must be unique.
            knownTypes.Add(typeof(LootedPartyAura), 93);
            // These seven types share 99 with PurchasableItem, which is added further down. For
            // example, looking up typeof(ShipData) yields 99, not a separate number.
            knownTypes.Add(typeof(MissionData), 99);
            knownTypes.Add(typeof(UnitData), 99);
            knownTypes.Add(typeof(SkinData), 99);
            knownTypes.Add(typeof(ShipData), 99);
            knownTypes.Add(typeof(PremiumRevive), 99);
            knownTypes.Add(typeof(PurchasableItemCrate), 99);
            knownTypes.Add(typeof(PartyAuraData), 99);
            // SerializedQuaternion shares 126 with SerializedVector3, which is added below.
            knownTypes.Add(typeof(SerializedQuaternion), 126);
            // From here, each line gives one type the next number in sequence, running without
            // gaps from 26 to 181. Numbers may repeat across entries, but adding the same Type
            // twice would make Add throw ArgumentException and stop the static constructor.
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.AbilityCategory), 26);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.AbilityDamage), 27);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.AbilityPerkSlot), 28);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.AbilityPerkType), 29);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbility), 30);
            // DataDrivenAbilityActionBase holds 31 in the running sequence, the number already
            // given to the 17 action types above.
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionBase), 31);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityActionCallback), 32);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityBehavior), 33);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityCurve), 34);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityCurveKeyframe), 35);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityEligibility), 36);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityEligibleCondition), 37);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityEligibleOperation), 38);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityEvent), 39);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityModifier), 40);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityModifierProperty), 41);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityPerk), 42);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilitySpecialData), 43);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilitySpecialDataType), 44);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilitySynergy), 45);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargeter), 46);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargeterCustomLocation), 47);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargeterFloatValue), 48);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargeterFloatValueMode), 49);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargeterShape), 50);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargeterShapeType), 51);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargeterSortMethod), 52);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargetFlag), 53);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityTargetLocation), 54);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityUnitAction), 55);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenUnitAbilityUITemplate), 56);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.AchievementData), 57);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.AuthenticationType), 58);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.ChatMessage), 59);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.ChatRoom), 60);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.ChatRoomType), 61);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.ConnectionState), 62);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.CrateType), 63);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.CurrencyType), 64);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.DailyReward), 65);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.DisplayedStats), 66);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.EquipmentSlotType), 67);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.FriendConnectionModel), 68);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.FriendData), 69);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.FriendStatus), 70);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.FunnelEvent), 71);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.GameDataGlobals), 72);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.GameMetaData), 73);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.GameState), 74);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.GameUnitSyncState), 75);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.GenericMessageData), 76);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.GenericMessageParameters), 77);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.GlobalGameState), 78);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.InstantiateModel), 79);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.ItemInfo), 80);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.ItemRarity), 81);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.ItemType), 82);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.JoinQueueModel), 83);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.Leaderboard), 84);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.LeaderboardMetadata), 85);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.LeaderboardPageModel), 86);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.LeaderboardReward), 87);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.LeaderboardScore), 88);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.LeaderboardScoreModel), 89);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.LeaderboardType), 90);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.LevelDifficulty), 91);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.LootDropChance), 92);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.LootedItem), 93);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.LootedItemStat), 94);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.LootTable), 95);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.LootTableItem), 96);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.LootTableItemStat), 97);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.MatchmakingQueueGroup), 98);
            // PurchasableItem takes 99 in sequence between MatchmakingQueueGroup at 98 and
            // MissionObjectiveResult at 100, and it is the number the earlier group of seven
            // shares.
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.PurchasableItem), 99);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.MissionObjectiveResult), 100);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.MsgType), 101);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.NetRoomDataModel), 102);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.NetRoomPlayerData), 103);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.NetViewStateModel), 104);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.ObjectClassification), 105);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.PlanetData), 106);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.PlayerData), 107);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.PlayerFriendshipStatus), 108);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.PlayerFriendStatus), 109);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.PlayerOnlineStatus), 110);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.PlayerProperty), 111);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.PlayerUnitData), 112);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.PrivateMessageStatus), 113);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.PurchasableItemCrateItemGroup), 114);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.PurchaseCost), 115);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.Quest), 116);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.QuestAction), 117);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.QuestActionType), 118);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.QueueUpdateModel), 119);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.ReceiptValidation), 120);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.RoomProperty), 121);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.RPCModel), 122);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.SendChatMessageModel), 123);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.SerializedAnimatorState), 124);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.SerializedMessage), 125);
            // SerializedVector3 takes 126 in sequence, the number SerializedQuaternion was given
            // above.
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.SerializedVector3), 126);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.ServerInfo), 127);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.StatApplyType), 128);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.StateAnimatorState), 129);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.TargetingSortingType), 130);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.TargetingType), 131);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.Team), 132);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.ThirdPartyIdentifiers), 133);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.ThirdPartyStore), 134);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.TimeBasedAccess), 135);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.TimedPurchasableItem), 136);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.UnitAffiliation), 137);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.UnitClassType), 138);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.UnitDirection), 139);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.UnitFlags), 140);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.UnitStatType), 141);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.UnityGooglePayload), 142);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.UnityPurchaseReceipt), 143);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.WorldZone), 144);
            knownTypes.Add(typeof(global::TorlaNex.RocketBoy.Contracts.WormholeEventState), 145);
            // Each closed KeyValuePair type is a separate dictionary key. For example,
            // KeyValuePair<UnitStatType, int> here (146) and KeyValuePair<UnitStatType, float>
            // (154) get different numbers.
            knownTypes.Add(typeof(global::System.Collections.Generic.KeyValuePair<UnitStatType, int>), 146);
            knownTypes.Add(typeof(global::System.Collections.Generic.KeyValuePair<ThirdPartyIdentifiers, string>), 147);
            knownTypes.Add(typeof(global::System.Collections.Generic.KeyValuePair<string, FriendStatus>), 148);
            knownTypes.Add(typeof(global::System.Collections.Generic.KeyValuePair<UnitClassType, int>), 149);
            knownTypes.Add(typeof(global::System.Collections.Generic.KeyValuePair<UnitClassType, System.Collections.Generic.List<LootDropChance>>), 150);
            // From this entry through 180, each number equals the suffix of the adapter above that
            // unboxes the same pair type. For example, typeof(KeyValuePair<ItemRarity, float>)
            // yields 151, and _151 is the method that casts to that pair.
            knownTypes.Add(typeof(global::System.Collections.Generic.KeyValuePair<ItemRarity, float>), 151);
            knownTypes.Add(typeof(global::System.Collections.Generic.KeyValuePair<UnitAffiliation, float>), 152);
            knownTypes.Add(typeof(global::System.Collections.Generic.KeyValuePair<ItemRarity, int>), 153);
            knownTypes.Add(typeof(global::System.Collections.Generic.KeyValuePair<UnitStatType, float>), 154);
            knownTypes.Add(typeof(global::System.Collections.Generic.KeyValuePair<int, UnitData>), 155);
            knownTypes.Add(typeof(global::System.Collections.Generic.KeyValuePair<int, AchievementData>), 156);
            knownTypes.Add(typeof(global::System.Collections.Generic.KeyValuePair<int, MissionData>), 157);
            knownTypes.Add(typeof(global::System.Collections.Generic.KeyValuePair<int, LootTable>), 158);
            knownTypes.Add(typeof(global::System.Collections.Generic.KeyValuePair<int, PartyAuraData>), 159);
            knownTypes.Add(typeof(global::System.Collections.Generic.KeyValuePair<int, LootTableItem>), 160);
            knownTypes.Add(typeof(global::System.Collections.Generic.KeyValuePair<int, ShipData>), 161);
            knownTypes.Add(typeof(global::System.Collections.Generic.KeyValuePair<int, Quest>), 162);
            knownTypes.Add(typeof(global::System.Collections.Generic.KeyValuePair<int, DataDrivenAbility>), 163);
            knownTypes.Add(typeof(global::System.Collections.Generic.KeyValuePair<int, PurchasableItemCrate>), 164);
            knownTypes.Add(typeof(global::System.Collections.Generic.KeyValuePair<int, DailyReward>), 165);
            knownTypes.Add(typeof(global::System.Collections.Generic.KeyValuePair<string, string>), 166);
            knownTypes.Add(typeof(global::System.Collections.Generic.KeyValuePair<RoomProperty, GenericMessageData>), 167);
            // System.Guid is written in full here, but it is the same type as the Guid used in
            // _168 and _170, so those adapters' numbers 168 and 170 apply.
            knownTypes.Add(typeof(global::System.Collections.Generic.KeyValuePair<System.Guid, NetRoomPlayerData>), 168);
            knownTypes.Add(typeof(global::System.Collections.Generic.KeyValuePair<PlayerProperty, GenericMessageData>), 169);
            knownTypes.Add(typeof(global::System.Collections.Generic.KeyValuePair<System.Guid, LootedItem>), 170);
            knownTypes.Add(typeof(global::System.Collections.Generic.KeyValuePair<int, PlayerUnitData>), 171);
            knownTypes.Add(typeof(global::System.Collections.Generic.KeyValuePair<CurrencyType, int>), 172);
            knownTypes.Add(typeof(global::System.Collections.Generic.KeyValuePair<int, int>), 173);
            knownTypes.Add(typeof(global::System.Collections.Generic.KeyValuePair<int, DateTime>), 174);
            knownTypes.Add(typeof(global::System.Collections.Generic.KeyValuePair<AbilityPerkSlot, int>), 175);
            knownTypes.Add(typeof(global::System.Collections.Generic.KeyValuePair<int, QuestAction>), 176);
            // The entry covers only the pair type. List<bool> on its own has no entry in this
            // table, so a lookup for typeof(List<bool>) finds nothing.
            knownTypes.Add(typeof(global::System.Collections.Generic.KeyValuePair<int, System.Collections.Generic.List<bool>>), 177);
            knownTypes.Add(typeof(global::System.Collections.Generic.KeyValuePair<int, System.Collections.Generic.List<int>>), 178);
            knownTypes.Add(typeof(global::System.Collections.Generic.KeyValuePair<int, System.Collections.Generic.List<float>>), 179);
            knownTypes.Add(typeof(global::System.Collections.Generic.KeyValuePair<System.DayOfWeek, bool>), 180);
            // DayOfWeek takes 181, the highest number in the table and the one matching _181. It
            // is the 182nd Add, which fills the reserved capacity exactly.
            knownTypes.Add(typeof(DayOfWeek), 181);
        }
    }
}
