/*
 * Drag-and-drop for UI objects: one component serves both as a draggable item and, when isDropSlot
 * is set, as a drop slot. Enabled instances register in shared static lists, so each dragged item
 * can notify every slot when a drag begins, while it hovers and when it ends. On release the item
 * picks one of the matching slots it overlaps or is pointed over, and reparents there. If there is
 * none, it tweens back to the parent, position and sibling index it stored when the drag began.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

public class DraggableObjectBase : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler, IDropHandler
{
	/// <summary>
	/// Event arguments are the dropped item, then the slot it landed on.
	/// </summary>
	[System.Serializable]
	public class DroppabledObjectEvent : UnityEvent<DraggableObjectBase, DraggableObjectBase>
	{
	}

	/// <summary>
	/// Set at drag start and cleared at drag end, so at most one item is recorded at a time.
	/// </summary>
	public static DraggableObjectBase itemBeingDragged;

	public List<string> dropTags = new List<string>();

	public bool isDropSlot;

	public bool reparentOnDrop;

	public bool createTemporaryPlaceholder;

	public RectTransform draggingParent;

	public float reparentDuration;

	public UnityEvent OnBeginDragging;

	public UnityEvent OnEndDragging;

	public DroppabledObjectEvent OnItemDroppedOnto;

	public UnityEvent OnBeginDragTag;

	public UnityEvent OnEndDragTag;

	public UnityEvent OnBeginDragOtherTag;

	public UnityEvent OnEndDragOtherTag;

	public UnityEvent OnEnterHoverTag;

	public UnityEvent OnExitHoverTag;

	public UnityEvent OnEnterHoverOtherTag;

	public UnityEvent OnExitHoverOtherTag;

	public UnityEvent OnClick;

	protected RectTransform originalParent;

	protected Vector3 originalPosition;

	protected Quaternion originalRotation;

	protected Vector3 originalScale;

	protected int originalIndex;

	protected Vector2 offset;

	protected bool isHovered;

	/// <summary>
	/// Static, so these lists span every instance in the scene; OnEnable fills them and OnDisable
	/// empties them.
	/// </summary>
	protected static List<DraggableObjectBase> draggableObjects = new List<DraggableObjectBase>();

	protected static List<DraggableObjectBase> droppableSlots = new List<DraggableObjectBase>();

	protected Canvas mCanvas;

	protected GameObject placeholder;

	public Canvas canvas
	{
		get
		{
			if (mCanvas == null)
			{
				// Resolved once and cached; the root canvas camera is used for all screen and
				// local conversions.
				mCanvas = base.gameObject.SearchParents<Canvas>().rootCanvas;
			}
			return mCanvas;
		}
	}

	protected virtual void OnEnable()
	{
		if (isDropSlot)
		{
			droppableSlots.Add(this);
		}
		else
		{
			draggableObjects.Add(this);
		}
	}

	protected virtual void OnDisable()
	{
		// Removing from both lists is harmless when the instance is in only one of them.
		droppableSlots.Remove(this);
		draggableObjects.Remove(this);
	}

	/// <summary>
	/// Start runs as a coroutine and waits one frame, so the stored parent and position reflect the
	/// hierarchy after that frame rather than at creation.
	/// </summary>
	protected virtual IEnumerator Start()
	{
		if (createTemporaryPlaceholder)
		{
			OnBeginDragging.AddListener(delegate
			{
				// The placeholder keeps the item's old sibling slot occupied while the item is
				// away.
				placeholder = new GameObject(base.name + "Placeholder");
				placeholder.AddComponent<RectTransform>();
				placeholder.transform.SetParent(originalParent);
				placeholder.transform.CopyFrom(base.transform, false);
				placeholder.transform.SetSiblingIndex(originalIndex);
			});
			OnEndDragging.AddListener(delegate
			{
				RemovePlaceholder();
			});
		}
		yield return null;
		StoreOriginalParents();
	}

	public virtual void StoreOriginalParents()
	{
		originalParent = base.transform.parent.ToRect();
		originalPosition = base.transform.position;
		originalRotation = base.transform.localRotation;
		originalScale = base.transform.localScale;
		originalIndex = base.transform.GetSiblingIndex();
		// Once a new home is stored, any placeholder for the old one is discarded.
		RemovePlaceholder();
	}

	public virtual void TransferParent(Transform newParent, bool matchSize = false)
	{
		if (reparentOnDrop && !(base.transform == null) && !(newParent == null))
		{
			base.transform.SetParent(newParent);
			base.transform.position = newParent.position;
			base.transform.localRotation = originalRotation;
			base.transform.localScale = originalScale;
			if (matchSize)
			{
				base.transform.ToRect().MatchToRect(newParent.ToRect());
				base.transform.localScale = newParent.localScale;
			}
			// The new parent becomes the home that ReturnToParent will use next time.
			StoreOriginalParents();
		}
	}

	public virtual void ReturnToParent()
	{
		base.transform.DOKill();
		// The parent is restored only when the tween finishes. Until then the drag handlers ignore
		// input, because they check IsTweening.
		base.transform.DOMove(originalPosition, reparentDuration).OnComplete(SetOriginalParent);
		RemovePlaceholder();
	}

	public virtual void SetOriginalParent()
	{
		base.transform.SetParent(originalParent, true);
		base.transform.SetSiblingIndex(originalIndex);
	}

	public virtual void OnBeginDrag(PointerEventData eventData)
	{
		if (!isDropSlot && !DOTween.IsTweening(base.transform))
		{
			// This screen-space gap between the pointer and the item's pivot is subtracted in
			// OnDrag, so the item keeps its grip point instead of jumping to the cursor.
			offset = eventData.position - RectTransformUtility.WorldToScreenPoint(canvas.worldCamera, base.transform.position);
			StoreOriginalParents();
			base.transform.DOKill();
			itemBeingDragged = this;
			if (draggingParent != null)
			{
				base.transform.SetParent(draggingParent, true);
			}
			OnBeginDragging.Invoke();
			// Slots whose tags ContainsAny of this item's tags get the Tag events; every other
			// slot gets the OtherTag events.
			for (int i = 0; i < droppableSlots.Count; i++)
			{
				if (droppableSlots[i].dropTags.ContainsAny(dropTags))
				{
					droppableSlots[i].OnBeginDragTag.Invoke();
				}
				else
				{
					droppableSlots[i].OnBeginDragOtherTag.Invoke();
				}
			}
		}
	}

	public virtual void OnDrag(PointerEventData eventData)
	{
		if (!isDropSlot && !DOTween.IsTweening(base.transform))
		{
			Vector2 localPoint = Vector2.zero;
			RectTransformUtility.ScreenPointToLocalPointInRectangle(base.transform.parent.ToRect(), eventData.position - offset, canvas.worldCamera, out localPoint);
			base.transform.localPosition = localPoint;
			for (int i = 0; i < droppableSlots.Count; i++)
			{
				bool anyTag = droppableSlots[i].dropTags.ContainsAny(dropTags);
				// isHovered makes the enter and exit events fire only on a change of state, not on
				// every drag frame.
				if (base.transform.ToRect().Intersects(droppableSlots[i].transform))
				{
					if (!droppableSlots[i].isHovered)
					{
						droppableSlots[i].isHovered = true;
						if (anyTag)
						{
							droppableSlots[i].OnEnterHoverTag.Invoke();
						}
						else
						{
							droppableSlots[i].OnEnterHoverOtherTag.Invoke();
						}
					}
				}
				else if (droppableSlots[i].isHovered)
				{
					droppableSlots[i].isHovered = false;
					if (anyTag)
					{
						droppableSlots[i].OnExitHoverTag.Invoke();
					}
					else
					{
						droppableSlots[i].OnExitHoverOtherTag.Invoke();
					}
				}
			}
		}
	}

	public virtual void OnEndDrag(PointerEventData eventData)
	{
		if (!isDropSlot && !DOTween.IsTweening(base.transform))
		{
			itemBeingDragged = null;
			// The dragged item resolves its own drop. A slot's OnDrop does nothing, because
			// isDropSlot is set.
			OnDrop(eventData);
			OnEndDragging.Invoke();
			for (int i = 0; i < droppableSlots.Count; i++)
			{
				bool anyTag = droppableSlots[i].dropTags.ContainsAny(dropTags);
				if (anyTag)
				{
					droppableSlots[i].OnEndDragTag.Invoke();
				}
				else
				{
					droppableSlots[i].OnEndDragOtherTag.Invoke();
				}
				// Any slot still hovered at release gets its exit event, so no slot is left in the
				// hovered state.
				if (droppableSlots[i].isHovered)
				{
					droppableSlots[i].isHovered = false;
					if (anyTag)
					{
						droppableSlots[i].OnExitHoverTag.Invoke();
					}
					else
					{
						droppableSlots[i].OnExitHoverOtherTag.Invoke();
					}
				}
			}
		}
	}

	public virtual void OnDrop(PointerEventData eventData)
	{
		if (!isDropSlot)
		{
			List<DraggableObjectBase> list = new List<DraggableObjectBase>();
			for (int i = 0; i < droppableSlots.Count; i++)
			{
				if (droppableSlots[i].dropTags.ContainsAny(dropTags))
				{
					if (base.transform.ToRect().Intersects(droppableSlots[i].transform))
					{
						list.Add(droppableSlots[i]);
					}
					// A slot that both overlaps the item and contains the pointer is added twice.
					if (RectTransformUtility.RectangleContainsScreenPoint(droppableSlots[i].transform.ToRect(), eventData.position))
					{
						list.Add(droppableSlots[i]);
					}
				}
			}
			if (list.Count > 0)
			{
				// Sorting is in descending order of GetHiearchyId, so list[0] is the slot that
				// scores highest.
				list.Sort((DraggableObjectBase x, DraggableObjectBase y) => GetHiearchyId(y.transform).CompareTo(GetHiearchyId(x.transform)));
				TransferParent(list[0].transform);
				list[0].OnItemDroppedOnto.Invoke(this, list[0]);
				OnItemDroppedOnto.Invoke(this, list[0]);
			}
			else
			{
				ReturnToParent();
			}
		}
	}

	public virtual void RemovePlaceholder()
	{
		if ((bool)placeholder)
		{
			Object.DestroyImmediate(placeholder);
		}
	}

	/// <summary>
	/// The result is the own sibling index times two to the power of the sum of sibling indices up
	/// the chain. For example, index 2 under a parent at 1, whose parent at 0 is the root, gives
	/// num = 3 and 2 × 2³ = 16.
	/// </summary>
	private double GetHiearchyId(Transform t)
	{
		int num = t.GetSiblingIndex();
		for (Transform parent = t.parent; parent != null; parent = parent.parent)
		{
			num += parent.GetSiblingIndex();
		}
		return t.GetSiblingIndex() * System.Math.Pow(2.0, num);
	}
}
