// Stand-in for Unity IAP (UnityEngine.Purchasing.Security): the obfuscated Google Play key; there is none.
namespace UnityEngine.Purchasing.Security
{
    public class GooglePlayTangle
    {
        public static byte[] Data()
        {
            return new byte[0];
        }
    }
}
