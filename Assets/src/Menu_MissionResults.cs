/*
 * Runs the end-of-mission results screen. On start it plays a win or lose theme, builds one card
 * per room player and one button per looted item, and on the next frame animates the result text,
 * the earned credits and experience, and each player's XP bar. Loot is taken by dropping an item
 * on the loot panel or with the take-all button. Each take is priced by the running lootItemsTaken
 * count through GetCurrentLootCost and AttemptToLoot, then recorded by AddItemToInventory. If the
 * screen is destroyed before any take, the first item is granted free.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;

using TorlaNex.RocketBoy.Contracts;

using DG.Tweening;

public class Menu_MissionResults : Menu
{
	public GameObject playerTemplate;
	public GameObject itemTemplate;

	public Text creditsEarnedText;
	public Text experienceText;

	public Text softText;
	public Text premSoftText;
	public Text hardText;

	public GameObject continueButton;

	public GameObject itemStatPreviewTemplate;

	/// <summary>
	/// Maps each generated player card to its room data so DoMenuAnimation can pop in each card and
	/// fill its XP bar.
	/// </summary>
	Dictionary<GameObject, NetRoomPlayerData> playerImages = new Dictionary<GameObject, NetRoomPlayerData>();
	/// <summary>
	/// Maps each item button to its loot. A taken item is recognised later because its button no
	/// longer has a DraggableObjectBase.
	/// </summary>
	Dictionary<GameObject, LootedItem> itemButtons = new Dictionary<GameObject, LootedItem>();
	List<GameObject> itemStatPreviews = new List<GameObject>();

	public AudioClip loseTheme;
	public AudioClip winTheme;

	/// <summary>
	/// Number of items taken so far. It selects the price tier for the next take, is capped at 5 by
	/// GetCurrentLootCost, and at 0 triggers the free item in OnDestroy.
	/// </summary>
	int lootItemsTaken = 0;
	bool inTutorial = false;

	public override void ResetState()
	{
		base.ResetState ();

		AudioSource source = GetComponent<AudioSource>();
		// Any state other than MissionSuccess plays the lose theme.
		source.clip = Game.Instance.currentState == GameState.MissionSuccess ? winTheme : loseTheme;
		source.Play();
	}

	#region Menu Functions
	public override void Close()
	{
		// Drops every handler registered with this menu as owner in Start, including the tutorial
		// ItemAquired handler.
		Game.UnsubscribeAll(this);
		base.Close();
	}

	protected override void Start()
	{
		base.Start();

		// Refreshes the balance labels after any currency change, such as a loot charge.
		Game.Subscribe(GameEvent.CurrencyChanged, (msg)=>
		{
			UpdateFunds();
			return;
		}, this);

		// Subtracting removes the UI layer from the camera mask; this assumes the bit is currently
		// set.
		GameCamera.Cam.cullingMask -= 1 << LayerMasks.UI;
		HUD hud = Menu.Find<HUD>();
		if (hud)
		{
			hud.Close();
		}
		
		// Both generators must run before DoMenuAnimation, which iterates playerImages and
		// itemButtons; that animation is queued for the next frame.
		GeneratePlayers();
		GenerateItems();
		
		ThreadedDelegate.ExecuteNextFrame(DoMenuAnimation);
		
		UpdateFunds();
		
		itemStatPreviewTemplate.SetActive(false);

		inTutorial = FindObjectOfType<BasicTutorialController>();
		// In the tutorial, when there is loot, the continue button stays hidden until an
		// ItemAquired event arrives.
		if (inTutorial && itemButtons.Count > 0)
		{
			continueButton.gameObject.SetActive(false);
			Game.Subscribe(GameEvent.ItemAquired, (msg)=>{ continueButton.gameObject.SetActive(true); return;}, this);
		}

		Game.Subscribe(GameEvent.CurrencyChanged, (msg)=>
		{
			UpdateFunds();
			return;
		}, this);
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();

		// If nothing was taken, the first entry in itemButtons is granted with takeCurrency false,
		// so nothing is charged, and it is broadcast as TakeItemFromMission.
		if (lootItemsTaken == 0 && itemButtons.Count > 0)
		{
			AttemptToLoot(itemButtons.First().Value, false);
			Game.BroadcastMessage(GameEvent.TakeItemFromMission).SetData(itemButtons.First().Value);
		}
	}

	void Update()
	{
		// A new press or touch closes open stat tooltips. Tapping an item button then reopens one
		// through its click handler.
		if (Input.GetMouseButtonDown(0))
		{
			CloseStatDisplays();
		}
		
		for (int i = 0; i < Input.touchCount; i++)
		{
			if (Input.GetTouch(i).phase == TouchPhase.Began)
				CloseStatDisplays();
		}
	}
	#endregion

	#region Generation
	void GeneratePlayers()
	{
		List<NetRoomPlayerData> players = NetService.room.playerData.Values.ToList();

		Dictionary <Guid, GameObject> playerLookup = new Dictionary<Guid, GameObject> ();
		
		foreach (NetRoomPlayerData player in players)
		{
			bool isLocal = player.playerId == NetService.localClient.playerId;

			GameObject copy = this.AddChild(playerTemplate);
			
			copy.Search<Text>("PlayerNameText").text = player.GetProperty<PlayerData>(PlayerProperty.PlayerData).displayName;

			copy.GetComponent<Image>().sprite = player.GetProperty<int>(PlayerProperty.CurrentCharacter).GetCharacterSprite();

			copy.Search<Slider>("XPSlider").value = 0f;
			// The local player is full size and everyone else is 0.75. DoMenuAnimation zeroes
			// these scales and tweens back to the same values.
			copy.transform.localScale = isLocal ? Vector3.one : Vector3.one * 0.75f;
			
			playerLookup.Add(player.playerId, copy);
			playerImages.Add(copy, player);
		}
		
		playerTemplate.SetActive(false);
		// Throws KeyNotFoundException if the local player is missing from the room's player data.
		playerLookup[NetService.localClient.playerId].transform.SetSiblingIndex(2);
	}
	
	void GenerateItems()
	{
		List<LootedItem> items = NetService.room.GetProperty<List<LootedItem>>(RoomProperty.LootedItems);
		
		foreach (LootedItem item in items)
		{
			// Local copy that the click closure captures for this button.
			LootedItem i = item;
			GameObject copy = this.AddChild(itemTemplate);
			i.GenerateIcon(copy.transform);
			
			Button button = copy.GetComponent<Button>();
			
			button.onClick.AddListener(()=>
			{
				CloseStatDisplays();
				
				TextAnchor anchor = TextAnchor.MiddleLeft;
				
				// Items in the right half of the viewport get a tooltip anchored MiddleRight, the
				// rest MiddleLeft; for example x = 0.7 gives MiddleRight.
				if (canvas.worldCamera.WorldToViewportPoint(copy.transform.position).x > 0.5f)
					anchor = TextAnchor.MiddleRight;
				
				DisplayComparison(copy, i, anchor);
			});
			
			itemButtons.Add(copy, i);
		}
		
		SetLootCostText();
		itemTemplate.SetActive(false);

		// With zero or one item, take-all offers nothing beyond a single take, so its button is
		// hidden.
		if (items.Count <= 1)
		{
			gameObject.Search<Transform>("TakeAllLoot").gameObject.SetActive(false);
		}
	}
	#endregion
	#region Looting
	List<PurchaseCost> GetCurrentLootCost()
	{
		// Clamps the field itself, not just a local value. The tier is the count taken before this
		// item: 0 is free, 1–3 use the extra-item costs, 4 uses the all-items cost, and 5 falls to
		// default and is free again.
		lootItemsTaken = Mathf.Min (lootItemsTaken, 5);

		switch (lootItemsTaken)
		{
			case 1:
				return Game.dataModel.globals.missionExtraItem1Cost;
			case 2:
				return Game.dataModel.globals.missionExtraItem2Cost;
			case 3:
				return Game.dataModel.globals.missionExtraItem3Cost;
			case 4:
				return Game.dataModel.globals.missionAllItemsCost;
			case 0:
			default:
				return new List<PurchaseCost>(){new PurchaseCost(){amount = 0, currencyType = CurrencyType.SoftCurrency}};
		}
	}

	/// <summary>
	/// Checks every cost before charging any, skipping zero amounts. The first unaffordable cost
	/// opens the insufficient-currency modal (unless it is already open) and returns false. ShowAd
	/// entries defer all charges until the rewarded ad's success callback. True is returned as soon
	/// as the checks pass, without waiting for the ad.
	/// </summary>
	bool AttemptToLoot(LootedItem item, bool takeCurrency = true)
	{
		List<Action> consumeActions = new List<Action>();
		bool watchAd = false;
		if (takeCurrency)
		{
			List<PurchaseCost> costs = GetCurrentLootCost();
			
			foreach (PurchaseCost cost in costs)
			{
				int itemCost = cost.amount;
				
				if (itemCost == 0)
					continue;

				if (cost.currencyType == CurrencyType.ShowAd)
				{
					watchAd = true;
					continue;
				}

				if (Game.playerData.GetCurrency(cost.currencyType) < itemCost)
				{
					if (Menu.Find<Menu_InsufficientCurrencyModal>() == null)
					{
						Menu.Display<Menu_InsufficientCurrencyModal>(false);
					}
					return false;
				}
				
				// Captures this cost and amount so each deferred action charges its own value.
				consumeActions.Add(()=>
				{
					Game.BroadcastMessage(GameEvent.ChangeCurrency, cost.currencyType, -itemCost);
				});
			}
		}

		Action onSuccess = ()=>
		{
			for (int i = 0; i < consumeActions.Count; i++)
				consumeActions[i].Invoke();
		};

		if (watchAd)
			Game.ShowRewardedAd(onSuccess, null);
		else
			onSuccess.Invoke();

		return true;
	}
	#endregion
	#region Menu Utilities
	void DoMenuAnimation()
	{
		Text resultsText = mGameObject.Search<Text>("MissionResultText");
		string text = string.Empty;
		bool justWon = false;
		
		// Outside success or failure, the text stays empty and justWon stays false, so the loss
		// layout is used.
		switch (Game.Instance.stateMachineGameState.currentState)
		{
			case GameState.MissionSuccess:
				justWon = true;
				text = Localization.MISSION_RESULT_SUCCESS.ToUpperInvariant();
				break;
			case GameState.MissionFailed:
				justWon = false;
				text = Localization.MISSION_RESULT_FAILED.ToUpperInvariant();
				break;
		}
		resultsText.text = string.Empty;
		resultsText.DOText(text, 0.25f);
		
		creditsEarnedText.transform.localScale = Vector3.zero;
		experienceText.transform.localScale = Vector3.zero;
		
		int credits = NetService.room.GetProperty<int>(RoomProperty.SoftCurrency);
		int experience = NetService.room.GetProperty<int>(RoomProperty.Experience);
		
		creditsEarnedText.transform.DOScale(1f, 0.25f).SetEase(Ease.OutExpo).SetDelay(0.5f);
		experienceText.transform.DOScale(1f, 0.25f).SetEase(Ease.OutExpo).SetDelay(0.5f);
		
		// Counts an integer from 0 up to the earned credits over 1 s after a 0.5 s delay,
		// rewriting the label on each step.
		DOTween.To(()=>0, (c)=>
		{
			creditsEarnedText.text = string.Format("+{0}{1} {2}", Localization.CURRENCY_SOFT_SYMBOL, c, Localization.CURRENCY_SOFT_SHORTNAME);
		}, credits, 1f).SetDelay(0.5f);
		DOTween.To(()=>0, (c)=>
		{
			experienceText.text = string.Format("+{0} {1}", c, Localization.GENERIC_EXPERIENCE);
		}, experience, 1f).SetDelay(0.5f);
		
		int count = 0;
		foreach (KeyValuePair<GameObject, NetRoomPlayerData> player in playerImages)
		{
			GameObject playerImage = player.Key;
			bool isLocal = player.Value.playerId == NetService.localClient.playerId;
			
			playerImage.transform.localScale = Vector3.zero;
			// Cards pop in 0.1 s apart; the third card (count 2) starts at 1.2 s.
			playerImage.transform.DOScale(isLocal ? 1f : 0.75f, 0.25f).SetEase(Ease.OutExpo).SetDelay(1f + (0.1f * count));
			
			Slider xpSlider = playerImage.Search<Slider>("XPSlider");
			
			PlayerData data = player.Value.GetProperty<PlayerData>(PlayerProperty.PlayerData);
			int currentCharacter = player.Value.GetProperty<int>(PlayerProperty.CurrentCharacter);
			float currentXP = 0f;
			
			if (data.units.ContainsKey(currentCharacter))
				currentXP = data.units[currentCharacter].experience;
			
			float targetXP = currentXP + experience;
			float cxp = currentXP;
			float txp = targetXP;
			// The gap is split into thirds and scaled by deltaTime, so the bar fills in about 3 s.
			// For example, 100 current XP plus 300 earned moves 100 XP per second.
			float xpPerFrame = (txp - cxp) / 3f;
			
			// The loop stops by returning false once the target is reached or the slider is
			// destroyed.
			ThreadedDelegate.ExecuteUpdateLoop(()=>
			{
				if (xpSlider == null)
					return false;
				if (cxp >= txp)
					return false;
				
				int prevLevel = StatFunctions.GetLevelFromXP((int)cxp, Game.dataModel.globals);
				cxp += xpPerFrame * Time.deltaTime;
				
				if (cxp > txp)
					cxp = txp;
				
				int newLevel = StatFunctions.GetLevelFromXP((int)cxp, Game.dataModel.globals);
				
				// When a step crosses a level boundary, any running tween on LevelUpText is killed
				// and its grow-and-fade is replayed.
				if (newLevel > prevLevel)
				{
					Text levelUpText = playerImage.Search<Text>("LevelUpText");
					
					DOTween.Kill(levelUpText);
					
					levelUpText.gameObject.SetActive(true);
					levelUpText.GrowAndFade(2f, 0.5f).OnComplete(()=>
					{
						levelUpText.gameObject.SetActive(false);
					});
				}
				
				float previous = StatFunctions.GetXPForLevel(newLevel, Game.dataModel.globals);
				float currlvlxp = cxp - previous;
				float targetxp = StatFunctions.GetXPForLevel(newLevel + 1, Game.dataModel.globals) - previous;
				// The slider shows progress within the current level. If level XP starts at 200
				// and the next level starts at 500, 350 XP gives 150/300 = 0.5. At maxLevel the
				// bar is pinned to 1.
				float pct = (newLevel >= Game.dataModel.globals.maxLevel) ? 1f : currlvlxp / targetxp;
				
				xpSlider.value = pct;
				
				return true;
			});
			count++;
		}
		
		count = 0;
		foreach (KeyValuePair<GameObject, LootedItem> item in itemButtons)
		{
			item.Key.transform.localScale = Vector3.zero;
			// Item buttons start popping in at 1.5 s, after the player cards.
			item.Key.transform.DOScale(1f, 0.25f).SetEase(Ease.OutExpo).SetDelay(1.5f + (0.1f * count));
			count++;
		}

		if (!justWon)
		{
			gameObject.Search<RectTransform>("LootedPanel").gameObject.SetActive(false);
			gameObject.Search<RectTransform>("LootPanel").gameObject.SetActive(false);
			gameObject.Search<RectTransform>("TakeAllLoot").gameObject.SetActive(false);
			RectTransform win = gameObject.Search<RectTransform>("MainPanelSuccess");
			RectTransform lose = gameObject.Search<RectTransform>("MainPanelFailed");
			
			// Walking backwards, because reparenting shrinks win, and setting each child as first
			// sibling keeps the children's original order ahead of lose's existing children.
			for (int i = win.childCount - 1; i >= 0; i--)
			{
				Transform child = win.GetChild(i);
				child.SetParent(lose, true);
				child.SetAsFirstSibling();
			}
		}
	}
	
	/// <summary>
	/// Shows the soft and hard balances and the take-all price; the premium soft label is always
	/// hidden.
	/// </summary>
	void UpdateFunds()
	{
		premSoftText.gameObject.SetActive(false);

		softText.text = string.Format("{0}: {1}{2}", Localization.CURRENCY_SOFT_SHORTNAME, Localization.CURRENCY_SOFT_SYMBOL, Game.playerData.GetCurrency(CurrencyType.SoftCurrency));
		hardText.text = string.Format("{0}: {1}{2}", Localization.CURRENCY_HARD_SHORTNAME, Localization.CURRENCY_HARD_SYMBOL, Game.playerData.GetCurrency(CurrencyType.HardCurrency));

		List<PurchaseCost> costs = Game.dataModel.globals.missionAllItemsCost;

		Text takeAllCost = mGameObject.Search<Text>("TakeAllLootText");
		takeAllCost.text = costs.GetCostText (LocalizedText.TextOperation.ToUpper);
	}
	
	void DisplayComparison(GameObject targetObject, LootedItem item, TextAnchor anchor)
	{
		GameObject copy = this.AddChild(itemStatPreviewTemplate);
		copy.Search<Text>("ItemName").text = item.GetNiceName(false, true, true).ToUpperInvariant();
		copy.Search<Text>("ItemRarity").text = Localization.GetStringFormat("ITEMRARITY_TIER{0}", (int)item.rarity).ToUpperInvariant().UIColorString(item.rarity.GetRarityColor());
		copy.Search<Text>("ItemClasses").text = item.allowedClasses.GetClassNames(',', true);
		copy.Search<Text>("ItemDescription").text = Localization.GetStringFormat("ABILITY_DESC_{0}", item.abilityId);
		copy.Search<Text>("ItemStats").text = item.GetStats();

		// Shows the price the next take would cost, or nothing if the inventory already holds this
		// item id.
		string lootFor = string.Format(Localization.MENU_MISSIONRESULTS_LOOT_ITEM_FOR, GetCurrentLootCost().GetCostText(LocalizedText.TextOperation.None));
		if (Game.playerData.inventory.ContainsKey(item.id))
		{
			lootFor = string.Empty;
		}
		copy.Search<Text>("ItemSellPrice").text = lootFor;
		
		// Positions the tooltip on the next frame. It is skipped if CloseStatDisplays or anything
		// else destroyed either object first.
		ThreadedDelegate.ExecuteNextFrame(()=> 
		{	
			if (copy && targetObject)
				UIExtensions.ShowAsTooltip(copy.transform.ToRect(), targetObject.transform.ToRect(), anchor, false);
		});
		
		itemStatPreviews.Add(copy);
	}
	
	void CloseStatDisplays()
	{
		for (int i = 0; i < itemStatPreviews.Count; i++)
			Destroy(itemStatPreviews[i]);
		itemStatPreviews.Clear();
	}
	
	void AddItemToInventory(LootedItem item)
	{
		// Incremented before the broadcast, so the OnSuccess cost text already shows the next
		// tier.
		lootItemsTaken++;
		Game.BroadcastMessage(GameEvent.TakeItemFromMission)
			.SetData(item)
			.OnSuccess(()=>
			{
				SetLootCostText();
				
				foreach (KeyValuePair<GameObject, LootedItem> loot in itemButtons)
				{
					if (loot.Value == item)
						Destroy(loot.Key.GetComponent<DraggableObjectBase>());
				}
				
				if (lootItemsTaken >= 5) // no mas loot
					gameObject.Search<Transform>("TakeAllLoot").gameObject.SetActive(false);
			});
	}
	
	void SetLootCostText()
	{
		string text = GetCurrentLootCost().GetCostText(LocalizedText.TextOperation.None);
		// The localized key is chosen by count, e.g. MENU_MISSION_RESULTS_TAKE_LOOT_2, and filled
		// with the cost text.
		string format = string.Format(Localization.GetStringFormat("MENU_MISSION_RESULTS_TAKE_LOOT_{0}", lootItemsTaken), text);
		mGameObject.Search<Text>("LootCostText").text = format;
	}
	#endregion
	#region Events
	public void ExitButtonPressed()
	{
		// Unsubscribes before switching state.
		Close();
		
		Game.SwitchState(TorlaNex.RocketBoy.Contracts.GameState.ReturnToHub);
	}

	/// <summary>
	/// Checks every all-items cost first and returns with the modal if the player is short. It then
	/// moves each untaken item into LootedPanel without a per-item charge, and charges the
	/// all-items cost once at the end.
	/// </summary>
	public void TakeAllLootPressed()
	{
		List<PurchaseCost> costs = Game.dataModel.globals.missionAllItemsCost;

		List<Action> consumeActions = new List<Action>();
		foreach (PurchaseCost cost in costs)
		{
			int itemCost = cost.amount;
			if (itemCost == 0)
				continue;

			if (Game.playerData.GetCurrency(cost.currencyType) < itemCost)
			{
				if (Menu.Find<Menu_InsufficientCurrencyModal>() == null)
				{
					Menu.Display<Menu_InsufficientCurrencyModal>(false);
				}
				return;
			}
			
			consumeActions.Add(()=>
			{
				Game.BroadcastMessage(GameEvent.ChangeCurrency, cost.currencyType, -itemCost);
			});
		}

		foreach (KeyValuePair<GameObject, LootedItem> item in itemButtons)
		{
			DraggableObjectBase draggable = item.Key.GetComponent<DraggableObjectBase>();
			// Items already taken have lost their draggable and are skipped.
			if (!draggable)
				continue;

			if (!AttemptToLoot(item.Value, false))
				return;

			if (draggable)
			{
				draggable.TransferParent(gameObject.Search<Transform>("LootedPanel"), false);
				draggable.transform.localScale = Vector3.one;
			}
			AddItemToInventory(item.Value);
		}

		gameObject.Search<Transform>("TakeAllLoot").gameObject.SetActive(false);

		// Rebuilds canvas layouts so the moved items are laid out before the currency changes are
		// broadcast.
		Canvas.ForceUpdateCanvases();

		for (int i = 0; i < consumeActions.Count; i++)
			consumeActions[i].Invoke();
	}

	/// <summary>
	/// Ignores drops of anything that is not an item button.
	/// </summary>
	public void OnItemDroppedToLoot(DraggableObjectBase button, DraggableObjectBase panel)
	{
		if (!itemButtons.ContainsKey(button.gameObject))
			return;

		LootedItem item = itemButtons[button.gameObject];
		if (!AttemptToLoot(item))
		{
			// If the player cannot pay, the button goes back to the item list under the template's
			// parent.
			button.TransferParent(itemTemplate.transform.parent, false);
			return;
		}

		AddItemToInventory(item);
	}
	#endregion
}
