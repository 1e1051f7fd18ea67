using System;
using TorlaNex.RocketBoy.Contracts;
/// <summary>
/// Marks a method for invocation via RPC over the network.
/// </summary>
[AttributeUsage(AttributeTargets.Method)]
public class NetRPC : Attribute
{
    /// <summary>
    /// A Flags enum, so modes can be combined with bitwise OR.
    /// </summary>
    [Flags]
    public enum NetRPCMode
    {
        All = 1,
        Others = 2,
        LocalInstantly = 4,
        OwnerOnly = 8,
        InstanceID = 16
    }


    public NetRPCMode mode = NetRPCMode.All;

    /// <summary>
    /// A method marked without arguments is sent to all.
    /// </summary>
    public NetRPC()
    {
        this.mode = NetRPCMode.All;
    }

    public NetRPC(NetRPCMode mode)
    {
        this.mode = mode;
    }
}
