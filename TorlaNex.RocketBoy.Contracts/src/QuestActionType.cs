namespace TorlaNex.RocketBoy.Contracts
{
    /// <summary>
    /// Kind of quest step; no member is named by the code.
    /// </summary>
    public enum QuestActionType
    {
    }
}
