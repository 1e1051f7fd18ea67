// Stand-in for Unity UI (UnityEngine.UI): a scroll view. It keeps its normalized position; drags sent by
// code move nothing, as nothing is laid out.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Normalized positions are stored values here, whereas Unity computes them from the content
    /// bounds and moves the content when they are set.
    /// </summary>
    public class ScrollRect : UIBehaviour, IInitializePotentialDragHandler, IBeginDragHandler, IDragHandler, IEndDragHandler, IScrollHandler
    {
        public RectTransform content;
        public RectTransform viewport;
        public bool inertia = true;
        public Scrollbar horizontalScrollbar;
        public Scrollbar verticalScrollbar;

        public Vector2 velocity { get; set; }

        public float horizontalNormalizedPosition { get; set; }

        public float verticalNormalizedPosition { get; set; }

        public Vector2 normalizedPosition
        {
            get { return new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition); }
            set
            {
                horizontalNormalizedPosition = value.x;
                verticalNormalizedPosition = value.y;
            }
        }

        public virtual void StopMovement()
        {
            velocity = Vector2.zero;
        }

        protected virtual void SetContentAnchoredPosition(Vector2 position)
        {
            if (content != null)
            {
                content.anchoredPosition = position;
            }
        }

        /// <summary>
        /// Clears velocity for any button, whereas Unity's does so only for the left button.
        /// </summary>
        public virtual void OnInitializePotentialDrag(PointerEventData eventData)
        {
            velocity = Vector2.zero;
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
        }

        public virtual void OnScroll(PointerEventData data)
        {
        }

        protected virtual void LateUpdate()
        {
        }
    }
}
