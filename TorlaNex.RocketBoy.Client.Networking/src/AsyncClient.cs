/*
 * Base client that tracks connection state, queues incoming messages and keeps ping and
 * server-clock estimates, while subclasses supply the transport through the empty virtual Start,
 * SendData and callback hooks. Transport callbacks on other threads change mState and enqueue
 * messages. Update, which the owner calls repeatedly, compares mState with mPreviousState to raise
 * OnConnected or OnDisconnected, drains the queue into OnMessage and schedules PING and GetTime
 * requests. IPv6Detection probes which address families can reach the network so that a transport
 * can pick a socket family.
 */
using System;
using TorlaNex.RocketBoy.Contracts;
using TorlaNex.RocketBoy.Utilities;
using System.Runtime.CompilerServices;

namespace TorlaNex.RocketBoy.Client.Networking
{
	public class AsyncClient : IRBClient
	{
		protected string hostName;
		protected int port;
		/// <summary>
		/// Disconnect sets this and Connect clears it. Subclass receive paths check it to stop
		/// re-arming reads.
		/// </summary>
		protected bool shuttingDown;
		/// <summary>
		/// Time of the last PING request, and on the next line the last GetTime request. Both start
		/// at DateTime.MinValue, so the first Update sends each request immediately.
		/// </summary>
		protected DateTime lastPingRequest;
		protected DateTime lastServerTimeRequest;
		/// <summary>
		/// Server clock minus local UTC clock, set from each GetTime reply. It stays zero until the
		/// first reply, so until then serverTime equals local UTC.
		/// </summary>
		protected TimeSpan localTimeOffset;

		/// <summary>
		/// Receive callbacks on other threads fill this queue, and Update drains it unless
		/// messageCallbackInstantly is set.
		/// </summary>
		protected ThreadSafeQueue<SerializedMessage> incomingMessageQueue = new ThreadSafeQueue<SerializedMessage>();

		protected ConnectionState mState = ConnectionState.Offline;
		/// <summary>
		/// The last state Update has reported. When it differs from mState, a state event is
		/// raised.
		/// </summary>
		protected ConnectionState mPreviousState = ConnectionState.Offline;

		public bool debugInformation { get; set; }
		public bool isConnected { get { return mState == ConnectionState.Connected; } }

		public ulong sentBytes { get; set; }
		public ulong recievedBytes { get; set; }
		public ulong sentMessages { get; set; }
		public ulong recievedMessages { get; set; }

		/// <summary>
		/// When true, Update leaves the queue alone and the transport delivers messages from its
		/// own receive path.
		/// </summary>
		public bool messageCallbackInstantly { get; set; }

		public int ping { get; set; }

		public DateTime serverTime { get { return DateTime.UtcNow + localTimeOffset; } }

		public Guid Session { get; set; }

		/// <summary>
		/// Byte totals per message type. Transports fill these only while debugInformation is on.
		/// </summary>
		public ThreadSafeDictionary<MsgType, ulong> messageSizes { get; set; }

		public Action OnConnected { get; set; }

		public Action OnDisconnected { get; set; }

		public Action<string> OnDebugMessage { get; set; }

		public Action<SerializedMessage> OnMessage { get; set; }

		public Action<Exception> OnError { get; set; }

		/// <summary>
		/// Optional replacement for the address-family probe. When it is null, the TCP transport
		/// calls IPv6Detection.GetCurrentIpVersion, which blocks on two synchronous pings.
		/// </summary>
		public Func<IPv6SupportType> GetSupportedAddressFamily { get; set; }

		public AsyncClient()
		{
			Session = Guid.Empty;

			// Installs no-op handlers so every On* delegate can be invoked without a null check.
			ResetEvents();

			messageSizes = new ThreadSafeDictionary<MsgType, ulong>();
		}

		public virtual void Connect(string host, int port)
		{
			try
			{
				hostName = host;
				this.port = port;

				// Both fields are set to Connecting so Update raises no event for this step. The
				// next transition, to Connected or Offline, is the one that gets reported.
				mState = ConnectionState.Connecting;
				mPreviousState = ConnectionState.Connecting;
				shuttingDown = false;
				this.Start();
			}
			catch (Exception e)
			{
				// mPreviousState stays Connecting, so the next Update sees Offline and raises
				// OnDisconnected.
				OnError(e);
				mState = ConnectionState.Offline;
			}
		}

		/// <summary>
		/// Synchronized methods lock on the instance, so Start, Update, Disconnect and OnEndConnect
		/// cannot overlap on one client.
		/// </summary>
		[MethodImpl (MethodImplOptions.Synchronized)]
		public virtual void Start()
		{
		}

