/*
 * A UI element that follows the pointer while dragged, unless lockIcon is set, and snaps back to
 * the position cached on the first CacheComponents when the drag ends. Each drag phase is
 * forwarded to its UnityEvent. The static Raycast turns a pointer position into a point on the
 * ground.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class DraggableButton : CachedMonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
{
    public UnityEvent<PointerEventData> onStart;
    public UnityEvent<PointerEventData> onDrag;
    public UnityEvent<PointerEventData> onDrop;
    public bool lockIcon;

    Vector3 mStart = Vector3.zero;


    public override void CacheComponents()
    {
        // The cached guard means mStart is captured once, from wherever the button sits at that
        // moment.
        if (cached) return;

        base.CacheComponents();
        mStart = mRectTransform.position;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (onStart != null)
        {
            onStart.Invoke(eventData);
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!this.lockIcon)
            SetDraggedPosition(eventData);
        if (this.onDrag != null)
            this.onDrag.Invoke(eventData);
    }

    void SetDraggedPosition(PointerEventData data)
    {
   
        Vector3 pos = Vector3.zero;
 
        // When the screen point cannot be projected onto the rect's plane the call returns false,
        // and the button stays where it was.
        bool valid = RectTransformUtility.ScreenPointToWorldPointInRectangle(mRectTransform, data.position, data.pressEventCamera, out pos);
        if(valid)
        {
            mRectTransform.position = pos;          
        }

    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // The button is reset before onDrop runs, so listeners see it back in its start position.
        mRectTransform.position = mStart;
        if (onDrop != null)
        {
            onDrop.Invoke(eventData);
        }
    }

    public static bool Raycast(PointerEventData eventData, out Vector3 posOnGround)
    {
        posOnGround = Vector3.zero;
        bool valid = false;
        var ray = GameCamera.Instance.mCamera.ScreenPointToRay(eventData.position);
        RaycastHit hit;
        // First tries a physics hit within 100 units on the Navigation layer.
        if (Physics.Raycast(ray, out hit, 100f, LayerMasks.BitShift(LayerMasks.Navigation)))
        {
            posOnGround = hit.point;
            valid = true;
        } else
        {
            // As a fallback, the ray meets the horizontal plane at y = 0 (posOnGround is still
            // zero here), and World snaps that point to the navmesh.
            var plane = new Plane(Vector3.up, posOnGround);
            float d = 0f;
            if (plane.Raycast(ray, out d))
            {
                posOnGround = World.ClosestPointOnNavmesh(ray.GetPoint(d));
                valid = true;
            }
        }
        return valid;
    }
}
