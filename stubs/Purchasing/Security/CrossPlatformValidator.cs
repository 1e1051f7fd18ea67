// Stand-in for Unity IAP (UnityEngine.Purchasing.Security): the receipt validator. It refuses every
// receipt except one the stand-in store issued for a purchase a test marked paid.
using System;

namespace UnityEngine.Purchasing.Security
{
    public class CrossPlatformValidator
    {
        public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId)
        {
        }

        public IPurchaseReceipt[] Validate(string unityIAPReceipt)
        {
            var product = StandInStore.FindIssuedReceipt(unityIAPReceipt);
            if (product == null)
            {
                throw new IAPSecurityException("Receipt refused by the stand-in validator");
            }
            return new IPurchaseReceipt[]
            {
                new StandInPurchaseReceipt
                {
                    transactionID = product.transactionID,
                    productID = product.definition.id,
                    purchaseDate = DateTime.UtcNow
                }
            };
        }
    }
}
