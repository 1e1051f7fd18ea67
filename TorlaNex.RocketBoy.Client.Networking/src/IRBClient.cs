/*
 * Contract shared by the TCP and loopback clients: connection control, message creation and
 * sending, debug traffic counters, ping and server-time estimates, and the On* callbacks the owner
 * assigns.
 */
using System;
using TorlaNex.RocketBoy.Contracts;
using TorlaNex.RocketBoy.Utilities;

namespace TorlaNex.RocketBoy.Client.Networking
{
	public interface IRBClient
	{
		bool debugInformation { get; set; }

		bool isConnected { get; }

		ulong sentBytes { get; set; }
		ulong recievedBytes { get; set; }
		ulong sentMessages { get; set; }
		ulong recievedMessages { get; set; }

		bool messageCallbackInstantly { get; set; }

		int ping { get; set; }

		DateTime serverTime { get; }

		Guid Session { get; set; }

		Action OnConnected { get; set; }
		Action OnDisconnected { get; set; }
		Action<string> OnDebugMessage { get; set; }
		Action<SerializedMessage> OnMessage { get; set; }
		Action<Exception> OnError { get; set; }

		ThreadSafeDictionary<MsgType, ulong> messageSizes { get; set; }

		void Connect(string host, int port);

		void Start();
		void Stop();
		/// <summary>
		/// Both clients deliver queued messages from Update, so the owner calls it repeatedly.
		/// </summary>
		void Update();

		void ResetEvents();

		SerializedMessage CreateMessage(MsgType type);
		void SendMessage(SerializedMessage msg);
	}
}
