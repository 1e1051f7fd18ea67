/*
 * Passes a drop on this UI object to a serialized event, so an item released over it can be
 * handled from the editor.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class DragDropSlot : MonoBehaviour, IEventSystemHandler, IDropHandler
{
    [System.Serializable]
    public class uGUIEvent : UnityEvent<PointerEventData>{};

    public uGUIEvent        OnItemDropped;

    public void OnDrop(PointerEventData eventData)
    {
        OnItemDropped.Invoke(eventData);
    }
}
