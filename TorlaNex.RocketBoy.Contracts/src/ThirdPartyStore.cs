/*
 * The three app stores, as values 0 to 2 in that order.
 */
namespace TorlaNex.RocketBoy.Contracts
{
    public enum ThirdPartyStore
    {
        AppStore = 0,
        GooglePlayStore = 1,
        AmazonStore = 2
    }
}
