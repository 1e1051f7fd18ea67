// Stand-in for Unity IAP (UnityEngine.Purchasing.Extension): marks a store-specific extension.
namespace UnityEngine.Purchasing.Extension
{
    public interface IStoreExtension
    {
    }
}
