namespace TorlaNex.RocketBoy.Contracts
{
    /// <summary>
    /// Difficulty of a level; no member is named by the code.
    /// </summary>
    public enum LevelDifficulty
    {
    }
}
