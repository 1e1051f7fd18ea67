// Stand-in for Unity IAP (UnityEngine.Purchasing): why initialization failed.
namespace UnityEngine.Purchasing
{
    public enum InitializationFailureReason
    {
        PurchasingUnavailable,
        NoProductsAvailable,
        AppNotKnown
    }
}
