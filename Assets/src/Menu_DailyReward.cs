/*
 * Builds one cloned entry per configured daily reward when the menu starts. Entries below the
 * player's reward counter are marked claimed, the entry equal to the counter pulses and stays
 * clickable, and every other entry loses its Button. Clicking the pulsing entry shows a checkmark,
 * then one second later broadcasts the claim. Only if that claim succeeds does it broadcast a loot
 * grant and close the menu. The background image is chosen from randomImages by the UTC day of the
 * week.
 */
using UnityEngine;
using TorlaNex.RocketBoy.Contracts;
using DG.Tweening;
using UnityEngine.UI;

public class Menu_DailyReward : Menu
{
	public GameObject dailyTemplate;
	public RawImage imageCycler;

	public Texture2D[] randomImages;

	public float activeDailyScale = 0.1f;
	public float activeDailyScaleDuration = 0.5f;

	protected override void Start()
	{
		base.Start();
		GenerateDailyButtons();
		// DayOfWeek runs 0–6 and is wrapped to the array length; with 3 images, Friday (5) gives
		// index 2.
		var day = (int)Game.utcNow.DayOfWeek % randomImages.Length;
		imageCycler.texture = randomImages[day];

	}

	private void GenerateDailyButtons()
	{
		// Index below the counter means claimed, index equal to it means claimable; a counter at
		// or past the list length leaves nothing to click.
		var count = Game.playerData.dailyRewardCounter;
		for (var i = 0; i < Game.dataModel.dailyRewards.Count; i++)
		{
			var daily = Game.dataModel.dailyRewards[i];
			var dailyButton = this.AddChild(dailyTemplate, null);
			var title = dailyButton.Search<Text>("TitleText");
			title.text = string.Format(Localization.MENU_DAILY_REWARD_DAY_X, i + 1);

			var rewardText = string.Empty;

			// Every entry except the last gets a label from its first reward. The last entry gets
			// no label, has its background images hidden and is enlarged to 225 by 225.
			if (i < Game.dataModel.dailyRewards.Count - 1)
			{
				var dailyReward = daily.rewards[0].GetItem(Game.dataModel.gameMetaData);
				// A null item falls back to the same loot text as a LootedItem.
				if (dailyReward is LootedItem || dailyReward == null)
				{
					rewardText = Localization.MENU_DAILY_REWARD_LOOT_ITEM;
				}
				else if (dailyReward is PurchasableItem)
				{
					var reward = dailyReward as PurchasableItem;
					// The key is the lowercased type name plus the id, then uppercased as a whole,
					// so a type named Skin with id 7 is looked up as "SKIN_7".
					var displayName = string.Format(
						"{0}_{1}",
						reward.GetType().Name.ToLowerInvariant(),
						reward.id);
					rewardText = Localization.GetString(displayName.ToUpper());
				}
				else if (dailyReward is PurchaseCost)
				{
					var reward = dailyReward as PurchaseCost;
					var displayName = string.Format(
						"{0}_{1}",
						reward.GetType().Name.ToLowerInvariant(),
						reward.currencyType.ToString().ToLowerInvariant());
					// Cost rewards take their label from the cost object's own text.
					rewardText = reward.GetCostText();
				}
			}
			else if (i == Game.dataModel.dailyRewards.Count - 1)
			{
				dailyButton.GetComponent<Image>().enabled = false;
				dailyButton.Search<Image>("BG").enabled = false;
				dailyButton.GetComponent<LayoutElement>().minHeight = 225;
				dailyButton.GetComponent<LayoutElement>().minWidth = 225;
			}

			dailyButton.Search<Text>("RewardText").text = rewardText;
			dailyButton.Search<Image>("RewardImage").sprite = daily.GetUIIcon();
			var claimedOverlay = dailyButton.Search<RectTransform>("ClaimedOverlay").gameObject;
			claimedOverlay.SetActive(i < count);

			var button = dailyButton.GetComponent<Button>();
			if (i == count)
			{
				// A loop count of -1 with Yoyo pulses colour and scale until the tweens are
				// killed.
				dailyButton.GetComponent<Image>().DOColor(Color.white, activeDailyScaleDuration).SetEase(Ease.InOutQuad).SetLoops(-1, LoopType.Yoyo);
				dailyButton.transform.DOScale(Vector3.one * activeDailyScale, activeDailyScaleDuration).SetEase(Ease.InOutQuad).SetLoops(-1, LoopType.Yoyo);
				button.onClick.AddListener(() => {
					// Passing true completes the scale pulse before stopping it, and disabling the
					// button blocks a second claim while the delay runs.
					DOTween.Kill(dailyButton.transform, true);
					button.interactable = false;
					PlayCheckmarkAnim(claimedOverlay);
					// The one-second wait lets the checkmark play first; Close only runs if the
					// claim reports success.
					ThreadedDelegate.ExecuteDelayed(1, () => {
						Game.BroadcastMessage(GameEvent.ClaimDailyReward, 
												daily.rewards, 
												false)
												.OnSuccess(() => {
													Game.BroadcastMessage(GameEvent.GrantLootItems);
													Close();
												});
					});
				});
			}
			else if (i < count)
			{
				this.PlayCheckmarkAnim(claimedOverlay);
				Destroy(button);
			}
			else
			{
				Destroy(button);
			}
		}

		// Hides the template so that only its clones remain on screen.
		dailyTemplate.gameObject.SetActive(false);
	}

	/// <summary>
	/// The check starts at triple its current scale and fully transparent, then bounces to scale 1
	/// over 0.5s while fading in over 0.1s.
	/// </summary>
	private void PlayCheckmarkAnim(GameObject claimedOverlay)
	{
		claimedOverlay.SetActive(true);
		var checkImage = claimedOverlay.Search<RectTransform>("DailyRewardCheck");
		checkImage.localScale *= 3.0f;
		checkImage.DOScale(1, 0.5f).SetEase(Ease.OutBounce);
		checkImage.GetComponent<Image>().color = new Color(1, 1, 1, 0);
		checkImage.GetComponent<Image>().DOFade(1, 0.1f);
	}
}
