// Stand-in for Unity IAP (UnityEngine.Purchasing.Security): thrown when a receipt is not valid.
using System;

namespace UnityEngine.Purchasing.Security
{
    public class IAPSecurityException : Exception
    {
        public IAPSecurityException(string message) : base(message)
        {
        }
    }
}
