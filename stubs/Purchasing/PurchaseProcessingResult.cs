// Stand-in for Unity IAP (UnityEngine.Purchasing): the game's answer to ProcessPurchase.
namespace UnityEngine.Purchasing
{
    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }
}
