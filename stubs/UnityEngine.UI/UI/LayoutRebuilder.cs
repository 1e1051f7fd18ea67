// Stand-in for Unity UI (UnityEngine.UI): queues layout rebuilds; nothing is laid out.
namespace UnityEngine.UI
{
    public class LayoutRebuilder
    {
        public static void MarkLayoutForRebuild(RectTransform rect)
        {
        }
    }
}
