// Stand-in for Unity IAP (UnityEngine.Purchasing): the store's products.
namespace UnityEngine.Purchasing
{
    public class ProductCollection
    {
        internal ProductCollection(Product[] all)
        {
            this.all = all;
        }

        public Product[] all { get; private set; }

        public Product WithID(string id)
        {
            foreach (var product in all)
            {
                if (product.definition.id == id)
                {
                    return product;
                }
            }
            return null;
        }
    }
}
