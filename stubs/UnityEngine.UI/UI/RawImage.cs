// Stand-in for Unity UI (UnityEngine.UI): shows a texture; it keeps its values, nothing is drawn.
namespace UnityEngine.UI
{
    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
    }
}
