// Stand-in for Unity IAP (UnityEngine.Purchasing.Security): a receipt the stand-in store issued for a test's paid purchase.
using System;

namespace UnityEngine.Purchasing.Security
{
    internal class StandInPurchaseReceipt : IPurchaseReceipt
    {
        public string transactionID { get; set; }

        public string productID { get; set; }

        public DateTime purchaseDate { get; set; }
    }
}
