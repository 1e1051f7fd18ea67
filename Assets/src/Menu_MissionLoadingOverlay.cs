/*
 * Loading overlay whose slider moves through numbered stages as a mission loads. On enable it
 * collects localized tip keys for each stage. Stage 1 follows LevelLoaded, and stage 2 follows the
 * Intro game state. Stage 3 follows the end of world generation (polled during stage 2) or a
 * pathfinding scan. Stage 4 follows Victory. Reaching the last stage shows the completion text and
 * closes after 0.25 seconds. Close plays the overlay's animation backwards and fades it out.
 */
using System;
using UnityEngine;
using DG.Tweening;
using UnityEngine.Networking;
using UnityEngine.UI;
using TorlaNex.RocketBoy.Contracts;
using Random = UnityEngine.Random;

public class Menu_MissionLoadingOverlay : Menu
{
    string[][] loadingStageKeys;
    public Slider progressSlider;
    public Text progressText;
    public Text mainText;
    public int totalProgressStages = 5;
    int currentStage;
    Animation animation;

    protected override void OnEnable()
    {
        base.OnEnable();
        
        animation = GetComponent<Animation>();

        // Speed is reset to forward play because Close sets it to -1.
        animation[animation.clip.name].speed = 1;

        progressSlider.value = 0;

        string stageKeyFormat = "MENU_MISSION_LOADING_PROGRESS_STAGE{0}_{1}";
        
        loadingStageKeys = new string[totalProgressStages][];
        
        for(int i = 0; i < totalProgressStages; i++)
        {
            PooledList<string> keys = PooledList<string>.Get(25);
            
            // Keys are probed until one has no translation, detected when GetString returns the
            // key itself. With STAGE1_0 and STAGE1_1 translated and STAGE1_2 missing, stage 1 gets
            // two keys. Each stage gets at most 25 keys.
            for(int l = 0; l < 25; l++)
            {
                string key = string.Format(stageKeyFormat, i, l);

                string text = key.GetString();

                if(text != key)
                {
                    keys.Add(key);
                }
                else
                {   
                    break;
                }
            }

            // The fallback key keeps each array non-empty, so the random pick in UpdateProgress
            // always has an index to use.
            if(keys.Count == 0)
            {
                keys.Add("GENERIC_LOADING");
            }

            loadingStageKeys[i] = keys.ToArray();
            
            keys.ReturnToPool(false);
        }
        
        // The handler unsubscribes itself, so a scan advances the overlay only once per enable.
        postScanAction = p =>
        {
            AstarPath.OnLatePostScan-=postScanAction;
            UpdateProgress(3);
        };
        AstarPath.OnLatePostScan += postScanAction;
        
        Game.Subscribe(GameEvent.LevelLoaded, ParseIncomingEvent, this);
        Game.Subscribe(GameEvent.GameStateChanged, ParseIncomingEvent, this);
        
        UpdateProgress(0);
        
        transform.SetAsLastSibling();
        canvasGroup.alpha = 1;
    }

    protected override void OnDisable()
    {
        base.OnDisable();
    }

    void Update()
    {
        // Polling is needed only during stage 2, while the world is still generating.
        switch(currentStage)
        {
            case 2:
            if(ModularWorldGenerator.Instance && ModularWorldGenerator.Instance.generationComplete)
            {
                UpdateProgress(3);
            }
            break;
        }
    }

    void ParseIncomingEvent(GameMessage msg)
    {
        switch(msg.type)
        {
            case GameEvent.LevelLoaded:
            UpdateProgress(1);
            break;
            
            case GameEvent.GameStateChanged:
            GameState state = msg.Get<GameState>();
            if(state == GameState.Victory)
            {
                UpdateProgress(4);
            }
            else if(state == GameState.Intro)
            {
                UpdateProgress(2);
            }
            break;
        }
    }

    private OnScanDelegate postScanAction;

    private void UpdateProgress(int stage)
    {
        currentStage = stage;

        // Random.Range with int arguments excludes the upper bound, so the index is always within
        // the array.
        int random = Random.Range(0, loadingStageKeys[stage].Length);
        
        progressText.text = loadingStageKeys[stage][random].GetString();
        // With 5 stages, stage 2 gives 2/4 = 0.5 and stage 4 gives 1.
        progressSlider.value = ((float)stage / ((float)totalProgressStages - 1));

        // The hard-coded stages 0 to 4 need totalProgressStages to be at least 5; with exactly 5,
        // Victory triggers completion.
        if(stage == totalProgressStages - 1)
        {
            mainText.text = Localization.MENU_MISSION_LOADING_COMPLETE;
            
            ThreadedDelegate.ExecuteDelayed(0.25f, Close);
        }
    }

    public override void Close()
    {
        // A speed of -1 starting at normalized time 1 plays the clip from its end back to its
        // start.
        animation[animation.clip.name].speed = -1;
        animation[animation.clip.name].normalizedTime = 1;
        animation.Play( animation.clip.name);
        
        Action a = () =>
        {
            base.Close();
        };

        // base.Close waits for the reversed clip to finish, and the fade runs over the same length
        // of time.
        ThreadedDelegate.ExecuteDelayed(animation.clip.length, a);
        canvasGroup.DOFade(0, animation.clip.length);
    }
}
