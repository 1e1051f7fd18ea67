// Stand-in for Unity UI (UnityEngine.UI): shows a sprite; it keeps its values, nothing is drawn.
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }

        public Sprite overrideSprite { get; set; }

        public float fillAmount { get; set; } = 1f;

        public bool fillCenter { get; set; } = true;

        public bool preserveAspect { get; set; }

        public Type type { get; set; }

        public enum Type
        {
            Simple,
            Sliced,
            Tiled,
            Filled
        }
    }
}
