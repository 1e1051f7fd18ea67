using System;
using System.Collections.Generic;
using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts
{
    /// <summary>
    /// A room: its players, keyed by player id, and the properties it shares with them.
    /// </summary>
    [ProtoContract]
    public class NetRoomDataModel
    {
        [ProtoMember(1)]
        public Guid missionId { get; set; }

        [ProtoMember(2)]
        public Dictionary<Guid, NetRoomPlayerData> playerData { get; set; }

        [ProtoMember(3)]
        public Dictionary<RoomProperty, GenericMessageData> properties { get; set; }

        /// <summary>
        /// Names of the level rooms generated so far.
        /// </summary>
        [ProtoMember(4)]
        public List<string> usedRooms { get; set; }

        public NetRoomDataModel()
        {
            this.playerData = new Dictionary<Guid, NetRoomPlayerData>();
            this.properties = new Dictionary<RoomProperty, GenericMessageData>();
            this.usedRooms = new List<string>();
        }

        /// <summary>
        /// A property that was never set gives default(T).
        /// </summary>
        public T GetProperty<T>(RoomProperty key)
        {
            GenericMessageData value;
            if (this.properties.TryGetValue(key, out value) && value.data != null)
                return value.GetData<T>();
            return default(T);
        }

        public void SetProperty(RoomProperty key, object value)
        {
            this.properties[key] = new GenericMessageData(value);
        }
    }
}
