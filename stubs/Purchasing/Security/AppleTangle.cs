// Stand-in for Unity IAP (UnityEngine.Purchasing.Security): the obfuscated Apple root certificate; there is none.
namespace UnityEngine.Purchasing.Security
{
    public class AppleTangle
    {
        public static byte[] Data()
        {
            return new byte[0];
        }
    }
}
