/*
 * A paged leaderboard that reuses a fixed set of scoresPerPage row objects and fills them from a
 * score cache keyed by position. ResetState takes the first current leaderboard from game state,
 * clears the cache, draws page 0 and starts a one-second countdown. Drawing a page whose first
 * position is not cached asks NetService for that range. The RetrievedLeaderboardPage reply merges
 * its entries into the cache and redraws the page, and rows near the top are tinted by the
 * topScoreColors tiers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using TorlaNex.RocketBoy.Client.Networking;
using TorlaNex.RocketBoy.Contracts;
using Action = System.Action;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;
using UnityEngine.Networking;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.SocialPlatforms;

public class Submenu_Leaderboards : Menu
{
    /// <summary>
    /// A tier matches a row when its zero-based position is within totalPlayers * topPercentage.
    /// Tiers are tried in array order and the first match wins, so the narrowest tier goes first.
    /// </summary>
    [Serializable]
    public class ScoreColorization
    {
        public float topPercentage;
        public Color color;
        public int fontSize = 1;
    }

    public GameObject scoreTemplate;
    public Text leaderboardHeader;
    public Text leaderboardCountdown;

    public ScoreColorization[] topScoreColors;

    /// <summary>
    /// Keyed by zero-based position and kept across page changes, so revisiting a page draws from
    /// the cache with no new request; ResetState clears it.
    /// </summary>
    Dictionary<int, LeaderboardScore> cachedScores = new Dictionary<int, LeaderboardScore>();
    /// <summary>
    /// Slot keys run 0..scoresPerPage-1 and are created once in Awake, so scoresPerPage must not
    /// change afterwards.
    /// </summary>
    Dictionary<int, GameObject> scoreSlots = new Dictionary<int, GameObject>();

    Leaderboard currentLeaderboard;
    int currentPage;
    /// <summary>
    /// The last valid zero-based page index, which is 0 when there is no leaderboard; NextPage
    /// allows currentPage to reach it.
    /// </summary>
    int maxPage { get { return currentLeaderboard == null ? 0 :  Mathf.CeilToInt(currentLeaderboard.totalPlayers / scoresPerPage); } }
    int minPage { get { return 0; } }
    public int scoresPerPage = 10;
    public int defaultScoreFontSize = 30;
    public Color defaultScoreColor = Color.white;

    protected override void Awake()
    {
        base.Awake();

        for(int i = 0; i < scoresPerPage; i++)
        {
            scoreSlots.Add(i, AddChild(scoreTemplate));
        }

        scoreTemplate.gameObject.SetActive(false);
    }

    public override void ResetState()
    {
        base.ResetState();

        Game.Subscribe(GameEvent.RetrievedLeaderboardPage, OnRetrievedLeaderboardPage);
        currentLeaderboard = Game.dataModel.gameState == null ? null : Game.dataModel.gameState.currentLeaderboards.FirstOrDefault();
        currentPage = 0;

        cachedScores.Clear();
        // This runs before the null check, so with no leaderboard (offline there is no game state)
        // the first row says there are no scores and no request is sent.
        LoadCurrentPageScores();

        if(currentLeaderboard == null)
            return;

        UpdateLeaderboardName();
        UpdateTimer();
        // Called by method name, so renaming UpdateTimer breaks this silently. The explicit call
        // above fills the text immediately, and this repeats it every second after a one-second
        // delay.
        InvokeRepeating("UpdateTimer", 1, 1);
    }

    public void NextPage()
    {
        if(currentPage + 1 > maxPage)
            return;

        currentPage++;
        LoadCurrentPageScores();
        UpdateLeaderboardName();
    }

    public void PreviousPage()
    {
        if(currentPage - 1 < 0)
            return;

        currentPage--;
        LoadCurrentPageScores();
        UpdateLeaderboardName();
    }

    /// <summary>
    /// Index 0 switches to the equip submenu; index 1 leaves this menu as it is.
    /// </summary>
    public void MenuDropdownSelected(int index, BetterButton button)
    {
        switch(index)
        {
            case 0:
                Menu.Display<Submenu_Equip>();
                break;

            case 1:
                break;
        }
    }

    /// <summary>
    /// Reached only with a leaderboard set: ResetState returns first when there is none, and with
    /// none maxPage is 0, so neither paging method gets past its guard. The page shown is
    /// one-based, so currentPage 0 with maxPage 4 reads "(1/5)".
    /// </summary>
    void UpdateLeaderboardName()
    {
        string newName = Localization.GetStringFormat("LEADERBOARD_NAME_{0}", currentLeaderboard.id.ToUpperInvariant()).ToUpperInvariant();
        newName += string.Format(" ({0}/{1})", currentPage + 1, maxPage + 1);
        leaderboardHeader.text = newName;
    }

    void UpdateTimer()
    {
        if(currentLeaderboard != null)
        {
            var span = currentLeaderboard.endTime - Game.utcNow;
            var format = Localization.MENU_LEADERBOARD_TIME_LEFT.ToUpperInvariant();

            if(span.TotalDays > 0)
                leaderboardCountdown.text = string.Format(format, string.Format("{0}d:{1}hr:{2}m", span.Days.ToString("00"), span.Hours.ToString("00"), span.Minutes.ToString("00")));
            else
                leaderboardCountdown.text = string.Format(format, string.Format("{0}hr:{1}m:{2}s", span.Hours.ToString("00"), span.Minutes.ToString("00"), span.Seconds.ToString("00")));
        }
    }

    void OnRetrievedLeaderboardPage(GameMessage msg)
    {
        var entries = msg.Get<List<LeaderboardScore>>();

        // A null list means there are no scores, so the first row says so and every other row is
        // blanked.
        if(entries == null)
        {
            for(int i = 0; i < scoresPerPage; i++)
            {
                scoreSlots[i].Search<Text>("PlayerText").text = i == 0 ? Localization.MENU_LEADERBOARD_NO_SCORES : string.Empty;
                scoreSlots[i].Search<Text>("ScoreText").text = string.Empty;
            }

            return;
        }

        for(int i = 0; i < entries.Count; i++)
        {
            // Entries overwrite by position, so a later page reply replaces older cached values
            // for the same ranks.
            cachedScores.AddOrUpdate(entries[i].position, entries[i]);
        }

        LoadCurrentPageScores();
    }

    void LoadCurrentPageScores()
    {
        // Page 2 with 10 per page covers positions 20–29, and a request asks for 20 to 30.
        var currentIndex = (currentPage * scoresPerPage);
        var loadingText = currentLeaderboard == null ? Localization.MENU_LEADERBOARD_NO_SCORES : Localization.GENERIC_LOADING;
        // This holds across the rows of one page. Each tier whose share of players rounds below
        // one player is used once and then skipped, so the rows that follow fall to later tiers.
        var overrideIndex = 0;

        for(int i = currentIndex; i < scoresPerPage + currentIndex; i++)
        {
            var playerText = scoreSlots[i-currentIndex].Search<Text>("PlayerText");
            var scoreText  = scoreSlots[i-currentIndex].Search<Text>("ScoreText");
            LeaderboardScore score = null;

            if(cachedScores.TryGetValue(i, out score))
            {
                playerText.text = string.Format("{0}. {1}", score.position + 1, score.playerDisplayName);
                scoreText.text  = string.Format("{0:n0}", score.score);

                ScoreColorization colorization = null;

                // Example with 50 players and tiers 0.01, 0.05, 0.2: position 0 gets tier 0 (0.5 <
                // 1, 0 <= max(0, 1)) and overrideIndex becomes 1. Positions 1 and 2 start at tier
                // 1 (2.5 players) and match it. Position 3 fails tier 1 and gets tier 2 (10
                // players).
                for(int j = overrideIndex; j < topScoreColors.Length; j++)
                {
                    var playerCount = currentLeaderboard.totalPlayers * topScoreColors[j].topPercentage;

                    if(playerCount < 1)
                    {
                        if(score.position <= Mathf.Max(overrideIndex, Mathf.CeilToInt(playerCount)))
                        {
                            colorization = topScoreColors[j];
                            overrideIndex++;
                            break;
                        }
                    }
                    else if(score.position <= playerCount)
                    {
                        colorization = topScoreColors[j];
                        break;
                    }
                }

                if(colorization != null)
                {
                    playerText.color = colorization.color;
                    scoreText.color = colorization.color;
                    playerText.fontSize = colorization.fontSize;
                    scoreText.fontSize = colorization.fontSize;
                }
                else
                {
                    playerText.color = defaultScoreColor;
                    scoreText.color = defaultScoreColor;
                    playerText.fontSize = defaultScoreFontSize;
                    scoreText.fontSize = defaultScoreFontSize;
                }
            }
            else
            {
                // Only the first empty row carries the loading or no-scores text, so a page shows
                // one message line instead of ten.
                playerText.text = (i - currentIndex) == 0 ? loadingText : string.Empty;
                scoreText.text  = string.Empty;

                playerText.color = defaultScoreColor;
                scoreText.color = defaultScoreColor;
                playerText.fontSize = defaultScoreFontSize;
                scoreText.fontSize = defaultScoreFontSize;
            }
        }

        if(currentLeaderboard == null)
            return;
        
        // The request goes out only when the page's first position is missing, so a page that is
        // cached only in part stays partly blank.
        if(!cachedScores.ContainsKey(currentIndex))
            NetService.Instance.GetLeaderboardPage(currentLeaderboard.id, currentIndex, currentIndex + scoresPerPage);
    }
}
