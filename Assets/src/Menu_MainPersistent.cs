/*
 * Runs a persistent tab bar that swaps submenus behind a black fade and slides a selection frame
 * and arrow onto the tapped tab. Awake wires each BetterButton child, except one named ChatButton,
 * to DoTweenEffects with its own index. The sequence field is non-null while a tab animation runs
 * and blocks unforced selections. The final callback restores input and leaves only the selected
 * tab non-interactable. ResetState selects the first tab, and a disconnect reloads the landing
 * submenu.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TorlaNex.RocketBoy.Contracts;
using DG.Tweening;

public class Menu_MainPersistent : Menu
{
	public Image fader;

	[Header("Selection Box")]
	public RectTransform selectionFrame;
	public RectTransform selectionArrow;


	Sequence sequence;

	BetterButton[] buttons;

	Menu loadedSubmenu;

	RectTransform selectedTab
	{
		get
		{
			return buttons[selectedTabIndex].rectTransform;
		}
	}

	int selectedTabIndex;

	public void LoadSubmenu(Menu menu, bool skipDisplay)
	{
		// A submenu of the same type as the loaded one is ignored.
		if (loadedSubmenu && loadedSubmenu.GetType() == menu.GetType())
		{
			return;
		}

		var seq = DOTween.Sequence();
		seq.AppendCallback(() => {
			// Making the fader a raycast target blocks clicks on everything behind it during the
			// fade.
			fader.raycastTarget = true;
		});
		seq.Append(fader.DOColor(Color.black, 0.25f));
		// Display runs when the screen is fully black, 0.25s in. With skipDisplay the given menu
		// is recorded immediately and never displayed here.
		if (!skipDisplay)
		{
			seq.AppendCallback(() => {
				loadedSubmenu = Menu.Display(menu.GetType().Name, false);
			});
		}
		else
		{
			loadedSubmenu = menu;
		}
		seq.Append(fader.DOColor(Color.clear, 0.25f));
		seq.AppendCallback(() => {
			fader.raycastTarget = false;
		});
	}

	public void LoadSubmenu(Menu menu)
	{
		this.LoadSubmenu(menu, false);
	}

	public override void ResetState()
	{
		base.ResetState();
		fader.color = Color.black;
		// Pointing the index at the last tab keeps the first tab's click from being ignored as
		// already selected, provided there is more than one button.
		selectedTabIndex = buttons.Length - 1;
		ThreadedDelegate.ExecuteNextFrame(() => {
			buttons[0].onClick.Invoke();
		});
	}

	public void DoTweenEffects(int buttonIndex, bool force = false)
	{
		if (!force)
		{
			// Unforced calls do nothing for the tab already selected or while another tab
			// animation is running.
			if (buttonIndex == selectedTabIndex || sequence != null)
			{
				return;
			}
		}

		if (sequence != null)
		{
			// A forced call first jumps the running animation to its end, which also runs its
			// final callback.
			sequence.Complete();
		}

		var previousTab = selectedTab;
		selectedTabIndex = buttonIndex;

		var button = buttons[buttonIndex].rectTransform;
		var tween = buttons[buttonIndex];
		canvasGroup.interactable = false;
		sequence = DOTween.Sequence();
		//previous selected
		sequence.Append(previousTab.DOScale(1f, 0.3f));
		sequence.Join(selectionArrow.DOScale(0f, 0.25f));
		//selected
		var pos = selectionFrame.anchoredPosition;
		// The frame's left edge sits 5 units left of the tab and is 100 units wider; a tab at x
		// 200 with width 150 gives x 195 and width 250.
		pos.x = button.anchoredPosition.x - 5;
		sequence.Join(selectionFrame.DOAnchorPos(pos, 0.3f));
		var size = selectionFrame.sizeDelta;
		size.x = button.sizeDelta.x + 100;
		sequence.Join(selectionFrame.DOSizeDelta(size, 0.3f));
		// The start delays let the previous tab shrink and the arrow collapse before the new tab
		// grows.
		sequence.Join(button.DOScale(1.05f, 0.25f).SetDelay(0.15f));
		sequence.Join(selectionArrow.DOScale(1f, 0.25f).SetDelay(0.125f));
		sequence.AppendCallback(() => {
			canvasGroup.interactable = true;

			for (var i = 0; i < buttons.Length; i++)
			{
				buttons[i].interactable = !(i == selectedTabIndex);
			}
			sequence = null;
		});
		sequence.Play();
	}

	protected override void Awake()
	{
		base.Awake();

		buttons = GetComponentsInChildren<BetterButton>();
		for (var i = 0; i < buttons.Length; i++)
		{
			if (buttons[i].name == "ChatButton")
			{
				continue;
			}

			var index = i;
			buttons[i].onClick.AddListener(() => {
				DoTweenEffects(index);
			});
		}
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		Game.Subscribe(GameEvent.DisconnectedFromServer, OnDisconnect, this);
	}

	private void OnDisconnect(GameMessage msg)
	{
		// After one second the current submenu is closed and the landing submenu prefab is loaded
		// from "UI/Menus/" plus its type name.
		ThreadedDelegate.ExecuteDelayed(1, () => {
			if (loadedSubmenu)
			{
				loadedSubmenu.Close();
				loadedSubmenu = null;
			}

			this.LoadSubmenu(Resources.Load<Menu>("UI/Menus/" + typeof(Submenu_MainLanding).Name));
		});
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		Game.UnsubscribeAll(this);
	}
}
