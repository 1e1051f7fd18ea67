/*
 * These tests check the client transports against an in-process GameServer on 127.0.0.2. Port 0
 * lets the system pick the port, which each test reads back from server.port. Connect sets a fresh
 * list as OnMessage and waits for the Connect message. Request sends one message and waits for a
 * new reply of the same type. Pump calls Update every 5 ms until its condition holds, failing
 * after 10 seconds, because replies reach OnMessage only inside Update. Each test stops both
 * client and server in finally, even when an assert fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using TorlaNex.RocketBoy.Client.Networking;
using TorlaNex.RocketBoy.Contracts;
using TorlaNex.RocketBoy.Server;
using Xunit;

public class NetworkTests
{
    const string address = "127.0.0.2";

    public NetworkTests()
    {
        // xUnit builds a new instance for every test, so the serializer is set before each one,
        // ahead of any message being built or read.
        TypeModelSerializer.SetSerializer(new Serializer());
    }

    [Fact]
    public void AsyncTcpClientTalksToTheServer()
    {
        RunAgainstServer(new AsyncTcpClient());
    }

    [Fact]
    public void ThreadedTcpClientTalksToTheServer()
    {
        // ThreadedTcpClient goes through the same helper that AsyncTcpClient uses, so both face
        // identical checks.
        RunAgainstServer(new ThreadedTcpClient());
    }

    [Fact]
    public void AsyncTcpClientConnectsAgainAfterTheServerDropsIt()
    {
        var server = new GameServer(address, 0);
        server.Start();
        // IPv4 is forced to match the IPv4 address the server binds.
        var client = new AsyncTcpClient { GetSupportedAddressFamily = () => IPv6SupportType.IPv4 };
        try
        {
            Connect(client, server.port);
            Guid first = client.Session;
            server.Stop();
            // The client must notice the drop before the new server starts. The new server has a
            // new port, and connecting to it must yield a different session.
            Pump(client, () => !client.isConnected);
            server = new GameServer(address, 0);
            server.Start();
            var received = Connect(client, server.port);
            Assert.NotEqual(first, client.Session);
            // Two round trips: reading must go on past the first chunk of the new connection.
            Assert.NotNull(Request(client, received, MsgType.GetUniqueIdentifier, "a").GetData<string>());
            Assert.NotNull(Request(client, received, MsgType.GetUniqueIdentifier, "b").GetData<string>());
        }
        finally
        {
            client.Stop();
            server.Stop();
        }
    }

    [Fact]
    public void AsyncTcpClientReadsAReplyLongerThanItsBuffer()
    {
        var server = new GameServer(address, 0);
        server.Start();
        var client = new AsyncTcpClient { GetSupportedAddressFamily = () => IPv6SupportType.IPv4 };
        try
        {
            var received = Connect(client, server.port);
            // The 3000-character id must come back unchanged, so the client has to join a reply
            // spread over several reads.
            string id = new string('x', 3000);
            var reply = Request(client, received, MsgType.GetChatRoom, id);
            Assert.Equal(id, reply.GetData<ChatRoom>().id);
        }
        finally
        {
            client.Stop();
            server.Stop();
        }
    }

    [Fact]
    public void LoopbackClientEchoesOnUpdate()
    {
        var client = new LoopbackClient();
        var received = new List<SerializedMessage>();
        bool connected = false;
        client.OnConnected = () => connected = true;
        client.OnMessage = received.Add;
        client.Connect("127.0.0.1", 0);
        Assert.True(connected);
        client.SendMessage(client.CreateMessage(MsgType.GetUniqueIdentifier).SetData("device"));
        // SendMessage only queues the message. Update then delivers PLAYER_SESSION carrying the
        // session, and then the echo with that session as sender.
        Assert.Empty(received);
        client.Update();
        Assert.Equal(new[] { MsgType.PLAYER_SESSION, MsgType.GetUniqueIdentifier }, received.Select(q => q.msgType).ToArray());
        Assert.Equal(client.Session, received[0].GetData<Guid>());
        Assert.Equal(client.Session, received[1].senderId);
        Assert.Equal("device", received[1].GetData<string>());
    }

    static void RunAgainstServer(AsyncTcpClient client)
    {
        var server = new GameServer(address, 0);
        server.Start();
        client.GetSupportedAddressFamily = () => IPv6SupportType.IPv4;
        try
        {
            var received = Connect(client, server.port);
            Assert.NotEqual(Guid.Empty, client.Session);
            Assert.Equal(client.Session, received.First(q => q.msgType == MsgType.Connect).senderId);
            // ping and serverTime are checked only after both the PING and GetTime replies have
            // arrived.
            Pump(client, () => received.Any(q => q.msgType == MsgType.PING) && received.Any(q => q.msgType == MsgType.GetTime));
            Assert.InRange(client.ping, 0, 5000);
            Assert.InRange((client.serverTime - DateTime.UtcNow).TotalSeconds, -5, 5);
            var reply = Request(client, received, MsgType.GetGlobalGameState, null);
            // This client is the only connection, so the count is 1.
            Assert.Equal(1, reply.GetData<GlobalGameState>().playersOnline);
        }
        finally
        {
            client.Stop();
            server.Stop();
        }
    }

    static List<SerializedMessage> Connect(AsyncTcpClient client, int port)
    {
        var received = new List<SerializedMessage>();
        client.OnMessage = received.Add;
        client.Connect(address, port);
        // The first Update sends PING and GetTime, which are dropped until the socket is connected.
        SpinWait.SpinUntil(() => client.isConnected, 5000);
        Pump(client, () => received.Any(q => q.msgType == MsgType.Connect));
        return received;
    }

    static SerializedMessage Request(AsyncTcpClient client, List<SerializedMessage> received, MsgType type, object data)
    {
        // Counting earlier replies keeps an old one from ending the wait. For example, in the
        // reconnect test "a" waits for the count to pass 0 and "b" for it to pass 1.
        int before = received.Count(q => q.msgType == type);
        var msg = client.CreateMessage(type);
        // With null data the message goes without a payload, as GetGlobalGameState is sent.
        if (data != null)
        {
            msg.SetData(data);
        }
        client.SendMessage(msg);
        Pump(client, () => received.Count(q => q.msgType == type) > before);
        return received.Last(q => q.msgType == type);
    }

    static void Pump(AsyncTcpClient client, Func<bool> done)
    {
        // The deadline is fixed once, so a condition that never holds fails with "timed out" after
        // 10 seconds.
        DateTime end = DateTime.UtcNow.AddSeconds(10);
        while (!done())
        {
            Assert.True(DateTime.UtcNow < end, "timed out");
            client.Update();
            Thread.Sleep(5);
        }
    }
}
