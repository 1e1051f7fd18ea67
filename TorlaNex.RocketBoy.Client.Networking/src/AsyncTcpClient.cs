/*
 * TCP transport for AsyncClient built on the Begin/End asynchronous socket pattern. Start picks an
 * address family, configures the socket and begins connecting. OnEndConnect marks the client
 * Connected and starts the first read, and each OnEndRecieve re-arms the next read until a
 * zero-length read, an error or Disconnect ends the chain. Each message is framed as a Base128
 * length prefix followed by the serialized SerializedMessage. The bytes of a frame that straddles
 * two reads wait in previousRecieveBuffer until the rest arrives.
 */
using System;
using System.Net.Sockets;
using TorlaNex.RocketBoy.Contracts;
using System.IO;
using ProtoBuf;

namespace TorlaNex.RocketBoy.Client.Networking
{
	public class AsyncTcpClient : AsyncClient
	{
		/// <summary>
		/// Null after Disconnect. Start creates a new client on each connect.
		/// </summary>
		protected TcpClient mClient;

		protected byte[] recieveBuffer;
		/// <summary>
		/// The unconsumed tail of the previous read, a partial frame, which is prepended to the
		/// next read's bytes. It is null when everything was consumed.
		/// </summary>
		protected byte[] previousRecieveBuffer;

		/// <summary>
		/// Size of each read. Frames larger than this are assembled across several reads.
		/// </summary>
		protected int mBufferSize = 512;

		public AsyncTcpClient()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public override void Start()
		{
			IPv6SupportType ipStatus = IPv6SupportType.None;

			if (GetSupportedAddressFamily == null)
			{
				ipStatus = IPv6Detection.GetCurrentIpVersion();
			}
			else
			{
				ipStatus = GetSupportedAddressFamily.Invoke();
			}

			// Only a pure IPv6 result gets an IPv6 socket. Dual-stack and unknown results use
			// IPv4.
			switch (ipStatus)
			{
			    case IPv6SupportType.None:
			    case IPv6SupportType.IPv4:
			    case IPv6SupportType.IPv4and6:
			        {
			            mClient = new TcpClient(AddressFamily.InterNetwork);
			            break;
			        }

			    case IPv6SupportType.IPv6:
			        {
			            mClient = new TcpClient(AddressFamily.InterNetworkV6);
			            break;
			        }
			}

			mClient.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.KeepAlive, true);
			// NoDelay disables Nagle batching so small messages go out immediately. Linger off
			// makes Close return without waiting for unsent data.
			mClient.NoDelay = true;
			mClient.LingerState = new LingerOption (false, 0);
			mClient.SendTimeout = 5000;
			mClient.ReceiveTimeout = 5000;
			this.recieveBuffer = new byte[mBufferSize];

			mState = ConnectionState.Connecting;
			// The client is passed as async state so OnEndConnect completes the socket it started,
			// even if mClient is replaced later.
			mClient.BeginConnect(hostName, port, new AsyncCallback (OnEndConnect), mClient);
		}

