/*
 * Leaderboard kinds numbered 0 to 3, from unit to loot.
 */
namespace TorlaNex.RocketBoy.Contracts
{
    public enum LeaderboardType
    {
        Unit = 0,
        HumanUnitKill = 1,
        Wins = 2,
        Loot = 3
    }
}
