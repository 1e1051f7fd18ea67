/*
 * Connection stages, numbered 0 to 2 from offline to connected.
 */
namespace TorlaNex.RocketBoy.Contracts
{
    public enum ConnectionState
    {
        Offline = 0,
        Connecting = 1,
        Connected = 2
    }
}
