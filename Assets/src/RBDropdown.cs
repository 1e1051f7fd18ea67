/*
 * Slides a drawer of buttons in and out behind a mask, rotating the toggle's arrow, and reports
 * which drawer button was clicked. The drawer is open at anchored position zero and closed when
 * shifted up by the mask's height. Awake gathers the drawer buttons and wires them so that each
 * one reports its index and button and then closes the drawer.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class RBDropdown : MonoBehaviour
{
	[System.Serializable]
	public class RBDropdownEvent : UnityEvent<int, BetterButton>
	{
	}

	public BetterButton button;
	public RectTransform mask;
	public RectTransform drawer;
	public RBDropdownEvent onButtonClick;
	public bool useRotation = true;

	public UnityEvent onDrawerOpened;
	public UnityEvent onDrawerClosed;

	public bool isOpen { get; private set; }

	private RectTransform arrow;
	private BetterButton[] buttons;
	private RectTransform[] allRects;

	public void ToggleDrawer()
	{
		SetDrawerOpen(!isOpen);
	}

	public void SetDrawerOpen(bool isOpen)
	{
		// enabled is set before the no-change check, so the component's enabled state always
		// follows the request, even when the drawer is already there.
		enabled = isOpen;
		if (this.isOpen == isOpen)
		{
			return;
		}
		// Shifting the drawer up by the mask's height moves it fully out of the masked area.
		float height = mask.GetHeight();
		if (isOpen)
		{
			drawer.DOAnchorPos(Vector2.zero, .25f);
			if (useRotation)
			{
				// The arrow turns between 45 and -135 degrees, a half turn between open and
				// closed.
				arrow.DORotate(Vector3.forward*45, .25f);
			}
		}
		else
		{
			drawer.DOAnchorPos(new Vector2(0, height), .25f);
			if (useRotation)
			{
				arrow.DORotate(Vector3.forward*-135, .25f);
			}
		}
		this.isOpen = isOpen;
		(isOpen ? onDrawerOpened : onDrawerClosed).Invoke();
	}

	private void Awake()
	{
		allRects = GetComponentsInChildren<RectTransform>();
		buttons = drawer.GetComponentsInChildren<BetterButton>();
		for (int i = 0; i < buttons.Length; i++)
		{
			BetterButton btn = buttons[i];
			// A for-loop variable is shared across iterations in C#, so the index is copied for
			// each listener.
			int index = i;
			buttons[index].onClick.AddListener(() =>
			{
				onButtonClick.Invoke(index, btn);
				SetDrawerOpen(false);
			});
		}

		button.onClick.AddListener(ToggleDrawer);
		// The button's first child is taken as the arrow.
		arrow = button.transform.GetChild(0) as RectTransform;
		// The drawer starts in the closed position, matching isOpen being false.
		drawer.anchoredPosition = new Vector2(0, mask.GetHeight());
	}
}
