// Stand-in for Unity IAP (UnityEngine.Purchasing.Extension): a purchasing module given to the configuration.
namespace UnityEngine.Purchasing.Extension
{
    public interface IPurchasingModule
    {
    }
}
