// Stand-in for Unity UI (UnityEngine.EventSystems): the event system; it keeps the selected object.
// No input reaches it, so it sends no events of its own.
namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        private static EventSystem s_Current;

        public static EventSystem current
        {
            get { return s_Current; }
        }

        public GameObject currentSelectedGameObject { get; private set; }

        public bool alreadySelecting { get; private set; }

        public void SetSelectedGameObject(GameObject selected)
        {
            // A nested call returns silently here; Unity also logs an error.
            if (alreadySelecting || selected == currentSelectedGameObject)
            {
                return;
            }
            alreadySelecting = true;
            var data = new BaseEventData(this);
            if (currentSelectedGameObject != null)
            {
                foreach (var handler in currentSelectedGameObject.GetComponents<IDeselectHandler>())
                {
                    handler.OnDeselect(data);
                }
            }
            currentSelectedGameObject = selected;
            if (selected != null)
            {
                foreach (var handler in selected.GetComponents<ISelectHandler>())
                {
                    handler.OnSelect(data);
                }
            }
            alreadySelecting = false;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            if (s_Current == null)
            {
                s_Current = this;
            }
        }

        protected override void OnDisable()
        {
            // No other enabled event system takes over here, as one does in Unity.
            if (s_Current == this)
            {
                s_Current = null;
            }
            base.OnDisable();
        }
    }
}
