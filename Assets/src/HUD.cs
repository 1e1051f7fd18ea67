/*
 * Drives the in-game heads-up display as a singleton menu. Static entry points let gameplay code
 * post objectives, speech bubbles, damage numbers, health bars, interact popups and vignette
 * effects, and most of them do nothing until Start has set Initialized. Game events subscribed in
 * Awake feed the instance handlers, which update ability buttons, teammate info widgets, hit
 * effects and loot popups. Each frame, Update turns the selected unit's remaining cooldowns into
 * fill scales on the ability buttons, and AbilityButtonGroup plays DOTween sequences when a
 * cooldown starts and ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
using InControl;
using TorlaNex.RocketBoy.Contracts;
using TorlaNex.RocketBoy.Contracts.AbilitySystem;
using TorlaNex.RocketBoy.Utilities;

public class HUD : Menu
{
    /// <summary>
    /// One pending speech line for a target: where to anchor it, what to say and how many seconds
    /// it stays before the next one replaces it.
    /// </summary>
    private struct UnitDialog
    {
        public Transform t;
        public Vector3 offset;
        public string text;
        public float duration;
    }

    private const float END_TWEEN_DURATION = 1.0f;
    private const float START_TWEEN_DURATION = 0.5f;
    /// <summary>
    /// Equals 1.5 s. Besides timing, it is also the scale the effect fill grows to in the start
    /// tween and the time a quick-chat icon stays visible.
    /// </summary>
    private const float TOTAL_TWEEN_DURATION = END_TWEEN_DURATION + START_TWEEN_DURATION;

    private static HUD mInstance;

    [Header("HUD")]
    public float joystickDistanceMultiplier = 200.0f;
    public float energyFillSpeed = 20.0f;
    public float globalCooldownDuration = 0.5f;

    public Vector3 hitFXScale = new Vector3(0.025f, 0.025f, 0.0f);
    public float followMultiplier = 15.0f;
    [Range(0, 1)]
    public float followLerp = 0.05f;

    public AnimationCurve iconEndTweenCurve;
    public AnimationCurve fillEndTweenCurve;

    [Header("Visual Controls")]
    public RectTransform scaleRoot;
    public GameObject speechTemplate;
    public GameObject hpBarTemplate;
    public GameObject damageTextTemplate;
    public GameObject playerInfoTemplate;
    public GameObject interactTemplate;
    public Text fpsCounter;
    public Text locationText;
    public Text objectiveText;
    public Text objectiveCounter;
    public Slider bossHpBar;
    public CanvasGroup abilityMode;
    public CanvasGroup interactMode;

    public RectTransform newObjectiveRoot;
    public Image newObjectivePanel;
    public Text newObjectiveText;

    [Header("FX and Overlays")]
    public RuntimeColorPalette damagePalette;
    public SimpleGraphic vignette;
    public Image edgeEffect;
    public Image frostVignette;
    public Image frostOverlay;

    [Header("Arrays")]
    public AbilityButtonGroup[] abilityButtons;
    public Image[] pingMeterBars;

    public Action<int> OnBoostSelected;
    
    /// <summary>
    /// Each entry's objects are switched on in SetupAbilityIcons only when the selected unit's
    /// dataID appears in enabledForUnits, and switched off otherwise.
    /// </summary>
    public UnitSpecificElement[] unitSpecificElements;
     [Serializable]
    public class UnitSpecificElement
     {
         [UnitData]
         public int[] enabledForUnits;
         public GameObject[] objects;
     }

    /// <summary>
    /// Pending speech lines keyed by the transform they follow. A key exists only while a bubble
    /// for that target is on screen, so its presence is what DisplayDialog checks to decide whether
    /// to start showing.
    /// </summary>
    private Dictionary<Transform, Stack<UnitDialog>> queuedDialog = new Dictionary<Transform, Stack<UnitDialog>>();
    
    /// <summary>
    /// Info widgets (pointer, HP slider, portrait) for units other than the local selected one,
    /// filled by OnPlayerUnitCreated and updated by the death, revive, health and quick-chat
    /// handlers.
    /// </summary>
    private Dictionary<GameUnit, PlayerInfoGroup> unitInfo = new Dictionary<GameUnit, PlayerInfoGroup>();

    private Material frostVignetteMaterial;
    private Material frostOverlayMaterial;
    
    [Serializable]
    public class PlayerInfoGroup
    {
        public ScreenSpacePointer pointerObject;
        public Image image;
        public Image damageIndicator;
        public Image quickChatIcon;
        public Slider hpSlider;

        public GameUnit associatedGameUnit;
        public Color hpSliderDefaultColor;
    }
    
    [Serializable]
    public class AbilityButtonGroup
    {
        public GameObject button;
        
        [HideInInspector]
        public VirtualDeviceButton virtualButton;
        [HideInInspector]
        public BetterButton betterButton;
        public Image icon;
        public Image fill;
        public Image effectFill;

        /// <summary>
        /// Opaque black. The end-tween visuals use the same color with alpha 0, so the icon fades
        /// back into black.
        /// </summary>
        private readonly Color iconColor = Color.black;

        public bool isTweening
        {
            get
            {
                // A sequence counts only while it is actually playing. Update skips tweening
                // buttons so it doesn't overwrite the fill scale mid-animation.
                return currentSequence != null && currentSequence.IsPlaying();
            }
        }

        public Sequence currentSequence
        {
            get; private set;
        }

        public bool isValid
        {
            get
            {
                // All four references must be set. Every loop over abilityButtons checks this
                // before touching a button.
                return button != null && icon != null && fill != null && effectFill != null;
            }
        }

        /// <summary>
        /// With complete false, the running sequence stops where it is, without jumping to its end
        /// values or running its OnComplete. The reference is then cleared.
        /// </summary>
        public void KillSequence(bool complete = true)
        {
            if (currentSequence != null)
            {
                currentSequence.Kill(complete);
                currentSequence = null;
            }
        }

        /// <summary>
        /// Puts the button into the look it has when a cooldown begins: input off, opaque black
        /// icon, white fill, effect fill at 20% alpha, all at default scale. PlayStartTween
        /// animates from here.
        /// </summary>
        public void SetStartTweenVisuals()
        {
            if (virtualButton == null)
            {
                virtualButton = button.GetComponent<VirtualDeviceButton>();
            }
            
            virtualButton.enabled = false;
            icon.color = iconColor;
            fill.color = Color.white;
            effectFill.color = new Color(1.0f, 1.0f, 1.0f, 0.2f);

            icon.rectTransform.SetDefaultScale();
            fill.rectTransform.SetDefaultScale();
            effectFill.rectTransform.SetDefaultScale();

        }

        /// <summary>
        /// Puts the button into the starting look for the ready animation: input back on, icon
        /// transparent at half size, grey fill at fillTarget (0.75), and effect fill blown up to
        /// 20x and clear. PlayEndTween animates these back to rest.
        /// </summary>
        public void SetEndTweenVisuals()
        {
            if (virtualButton == null)
            {
                virtualButton = button.GetComponent<VirtualDeviceButton>();
            }
            
            virtualButton.enabled = true;
            icon.color = iconColor.New(a: 0.0f);
            fill.color = Color.grey;
            effectFill.color = ColorUtil.clearWhite;
            icon.rectTransform.localScale = Vector3.one * 0.5f;
            fill.rectTransform.localScale = HUD.fillTarget;
            effectFill.rectTransform.localScale = Vector3.one * 20.0f;
        }

        /// <summary>
        /// Plays when a cooldown starts. With START_TWEEN_DURATION 0.5, quarterDur is 0.125 s: icon
        /// and fill fade out over 0.125 s, then the effect fill grows to 1.5x while fading over the
        /// remaining 0.375 s.
        /// </summary>
        public void PlayStartTween()
        {
            KillSequence(false);

            SetStartTweenVisuals();

            float quarterDur = START_TWEEN_DURATION / 4.0f;

            // OnComplete collapses the fill to zero and turns it grey, so Update can grow it back
            // from nothing as the cooldown runs. OnKill clears the reference, so isTweening turns
            // false even if the sequence is killed early.
            currentSequence =
                DOTween.Sequence().
                    Append(icon.DOFade(0.0f, quarterDur)).
                    Join(fill.DOFade(0.0f, quarterDur)).
                    Append(effectFill.rectTransform.DOScale(TOTAL_TWEEN_DURATION, 0.5f - quarterDur)).
                    Join(effectFill.DOFade(0.0f, 0.5f - quarterDur)).
                    OnComplete(() => { fill.rectTransform.localScale = Vector3.zero; fill.color = Color.grey; }).
                    OnKill(() => { currentSequence = null; }).
                    Play();
        }

        /// <summary>
        /// Plays once when a cooldown finishes. Over 0.5 s the fill grows from 0.75 to 1 on
        /// fillEndTweenCurve and turns white, and the icon fades in and grows from 0.5 to 1 on
        /// iconEndTweenCurve. After a 0.25 s delay the effect fill shrinks from 20x to 1x and fades
        /// up to half alpha.
        /// </summary>
        public void PlayEndTween()
        {
            KillSequence(false);

            SetEndTweenVisuals();

            // Leaving the fill at scale 1.0 matters: Update then reads prevScale 1, sees nothing
            // changed and doesn't start this tween again.
            currentSequence =
                DOTween.Sequence().Append(fill.rectTransform.DOScale(1.0f, 0.5f).SetEase(Instance.fillEndTweenCurve)).
                    Join(fill.DOColor(Color.white, 0.5f)).Join(effectFill.rectTransform.DOScale(1.0f, 0.5f).SetDelay(0.25f).SetEase(Ease.InQuad)).
                    Join(effectFill.DOFade(0.5f, 0.5f).SetDelay(0.25f)).
                    Join(icon.DOFade(1.0f, 0.5f)).Join(icon.rectTransform.DOScale(1.0f, 0.5f).SetEase(Instance.iconEndTweenCurve)).
                    OnKill(() => { currentSequence = null; }).
                    Play();
        }
    }

    /// <summary>
    /// Set in Start and cleared in OnDestroy by the live instance. Static helpers that check it
    /// silently do nothing, or return null, before the HUD has started.
    /// </summary>
    public static bool Initialized = false;

    /// <summary>
    /// Created on first access through Display&lt;HUD&gt;(false), but only when the active scene
    /// isn't named "Game" and the game state is above Waiting and within the bound compared below.
    /// Otherwise it returns whatever mInstance holds, which may be null.
    /// </summary>
    public static HUD Instance
    {
        get
        {
            if (mInstance == null)
            {
                if (SceneManager.GetActiveScene().name != "Game" && Game.Instance.currentState > GameState.Waiting && Game.Instance.currentState <= (GameState.AcceptedMission | GameState.Waiting))
                {
                    GLog.Log(GLogCategory.GAME, "Initializing HUD");

                    mInstance = Display<HUD>(false);
                }
            }

            return mInstance;
        }
    }

    /// <summary>
    /// Full-size fill scale for an ability button. Cooldown progress in Update is a fraction of
    /// this, so a ready but untweened fill sits at 0.75.
    /// </summary>
    public static readonly Vector3 fillTarget = new Vector3(0.75f, 0.75f, 0.75f);

    /// <summary>
    /// Switches Action1 through Action3 on every connected InControl device at once. This is
    /// independent of the on-screen buttons' own enabled flags.
    /// </summary>
    public static void SetAbilitiesEnabled(bool enabled)
    {
        foreach (InputDevice dev in InputManager.Devices)
        {
            dev.Action1.Enabled = enabled;
            dev.Action2.Enabled = enabled;
            dev.Action3.Enabled = enabled;
        }
    }

    /// <summary>
    /// The bar is parented to the target so it follows it. The caller receives its Healthbar
    /// component.
    /// </summary>
    public static Healthbar AddHealthbar(Transform target)
    {
        if (!Initialized)
        {
            return null;
        }

        GameObject go = Recycler.Instantiate(Instance.hpBarTemplate, target.position);
        go.transform.parent = target;

        return go.GetComponent<Healthbar>();
    }

    /// <summary>
    /// Hands the bar's object back to the Recycler only when the HPBar actually holds a health bar.
    /// </summary>
    public static void RemoveHealthbar(HPBar bar)
    {
        if (bar.healthBar)
        {
            Recycler.Recycle(bar.healthBar.mGameObject, true);
        }
    }

    public static void SetLocation(string text = "")
    {
        if (!Initialized)
        {
            return;
        }

        Instance.locationText.text = text;
    }

    public static void SetObjectiveCounter(string text = "")
    {
        if (!Initialized)
        {
            return;
        }

        Instance.objectiveCounter.text = text;
    }

    /// <summary>
    /// Clears the objective by resolving the EMPTY_SPACE key. Once trimmed, blank text takes the
    /// hide path in the string overload.
    /// </summary>
    public static void SetObjective()
    {
        SetObjective(Localization.Keys.EMPTY_SPACE, true);
    }
    
    public static void SetObjective(Localization.Keys key, params object[] args)
    {
        SetObjective(key, true, args);
    }

    /// <summary>
    /// string.Format runs only when arguments are passed, so keys without placeholders skip
    /// formatting. A missing translation becomes an empty string. The NewObjective event is
    /// broadcast with the key before the Initialized check in the next overload, so listeners hear
    /// it even when nothing is drawn.
    /// </summary>
    public static void SetObjective(Localization.Keys key, bool animated, params object[] args)
    {
        string text = string.Empty;

        if (args.Length > 0)
        {
            text = string.Format(Localization.GetString(key), args);
        }
        else
        {
            text = Localization.GetString(key);
        }

        if (text == null)
        {
            text = string.Empty;
        }

        Game.BroadcastMessage(GameEvent.NewObjective).SetData(key);

        SetObjective(text, animated, args);
    }

    /// <summary>
    /// Three paths. Blank text hides the panel. Non-animated text replaces the label at once.
    /// Otherwise a banner slides in and the label changes only when it arrives.
    /// </summary>
    public static void SetObjective(string text, bool animated, params object[] args)
    {
        if (!Initialized)
        {
            return;
        }

        text = text.Trim();

        // Forcing objectiveShowing to true before toggling guarantees the toggle flips it to
        // false, so blank text always slides the panel to its hidden position, whatever state it
        // was in.
        if (string.IsNullOrEmpty(text))
        {
            Instance.objectiveShowing = true;
            
            Instance.objectiveText.text = text;
            Instance.OnObjectivePanelToggle();

            return;
        }

        if (!animated)
        {
            Instance.objectiveText.text = text;

            return;
        }

        // If the panel is hidden, it is toggled back in, and the banner waits the panel's 0.5 s
        // slide before starting.
        float delay = 0.0f;

        if (!Instance.objectiveShowing)
        {
            Instance.OnObjectivePanelToggle();
            delay = 0.5f;
        }

        mInstance.newObjectiveText.text = text;

        // Completing any banner tweens still running snaps them to their ends, so a new objective
        // never mixes with a half-played one.
        DOTween.Kill(mInstance.newObjectiveRoot, true);
        DOTween.Kill(mInstance.newObjectivePanel, true);

        mInstance.newObjectivePanel.fillAmount = 1.0f;

        // Timeline: 0.5 s slide to the anchor, label swap, 3 s hold, then 0.5 s slide 450 units
        // left while the panel's fill drains to zero, all after the optional delay.
        Sequence sq = DOTween.Sequence();
        sq.Append(mInstance.newObjectiveRoot.DOAnchorPos(Vector2.zero, 0.5f).SetEase(Ease.OutCubic));
        sq.AppendCallback(() =>
        {
            mInstance.objectiveText.text = text;
        });
        sq.AppendInterval(3.0f);
        sq.Append(mInstance.newObjectiveRoot.DOAnchorPos(Vector2.left * 450.0f, 0.5f).SetEase(Ease.InQuart));
        sq.Join(mInstance.newObjectivePanel.DOFillAmount(0.0f, 0.5f).SetEase(Ease.InQuart));
        sq.SetDelay(delay);
        sq.Play();
    }

    public static void SetQuest(string text = null)
    {
    }

    public static void DisplayQuickChatIcon(GameUnit gameUnit, QuickChatMsgData.QuickChatMsgType msg)
    {
        if (!Initialized)
        {
            return;
        }
        
        PlayerInfoGroup info;

        // Only teammates with an info widget get an icon. The local selected unit never has one.
        if (Instance.unitInfo.TryGetValue(gameUnit, out info))
        {
            info.quickChatIcon.sprite = QuickChatMsgData.GetCached(msg).sprite;
            info.quickChatIcon.color = Color.white;

            // The icon is hidden again by making it transparent after TOTAL_TWEEN_DURATION (1.5
            // s). Its sprite stays assigned.
            ThreadedDelegate.ExecuteDelayed(TOTAL_TWEEN_DURATION, () =>
            {
                info.quickChatIcon.color = Color.clear;
            });
        }
    }

    public static void DisplayDamageText(Vector3 worldPos, object amount, Color color)
    {
        if (!Initialized)
        {
            return;
        }

        GameObject go = Recycler.Instantiate(Instance.damageTextTemplate, worldPos);

        // The world position is passed in again so DamageText can place itself. amount is an
        // object, so both numbers and preformatted colored strings are accepted.
        DamageText dt = go.GetComponent<DamageText>();
        dt.SetText(worldPos, amount, color);
    }

    /// <summary>
    /// Queues a speech line per target. Only the first line for a target that has no bubble showing
    /// starts display right away. Later lines wait on the stack until the current one's duration
    /// runs out.
    /// </summary>
    public static void DisplayDialog(Transform target, Vector3 offset, string text, float duration)
    {
        if (!Initialized)
        {
            return;
        }

        if (string.IsNullOrEmpty(text))
        {
            return;
        }

        // A missing key means no bubble is active for this target. In that case a fresh stack is
        // created and display starts after the push.
        bool dialogStackExists = Instance.queuedDialog.ContainsKey(target);

        if (!dialogStackExists)
        {
            Instance.queuedDialog.Add(target, new Stack<UnitDialog>());
        }
        else
        {
            dialogStackExists = true;
        }

        Instance.queuedDialog[target].Push(new UnitDialog
        {
            t = target,
            offset = offset,
            text = text,
            duration = duration
        });

        if (!dialogStackExists)
        {
            Instance.ShowQueuedDialog(target);
        }
    }

    /// <summary>
    /// When showing, bossUnit must be given, because its name overwrites the location text. Callers
    /// get the slider back to drive its value.
    /// </summary>
    public static Slider SetBossHP(bool show, UnitData bossUnit = null)
    {
        if (!Initialized)
        {
            return null;
        }

        if (!show)
        {
            Instance.bossHpBar.gameObject.SetActive(false);
        }
        else
        {
            Instance.bossHpBar.gameObject.SetActive(true);
            Instance.locationText.text = bossUnit.name;
        }

        return Instance.bossHpBar;
    }

    /// <summary>
    /// The popup starts at zero scale and pops to full size in 0.25 s with an overshoot. The caller
    /// owns the returned object and must dispose of it.
    /// </summary>
    public static GameObject DisplayInteractPopup(Transform target, Vector3 offset, string text)
    {
        if (!Initialized)
        {
            return null;
        }

        GameObject go = Recycler.Instantiate(Instance.interactTemplate, target.position + offset);
        go.GetComponent<TextMesh>().text = text;
        go.transform.localScale = Vector3.zero;
        go.transform.DOScale(1.0f, 0.25f).SetEase(Ease.OutBack);

        return go;
    }
    
    /// <summary>
    /// Kills any running vignette tween, then loops _Strength toward value forever, yoyo by
    /// default, until SetVignette or RemoveVignette kills it.
    /// </summary>
    public static void PulseVignette(float value, float duration = 1.0f, LoopType loopType = LoopType.Yoyo)
    {
        if (mInstance)
        {
            DOTween.Kill(mInstance.vignette.material);
            mInstance.vignette.material.DOFloat(value, "_Strength", duration).SetLoops(-1, loopType).SetEase(Ease.InOutQuad);
        }
    }

    public static void SetVignette(float value)
    {
        if (mInstance)
        {
            DOTween.Kill(mInstance.vignette.material);
            mInstance.vignette.material.SetFloat("_Strength", value);
        }
    }

    /// <summary>
    /// Unlike SetVignette, this eases _Strength down to 0 over the duration. SetupHUD calls it with
    /// 0 to clear at once.
    /// </summary>
    public static void RemoveVignette(float duration = 1.0f)
    {
        if (mInstance)
        {
            DOTween.Kill(mInstance.vignette.material);
            mInstance.vignette.material.DOFloat(0.0f, "_Strength", duration).SetEase(Ease.OutQuad);
        }
    }

    /// <summary>
    /// A second HUD destroys itself before subscribing to anything, so only the first instance
    /// handles game events.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        if (mInstance && mInstance != this)
        {
            Destroy(mGameObject);
            return;
        }

        Game.Subscribe(GameEvent.LevelLoaded, OnLevelLoaded, this);
        Game.Subscribe(GameEvent.XPChanged, OnXPChanged, this);
        Game.Subscribe(GameEvent.GameUnitDied, OnUnitDied, this);
        Game.Subscribe(GameEvent.GameUnitRevived, OnUnitRevived, this);
        Game.Subscribe(GameEvent.GameUnitHealthChanged, OnUnitHealthChanged, this);
        Game.Subscribe(GameEvent.RoomDataUpdated, OnRoomDataUpdated, this);
        Game.Subscribe(GameEvent.CinematicCameraState, OnCinematicCamera, this);
        Game.Subscribe(GameEvent.LootItemDropped, OnLootItemDropped, this);
        Game.Subscribe(GameEvent.PlayerGameUnitAdded, OnPlayerUnitCreated, this);
        Game.Subscribe(GameEvent.GameUnitAbilityEvent, OnGameUnitAbilityEvent, this);
        Game.Subscribe(GameEvent.ItemEquipped, OnItemEquipped, this);
        Game.Subscribe(GameEvent.PreferencesUpdated, OnPreferencesUpdated, this);
        Game.Subscribe(GameEvent.SelectedUnitInsideInteraction, OnSelectedUnitInsideInteraction, this);

        // The objective and location labels are expected to sit inside Image panels. The objective
        // panel's starting anchor is stored as the shown position for OnObjectivePanelToggle.
        objectivePanel = objectiveText.transform.parent.GetComponent<Image>();
        locationPanel = locationText.transform.parent.GetComponent<Image>();
        originalObjectivePanelPosition = objectivePanel.rectTransform.anchoredPosition;

        // Ability buttons start hidden. SetupAbilityIcons and the Activate ability event turn on
        // only the slots the unit actually fills.
        for (int i = 0; i < abilityButtons.Length; i++)
        {
            if (abilityButtons[i].isValid)
            {
                abilityButtons[i].button.SetActive(false);
            }
        }

        if (GameUnit.selectedUnit != null)
        {
            SetupAbilityIcons(GameUnit.selectedUnit);
        }

        // Applies the saved joystick preference immediately. The handler ignores its message, so
        // null is fine.
        OnPreferencesUpdated(null);

        fpsCounter.gameObject.SetActive(false);
    }

    protected override void Start()
    {
        base.Start();

        // mInstance is assigned here and Initialized is set a few lines later, so static calls
        // from other objects' Awake still see an uninitialized HUD.
        mInstance = this;

        playerInfoTemplate.SetActive(false);

        OnRoomDataUpdated(null);

        Initialized = true;
        
        // SetBossHP runs only after Initialized is true, because it returns early otherwise.
        SetBossHP(false);

        edgeEffect.color = edgeEffect.color.New(a: 0.0f);

        if (Room.activatedRoom)
        {
            SetObjective(Room.activatedRoom.chosenObjectiveText);
            SetObjectiveCounter(string.Empty);
        }
        else
        {
            SetObjective();
            SetLocation(string.Empty);
        }

        vignette.gameObject.SetActive(true);
        // Starts the vignette fully off. Later pulses and hits tween this _Strength property.
        vignette.material.SetFloat("_Strength", 0.0f);
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        SetupHUD();
        // Refreshes the FPS and ping label once a second, only while the HUD is enabled. OnDisable
        // cancels it.
        InvokeRepeating("UpdateFPS", 0f, 1f);

        if (WorldSpaceUIObject.canvas)
        {
            WorldSpaceUIObject.canvas.enabled = true;
        }
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        CancelInvoke("UpdateFPS");

        if (WorldSpaceUIObject.canvas)
        {
            WorldSpaceUIObject.canvas.enabled = false;
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        // Only the live instance clears the flag. A duplicate destroyed in Awake would otherwise
        // mark the real HUD as uninitialized.
        if (mInstance == this)
        {
            Initialized = false;
        }

        Game.UnsubscribeAll(this);
    }

    /// <summary>
    /// For every slot, finds the selected unit's primary ability assigned to it and scales the fill
    /// by its cooldown progress. Example: cooldown 4 s with 1 s remaining gives nextScale 0.75, and
    /// the fill becomes 0.75 × 0.75 = 0.5625.
    /// </summary>
    void Update()
    {
        if (GameUnit.selectedUnit)
        {
            for (int i = 0; i < abilityButtons.Length; i++)
            {
                for (int j = 0; j < GameUnit.selectedUnit.abilities.Count; j++)
                {
                    GameUnitDataDrivenAbility ability = GameUnit.selectedUnit.abilities[j];

                    if (ability.assignedSlot != i || ability.isSecondaryAbility)
                    {
                        continue;
                    }

                    AbilityButtonGroup group = abilityButtons[i];

                    if (!group.isValid || group.isTweening)
                    {
                        continue;
                    }

                    bool isJustOffCD = false;

                    float cooldown = ability.cooldown;
                    float prevScale = group.fill.rectTransform.localScale.x;
                    // A zero cooldown counts as always ready, which avoids dividing by zero.
                    float nextScale = cooldown > 0.0f ? 1.0f - ability.remainingCooldown / cooldown : 1.0f;

                    if (prevScale != nextScale)
                    {
                        group.fill.rectTransform.localScale = fillTarget * nextScale;

                        // The crossing from below 1 to 1 is the moment the ability becomes ready.
                        // After the end tween leaves the fill at 1.0, prevScale equals nextScale
                        // and the tween is not started again.
                        if (prevScale < 1.0f && nextScale >= 1.0f)
                        {
                            isJustOffCD = true;
                        }
                    }

                    if (isJustOffCD)
                    {
                        group.PlayEndTween();
                    }
                }
            }
        }

        float ping = Game.ping;
        Color pingCol = Color.green;

        // Thresholds in milliseconds: above 250 is red, above 150 yellow, otherwise green. For
        // example, 200 ms shows yellow.
        if (ping > 250.0f)
        {
            pingCol = Color.red;
        }
        else if (ping > 150.0f)
        {
            pingCol = Color.yellow;
        }

        for (int i = 0; i < pingMeterBars.Length; i++)
        {
            pingMeterBars[i].color = pingCol;
        }
    }

    void UpdateFPS()
    {
        fpsCounter.text = PerformanceScaler.fpsString + string.Format(" Ping: {0}ms", (int)Game.ping);
    }

    /// <summary>
    /// Pops the most recently pushed line, because the queue is a stack, and shows it in the given
    /// bubble or a newly recycled one. It then schedules itself again after the line's duration
    /// until the stack is empty, at which point the key is removed and the bubble is recycled.
    /// </summary>
    void ShowQueuedDialog(Transform target, GameObject dialogObject = null)
    {
        if (!queuedDialog.ContainsKey(target))
        {
            return;
        }

        if (target == null)
        {
            return;
        }

        UnitDialog ud = queuedDialog[target].Pop();

        if (dialogObject == null)
        {
            dialogObject = Recycler.Instantiate(Instance.speechTemplate, target.position + ud.offset);
        }

        dialogObject.SetActive(true);
        // Moving the bubble last among its siblings draws it on top of the other world-space UI.
        dialogObject.transform.SetAsLastSibling();
        dialogObject.GetComponentInChildren<Text>().SetTextAnimated(ud.text, 0.5f);

        WorldSpaceUIObject wsUI = dialogObject.GetComponent<WorldSpaceUIObject>();
        wsUI.target = target;
        wsUI.offset = ud.offset;

        // The callback captures dialogObject, so the same bubble is reused for the target's
        // following lines instead of spawning new ones.
        ThreadedDelegate.ExecuteDelayed(ud.duration, () =>
        {
            if (queuedDialog[target].Count > 0)
            {
                ShowQueuedDialog(target, dialogObject);
            }
            else
            {
                queuedDialog.Remove(target);
                Recycler.Recycle(dialogObject);
            }
        });
    }

    /// <summary>
    /// Runs on enable and on every level load. It clears the vignette at once and opens the spawner
    /// menu when testing a mission.
    /// </summary>
    void SetupHUD()
    {
        RemoveVignette(0.0f);

        if (Game.testingMission)
        {
            Display<Menu_Spawner>(false);
        }
    }

    /// <summary>
    /// Points each slot's icon at the unit's primary ability for that slot and shows the button. It
    /// then sets up the weapon widgets from the first shooting ability and toggles the
    /// unit-specific objects by dataID.
    /// </summary>
    void SetupAbilityIcons(GameUnit unit)
    {
        if (unit == null)
        {
            return;
        }

        for (int i = 0; i < abilityButtons.Length; i++)
        {
            if (abilityButtons[i].icon == null)
            {
                continue;
            }

            for (int j = 0; j < unit.abilities.Count; j++)
            {
                GameUnitDataDrivenAbility ability = unit.abilities[j];

                if (ability.assignedSlot != i || ability.isSecondaryAbility)
                {
                    continue;
                }

                abilityButtons[i].icon.sprite = unit.abilities[j].GetUIIcon(true);
                abilityButtons[i].button.SetActive(true);
            }
        }

        GameUnitDataDrivenAbility weaponAbility = unit.abilities.Find((GameUnitDataDrivenAbility a) => { return a.HasBehavior(DataDrivenAbilityBehavior.Shooting); });

        if (weaponAbility)
        {
            SetupWeaponHUD(weaponAbility);
        }

        for (int i = 0; i < unitSpecificElements.Length; i++)
        {
            bool enabled = false;

            for (int j = 0; j < unitSpecificElements[i].enabledForUnits.Length; j++)
            {
                if (unitSpecificElements[i].enabledForUnits[j] == unit.dataID)
                {
                    enabled = true;
                    break;
                }
            }

            for (int j = 0; j < unitSpecificElements[i].objects.Length; j++)
            {
                unitSpecificElements[i].objects[j].SetActive(enabled);
            }
        }
    }

    /// <summary>
    /// Scans every HUDElement, including inactive ones. Each is shown only when its template
    /// matches the weapon ability's UI template, and only matching ones receive the weapon icon.
    /// </summary>
    void SetupWeaponHUD(GameUnitDataDrivenAbility ability)
    {
        HUDElement[] elements = GetComponentsInChildren<HUDElement>(true);

        for (int i = 0; i < elements.Length; i++)
        {
            bool enable = elements[i].template == ability.abilityData.userInterfaceTemplate;

            elements[i].Toggle(enable);

            if (enable)
            {
                elements[i].SetWeaponIcon(ability.GetUIIcon(true));
            }
        }

        // Setting up a weapon always returns the HUD to ability mode.
        SetInteractMode(false);
    }

    /// <summary>
    /// The two canvas groups are always set opposite to each other. The hidden one is deactivated,
    /// fully transparent and blocks no raycasts, so touches reach only the visible mode.
    /// </summary>
    void SetInteractMode(bool enabled)
    {
        abilityMode.gameObject.SetActive(!enabled);
        abilityMode.interactable = !enabled;
        abilityMode.alpha = (enabled ? 0 : 1);
        abilityMode.blocksRaycasts = !enabled;

        interactMode.gameObject.SetActive(enabled);
        interactMode.interactable = enabled;
        interactMode.alpha = (enabled ? 1 : 0);
        interactMode.blocksRaycasts = enabled;
    }

    public override void ResetState()
    {
        base.ResetState();

        if (vignette)
        {
            // Working on a copy of the material means the _Strength changes below affect only this
            // HUD and leave the shared asset alone.
            vignette.material = new Material(vignette.material);
        }

        SetVignette(0.0f);

        newObjectiveText.rectTransform.SetParent(newObjectivePanel.rectTransform, false);
        // Parks the new-objective banner 450 units left, the off-screen spot that SetObjective
        // slides it in from and back to.
        newObjectiveRoot.anchoredPosition = Vector2.left * 450.0f;
    }

    public void OnSettingButtonClick()
    {
        Display<Menu_Settings>(false);
    }

    private bool objectiveShowing = true;
    private Image objectivePanel;
    private Image locationPanel;
    private Vector2 originalObjectivePanelPosition;
    
    /// <summary>
    /// The hidden position moves the panel up by its height minus 20 units, leaving a 20-unit strip
    /// in view. For example, a panel 120 tall moves 100 up.
    /// </summary>
    public void OnObjectivePanelToggle()
    {
        objectiveShowing = !objectiveShowing;

        Vector2 anchoredPos = objectiveShowing ?
                originalObjectivePanelPosition :
                new Vector2(originalObjectivePanelPosition.x, originalObjectivePanelPosition.y + objectivePanel.rectTransform.sizeDelta.y - 20);

        DOTween.Kill(objectivePanel.rectTransform);
        objectivePanel.rectTransform.DOAnchorPos(anchoredPos, 0.5f).SetEase(Ease.InOutBack);
    }
    
    void OnPreferencesUpdated(GameMessage msg)
    {
        // Looks up the left virtual joystick by name and copies the follow preference to it.
        VirtualDeviceJoystick joystick = gameObject.Search<VirtualDeviceJoystick>("JoystickLeft");
        joystick.slowFollow = Game.preferences.joystickFollow;
    }

    /// <summary>
    /// The local unit, when it is the selected one or nothing is selected yet, only gets its
    /// ability icons set up. Every other unit gets an info widget that points at it, shows its
    /// health fraction and a portrait picked by dataID.
    /// </summary>
    void OnPlayerUnitCreated(GameMessage msg)
    {
        GameUnit gameUnit = msg.Get<GameUnit>();

        if (gameUnit.isMine)
        {
            if (GameUnit.selectedUnit == gameUnit || GameUnit.selectedUnit == null)
            {
                SetupAbilityIcons(gameUnit);
                return;
            }
        }

        GameObject go = this.AddChild(playerInfoTemplate);
        go.SetActive(true);
        go.transform.SetAsFirstSibling();

        PlayerInfoGroup info = new PlayerInfoGroup
        {
            hpSlider = go.Search<Slider>("HealthSlider"),
            image = go.Search<Image>("CharacterImage"),
            damageIndicator = go.Search<Image>("FightingIndicator"),
            pointerObject = go.GetComponent<ScreenSpacePointer>(),
            associatedGameUnit = gameUnit,
            quickChatIcon = go.Search<Image>("QuickChatIcon")
        };

        info.pointerObject.target = gameUnit.mTransform;
        info.hpSlider.value = (float)gameUnit.health / (float)gameUnit.maxHealth;
        info.image.sprite = Game.spriteMap.GetSprite(string.Format("hud_playerindicator_C{0}", gameUnit.dataID));
        info.quickChatIcon.color = Color.clear;
        info.quickChatIcon.sprite = null;

        // The slider's original fill color is stored so health-change tinting can blend back
        // toward it at full health.
        info.hpSliderDefaultColor = info.hpSlider.fillRect.GetComponent<Image>().color;

        // Running the pointer's Start and Update by hand places it correctly on the first frame
        // instead of one frame late.
        info.pointerObject.Start();
        info.pointerObject.Update();
        unitInfo.Add(gameUnit, info);
    }

    void OnLevelLoaded(GameMessage msg)
    {
        SetupHUD();
    }

    void OnXPChanged(GameMessage msg)
    {
    }

    void OnUnitDied(GameMessage msg)
    {
        GameUnit unit = msg.Get<GameUnit>();
        
        if (GameUnit.selectedUnit == unit)
        {
            // After END_TWEEN_DURATION (1 s), a per-frame callback is registered. It opens the
            // revive modal for the dead unit unless the selected unit is alive again or a revive
            // modal already exists.
            ThreadedDelegate.ExecuteDelayed(END_TWEEN_DURATION, () =>
            {
                ThreadedDelegate.ExecuteUpdateLoop(() =>
                {
                    // the player already revived
                    if (GameUnit.selectedUnit && GameUnit.selectedUnit.isAlive)
                    {
                        return false;
                    }

                    if (Find<Menu_ReviveModal>() == null)
                    {
                        Display<Menu_ReviveModal>(false).selectedUnit = unit;
                    }

                    return false;
                });
            });
        }
        
        if (unitInfo.ContainsKey(unit))
        {
            // Shakes the dead teammate's pointer widget for one second as a visual cue.
            unitInfo[unit].pointerObject.transform.DOShakePosition(1.0f, 20.0f, 10, 90.0f);
        }
    }

    void OnUnitRevived(GameMessage msg)
    {
        GameUnit unit = msg.Get<GameUnit>();

        if(unitInfo.ContainsKey(unit))
        {
            // Reapplies the portrait sprite for the unit's dataID when it comes back.
            unitInfo[unit].image.sprite = Game.spriteMap.GetSprite(string.Format("hud_playerindicator_C{0}", unit.dataID));
        }
    }

    /// <summary>
    /// Each stat value in the damage record becomes one colored entry. Positive values use the
    /// palette's HEAL color, and negative ones use the stat's palette color or white. All entries
    /// are joined by three spaces and shown once above the receiver's head.
    /// </summary>
    void OnUnitHealthChanged(GameMessage msg)
    {
        AbilityDamage damage = msg.Get<AbilityDamage>();

        NetView receiver = NetView.Find(damage.receiverID);

        if (!receiver)
        {
            return;
        }

        GameUnit receiverGameUnit = receiver.GetComponent<GameUnit>();

        NetView sender = NetView.Find(damage.senderID);
        GameObject senderGO = sender ? sender.gameObject : null;

        StringBuilder sb = new StringBuilder();

        foreach (KeyValuePair<UnitStatType, int> kvp in damage.values)
        {
            Color col = Color.white;

            if (kvp.Value > 0)
            {
                col = damagePalette["HEAL"].color;
            }
            else
            {
                RuntimeColor rc = damagePalette.Get(kvp.Key);

                if (rc != null)
                {
                    col = rc.color;
                }
            }

            // Hit feedback only applies to the selected unit taking damage, and only when
            // HitFXStatics allows it. The HUD root gets a short punch-scale from a reset scale,
            // and the edge overlay flashes in the damage color, randomly flipped 180 degrees, then
            // fades over 0.25 s.
            if (GameUnit.selectedUnit == receiverGameUnit && kvp.Value < 0 && HitFXStatics.TryHitFX()) // only trigger on damage/hits and for the selected unit
            {
                scaleRoot.DOComplete();
                scaleRoot.localScale = Vector3.one;
                scaleRoot.DOPunchScale(hitFXScale, 0.125f, 0, 0);

                edgeEffect.DOKill();
                if(UnityEngine.Random.value > 0.5f)
                {
                    edgeEffect.rectTransform.localEulerAngles = new Vector3(0, 0, 180f);
                }
                else
                {
                    edgeEffect.rectTransform.localEulerAngles = Vector3.zero;
                }
                edgeEffect.color = col;
                edgeEffect.DOFade(0.0f, 0.25f);
            }

            if (unitInfo.ContainsKey(receiverGameUnit))
            {
                unitInfo[receiverGameUnit].hpSlider.value = (float)receiverGameUnit.health / (float)receiverGameUnit.maxHealth;
                // Passes red, yellow, the stored default color and the new health fraction to
                // ColorLerp3 to tint the slider's fill.
                unitInfo[receiverGameUnit].hpSlider.fillRect.GetComponent<Image>().color = ColorUtil.ColorLerp3(Color.red, Color.yellow, unitInfo[receiverGameUnit].hpSliderDefaultColor, unitInfo[receiverGameUnit].hpSlider.value);

                if (kvp.Value < 0) // damage taken
                {
                    // Damage flashes the teammate's indicator solid red, then fades it to
                    // transparent red over 0.25 s.
                    unitInfo[receiverGameUnit].damageIndicator.color = Color.red;
                    unitInfo[receiverGameUnit].damageIndicator.DOKill();
                    unitInfo[receiverGameUnit].damageIndicator.DOColor(new Color(1.0f, 0.0f, 0.0f, 0.0f), 0.25f);
                }
            }

            if (kvp.Value > 0 && damage == null) // only healing should show for non-latent damage
            {
                continue;
            }

            if (!damage.ignoreVisuals && GameUnit.ShouldShowLocalizedVFX(receiverGameUnit, senderGO))
            {
                // A display string on the damage record replaces the raw number. Otherwise the
                // signed value is shown, e.g. "-25".
                string str = string.IsNullOrEmpty(damage.displayStr) ? (kvp.Value.ToString()) : damage.displayStr;

                sb.Append(str.Colorize(col) + "   ");
            }
        }

        if (sb.Length == 0)
        {
            return;
        }

        HUD.DisplayDamageText(receiverGameUnit.mTransform.position + Vector3.up * receiverGameUnit.height, sb.ToString().Trim(), Color.white);
    }

    void OnRoomDataUpdated(GameMessage msg)
    {
    }

    void OnCinematicCamera(GameMessage msg)
    {
        // Hides the whole HUD canvas while a cinematic camera is active and shows it again when
        // the message carries false.
        GetComponent<Canvas>().enabled = !msg.Get<bool>();
    }

    /// <summary>
    /// Shows the dropped item's icon as a camera-facing sprite 3 units above the drop point. It
    /// pops in over 0.5 s, holds 2 s, spins once while shrinking for 0.5 s, and then the object is
    /// destroyed.
    /// </summary>
    void OnLootItemDropped(GameMessage msg)
    {
        Vector3 gunDropPos = msg.Get<Vector3>();
        LootedItem li = msg.Get<LootedItem>();

        // The sprite name is built from the item's icon id and rarity.
        string imgName = DGUIExtensions.ItemIconName(li.iconId, li.rarity);

        GameObject itemGo = new GameObject("Dropped Item");
        LookAtTarget look = itemGo.AddComponent<LookAtTarget>();
        look.useCamera = true;
        SpriteRenderer sr = itemGo.AddComponent<SpriteRenderer>();

        sr.sprite = Game.spriteMap.GetSprite(imgName);
        itemGo.transform.localScale = Vector3.zero;
        itemGo.transform.position = gunDropPos + Vector3.up * 3.0f;

        Sequence sequence = DOTween.Sequence();

        sequence.Append(itemGo.transform.DOScale(1.0f, 0.5f).SetEase(Ease.OutElastic));
        sequence.Append(itemGo.transform.DOScale(0.0f, 0.5f).SetEase(Ease.InBack).SetDelay(2.0f).OnStart(() =>
        {
            look.enabled = false;
            itemGo.transform.DOLocalRotate(new Vector3(0, 0, 360), 0.5f, RotateMode.LocalAxisAdd).SetEase(Ease.InBack);
        }));

        sequence.OnComplete(() =>
        {
            GameObject.Destroy(itemGo);
        });

        sequence.Play();
    }

    void OnGameUnitAbilityEvent(GameMessage msg)
    {
        GameUnitDataDrivenAbility ability = msg.Get<GameUnitDataDrivenAbility>();
        DataDrivenAbilityEvent abilityEvent = msg.Get<DataDrivenAbilityEvent>();

        switch (abilityEvent)
        {
            case DataDrivenAbilityEvent.Activate:
                {
                    // Shows the button for the activated ability's slot, only for the selected
                    // unit's primary abilities.
                    if(ability.unit != GameUnit.selectedUnit)
                    {
                        break;
                    }

                    for (int i = 0; i < abilityButtons.Length; i++)
                    {
                        if (ability.assignedSlot != i || ability.isSecondaryAbility)
                        {
                            continue;
                        }

                        if (!abilityButtons[i].isValid)
                        {
                            continue;
                        }

                        abilityButtons[i].button.SetActive(true);
                    }

                    break;
                }
            case DataDrivenAbilityEvent.StartSynergyCountdown:
                {
                    if (ability.isSynergyAbility)
                    {
                        string timerKey = "countdown_" + ability.GetInstanceID();

                        DisplayDamageText(ability.mTransform.position + Vector3.up * 2.0f, Localization.COMBAT_TEXT_SYNERGY_ACTIVATED, new Color(0.0f, 1.0f, 0.0f, 1.0f));

                        // Schedules one number per second counting down to 1, with the key shared
                        // so StopSynergyCountdown can cancel them all. Example: an InitialTime of
                        // 3.2 rounds up to 4 and shows 4, 3, 2 and 1 at 0, 1, 2 and 3 seconds. The
                        // count is capped at 20.
                        int cdTime = Mathf.CeilToInt(ability.GetSpecialData(DataDrivenAbilitySpecialDataType.InitialTime));

                        // just to be safe to prevent lag
                        cdTime = Mathf.Min(cdTime, 20);

                        for (int i = 0; i < cdTime; i++)
                        {
                            // time is copied into a local each iteration so every delayed callback
                            // keeps its own value rather than the loop variable's final one.
                            int time = cdTime - i;

                            ThreadedDelegate.ExecuteDelayed(i, () =>
                            {
                                // The ability may be gone by the time a delayed tick fires, so the
                                // tick checks it first.
                                if (ability)
                                {
                                    DisplayDamageText(ability.mTransform.position + Vector3.up, time, Color.cyan);
                                }
                            }, timerKey);
                        }
                    }

                    break;
                }
            case DataDrivenAbilityEvent.StopSynergyCountdown:
                {
                    if (ability.isSynergyAbility)
                    {
                        string timerKey = "countdown_" + ability.GetInstanceID();

                        ThreadedDelegate.CancelAll(timerKey);
                    }

                    break;
                }
            case DataDrivenAbilityEvent.SynergySuccess:
                {
                    DisplayDamageText(ability.mTransform.position + Vector3.up * 2.0f, Localization.COMBAT_TEXT_SYNERGY_SUCCESS, new Color(0.0f, 1.0f, 0.0f, 1.0f));

                    break;
                }
            case DataDrivenAbilityEvent.StartCooldown:
                {
                    if(ability.unit != GameUnit.selectedUnit)
                    {
                        break;
                    }

                    for (int i = 0; i < abilityButtons.Length; i++)
                    {
                        if (ability.assignedSlot != i || ability.isSecondaryAbility)
                        {
                            continue;
                        }

                        if (!abilityButtons[i].isValid)
                        {
                            continue;
                        }

                        // The slot's input is switched off when its cooldown starts.
                        // SetEndTweenVisuals switches it back on once Update sees the cooldown
                        // finish.
                        abilityButtons[i].button.GetComponent<VirtualDeviceButton>().enabled = false;
                        abilityButtons[i].PlayStartTween();
                    }
                    break;
                }
        }
    }

    void OnItemEquipped(GameMessage msg)
    {
        // Rebuilds icons and weapon widgets, since equipping can change the selected unit's
        // abilities.
        SetupAbilityIcons(GameUnit.selectedUnit);
    }

    void OnSelectedUnitInsideInteraction(GameMessage msg)
    {
        // The message's bool picks interact mode when true and ability mode when false.
        SetInteractMode(msg.Get<bool>());
    }
}
