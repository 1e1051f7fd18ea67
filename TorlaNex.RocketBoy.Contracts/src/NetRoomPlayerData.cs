using System;
using System.Collections.Generic;
using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts
{
    /// <summary>
    /// A player in a room and the properties the room shares about them.
    /// </summary>
    [ProtoContract]
    public class NetRoomPlayerData
    {
        [ProtoMember(1)]
        public Guid playerId { get; set; }

        [ProtoMember(2)]
        public Dictionary<PlayerProperty, GenericMessageData> properties { get; set; }

        public NetRoomPlayerData()
        {
            this.properties = new Dictionary<PlayerProperty, GenericMessageData>();
        }

        /// <summary>
        /// A property that was never set gives default(T).
        /// </summary>
        public T GetProperty<T>(PlayerProperty key)
        {
            GenericMessageData value;
            if (this.properties.TryGetValue(key, out value) && value.data != null)
                return value.GetData<T>();
            return default(T);
        }

        /// <summary>
        /// Returns this player, so several properties can be set in one statement.
        /// </summary>
        public NetRoomPlayerData SetProperty(PlayerProperty key, object value)
        {
            this.properties[key] = new GenericMessageData(value);
            return this;
        }
    }
}
