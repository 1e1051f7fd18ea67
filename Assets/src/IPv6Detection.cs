/*
 * Probes IPv6 and IPv4 reachability at startup by pinging one public IPv6 address and one public
 * IPv4 address, then publishes the outcome through Result, with IsComplete as the ready flag. The
 * work runs in a per-frame callback handed to ThreadedDelegate.ExecuteUpdateLoop. That callback
 * returns true while either ping is still pending inside a three-second window, and false once it
 * has stored a verdict. Result stays None until IsComplete is set, so readers should check
 * IsComplete first.
 */
using UnityEngine;
using TorlaNex.RocketBoy.Client.Networking;

public static class IPv6Detection
{
    public static IPv6SupportType Result { get; set; }
    public static bool IsComplete { get; set; }

    /// <summary>
    /// Unity invokes this automatically when the game loads, so no caller is needed.
    /// </summary>
    [RuntimeInitializeOnLoadMethod]
    public static void GetCurrentIpVersion()
    {
        // Testing missions skip the network probe and report None at once, already marked
        // complete.
        if (Game.testingMission)
        {
            Result = IPv6SupportType.None;
            IsComplete = true;
            return;
        }
        Result = IPv6SupportType.None;
        try
        {
            var ipv6Ping = new Ping("2001:4860:4860::8888");
            var ipv4Ping = new Ping("8.8.8.8");
            // Deadline in game time; for example, a probe started at Time.time 10 gives up after
            // 13.
            var timeout = Time.time + 3.0f;
            try
            {
                ThreadedDelegate.ExecuteUpdateLoop(() =>
                {
                    if (!ipv4Ping.isDone || !ipv6Ping.isDone)
                    {
                        if (Time.time < timeout)
                        {
                            return true;
                        }
                    }

                    // Reached once both pings have finished or the deadline has passed; past the
                    // deadline the result is None even if one of the pings did finish.
                    if (Time.time > timeout)
                    {
                        GLog.Log(GLogCategory.Network, "IPv6Detection timed out");
                        Result = IPv6SupportType.None;
                        IsComplete = true;
                        return false;
                    }

                    // Each address family is classified only by whether its ping time is above 3.
                    // Both above gives IPv4and6; neither above gives None.
                    if (ipv6Ping.time > 3 && ipv4Ping.time > 3)
                    {
                        Result = IPv6SupportType.IPv4and6;
                    }
                    else if (ipv6Ping.time > 3 && ipv4Ping.time <= 3)
                    {
                        Result = IPv6SupportType.IPv6;
                        GLog.Log(GLogCategory.Network, "IPv4 test failed");
                    }
                    else if (ipv4Ping.time > 3 && ipv6Ping.time <= 3)
                    {
                        Result = IPv6SupportType.IPv4;
                        GLog.Log(GLogCategory.Network, "IPv6 test failed");
                    }
                    else
                    {
                        Result = IPv6SupportType.None;
                    }
                    GLog.LogFormat(GLogCategory.Network, "Connection supports: {0}", Result);
                    IsComplete = true;
                    return false;

                });
            }
            catch
            {
                Result = IPv6SupportType.None;
                IsComplete = true;
            }
        }
        catch
        {
            Result = IPv6SupportType.None;
            IsComplete = true;
        }
    }
}
