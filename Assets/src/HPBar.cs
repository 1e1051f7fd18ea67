/*
 * Gives a unit its health displays: a HUD healthbar tied to an anchor above the unit, a ground
 * ring prefab chosen by team, and a boss slider when isBoss is set. OnEnable starts WaitForHUD,
 * which waits for the HUD and then the unit to initialize before creating these displays and
 * subscribing to health and stat changes. OnDisable removes those subscriptions and recycles the
 * ground bar. OnUnitHealthChanged recomputes progress, shield visibility and the boss slider from
 * the unit's current state, and the healthProgress setter pushes the value into the HUD bar and
 * the ground material.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using TorlaNex.RocketBoy.Utilities;
using TorlaNex.RocketBoy.Contracts;

public class HPBar : CachedMonoBehaviour
{
    public float heightOffset = 3f;
    /// <summary>
    /// Shared by every bar; SetSelected uses it so only one selection marker is lit at a time.
    /// </summary>
    public static HPBar currentlySelected;

    public Healthbar healthBar;
    public bool alwaysShow = false;
    bool showing = true;

    public bool isBoss = false;

    private float mHealthProgress;

    public float healthProgress
    {
        get { return mHealthProgress; }
        set
        {
            mHealthProgress = value;
            if (healthBar)
                healthBar.OnHealthValueChanged();

            if (groundHpBarMaterial)
            {
                // Alpha cutoff from remaining health: 0.75 gives 0.25, 0 gives 1, and 1 gives 0,
                // which is clamped up to 0.001.
                groundHpBarMaterial.SetFloat("_Cutoff", Mathf.Clamp(1 - value, 0.001f, 1f));
            }
        }
    }

    Transform anchor;

    GameUnit unit;
    Slider bossSlider;


    GameObject groundHpBar, groundShieldBar;

    Material groundHpBarMaterial, groundShieldBarMaterial;
    GameObject selectedObject;

    /// <summary>
    /// The largest shield value seen so far; the shield ring is drawn relative to it.
    /// </summary>
    float maxShield = 0;

    private void OnEnable()
    {
        StartCoroutine(WaitForHUD());
        unit = GetComponent<GameUnit>();
    }

    void OnDisable()
    {
        RemoveHealthBar();
    }

    void RemoveHealthBar()
    {
        unit.OnUnitHealthChanged.RemoveListener(OnUnitHealthChanged);
        unit.OnStatValueChanged.RemoveListener(OnUnitStatValueChanged);
        if (healthBar != null && healthBar.namePlate != null)
        {
            healthBar.namePlate.text = string.Empty;
        }
        if (isBoss)
        {
            HUD.SetBossHP(false);
        }
        if (groundHpBar)
        {
            Recycler.Recycle(groundHpBar, true);
            groundHpBar = null;
            groundHpBarMaterial = null;
        }
        HUD.RemoveHealthbar(this);
        Game.UnsubscribeAll(this);
        if (currentlySelected == this) currentlySelected = null;
    }

    IEnumerator WaitForHUD()
    {
        while (!HUD.Initialized)
        {
            yield return null;
        }
        // Stops if the component was disabled while waiting, so no bars are created for it.
        if (!this.enabled) yield break;
        // The anchor is created only once and kept as a child, so re-enabling reuses it.
        if (!anchor)
        {
            var g = new GameObject("HPBar");
            anchor = g.transform;
            // Placed in world space first; assigning parent keeps that world position, and then
            // local scale and rotation are reset.
            anchor.position = mTransform.position + new Vector3(0, heightOffset, 0);
            anchor.parent = mTransform;
            anchor.localScale = Vector3.one;
            anchor.localRotation = Quaternion.identity;
        }
        yield return Yielders.Seconds(0.1f);

        healthBar = HUD.AddHealthbar(anchor);
        unit = GetComponent<GameUnit>();
        while (!unit.isInitialized)
        {
            yield return null;
        }
        healthBar.npc = unit.data.npc;

        // Only player units follow level-ups, since only their label shows a level.
        if (!unit.data.npc)
        {
            Game.Subscribe(GameEvent.UnitLeveledUp, OnLevelUp, this);
        }
        SetLabel();

        unit.OnUnitHealthChanged.AddListener(OnUnitHealthChanged);

        if ((unit.team & Team.Ally) == Team.Ally)
        {
            groundHpBar = Recycler.Instantiate(
                 AssetLoader.Load<GameObject>("UI/Templates/GroundHPBar_Ally"), mTransform.position);
        } else
        {
            groundHpBar = Recycler.Instantiate(
                 AssetLoader.Load<GameObject>("UI/Templates/GroundHPBar_Enemy"), mTransform.position);         
        }
        // The ground bar is scaled by the unit's radius and parented to the anchor.
        groundHpBar.transform.localScale = Vector3.one * unit.radius;
        groundHpBar.transform.SetParent(anchor);

        var look = groundHpBar.GetOrAdd<LookAtTarget>();
        // Children of the ground prefab are used by index: 0 is the health mesh, 1 the selection
        // marker and 2 the shield mesh.
        groundShieldBar = groundHpBar.transform.GetChild(2).gameObject;
        look.useCamera = true;
        look.reverse = true;
        look.angleAllowance = Vector3.up;

        // Renderer.material gives this bar its own material instance, so setting _Cutoff changes
        // only this bar.
        groundHpBarMaterial = groundHpBar.transform.GetChild(0).GetComponent<MeshRenderer>().material;
        groundShieldBarMaterial = groundShieldBar.GetComponent<MeshRenderer>().material;
        selectedObject = groundHpBar.transform.GetChild(1).gameObject;
        selectedObject.SetActive(false);
   
        showing = true;

        unit.OnStatValueChanged.AddListener(OnUnitStatValueChanged);

        // First pass with the current health; because showing was just set true, a unit at full
        // health has its ground bar hidden here.
        OnUnitHealthChanged(unit, null, unit.health);
        if (isBoss)
        {
            // The boss slider appears only after the unit leaves its intro state.
            while (unit.currentState == GameUnitState.intro)
            {
                yield return null;
            }
            bossSlider = HUD.SetBossHP(true, unit.data);
            bossSlider.value = (float)unit.health / (float)unit.maxHealth;
        }
    }

    void OnUnitStatValueChanged(UnitStatType s, float v)
    {
        if(s == TorlaNex.RocketBoy.Contracts.UnitStatType.Shield)
        {
            if(v > maxShield)
            {
                maxShield = v;
            }
            // Example: a shield that peaked at 200 and is now 50 gives a cutoff of 1 - 0.25 =
            // 0.75. At zero the material is left unchanged, because the health pass below hides
            // the shield ring.
            if(v > 0 && groundShieldBarMaterial)
            {
                groundShieldBarMaterial.SetFloat("_Cutoff", Mathf.Clamp(1 - (v / maxShield), 0.001f, 1f));
            }

            OnUnitHealthChanged(unit, null, unit.health);
        }
    }

    /// <summary>
    /// The arguments are ignored; every value is read from the cached unit.
    /// </summary>
    private void OnUnitHealthChanged(GameUnit arg1, GameObject arg2, int arg3)
    {
        if (unit.isAlive)
        {
            healthBar.isDead = false;
            healthProgress = (float)unit.health / (float)unit.maxHealth;
        } else
        {
            healthBar.isDead = true;
            healthProgress = 0;
        }

        if (groundShieldBar)
        {
            // While any shield remains, the shield ring replaces the health mesh instead of
            // drawing over it.
            bool hasShield = unit.GetStatValue(UnitStatType.Shield) > 0;
            groundShieldBar.SetActive(hasShield);
            groundHpBar.transform.GetChild(0).gameObject.SetActive(!hasShield);
        }

        // True when alwaysShow is set or the unit is damaged; the ground bar follows this value
        // and is toggled only when it flips.
        bool full = alwaysShow ? true : unit.health != unit.maxHealth;
        if (full != showing)
        {
            showing = full;
            if (healthBar)
                healthBar.mGameObject.SetActive(true);
            if (groundHpBar)
                groundHpBar.gameObject.SetActive(showing);
        }
        if (isBoss && bossSlider)
        {
            // A max health or health of zero shows an empty slider without using the ratio.
            if (unit.maxHealth == 0 || unit.health == 0)
            {
                bossSlider.value = 0;
            }
            else
            {
                bossSlider.value = healthProgress;
            }
        }
    }

    public void OnLevelUp(GameMessage msg)
    {
        var unit = msg.Get<GameUnit>(-1);
        // Level-up events come for any unit, and only this bar's unit gets its label refreshed.
        if (this.unit.id == unit.id)
        {
            SetLabel();
        }
    }

    public void SetLabel(string label = "")
    {
        if (healthBar && healthBar.namePlate)
        {
            // With no label given, a player unit gets its owner's name followed by the lowercased
            // short level word and its level in brackets; NPCs always get an empty name plate.
            if (string.IsNullOrEmpty(label) && unit && !unit.data.npc && unit.owningPlayer != null)
            {
                label = ($"{unit.owningPlayer.GetProperty<string>(PlayerProperty.Name)} " +
                    $"[{Localization.GENERIC_LEVEL_SHORT.ToLowerInvariant()} {unit.level}]");
            }
            healthBar.namePlate.text = unit.data.npc ? string.Empty : label;
        }
    }

    public void SetSelected(bool selected)
    {
        if (selectedObject == null || groundHpBar == null) return;
        // Turns off another bar's marker before this bar takes over the shared selection.
        if (currentlySelected != null && currentlySelected != this && currentlySelected.selectedObject)
        {
            currentlySelected.selectedObject.SetActive(false);
        }
        // Selecting a bar that is already selected does nothing more.
        if (selected && currentlySelected == this) return;
        if (selected)
        {
            currentlySelected = this;
        } else
        {
            currentlySelected = null;
        }
        selectedObject.SetActive(selected);

        if (selected)
        {
            // Selection forces the ground bar visible, even at full health, because the health
            // pass only toggles the bar when showing changes.
            groundHpBar.gameObject.SetActive(true);
            if (unit)
            {
                OnUnitHealthChanged(unit, null, unit.health);
            }
        }

    }

    public void SetRevivePercentage(float percentage)
    {
        showing = true;
        if (healthBar)
        {
            // The bar stays marked dead until the revive reaches 1, so a non-NPC keeps its revive
            // marker through a partial revive, while the percentage becomes the displayed
            // progress.
            healthBar.isDead = percentage < 1f;
            healthBar.mGameObject.SetActive(showing);
            healthProgress = percentage;
            healthBar.OnHealthValueChanged();
        }
    }
}
