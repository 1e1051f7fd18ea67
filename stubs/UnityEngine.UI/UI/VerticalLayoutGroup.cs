// Stand-in for Unity UI (UnityEngine.UI): a layout group in a column; nothing is laid out.
namespace UnityEngine.UI
{
    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
    }
}
