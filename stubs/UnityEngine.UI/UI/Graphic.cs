// Stand-in for Unity UI (UnityEngine.UI): the base of drawn UI elements; it keeps its values, nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Raycast checks only isActiveAndEnabled here, while Unity also asks raycast filters on the
    /// parents.
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField]
        protected Color m_Color = Color.white;

        [SerializeField]
        protected Material m_Material;

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        public virtual Material material
        {
            get { return m_Material; }
            set { m_Material = value; }
        }

        public bool raycastTarget { get; set; } = true;

        public RectTransform rectTransform
        {
            get { return GetComponent<RectTransform>(); }
        }

        public Canvas canvas
        {
            get { return GetComponentInParent<Canvas>(); }
        }

        /// <summary>
        /// Sets color at once, whereas Unity's tweens the renderer colour over the duration and
        /// leaves color unchanged.
        /// </summary>
        public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha)
        {
            color = useAlpha ? targetColor : new Color(targetColor.r, targetColor.g, targetColor.b, color.a);
        }

        public virtual bool Raycast(Vector2 sp, Camera eventCamera)
        {
            return isActiveAndEnabled;
        }

        public virtual void Rebuild(CanvasUpdate update)
        {
        }

        protected virtual void UpdateGeometry()
        {
        }

        protected virtual void UpdateMaterial()
        {
        }

        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
        }

        public virtual void SetNativeSize()
        {
        }
    }
}