		[MethodImpl (MethodImplOptions.Synchronized)]
		public virtual void Update()
		{
			// Example: OnEndConnect sets mState to Connected on a socket thread. The next Update
			// sees Connected != Connecting and calls OnConnected on the caller's thread.
			if (mState != mPreviousState)
			{
				mPreviousState = mState;
				RaiseStateChanged(mState);
			}

			while (!messageCallbackInstantly && incomingMessageQueue.Count > 0)
			{
				SerializedMessage msg = incomingMessageQueue.DequeueSafe();

				// A throwing handler is reported through OnError, and the loop continues with the
				// next message.
				try
				{
					OnMessage(msg);
				}
				catch (Exception internalException)
				{
					RaiseError(internalException);
				}
			}

			// Every 5 seconds a PING carrying the current UTC time as a binary long is sent. When
			// a PING arrives, PerformInternalMessageLogic subtracts its timestamp from the current
			// time.
			if ((DateTime.UtcNow - lastPingRequest).TotalSeconds > 5)
			{
				lastPingRequest = DateTime.UtcNow;
				SerializedMessage msg = CreateMessage(MsgType.PING);
				msg.SetData(DateTime.UtcNow.ToBinary());
				SendMessage(msg);
			}

			// Every 30 seconds a GetTime request refreshes localTimeOffset.
			if ((DateTime.UtcNow - lastServerTimeRequest).TotalSeconds > 30)
			{
				lastServerTimeRequest = DateTime.UtcNow;
				SerializedMessage msg = CreateMessage(MsgType.GetTime);
				SendMessage(msg);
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

		public virtual void Stop()
		{
			Disconnect();
			// Update runs after Disconnect so that the Offline transition raises OnDisconnected
			// before ResetEvents replaces the handlers.
			Update();
			ResetEvents();
		}

		[MethodImpl (MethodImplOptions.Synchronized)]
		public virtual void Disconnect()
		{
			// Disconnecting a client that is already offline does nothing and leaves shuttingDown
			// unchanged.
			if (mState != ConnectionState.Offline)
			{
				mState = ConnectionState.Offline;
				shuttingDown = true;
			}
		}

		public virtual SerializedMessage CreateMessage(MsgType type)
		{
			return new SerializedMessage(type);
		}

		public virtual void SendMessage(SerializedMessage msg)
		{
			this.SendData(msg);
		}

		[MethodImpl (MethodImplOptions.Synchronized)]
		protected virtual void OnEndConnect(IAsyncResult result)
		{
		}

		protected virtual void SendData(SerializedMessage msg)
		{
		}

		protected virtual void OnEndWrite(IAsyncResult result)
		{
		}

		protected virtual void OnEndRecieve(IAsyncResult result)
		{
		}

		/// <summary>
		/// Transports call this for each received message before it is queued or delivered.
		/// Session, clock offset and ping therefore update even if the owner is slow to call
		/// Update.
		/// </summary>
		protected virtual void PerformInternalMessageLogic(SerializedMessage msg)
		{
			try
			{
				switch (msg.msgType)
				{
					case MsgType.PLAYER_SESSION:
						{
							Session = msg.senderId;
							break;
						}
					case MsgType.GetTime:
						{
							DateTime newServerTime = DateTime.FromBinary(msg.GetData<long>());
							// Example: a reply of 12:00:10 received at local 12:00:00 gives an
							// offset of +10 s, and serverTime then returns local time plus 10 s.
							localTimeOffset = newServerTime - DateTime.UtcNow;
							ApplicationLogger.Log (string.Format("Server time is {0}, localoffset is {1}, serverTime={2}", newServerTime, localTimeOffset, serverTime));
							break;
						}
					case MsgType.PING:
						{
							// Example: a PING stamped 12:00:00.000 that arrives at 12:00:00.080
							// sets ping to 80.
							ping = (int) ((DateTime.UtcNow - DateTime.FromBinary(msg.GetData<long>())).TotalMilliseconds);
							break;
						}
				}
			}
			catch (Exception e)
			{
				// A malformed payload is reported through OnError instead of escaping into the
				// receive path.
				RaiseError(e);
			}
		}

		protected virtual void RaiseStateChanged(ConnectionState state)
		{
			// Only Connected and Offline raise events. Connecting produces just the debug message.
			OnDebugMessage("StateChanged: " + state);
		    switch (state)
		    {
		        case ConnectionState.Connected:
		            {
		                OnConnected();
		                break;
		            }
		        case ConnectionState.Offline:
		            {
		                OnDisconnected();
		                break;
		            }
		    }
		}

		protected virtual void RaiseError(Exception e)
		{
			OnError(e);
		}
	}

	/// <summary>
	/// Probes connectivity with one synchronous ping per family, each with a 5 ms timeout, and maps
	/// the two outcomes to an IPv6SupportType.
	/// </summary>
	public static class IPv6Detection
	{
		public static IPv6SupportType GetCurrentIpVersion()
		{
			try
			{
				bool IPv4Support = false;
				bool IPv6Support = false;

				try
				{
					using (var ping = new System.Net.NetworkInformation.Ping())
					{
						ping.Send("2001:4860:4860::8888", 5);
					}
					ApplicationLogger.Log("IPv6 ping OK");

					// Support is recorded as soon as Send returns without an exception.
					IPv6Support = true;
				}
				catch (Exception e)
				{
					ApplicationLogger.Log ("IPv6 ping FAILED");
					ApplicationLogger.LogException (e);
				}

				try
				{
					using (var ping = new System.Net.NetworkInformation.Ping())
					{
						ping.Send("8.8.8.8", 5);
					}

					ApplicationLogger.Log ("IPv4 ping OK");
					
					IPv4Support = true;
				}
				catch (Exception e)
				{
					ApplicationLogger.Log ("IPv4 ping FAILED");
					ApplicationLogger.LogException (e);
				}

				if (IPv4Support && IPv6Support)
				{
					return IPv6SupportType.IPv4and6;
				}
				else if (!IPv4Support && IPv6Support)
				{
					return IPv6SupportType.IPv6;
				}
				else if (IPv4Support && !IPv6Support)
				{
					return IPv6SupportType.IPv4;
				}
				// Neither probe succeeded.
				return IPv6SupportType.None;
			}
			catch (Exception e)
			{
				ApplicationLogger.LogException (e);
				// Any other failure is treated as having no connectivity.
				return IPv6SupportType.None;
			}
		}
	}
}
