// Stand-in for Unity UI (UnityEngine.UI): a scrollbar; it keeps its value.
namespace UnityEngine.UI
{
    public class Scrollbar : Selectable
    {
        public float value { get; set; }
    }
}
