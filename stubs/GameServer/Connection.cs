// Stand-in for the game's server: one client connection of the GameServer stand-in.
using System;
using System.IO;
using System.Net.Sockets;
using ProtoBuf;
using TorlaNex.RocketBoy.Contracts;

namespace TorlaNex.RocketBoy.Server
{
    public class Connection
    {
        public Guid session = Guid.NewGuid();
        public TcpClient client;
        /// <summary>
        /// The account id once authenticated; the session id until then.
        /// </summary>
        public string playerId;
        public ServerRoom room;
        public MatchmakingQueueGroup group;

        public Connection(TcpClient client)
        {
            this.client = client;
            playerId = session.ToString();
        }

        public SerializedMessage Receive()
        {
            return (SerializedMessage)TypeModelSerializer.Serializer.DeserializeWithLengthPrefix(
                client.GetStream(), null, typeof(SerializedMessage), PrefixStyle.Base128, 0);
        }

        public void Send(SerializedMessage msg)
        {
            try
            {
                using (var ms = new MemoryStream())
                {
                    TypeModelSerializer.Serializer.SerializeWithLengthPrefix(ms, msg, typeof(SerializedMessage), PrefixStyle.Base128, 0);
                    client.GetStream().Write(ms.GetBuffer(), 0, (int)ms.Length);
                }
            }
            catch (Exception)
            {
                // A dropped client is removed by its own receive loop.
            }
        }
    }
}
