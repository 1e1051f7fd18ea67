// Stand-in for Unity UI (UnityEngine.UI): a layout group in a row; nothing is laid out.
namespace UnityEngine.UI
{
    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
    }
}
