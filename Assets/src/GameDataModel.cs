/*
 * Holds the game's static metadata, parsed lazily from a JSON text asset, together with UI
 * colours, character sorting and the daily random store item. Each data getter calls LoadMetaData
 * when nothing is cached, while gameMetaData returns the cache as it is. ReloadRndItemStoreItem
 * derives a seed from the current time window, so the item it rolls can be reproduced, and records
 * that seed in PlayerPrefs.
 */
using UnityEngine;
using TorlaNex.RocketBoy.Contracts;
using System.Collections.Generic;
using TorlaNex;
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TorlaNex.RocketBoy.Contracts.AbilitySystem;
using TorlaNex.RocketBoy.Utilities;

public class GameDataModel : ScriptableObject {
	public const string PLAYER_PREFS_KEY = "RND_ITEM_LASTSEED";
	public const string PLAYER_PREFS_PURCHASE_KEY = "RND_ITEM_LASTPURCHASE_SEED";

	/// <summary>
	/// With TypeNameHandling.All, Json.NET reads $type entries and creates the named types, so the
	/// metadata JSON must name types that exist in this program.
	/// </summary>
	public static JsonSerializerSettings jsonSettings = new JsonSerializerSettings() { 
		TypeNameHandling = TypeNameHandling.All 
	};

	public TextAsset metaData;

	public Color[] itemRarityColors;
	public Color[] unitClassTypeColors;

	public AnimationCurve bounceCurve;

	public int[] characterUISorting;

	#region Sync Members
	/// <summary>
	/// Get/Set for the current state of the global game.
	/// </summary>
	/// <value>The state of the game.</value>
	public GlobalGameState gameState {
		get;
		set;
	}
	#endregion

	#region Properties
	/// <summary>
	/// Returns the cache without loading it; the value stays null until one of the data properties
	/// or LoadMetaData has run.
	/// </summary>
	public GameMetaData gameMetaData => mMetaData;
	public bool playerOwnsRndLootItem { get; private set; }

	public LootedItem rndLootItem { get; private set; }

	/// <summary>
	/// Steps forward from UTC midnight in increments of 24 / randomItemsPerDay hours and returns
	/// the first boundary after now. With 3 per day at 10:00, it checks 0:00 and 8:00, then returns
	/// 16:00.
	/// </summary>
	public DateTime nextRndItemTimeout {
		get {
			float minutesBetweenTimeouts = 24f / globals.randomItemsPerDay;
			DateTime curTime = Game.utcNow;
			DateTime timer = Game.utcNow.Date;
			float minutesFromTimer = 0;
			while (minutesFromTimer <= 1440) {
				if ((timer + TimeSpan.FromHours(minutesFromTimer)) > curTime) {
					return (timer + TimeSpan.FromHours(minutesFromTimer));
				}
				minutesFromTimer += minutesBetweenTimeouts;
			}
			// This is reached when no boundary passes the current time, for example when a per-day
			// count of zero makes the step infinite.
			throw new Exception("Next timeout could not be determined");
		}
	}

	public Dictionary<int, DataDrivenAbility> abilities {
		get {
			// The first getter that finds no cache parses the asset; every getter below repeats
			// the same check.
			if (mMetaData == null) { LoadMetaData(metaData.text); }
			return mMetaData.abilityData;
		}
	}

	public Dictionary<int, MissionData> missions {
		get {
			if (mMetaData == null) { LoadMetaData(metaData.text); }
			return mMetaData.missions;
		}
	}

	public Dictionary<int, UnitData> units {
		get {
			if (mMetaData == null) { LoadMetaData(metaData.text); }
			return mMetaData.units;
		}
	}

	public Dictionary<int, LootTable> lootTables {
		get {
			if (mMetaData == null) { LoadMetaData(metaData.text); }
			return mMetaData.lootTables;
		}
	}

	public Dictionary<int, LootTableItem> lootTableItems {
		get {
			if (mMetaData == null) { LoadMetaData(metaData.text); }
			return mMetaData.lootTableItems;
		}
	}

	public Dictionary<int, ShipData> ships {
		get {
			if (mMetaData == null) { LoadMetaData(metaData.text); }
			return mMetaData.ships;
		}
	}

	public Dictionary<int, AchievementData> achievements {
		get {
			if (mMetaData == null) { LoadMetaData(metaData.text); }
			return mMetaData.achievements;
		}
	}

	public Dictionary<int, PartyAuraData> partyAuras {
		get {
			if (mMetaData == null) { LoadMetaData(metaData.text); }
			return mMetaData.partyAuras;
		}
	}

	public Dictionary<int, PurchasableItemCrate> purchasableItemCrates {
		get {
			if (mMetaData == null) { LoadMetaData(metaData.text); }
			return mMetaData.purchasableItemCrates;
		}
	}

