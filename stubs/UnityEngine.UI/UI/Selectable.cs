// Stand-in for Unity UI (UnityEngine.UI): the base of UI controls; it keeps its state and answers the
// pointer events that code sends it.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, ISelectHandler, IDeselectHandler
    {
        [SerializeField]
        private bool m_Interactable = true;

        [SerializeField]
        private Graphic m_TargetGraphic;

        private bool isPointerDown;

        public ColorBlock colors { get; set; } = ColorBlock.defaultColorBlock;

        public Transition transition { get; set; } = Transition.ColorTint;

        public Graphic targetGraphic
        {
            get { return m_TargetGraphic; }
            set { m_TargetGraphic = value; }
        }

        public Image image
        {
            get { return m_TargetGraphic as Image; }
            set { m_TargetGraphic = value; }
        }

        public bool interactable
        {
            get { return m_Interactable; }
            set
            {
                m_Interactable = value;
                DoStateTransition(value ? SelectionState.Normal : SelectionState.Disabled, false);
            }
        }

        public virtual bool IsInteractable()
        {
            return m_Interactable;
        }

        protected virtual void DoStateTransition(SelectionState state, bool instant)
        {
            if (transition == Transition.ColorTint && m_TargetGraphic != null)
            {
                Color tint;
                switch (state)
                {
                    case SelectionState.Highlighted:
                        tint = colors.highlightedColor;
                        break;
                    case SelectionState.Pressed:
                        tint = colors.pressedColor;
                        break;
                    case SelectionState.Disabled:
                        tint = colors.disabledColor;
                        break;
                    default:
                        tint = colors.normalColor;
                        break;
                }
                m_TargetGraphic.CrossFadeColor(tint * colors.colorMultiplier, instant ? 0f : colors.fadeDuration, true, true);
            }
        }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
            isPointerDown = true;
            DoStateTransition(IsInteractable() ? SelectionState.Pressed : SelectionState.Disabled, false);
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
            isPointerDown = false;
            DoStateTransition(IsInteractable() ? SelectionState.Normal : SelectionState.Disabled, false);
        }

        public virtual void OnSelect(BaseEventData eventData)
        {
        }

        public virtual void OnDeselect(BaseEventData eventData)
        {
        }

        public enum Transition
        {
            None,
            ColorTint,
            SpriteSwap,
            Animation
        }

        protected enum SelectionState
        {
            Normal,
            Highlighted,
            Pressed,
            Disabled
        }
    }
}
