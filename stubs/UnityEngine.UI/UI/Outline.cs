// Stand-in for Unity UI (UnityEngine.UI): an outline mesh effect; nothing is drawn.
namespace UnityEngine.UI
{
    public class Outline : Shadow
    {
    }
}
