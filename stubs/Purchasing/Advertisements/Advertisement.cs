// Stand-in for Unity Ads (UnityEngine.Advertisements): no ad is ever ready; showing one fails at once.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool isShowing
        {
            get { return false; }
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            if (showOptions != null && showOptions.resultCallback != null)
            {
                showOptions.resultCallback(ShowResult.Failed);
            }
        }
    }
}
