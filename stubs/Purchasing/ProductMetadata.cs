// Stand-in for Unity IAP (UnityEngine.Purchasing): a product's store price; no store answers, so it is zero.
namespace UnityEngine.Purchasing
{
    public class ProductMetadata
    {
        public decimal localizedPrice { get; private set; }

        public string localizedPriceString { get; private set; }

        public string isoCurrencyCode { get; private set; }

        internal ProductMetadata()
        {
            localizedPrice = 0m;
            localizedPriceString = "$0.00";
            isoCurrencyCode = "USD";
        }
    }
}
