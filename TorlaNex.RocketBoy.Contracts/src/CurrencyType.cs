namespace TorlaNex.RocketBoy.Contracts
{
    /// <summary>
    /// Three currencies and ad views. The code spells each several ways; those names share one
    /// value.
    /// </summary>
    public enum CurrencyType
    {
        Currency1 = 0,
        Currency2 = 1,
        Currency3 = 2,
        Ad = 3,
        Soft = Currency1,
        SOFT = Currency1,
        SoftCurrency = Currency1,
        Coin = Currency1,
        Coins = Currency1,
        PREMIUM_SOFT = Currency2,
        Hard = Currency3,
        HARD = Currency3,
        HardCurrency = Currency3,
        GSM = Currency3,
        Gems = Currency3,
        Crystal = Currency3,
        Money = Currency3,
        AD_VIDEO = Ad,
        ShowAd = Ad
    }
}
