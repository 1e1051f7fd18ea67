/*
 * In-process client with no socket. Every sent message is stamped with the session id and queued,
 * and Update hands queued messages back to OnMessage on the caller's thread. It always reports
 * itself connected, with zero ping and local UTC as server time.
 */
using System;
using System.Net.Sockets;
using TorlaNex.RocketBoy.Contracts;
using TorlaNex.RocketBoy.Utilities;

namespace TorlaNex.RocketBoy.Client.Networking
{
	public class LoopbackClient : IRBClient
	{
		public bool debugInformation { get; set; }

		public bool isConnected { get { return true; } }

		public ulong sentBytes { get; set; }

		public ulong recievedBytes { get; set; }

		public ulong sentMessages { get; set; }

		public ulong recievedMessages { get; set; }

		public bool messageCallbackInstantly { get; set; }

		public int ping { get; set; }

		public DateTime serverTime { get { return DateTime.UtcNow; } }

		public Guid Session { get; set; }

		public Action OnConnected { get; set; }

		public Action OnDisconnected { get; set; }

		public Action<string> OnDebugMessage { get; set; }

		public Action<SerializedMessage> OnMessage { get; set; }

		public Action<Exception> OnError { get; set; }

		public ThreadSafeDictionary<MsgType, ulong> messageSizes { get; set; }

		private ThreadSafeQueue<SerializedMessage> loopbackQueue = new ThreadSafeQueue<SerializedMessage>();

		public LoopbackClient()
		{
			ResetEvents();

			ping = 0;

			messageSizes = new ThreadSafeDictionary<MsgType, ulong>();
		}

		public void Connect(string host, int port)
		{
			// Each Connect creates a new session and fires OnConnected immediately. It then queues
			// a PLAYER_SESSION message so handlers receive the session through the normal message
			// path on the next Update.
			Session = Guid.NewGuid();

			Start();

			OnConnected();

			loopbackQueue.EnqueueSafe(new SerializedMessage(MsgType.PLAYER_SESSION).SetData(Session));
		}

		public void Start()
		{
		}

		public void Stop()
		{
			OnDisconnected();
		}

		public void Update()
		{
			// Drains the whole queue on each call, and messages sent by handlers during the loop
			// are delivered in the same call.
			while (loopbackQueue.Count > 0)
			{
				SerializedMessage msg = loopbackQueue.DequeueSafe();

				OnMessage(msg);
			}
		}

		public void ResetEvents()
		{
			OnConnected = () => {};
			OnDisconnected = () => {};
			OnDebugMessage = (e) => {};
			OnMessage = (e) => {};
			OnError = (e) => {};
		}

		public SerializedMessage CreateMessage(MsgType type)
		{
			return new SerializedMessage(type);
		}

		public void SendMessage(SerializedMessage msg)
		{
			// Overwrites any senderId the caller set, so every looped-back message carries this
			// client's session.
			msg.senderId = Session;

			loopbackQueue.EnqueueSafe(msg);

			if (debugInformation)
			{
				try
				{
					// Each message counts once as sent and once as received, with its size
					// measured by serializing it again.
					var byteCount = (ulong) TypeModelSerializer.Serialize(msg).Length;

					sentBytes += byteCount;
					sentMessages ++;
					recievedBytes += byteCount;
					recievedMessages ++;

					if (!messageSizes.ContainsKey(msg.msgType))
					{
						messageSizes.Add(msg.msgType, 0);
					}

					messageSizes[msg.msgType] += byteCount;
				}
				catch (Exception internalException)
				{
					OnError(internalException);
				}
			}
		}
	}
}
