/*
 * Lets a UI element be dragged. OnBeginDrag records the original parent and sibling index,
 * optionally reparents the element under parentOnDrag, and turns off raycast blocking through a
 * CanvasGroup so that pointer events reach what lies beneath, such as a drop slot. OnDrag moves
 * the element to the mouse, and OnEndDrag raises its event before it optionally restores the
 * parent, index and interaction. Each stage passes the pointer data to a serialized event.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class DragDropItem : MonoBehaviour, IEventSystemHandler, IBeginDragHandler, IEndDragHandler, IDragHandler
{
    [System.Serializable]
    public class uGUIEvent : UnityEvent<PointerEventData>{};

    public RectTransform    parentOnDrag;
    public bool             resetOnDrop        = true;
    public bool             followMouse        = true;//Allows the item to follow the mouse using Input.mousePosition
    public bool             disableInteraction = true;//Disables the CanvasGroup, allowing passthrough of mouse event.

    public uGUIEvent        OnItemDragBegin;
    public uGUIEvent        OnItemDrag;
    public uGUIEvent        OnItemDragEnd;

    private int             originalChildIndex;
    private Transform       originalParent;

    public void OnDrag(PointerEventData eventData)
    {
        if(followMouse)
            transform.position = Input.mousePosition;

        OnItemDrag.Invoke(eventData);
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // Both values are recorded before reparenting, because SetParent changes the sibling
        // index.
        originalChildIndex = transform.GetSiblingIndex();
        originalParent     = transform.parent;

        if (parentOnDrag)
            transform.SetParent(parentOnDrag);

        OnItemDragBegin.Invoke(eventData);

        if(disableInteraction)
        {
            var cg = this.GetOrAdd<CanvasGroup>();
            cg.blocksRaycasts = false;
            cg.interactable   = false;
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // Listeners run before the reset, so they still see the item where it was dropped.
        OnItemDragEnd.Invoke(eventData);

        // Without resetOnDrop the item keeps its drag parent, and its CanvasGroup stays
        // non-blocking and non-interactive.
        if (resetOnDrop)
        {
            transform.SetParent(originalParent);
            transform.SetSiblingIndex(originalChildIndex);

            if (disableInteraction)
            {
                var cg = this.GetOrAdd<CanvasGroup>();
                cg.blocksRaycasts = true;
                cg.interactable   = true;
            }
        }
    }
}
