/*
 * Feeds network diagnostics into OnGUIModularDebugger as text modules grouped under "Net": client
 * traffic counters and rates, per-message-type sizes, room state, and one module per player in the
 * current room. Every module it registers is tracked in mods so they can be removed together.
 * OnDisable tears them down and OnEnable rebuilds them, and that pair reruns whenever a player or
 * the local client joins or leaves a room, so the per-player modules match the room. The object
 * survives scene loads and drops its event subscriptions when destroyed.
 */
using System.Collections.Generic;
using System.Text;
using TorlaNex.RocketBoy.Client.Networking;
using TorlaNex.RocketBoy.Contracts;
using UnityEngine;
using UnityEngine.UI;


public class NetDebugger : MonoBehaviour
{
    /// <summary>
    /// Time after which DrawClientStats next samples the byte counters; the last* fields hold the
    /// totals at that sample, and the bps* fields hold the difference over the last second.
    /// </summary>
    float nextDataCheck = 0;
    ulong lastBytesSent, lastBytesRecieved;
    ulong bpsSent, bpsRecieved;
    GUIStyle style;
    List<OnGUIModularDebugger.Module> mods = new List<OnGUIModularDebugger.Module>();
    void Start()
    {
        DontDestroyOnLoad(gameObject);
        // Unity has already run OnEnable before Start, so removing first keeps the rebuild from
        // registering every module twice.
        OnDisable();
        OnEnable();

        // Any change in room membership rebuilds all modules, so player entries are added or
        // dropped to match.
        Game.GameMessageDelegate reopen = msg =>
        {
            OnDisable();
            OnEnable();
        };
        Game.Subscribe(GameEvent.PlayerJoinedRoom, reopen, this);
        Game.Subscribe(GameEvent.PlayerLeftRoom, reopen, this);
        Game.Subscribe(GameEvent.LeftRoom, reopen, this);
        Game.Subscribe(GameEvent.JoinedRoom, reopen, this);
    }

    void OnDestroy()
    {
        Game.UnsubscribeAll(this);
    }

    void OnEnable()
    {
        // The style is built only once, because OnEnable runs again on every rebuild.
        if (style == null)
        {
            style = new GUIStyle();
            style.padding = new RectOffset(0, 0, -2, -2);
            style.border = new RectOffset();
            style.fontStyle = FontStyle.Bold;
            style.normal.textColor = Color.white;
        }

        mods.Add(OnGUIModularDebugger.AddModule("Client Stats", DrawClientStats, "Net"));
        mods.Add(OnGUIModularDebugger.AddModule("Message Stats", DrawMessageSizes, "Net"));
        mods.Add(OnGUIModularDebugger.AddModule("Net Room Stats", DrawFull, "Net"));
        
        if(NetService.inRoom)
        {
            foreach(var kvp in NetService.room.playerData)
            {
                var player = kvp.Value;
                var name = player.GetProperty<string>(PlayerProperty.playerName);
                // Players without a name property are listed by their numeric id.
                if(string.IsNullOrEmpty(name))
                {
                    name = player.playerId.ToString();
                }
                // The lambda captures this iteration's player, so each module keeps drawing its
                // own player.
                mods.Add(OnGUIModularDebugger.AddModule(name, sb => DrawPlayer(sb, player), "Net"));
            }
        }
    }

    void OnDisable()
    {
        // After removal the list is cleared so the next OnEnable starts from empty.
        for(var i = 0; i < mods.Count; i++)
        {
            OnGUIModularDebugger.RemoveModule(mods[i]);
        }
        mods.Clear();
    }

    void DrawFull(StringBuilder sb)
    {
        sb.AppendLine(string.Format("Internet Reachability: {0}", Application.internetReachability));
        sb.AppendLine(string.Format("NetService Client: {0}", NetService.Instance));
        sb.AppendLine(string.Format("Client Type: {0}", NetService.Instance != null ? NetService.Instance.netClient.GetType().Name : null));
        sb.AppendLine(string.Format("Session Id: {0}", NetService.Instance != null ? NetService.Instance.netClient.Session.ToString() : null));
        sb.AppendLine(string.Format("Room Id: {0}", NetService.inRoom ? NetService.room.missionId.ToString() : null));
        if (NetService.inRoom)
        {
            sb.AppendLine(string.Format("IsHost: {0}", Game.isHost));
            sb.AppendLine("Room Properties:");
            foreach (var kvp in NetService.room.properties)
            {
                sb.AppendLine(string.Format("\t{0} = {1}", kvp.Key, NetService.room.GetProperty<object>(kvp.Key)));
            }
        }
    }

    void DrawPlayer(StringBuilder sb, NetRoomPlayerData player)
    {
        sb.AppendLine(string.Format("Player Id: {0}", player.playerId));
        sb.AppendLine("Properties:");
        foreach (var kvp in player.properties)
        {
            sb.AppendLine(string.Format("{0} = {1}", kvp.Key, kvp.Value.data));
        }
    }

    void DrawClientStats(StringBuilder sb)
    {
        if (NetService.Instance != null && NetService.Instance.netClient.isConnected)
        {
            var client = NetService.Instance.netClient;

            // Rates are resampled at most once per second; for example, a total going from 3000 to
            // 5000 bytes gives bpsSent 2000, shown as 16000bps, 16kbps and 0mbps through integer
            // division by 1000.
            if (Time.time > nextDataCheck)
            {
                bpsSent = client.sentBytes - lastBytesSent;
                bpsRecieved = client.recievedBytes - lastBytesRecieved;
                lastBytesSent = client.sentBytes;
                lastBytesRecieved = client.recievedBytes;
                nextDataCheck = Time.time + 1;
            }

            sb.AppendLine(string.Format("Ping: {0}ms", client.ping));
            sb.AppendLine(string.Format("Messages Sent: {0}", client.sentMessages));
            sb.AppendLine(string.Format("Messages Recieved: {0}", client.recievedMessages));
            sb.AppendLine(string.Format("Bytes Sent: {0}B {1}KB {2}MB", client.sentBytes, client.sentBytes / 1000, client.sentBytes / 1000000));
            sb.AppendLine(string.Format("Bytes Recieved: {0}B {1}KB {2}MB", client.recievedBytes, client.recievedBytes / 1000, client.recievedBytes / 1000000));
            // Per-second byte counts are multiplied by 8 so the rate is shown in bits.
            sb.AppendLine(string.Format("Data Send Rate: {0}bps {1}kbps {2}mbps", bpsSent * 8, (bpsSent * 8) / 1000, (bpsSent * 8) / 1000000));
            sb.AppendLine(string.Format("Data Recieve Rate: {0}bps {1}kbps {2}mbps", bpsRecieved * 8, (bpsRecieved * 8) / 1000, (bpsRecieved * 8) / 1000000));
        }
    }

    void DrawMessageSizes(StringBuilder sb)
    {
        if (NetService.Instance != null)
        {
            var client = NetService.Instance.netClient;
            // messageSizes is cast to a dictionary; if the cast or the enumeration throws, the
            // exception is swallowed and the section is left empty.
            try
            {
                foreach (var kvp in (Dictionary<MsgType, ulong>)client.messageSizes)
                {
                    sb.AppendLine(string.Format("{0}: {1}B {2}KB {3}MB", kvp.Key, kvp.Value, kvp.Value / 1000, kvp.Value / 1000000));
                }
            }
            catch { }
        }
    }
}
