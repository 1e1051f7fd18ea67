// Stand-in for Unity UI (UnityEngine.UI): a graphic that masks can clip.
namespace UnityEngine.UI
{
    public abstract class MaskableGraphic : Graphic
    {
    }
}
