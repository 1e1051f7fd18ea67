using System;

using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts.AbilitySystem
{
    /// <summary>
    /// Which units a targeter may pick; tested one flag at a time.
    /// </summary>
    [Flags]
    [ProtoContract(EnumPassthru = true)]
    public enum DataDrivenAbilityTargetFlag
    {
        Default = 1 << 0,
        NeverBots = 1 << 1,
        ShouldTargetBosses = 1 << 2,
        ShouldTargetDead = 1 << 3,
        ShouldTargetImmune = 1 << 4,
        ShouldTargetNonBosses = 1 << 5,
        TargetPlayers = 1 << 6,
        TargetSelfTeam = 1 << 7
    }
}
