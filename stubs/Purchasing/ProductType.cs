// Stand-in for Unity IAP (UnityEngine.Purchasing): the kind of product.
namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription
    }
}
