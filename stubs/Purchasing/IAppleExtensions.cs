// Stand-in for Unity IAP (UnityEngine.Purchasing): the App Store extension.
using System;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing
{
    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }
}
