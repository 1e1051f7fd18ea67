/*
 * Revive screen for a dead selected unit. Each frame it shows the revive countdown and progress,
 * then the nearest living ally and its range, or the name of a teammate who is shopping. When no
 * allies are alive, it shows the mission-fail countdown instead. It closes as soon as the unit is
 * missing or alive again. A confirmed premium revive purchase revives the unit over RPC. Opening
 * certain menus broadcasts bonus shopping time to the other players.
 */
using TorlaNex.RocketBoy.Contracts;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using UnityEngine;

public class Menu_ReviveModal : Menu
{
	public Text headerText;
	public Text playerInRangeText;
	public Text revivingText;
	public Slider reviveSlider;
	public Text reviveButtonText;

	/// <summary>
	/// Entries are matched by runtime type against each displayed menu, not by instance.
	/// </summary>
	public Menu[] menusThatAwardTime;
	public int bonusShoppingTime = 10;

	[HideInInspector]
	public GameUnit selectedUnit;

	/// <summary>
	/// Entries that have already awarded time; each entry triggers the award at most once for the
	/// life of this modal.
	/// </summary>
	List<Menu> additionalTimeRewarded = new List<Menu>();
	string playerBuyingRevive = string.Empty;

	protected override void Start()
	{
		base.Start();

		reviveButtonText.text = Game.dataModel.globals.premiumRevive.GetCostText();
		Game.Subscribe(GameEvent.PurchaseItemConfirmed, OnItemPurchased, this);
		Game.Subscribe(GameEvent.MenuDisplayed, OnMenuWasDisplayed, this);

		NetService.OnEventCallback += NetService_OnEventCallback;
	}

	void NetService_OnEventCallback (NetEventCode arg1, object[] arg2)
	{
		switch (arg1)
		{
		case NetEventCode.AwardReviveTime:
		{
			var remoteId = (Guid)arg2[1];
			// The sender's agent name is looked up from the room's player data, using the id in
			// the event's second element.
			playerBuyingRevive = NetService.room.playerData[remoteId].GetProperty<string>(PlayerProperty.AGENT_NAME);

			// The name is cleared after this modal's own bonusShoppingTime seconds.
			ThreadedDelegate.ExecuteDelayed(bonusShoppingTime, () => {
				playerBuyingRevive = string.Empty;
			}, null, false);
			break;
		}
		}
	}

	void Update()
	{
		if (selectedUnit == null || selectedUnit.isAlive)
		{
			Close();
		}
		else if (selectedUnit)
		{
			// revivePercentage is on the same scale as allyReviveDuration: with a duration of 10
			// and progress of 4, the text shows 6 and the slider shows 0.4.
			revivingText.text = string.Format(Localization.COMBAT_TEXT_REVIVE_COUNTDOWN, (int)(Game.dataModel.globals.allyReviveDuration - selectedUnit.revivePercentage));
			reviveSlider.value = selectedUnit.revivePercentage/Game.dataModel.globals.allyReviveDuration;

			PooledList<GameUnit> activePlayerUnits = GameUnit.playerUnits.ToPooledList();
			activePlayerUnits.RemoveAll(q => q == selectedUnit || !q.isAlive);
			// Other living player units are sorted by range, so index 0 is the closest.
			activePlayerUnits.Sort((x, y) => GameUnit.GetRange(selectedUnit, x).CompareTo(GameUnit.GetRange(selectedUnit, y)));

			if (string.IsNullOrEmpty(playerBuyingRevive))
			{
				if (activePlayerUnits.Count > 0)
				{
					var closestPlayerUnit = activePlayerUnits[0];
					// Distance is truncated to an int before it is compared and shown; 12.9
					// becomes 12.
					var distance = (int)GameUnit.GetRange(selectedUnit, closestPlayerUnit);

					if (distance > Game.dataModel.globals.allyReviveDistance)
					{
						playerInRangeText.text = string.Format(Localization.MENU_REVIVE_NO_PLAYER_IN_RANGE, closestPlayerUnit.owningPlayer.GetProperty<string>(PlayerProperty.AGENT_NAME), distance);
					}
					else
					{
						playerInRangeText.text = string.Format(Localization.MENU_REVIVE_PLAYER_IN_RANGE, closestPlayerUnit.owningPlayer.GetProperty<string>(PlayerProperty.AGENT_NAME), distance);
					}
				}
				else
				{
					playerInRangeText.text = string.Empty;

					headerText.text = Localization.MENU_REVIVE_TEAM_DEAD.ToUpperInvariant();
				}
			}
			else
			{
				playerInRangeText.text = string.Format(Localization.MENU_REVIVE_TEAMMATE_SHOPPING, playerBuyingRevive);
			}

			if (activePlayerUnits.Count == 0)
			{
				// With no ally alive, the countdown text and slider are overwritten: a timeout of
				// 30 and a countdown of 12 give a slider value of 0.6.
				var countdown = NetService.room.GetProperty<int>(RoomProperty.ROOM_FAILED_DURATION_COUNTDOWN);
				revivingText.text = string.Format(Localization.MENU_REVIVE_MISSION_END_COUNT, countdown);
				reviveSlider.value = 1f-((float)countdown/(float)Game.dataModel.globals.missionFailedTimeout);

			}
		}
	}

	void OnRoomPropertyUpdated(GameMessage msg)
	{

	}

	void OnItemPurchased(GameMessage msg)
	{
		if (msg.failed) return;
		var purchasableItemAssetRef = msg.Get<PurchasableItem>();

		// Only a premium revive acts here; other confirmed purchases are ignored.
		if (purchasableItemAssetRef is PremiumRevive)
		{
			NetService.Instance.SetPlayerProperty(NetService.localClient.playerId, PlayerProperty.PLAYER_REVIVING, true);
			selectedUnit.RPC(NetRPCMethod.Revive_GameUnit, true);
			Close();
		}
	}

	void OnMenuWasDisplayed(GameMessage msg)
	{
		var menu = msg.Get<Menu>();
		var rewardTime = false;

		for (var i = 0; i < menusThatAwardTime.Length; i++)
		{
			if (menu.GetType() == menusThatAwardTime[i].GetType())
			{
				if (additionalTimeRewarded.Contains(menusThatAwardTime[i]))
				{
					rewardTime = false;
				}
				else
				{
					additionalTimeRewarded.Add(menusThatAwardTime[i]);
					rewardTime = true;
					break;
				}
			}
		}

		if (!rewardTime)
			return;
		// Sent only when a matched menu type appears for the first time.
		NetService.Instance.SendEvent(NetEventCode.AwardReviveTime, NetService.localClient.playerId, bonusShoppingTime);
	}

	public void OnReviveClick()
	{
		Game.BroadcastMessage(GameEvent.PurchaseItemRequest).SetData(Game.dataModel.globals.premiumRevive);
	}
}
