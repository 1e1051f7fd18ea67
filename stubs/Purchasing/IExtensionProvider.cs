// Stand-in for Unity IAP (UnityEngine.Purchasing): gives store-specific extensions.
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing
{
    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }
}
