/*
 * TCP client that replaces the chained asynchronous reads of AsyncTcpClient with a dedicated
 * receive thread, started once the connection completes. The thread polls the stream and
 * deserializes whole length-prefixed messages directly from it. For each message it runs the
 * internal message logic, then either calls OnMessage at once or queues the message for Update,
 * depending on messageCallbackInstantly. Sending, connecting and disconnecting are inherited.
 */
using System;
using System.Net.Sockets;
using System.Threading;
using TorlaNex.RocketBoy.Contracts;
using ProtoBuf;
using System.Runtime.CompilerServices;

namespace TorlaNex.RocketBoy.Client.Networking
{
	public class ThreadedTcpClient : AsyncTcpClient
	{
		[MethodImpl (MethodImplOptions.Synchronized)]
		protected override void OnEndConnect(IAsyncResult result)
		{
			try
			{
				TcpClient client = (TcpClient)result.AsyncState;
				client.EndConnect(result);
				mState = ConnectionState.Connected;

				Thread receiveThread = new Thread((obj) =>
				{
					RecieveThreaded();
				});

				receiveThread.Start();
			}
			catch (Exception e)
			{
				RaiseError(e);
				Disconnect();
			}
		}

		private void RecieveThreaded()
		{
			try
			{
				var ns = mClient.GetStream();

				while (!shuttingDown)
				{
					try
					{
						// DataAvailable only signals that some bytes are buffered. Deserialization
						// then keeps reading from the network stream until the whole frame has
						// arrived.
						while (ns.DataAvailable)
						{
							SerializedMessage msg = (SerializedMessage)TypeModelSerializer.Serializer.DeserializeWithLengthPrefix(
								ns, null, typeof(SerializedMessage), PrefixStyle.Base128, 0);

							if (msg != null)
							{
								PerformInternalMessageLogic(msg);

								if (messageCallbackInstantly)
								{
									try
									{
										OnMessage(msg);
									}
									catch (Exception internalException)
									{
										RaiseError(internalException);
									}
								}
								else
								{
									incomingMessageQueue.EnqueueSafe(msg);
								}

								if (debugInformation)
								{
									try
									{
										recievedMessages ++;
										// The size comes from serializing the message again,
										// because bytes are read straight from the stream and
										// never counted.
										recievedBytes += (ulong) TypeModelSerializer.Serialize (msg).Length;
									}
									catch (Exception internalException)
									{
										RaiseError(internalException);
									}
								}
							}
						}

						// A readable socket with nothing buffered means the peer closed the connection.
						if (mClient.Client.Poll(0, SelectMode.SelectRead) && mClient.Client.Available == 0)
						{
							break;
						}
					}
					catch (Exception internalException)
					{
						// Any error ends the loop. A generic fatal error is reported first, then
						// the original exception.
						RaiseError(new Exception("Fatal client error"));
						RaiseError(internalException);
						break;
					}

					// Sleeps 1 ms between polls so the loop does not spin while idle.
					Thread.Sleep(1);
				}
			}
			catch (Exception e)
			{
				RaiseError(e);
			}

			// Leaving the loop for any reason ends in Disconnect, which does nothing if the client
			// is already offline.
			Disconnect();
		}

		public ThreadedTcpClient()
		{
		}
	}
}
