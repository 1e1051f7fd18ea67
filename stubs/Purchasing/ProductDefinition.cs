// Stand-in for Unity IAP (UnityEngine.Purchasing): a product's id and kind.
namespace UnityEngine.Purchasing
{
    public class ProductDefinition
    {
        public ProductDefinition(string id)
        {
            this.id = id;
        }

        public string id { get; private set; }
    }
}
