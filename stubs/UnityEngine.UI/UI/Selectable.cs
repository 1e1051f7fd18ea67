// Stand-in for Unity UI (UnityEngine.UI): the base of UI controls; it keeps its state and answers the
// pointer events that code sends it (a left-button press selects it in the event system); a parent CanvasGroup
// that is not interactable makes it not interactable.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Only a colour tint is applied, whereas in Unity SpriteSwap and Animation change the look
    /// too.
    /// </summary>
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
            // Transitions on every set, even an unchanged one, whereas Unity's acts only on a
            // change, deselecting itself when turned off and then re-evaluating its state.
            set
            {
                m_Interactable = value;
                DoStateTransition(value ? SelectionState.Normal : SelectionState.Disabled, false);
            }
        }

        // As Unity's: not interactable while an enabled CanvasGroup above (up to one that ignores parent groups) is not.
        public virtual bool IsInteractable()
        {
            if (!m_Interactable)
            {
                return false;
            }
            for (Transform t = transform; t != null; t = t.parent)
            {
                bool last = false;
                foreach (CanvasGroup group in t.GetComponents<CanvasGroup>())
                {
                    if (group.enabled && !group.interactable)
                    {
                        return false;
                    }
                    last |= group.ignoreParentGroups;
                }
                if (last)
                {
                    break;
                }
            }
            return true;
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

        // As Unity's: a left-button press selects the object in the event system when it is interactable.
        public virtual void OnPointerDown(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
            {
                return;
            }
            if (IsInteractable() && EventSystem.current != null)
            {
                EventSystem.current.SetSelectedGameObject(gameObject);
            }
            isPointerDown = true;
            DoStateTransition(IsInteractable() ? SelectionState.Pressed : SelectionState.Disabled, false);
        }

        /// <summary>
        /// Answers any button and always ends in Normal or Disabled, whereas Unity's answers only
        /// the left button and can end in Highlighted or Selected.
        /// </summary>
        public virtual void OnPointerUp(PointerEventData eventData)
        {
            isPointerDown = false;
            DoStateTransition(IsInteractable() ? SelectionState.Normal : SelectionState.Disabled, false);
        }

        /// <summary>
        /// OnSelect and OnDeselect do nothing here, whereas Unity's record the selection and update
        /// the state tint.
        /// </summary>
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
