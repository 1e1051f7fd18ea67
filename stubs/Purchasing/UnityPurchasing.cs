// Stand-in for Unity IAP (UnityEngine.Purchasing): starts the stand-in store, which takes no payment.
namespace UnityEngine.Purchasing
{
    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var products = new Product[builder.products.Count];
            for (int i = 0; i < products.Length; i++)
            {
                products[i] = new Product(builder.products[i]);
            }
            var store = new StandInStore(listener, new ProductCollection(products));
            listener.OnInitialized(store, store);
        }
    }
}
