namespace TorlaNex.RocketBoy.Contracts
{
    /// <summary>
    /// Sign-in networks; keys of a player's linked account ids.
    /// </summary>
    public enum ThirdPartyIdentifiers
    {
        None = 0,
        Guest = 1,
        Facebook = 2,
        Google = 3,
        GameCenter = 4,
        NONE = None,
        GooglePlayGames = Google,
        Gamecenter = GameCenter
    }
}
