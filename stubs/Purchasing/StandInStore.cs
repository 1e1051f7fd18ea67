// Stand-in for Unity IAP (UnityEngine.Purchasing): the store behind the controller. It takes no payment:
// a purchase fails as unavailable unless a test has called TestOnlyMarkNextPurchasePaid for the product.
using System;
using System.Collections.Generic;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing
{
    public class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions
    {
        private static readonly HashSet<string> paidByTest = new HashSet<string>();
        private static readonly Dictionary<string, Product> issuedReceipts = new Dictionary<string, Product>();
        private static int transactionCount;

        private readonly IStoreListener listener;

        internal StandInStore(IStoreListener listener, ProductCollection products)
        {
            this.listener = listener;
            this.products = products;
        }

        public ProductCollection products { get; private set; }

        /// <summary>
        /// Test only: the next purchase of this product completes as paid, with a receipt that the
        /// stand-in validator accepts. Nothing else marks a purchase paid.
        /// </summary>
        public static void TestOnlyMarkNextPurchasePaid(string productId)
        {
            paidByTest.Add(productId);
        }

        internal static Product FindIssuedReceipt(string receipt)
        {
            Product product;
            return receipt != null && issuedReceipts.TryGetValue(receipt, out product) ? product : null;
        }

        public void InitiatePurchase(Product product)
        {
            if (!paidByTest.Remove(product.definition.id))
            {
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PurchasingUnavailable);
                return;
            }
            transactionCount++;
            product.transactionID = "StandIn." + transactionCount;
            product.receipt = "{\"Store\":\"StandIn\",\"TransactionID\":\"" + product.transactionID + "\",\"Payload\":\"\"}";
            issuedReceipts[product.receipt] = product;
            listener.ProcessPurchase(new PurchaseEventArgs(product));
        }

        public void ConfirmPendingPurchase(Product product)
        {
        }

        public T GetExtension<T>() where T : IStoreExtension
        {
            return this is T ? (T)(object)this : default(T);
        }

        public void RestoreTransactions(Action<bool> callback)
        {
            callback(false);
        }
    }
}