	public Dictionary<int, DailyReward> dailyRewards {
		get {
			if (mMetaData == null) { LoadMetaData(metaData.text); }
			return mMetaData.dailyRewards;
		}
	}

	public GameDataGlobals globals {
		get {
			if (mMetaData == null) { LoadMetaData(metaData.text); }
			return mMetaData.globals;
		}
	}
	#endregion

	GameMetaData mMetaData;

	public void LoadMetaData(string json) {
		mMetaData = JsonConvert.DeserializeObject<GameMetaData>(json, jsonSettings);
		if (metaData != null) {
			// The asset is released after parsing, so metaData.text is gone and any later reload
			// must pass the JSON in directly.
			Resources.UnloadAsset(metaData);
			metaData = null;
		}
	}

	public string GetRandomTip() {
		var tipsLocalz = new List<string>();
		foreach (Localization.Keys key in EnumData<Localization.Keys>.values) {
			if (key.ToString().StartsWith("LOADINGTIP"))
				tipsLocalz.Add(Localization.GetString(key));
		}
		// The int overload of Random.Range excludes the upper bound. If no key starts with
		// LOADINGTIP, the list is empty and the indexing throws.
		return tipsLocalz[UnityEngine.Random.Range(0, tipsLocalz.Count)];
	}

	/// <summary>
	/// A comparer in which IDs missing from characterUISorting get position 99 and a later position
	/// sorts first. With the array [5, 3], comparing 5 with 3 returns 1, which places 3 before 5.
	/// </summary>
	public int SortCharactersForUI(int id1, int id2) {
		int sortID1 = 99;
		int sortID2 = 99;
		for (int i = 0; i < characterUISorting.Length; i++) {
			if (characterUISorting[i] == id1) {
				sortID1 = i;
			}
			if (characterUISorting[i] == id2) {
				sortID2 = i;
			}
		}

		if (sortID1 == sortID2) {
			return 0;
		} else if (sortID1 > sortID2) {
			return -1;
		} else {
			return 1;
		}
	}

	/// <summary>
	/// Reloads the random item.
	/// </summary>
	/// <returns>true if a reload is available, false if it hasn't timed out yet.</returns>
	public bool ReloadRndItemStoreItem() {
		bool canReloadItem = false;

		float hoursBetweenTimeouts = 24f / globals.randomItemsPerDay;
		DateTime curTime = Game.utcNow;
		// This is the start of the current window. Its seconds since Game.gameEpoch become the
		// seed, so every call within the same window starts from the same seed.
		DateTime lastTimeout = nextRndItemTimeout - TimeSpan.FromHours(hoursBetweenTimeouts);
		Func<DateTime, int> sessionTime = (DateTime dt) => {
			return (int)(dt - Game.gameEpoch).TotalSeconds;
		};
		int rnd = sessionTime(lastTimeout);
		// if we have a player prefs entry, check it to see if we've loaded it before
		if (PlayerPrefs.HasKey(GameDataModel.PLAYER_PREFS_KEY)) {
			int prevRnd = PlayerPrefs.GetInt(GameDataModel.PLAYER_PREFS_KEY);
			// A reload is reported only when the stored seed belongs to an earlier window.
			canReloadItem = prevRnd < rnd;
		} else {
			canReloadItem = true;
		}

		while (true) {
			// Have to create the seed BEFORE we roll a random number - otherwise it's not calculated the way the server does it
			WeightedRandomization.random = new System.Random(rnd);

			// Loot table 89 is rolled with the seed. A CurrencyPowerUp result bumps the seed by
			// one and rolls again, and the bumped seed is the one that gets stored.
			rndLootItem = lootTables[89].ChooseRandomItem(gameMetaData).CreateLootedItem(gameMetaData);
			if (rndLootItem.slotType == EquipmentSlotType.CurrencyPowerUp) { rnd++; }
			else { break; }
		}
		// Reset the random number generator
		WeightedRandomization.random = new System.Random();

		// Set the seed into the user's local preferences
		PlayerPrefs.SetInt(PLAYER_PREFS_KEY, rnd);
		// The item counts as owned if the purchase key holds this exact seed or the inventory
		// already contains the item's id.
		playerOwnsRndLootItem = (PlayerPrefs.HasKey(PLAYER_PREFS_PURCHASE_KEY) && PlayerPrefs.GetInt(PLAYER_PREFS_PURCHASE_KEY) == rnd);
		playerOwnsRndLootItem |= Game.playerData.inventory.ContainsKey(rndLootItem.id);

		canReloadItem &= !playerOwnsRndLootItem;
		return canReloadItem;
	}
}