		[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public override void Disconnect()
		{
			if (mState != ConnectionState.Offline)
			{
				mState = ConnectionState.Offline;
				shuttingDown = true;

				if (mClient != null)
				{
					try
					{
						// Close errors are ignored. Pending read or write callbacks then fail and
						// end in Disconnect, which is a no-op once Offline.
						mClient.GetStream().Close();
						mClient.Close();
					}
					catch (Exception)
					{
					}
				}

				mClient = null;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected override void OnEndConnect(IAsyncResult result)
		{
			try
			{
				TcpClient client = (TcpClient)result.AsyncState;
				client.EndConnect(result);
				mState = ConnectionState.Connected;
				// First read of the receive chain. Each OnEndRecieve starts the next one.
				client.GetStream().BeginRead(this.recieveBuffer, 0, recieveBuffer.Length, new AsyncCallback(OnEndRecieve), client);
			}
			catch (Exception e)
			{
				RaiseError(e);
				Disconnect();
			}
		}

		protected override void SendData(SerializedMessage msg)
		{
			try
			{
				// Messages sent while not connected are dropped without an error, including the
				// periodic PING and GetTime requests.
				if (isConnected)
				{
					using (MemoryStream ms = new MemoryStream())
					{
						// Writes a Base128 length prefix followed by the message, the same prefix
						// OnEndRecieve parses.
						TypeModelSerializer.Serializer.SerializeWithLengthPrefix(ms, msg, typeof(SerializedMessage), PrefixStyle.Base128, -1);
						byte[] data = ms.ToArray();
						mClient.GetStream().BeginWrite(data, 0, data.Length, new AsyncCallback(OnEndWrite), mClient);

						if (debugInformation)
						{
							try
							{
								sentBytes += (ulong)data.Length;
								sentMessages++;

								if (!messageSizes.ContainsKey(msg.msgType))
								{
									messageSizes.Add (msg.msgType, 0);
								}
								
								// Example: two 20-byte PING frames leave messageSizes[PING] at 40.
								messageSizes[msg.msgType] += (ulong)data.Length;
							}
							catch (Exception internalException)
							{
								RaiseError(internalException);
							}
						}
					}
				}
			}
			catch (Exception e)
			{
				RaiseError(e);
				Disconnect();
			}
		}

		protected override void OnEndWrite(IAsyncResult result)
		{
			TcpClient client = (TcpClient)result.AsyncState;
			try
			{
				client.GetStream().EndWrite(result);
			}
			catch (Exception e)
			{
				// A failed write is treated as a broken connection.
				RaiseError(e);
				Disconnect();
			}
		}

		protected override void OnEndRecieve(IAsyncResult result)
		{
			TcpClient client = (TcpClient)result.AsyncState;

			int dataSize = 0;

			try
			{
				dataSize = client.GetStream().EndRead(result);

				// EndRead returning 0 means the remote side closed the stream. Because dataSize
				// stays 0, the finally block starts no further read.
				if (dataSize <= 0)
				{
					Disconnect();
					return;
				}

				using (MemoryStream ms = new MemoryStream())
				{
					// Leftover bytes go first so that a frame split across reads is parsed as one.
					if (previousRecieveBuffer != null && previousRecieveBuffer.Length > 0)
					{
						ms.Write(previousRecieveBuffer, 0, previousRecieveBuffer.Length);
					}

					ms.Write(this.recieveBuffer, 0, dataSize);
					ms.Position = 0;

					int dataRead = 0;
					while (true)
					{
						long currentPos = ms.Position;

						int fieldNum;
						int bytesConsumed;
						int messageLength;
						bool foundKey;

						try
						{
							// Peeks at the length prefix. The finally block rewinds to the frame
							// start so Deserialize reads the prefix itself.
							messageLength = ProtoBuf.ProtoReader.ReadLengthPrefix(ms, false, PrefixStyle.Base128, out fieldNum, out bytesConsumed);
							foundKey = bytesConsumed > 0;
						}
						catch (EndOfStreamException)
						{
							break;
						}
						finally
						{
							ms.Seek(currentPos, SeekOrigin.Begin);
						}

						// A frame is parsed only when its prefix and whole body are present.
						// Example: 3 leftover bytes plus 512 read gives 515. Frames of 200 and 250
						// bytes (prefix included) are parsed, dataRead becomes 450, and the last
						// 65 bytes are kept for the next read.
						if (foundKey && ms.Position + bytesConsumed + messageLength <= ms.Length)
						{
							SerializedMessage msg = TypeModelSerializer.Deserialize<SerializedMessage>(ms, PrefixStyle.Base128);

							if (msg != null)
							{
								PerformInternalMessageLogic(msg);
								incomingMessageQueue.EnqueueSafe(msg);
								dataRead += bytesConsumed + messageLength;

								if (debugInformation)
								{
									try
									{
										recievedMessages ++;
									}
									catch (Exception internalException)
									{
										RaiseError(internalException);
									}
								}
							}
							else
							{
								break;
							}
						}
						else
						{
							break;
						}
					}

					if (debugInformation)
					{
						// Counts only the bytes of complete frames. Leftover bytes are counted
						// when their frame completes.
						recievedBytes += (ulong) dataRead;
					}

					if (dataRead < ms.Length)
					{
						previousRecieveBuffer = new byte[ms.Length - dataRead];
						ms.Seek(dataRead, SeekOrigin.Begin);
						ms.Read(previousRecieveBuffer, 0, previousRecieveBuffer.Length);
					}
					else
					{
						previousRecieveBuffer = null;
					}
				}
			}
			catch (Exception e)
			{
				if (dataSize <= 0)
				{
					Disconnect ();
				}
				else
				{
					RaiseError(e);
					// After a parse error the leftover is discarded, so the next read starts from
					// fresh bytes only.
					previousRecieveBuffer = null;
				}
			}
			finally
			{
				try
				{
					// A new read starts only after data was received and no Disconnect has
					// happened, which ends the chain on close or shutdown.
					if (dataSize > 0 && !this.shuttingDown)
					{
						// The buffer is cleared before reuse. Only the first dataSize bytes of any
						// read are ever copied out.
						for (int i = 0; i < this.recieveBuffer.Length; i ++)
						{
							this.recieveBuffer[i] = 0;
						}

						client.GetStream().BeginRead(this.recieveBuffer, 0, this.recieveBuffer.Length, new AsyncCallback(OnEndRecieve), client);
					}
				}
				catch (Exception e)
				{
					RaiseError(e);
					Disconnect();
				}

				if (messageCallbackInstantly)
				{
					// With messageCallbackInstantly set, handlers run here on the I/O callback
					// thread instead of in Update.
					while (incomingMessageQueue.CountSafe > 0)
					{
						try
						{
							OnMessage(incomingMessageQueue.DequeueSafe());
						}
						catch (Exception internalException)
						{
							RaiseError(internalException);
						}
					}
				}
			}
		}
	}
}
