// Stand-in for Unity UI (UnityEngine.UI): a layout group that puts its children in a row or column.
namespace UnityEngine.UI
{
    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        public float spacing { get; set; }
    }
}
