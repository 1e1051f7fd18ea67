/*
 * Adds 1 to each active leaderboard whose type matches a game event: unit deaths, won game modes
 * and acquired items. Active boards come from the data model's game state, and scores are sent
 * through NetService.
 */
using TorlaNex.RocketBoy.Contracts;
using System;
using System.Collections.Generic;
using UnityEngine;

public static class LeaderboardManager
{
    /// <summary>
    /// Shared empty list returned when the game state or its leaderboard list is missing, so the
    /// loops below run zero times.
    /// </summary>
    static List<Leaderboard> noLeaderboards = new List<Leaderboard>();
    static List<Leaderboard> currentLeaderboards
    { 
        get
        {
            if (Game.dataModel.gameState != null && Game.dataModel.gameState.currentLeaderboards != null)
                return Game.dataModel.gameState.currentLeaderboards;

            return noLeaderboards;
        }
    }

	public static void Init ()
    {
        Game.Subscribe(GameEvent.GameUnitDied, OnGameUnitDied);
        Game.Subscribe(GameEvent.GameModeEnded, OnGameModeEnded);
        Game.Subscribe(GameEvent.ItemAquired, OnItemAquired);
    }

    static void OnGameUnitDied(GameMessage msg)
    {
        GameUnit unit = msg.Get<GameUnit>();
        GameObject gameObj = msg.Get<GameObject>();

        // Counts only deaths reported with the selected unit's GameObject; a missing GameObject or
        // a missing selection ends the handler.
        if (gameObj == null || GameUnit.selectedUnit == null || gameObj != GameUnit.selectedUnit.mGameObject)
            return;

        for (int i = 0; i < currentLeaderboards.Count; ++i) {
            var lb = currentLeaderboards[i];
            switch (lb.type)
            {
                case LeaderboardType.Unit:
                    {
                        string classStr = string.Empty;
                        int classType = 0;
                        // The class filter is an int stored as text under "class". A missing or
                        // non-numeric value skips the board; otherwise the filter and the unit's
                        // class are passed to UnityExtensions.HasFlag.
                        if (lb.additionalInfo.TryGetValue("class", out classStr) && int.TryParse(classStr, out classType))
                        {
                            UnitClassType filterClassType = (UnitClassType)classType;
                            if (UnityExtensions.HasFlag(filterClassType, unit.data.classType))
                                NetService.Instance.AddLeaderboardScore(lb.id, 1);
                        }
                        break;
                    }
                case LeaderboardType.HumanUnitKill:
                    {
                        string unitIdStr = string.Empty;
                        int unitID = 0;

                        // Example: an "unitId" of "7" scores only when the dying unit's dataID is
                        // 7; a missing or non-numeric value skips the board.
                        if (lb.additionalInfo.TryGetValue("unitId", out unitIdStr) && int.TryParse(unitIdStr, out unitID))
                        {
                            if (unit.dataID == unitID)
                                NetService.Instance.AddLeaderboardScore(lb.id, 1);
                        }

                        break;
                    }
            }
        }
    }

    static void OnGameModeEnded(GameMessage msg)
    {
        bool winner = msg.Get<bool>();
        
        for(int i = 0; i < currentLeaderboards.Count; ++i)
        {
            var lb = currentLeaderboards[i];
            switch(lb.type)
            {
                case LeaderboardType.Wins:
                    // The message's bool marks a win; losses add nothing.
                    if (winner)
                        NetService.Instance.AddLeaderboardScore(lb.id, 1);
                    break;
            }
        }
    }

    static void OnItemAquired(GameMessage msg)
    {
        for(int i = 0; i < currentLeaderboards.Count; ++i)
        {
            var lb = currentLeaderboards[i];
            switch(lb.type)
            {
                // Every acquired item adds 1, whatever the item is.
                case LeaderboardType.Loot:
                    NetService.Instance.AddLeaderboardScore(lb.id, 1);
                    break;
            }
        }
    }
}
