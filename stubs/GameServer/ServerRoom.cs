// Stand-in for the game's server: a matchmaking room of the GameServer stand-in.
using System;
using System.Collections.Generic;
using TorlaNex.RocketBoy.Contracts;

namespace TorlaNex.RocketBoy.Server
{
    public class ServerRoom
    {
        public Guid id = Guid.NewGuid();
        public int number;
        public string mission;
        public int maxPlayers;
        public int seed;
        public DateTime created = DateTime.UtcNow;
        public List<Connection> players = new List<Connection>();
        /// <summary>
        /// RoomPropertySet messages in the order received, replayed to players who join later.
        /// </summary>
        public List<SerializedMessage> properties = new List<SerializedMessage>();
    }
}
