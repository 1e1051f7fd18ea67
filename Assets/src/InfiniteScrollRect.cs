/*
 * Extends ScrollRect to clone items from a hidden prefab as the view nears either end of the
 * content, and to remove items scrolled well outside the viewport; subclasses choose the axis
 * through the abstract helpers. Each Update does at most one of: append, prepend, or prune.
 * Start-side changes also move the content by the item's size so visible items stay put, and
 * dragOffset records that shift for OnDrag.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;

/// <summary>
/// ScrollRect that allows you to continuously add content when reaching the end of the scroll view.
/// Implementation for automatic removal of unseen elements: http://answers.unity3d.com/questions/1012711/infinite-scroll-with-dynamic-content.html
/// </summary>
public abstract class InfiniteScrollRect : ScrollRect
{
	public RectTransform prefabItem;
	public bool useRecycler = true;
	public bool negativeInfinity = true;
	public int maxScroll=-1; // -1 = infinite

	protected RectTransform t
	{
		get
		{
			return (RectTransform)transform;
		}
	}

	public event Action<GameObject, int> OnSpawnedNextItem = (a,b) => { };

	private int currentChildIndex = 0;
	/// <summary>
	/// Index of the first item shown; items at the start count down from it.
	/// </summary>
	private int firstChildIndex = 1;
	private Vector2 dragOffset = Vector2.zero;

	protected abstract float GetSize(RectTransform item);
	protected abstract float GetDimension(Vector2 vector);
	protected abstract Vector2 GetVector(float value);
	protected abstract float GetPos(RectTransform item);
	protected abstract int OneOrMinusOne();

	void Awake() {
		prefabItem.gameObject.SetActive(false);
	}

	void Update()
	{
		if (!Application.isPlaying)
			return;

		// Content left beyond the viewport's far edge is size minus scroll distance; when that is
		// under one viewport length, an item is appended.
		if (GetDimension(content.sizeDelta) - GetDimension(content.localPosition) * OneOrMinusOne() < GetDimension(t.sizeDelta))
		{
			NewItemAtEnd();
		}
		else if (GetDimension(content.localPosition) * OneOrMinusOne() < GetDimension(t.sizeDelta) * 0.5f)
		{
			NewItemAtStart();
		}
		else
		{
			foreach (RectTransform child in content)
			{
				if (!child.gameObject.activeSelf)
					continue;

				if (GetPos(child) > GetDimension(t.sizeDelta))
				{
					DestroyItem(child.gameObject);
					firstChildIndex++;
					content.localPosition -= (Vector3)GetVector(GetSize(child));
					dragOffset -= GetVector(GetSize(child));
				} 
				else if (GetPos(child) < -(GetDimension(t.sizeDelta) + GetSize(child)))
				{
					DestroyItem(child.gameObject);
					currentChildIndex--;
				}
			}
		}
	}
		
	private RectTransform NewItemAtStart() {
		// With negativeInfinity off, indices stop at 0: from firstChildIndex 1 one item with index
		// 0 is added, then further calls return null.
		if (firstChildIndex - 1 < 0 && !negativeInfinity)
			return null;
			
		firstChildIndex--;
		RectTransform newItem = InstantiateNextItem(true);
		newItem.SetAsFirstSibling();
		content.localPosition += (Vector3)GetVector(GetSize(newItem));
		dragOffset += GetVector(GetSize(newItem));
		OnSpawnedNextItem(newItem.gameObject, firstChildIndex);
		return newItem;
	}

	private RectTransform NewItemAtEnd()
	{
		// A maxScroll of 0 or below means no limit; with 10, end items get indices 1 to 10 and the
		// eleventh call returns null.
		if (maxScroll > 0 && currentChildIndex + 1 > maxScroll)
			return null;

		RectTransform newItem = InstantiateNextItem(false);
		currentChildIndex++;
		OnSpawnedNextItem(newItem.gameObject, currentChildIndex);
		return newItem;
	}
	
	private RectTransform InstantiateNextItem(bool atStart) {
		RectTransform nextItem = null;
		if (useRecycler) {
			nextItem = Recycler.Instantiate(prefabItem.gameObject).transform as RectTransform;
		} else {
			nextItem = (RectTransform)Instantiate(prefabItem);
		}
		nextItem.transform.SetParent(prefabItem.transform.parent, false);
		nextItem.gameObject.SetActive(true);
		return nextItem;
	}
	
	// Destroys the item, using recycler or manually, depends on the setting
	private void DestroyItem(GameObject obj) {
		if (useRecycler) {
			Recycler.Recycle(obj);
		} else {
			Destroy(obj);
		}
	}
	
	public override void OnBeginDrag(PointerEventData eventData)
	{
		dragOffset = Vector2.zero;
		base.OnBeginDrag(eventData);
	}

	public override void OnDrag(PointerEventData eventData)
	{
		// The base class records the content position when a drag begins; restarting the drag
		// after a shift keeps it from pulling the content back by the added or removed item's
		// size.
		if (dragOffset != Vector2.zero)
		{
			OnEndDrag(eventData);
			OnBeginDrag(eventData);
			dragOffset = Vector2.zero;
		}
		
		base.OnDrag(eventData);
	}
}
