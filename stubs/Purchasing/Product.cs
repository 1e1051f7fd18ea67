// Stand-in for Unity IAP (UnityEngine.Purchasing): a product of the store.
namespace UnityEngine.Purchasing
{
    public class Product
    {
        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
            metadata = new ProductMetadata();
            // Always true here; Unity IAP sets it from the store's product data.
            availableToPurchase = true;
        }

        public ProductDefinition definition { get; private set; }

        public ProductMetadata metadata { get; private set; }

        public bool availableToPurchase { get; private set; }

        public string receipt { get; internal set; }

        public string transactionID { get; internal set; }
    }
}
