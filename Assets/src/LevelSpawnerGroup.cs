/*
 * Picks one spawn affiliation per match and activates only the spawner groups tagged with it. Each
 * group disables its child spawners in Awake. In Starting or Spectating, the host picks at random
 * among the distinct non-None affiliations found on groups and publishes the choice as a room
 * property. When the property arrives, groups with a different value deactivate themselves, and
 * matching groups re-enable all their spawners, including inactive ones.
 */
using System.Collections.Generic;
using TorlaNex.RocketBoy.Contracts;
using UnityEngine;

public class LevelSpawnerGroup : MonoBehaviour
{
	[EnumFlags]
	public UnitAffiliation affiliations = UnitAffiliation.None;

	void Awake()
	{
		allGroups.Add(this);

		LevelUnitSpawner[] spawners = gameObject.GetComponentsInChildren<LevelUnitSpawner>();
		for (int i = 0; i < spawners.Length; i++)
		{
			spawners[i].enabled = false;
		}

		Game.Subscribe(GameEvent.GameStateChanged, OnGameStateChanged, this);
		Game.Subscribe(GameEvent.RoomPropertySet, OnRoomPropertyChanged, this);

		// Calls the state handler directly when the game is already Starting or Spectating, so a
		// group created after the state change still takes part.
		if (Game.Instance.currentState == GameState.Starting || Game.Instance.currentState == GameState.Spectating)
		{
			OnGameStateChanged(null);
		}
	}

	void OnDestroy()
	{
		allGroups.Remove(this);
		if (allGroups.Count == 0)
		{
			chosenSpawnGroup = UnitAffiliation.None;
		}
		
		Game.UnsubscribeAll(this);
	}

	void OnGameStateChanged(GameMessage msg)
	{
		if (Game.Instance.currentState == GameState.Starting || Game.Instance.currentState == GameState.Spectating)
		{
			if (Game.isHost && 
				chosenSpawnGroup == UnitAffiliation.None && 
				chosenSpawnGroup == UnitAffiliation.None)
			{
				LevelSpawnerGroup[] spawnPoints = FindObjectsOfType<LevelSpawnerGroup>();
				List<UnitAffiliation> selections = new List<UnitAffiliation>();
				for (int i = 0; i < spawnPoints.Length; i++)
				{
					if (spawnPoints[i].affiliations != UnitAffiliation.None &&
						!selections.Contains(spawnPoints[i].affiliations))
					{
						selections.Add(spawnPoints[i].affiliations);
					}
				}
				// Integer Random.Range excludes its upper bound, so three distinct affiliations
				// give indices 0 to 2.
				chosenSpawnGroup = selections[Random.Range(0, selections.Count)];

				NetService.Instance.SetRoomProperty(RoomProperty.PlayerGroup, chosenSpawnGroup);
			}
		}
	}

	void OnRoomPropertyChanged(GameMessage msg)
	{
		RoomProperty prop = msg.Get<RoomProperty>();
		if (prop == RoomProperty.PlayerGroup)
		{
			// The payload is unboxed as an int before the cast to the enum. The comparison is by
			// exact value, so a group with combined flags matches only when that same combination
			// was chosen.
			chosenSpawnGroup = (UnitAffiliation)(int)msg.Get<object>();
			if (chosenSpawnGroup != affiliations)
			{
				gameObject.SetActive(false);
			}
			else
			{
				LevelUnitSpawner[] spawners = gameObject.GetComponentsInChildren<LevelUnitSpawner>(true);
				for (int i = 0; i < spawners.Length; i++)
				{
					spawners[i].enabled = true;
				}
			}
		}
	}

	/// <summary>
	/// Static, so every group shares one choice; it resets to None when the last group is
	/// destroyed, which lets the host pick again later.
	/// </summary>
	static UnitAffiliation chosenSpawnGroup = UnitAffiliation.None;
	static List<LevelSpawnerGroup> allGroups = new List<LevelSpawnerGroup>();
}
