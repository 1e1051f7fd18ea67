/*
 * Holds the unit's health and combat flags and the paths that change them. Damage receives a
 * signed amount, negative for harm and positive for healing, and filters it through direction
 * immunity, shields and death resist before the owner writes the new health and the change events
 * fire. A lethal result becomes a Die RPC; Die plays out death once, and Revive reruns OnInit.
 * Dead player units gather revive progress from allies each frame. The static queries find units
 * by team and sort them by the squared gap between them.
 */
using System;
using System.Collections.Generic;

using TorlaNex.RocketBoy.Contracts;
using TorlaNex.RocketBoy.Contracts.AbilitySystem;

using UnityEngine;

public partial class GameUnit
{
    #region Combat Properties

    public bool isImmune { get; set; }
    public bool isStunned { get { return stuns.Count > 0; } }
    public bool isAlive { get { return health > 0; } }
    public bool isTargetable { get { return isAlive && !isImmune; } }
    public int health { get; set; }
    public float healthPercent { get { return (float)health / (float)maxHealth; } }

    /// <summary>
    /// The getter truncates the MaxHealth stat to an int. The setter stores the value scaled by
    /// ScaleHealth with the affiliation's health scalar and multiplier and the level, treating a
    /// level of 0 or below as 1. The change events carry the unscaled value and the current health.
    /// </summary>
    public int maxHealth
    {
        get { return (int)GetStatValue(UnitStatType.MaxHealth); }
        set
        {
            var healthScalar = Game.dataModel.globals.unitAffiliationHealthScalar[data.affiliation];
            var healthMultiplier = Game.dataModel.globals.unitAffiliationHealthMultiplier[data.affiliation];
            var scaleLevel = level <= 0 ? 1 : level;
            statValues.AddOrUpdate(UnitStatType.MaxHealth, StatFormulas.ScaleHealth(value, scaleLevel, healthScalar, healthMultiplier));
            OnStatValueChanged.Invoke(UnitStatType.MaxHealth, value);
            OnUnitHealthChanged.Invoke(this, mGameObject, health);
        }
    }

    public float maxAbilityRange { get; private set; }
    /// <summary>
    /// For a dead player unit, the seconds of revive progress gathered from nearby allies, compared
    /// against allyReviveDuration. Die resets it.
    /// </summary>
    public float revivePercentage { get; protected set; }
    #endregion

    #region Combat

    /// <summary>
    /// Called from OnInit. It clears isDying, refills health to maxHealth, and makes sure a
    /// collider and a rigidbody exist. A missing collider is added as a box radius wide and height
    /// tall, centered at half height; a missing rigidbody is added as kinematic. The collider is
    /// then made a trigger and enabled.
    /// </summary>
    protected virtual void EnableCombat()
    {
        isDying = false;
        health = maxHealth;
        mHPBar = GetComponent<HPBar>();

        if (mCollider == null)
        {
            var box = mGameObject.AddComponent<BoxCollider>();
            box.size = new Vector3(radius, height, radius);
            box.center = new Vector3(0, height * 0.5f, 0);
            RecacheComponents();
        }

        if (mRigidbody == null)
        {
            mGameObject.AddComponent<Rigidbody>().isKinematic = true;
            RecacheComponents();
        }

        mCollider.isTrigger = true;
        mCollider.enabled = true;

        // Reapplies the layer for the current team.
        SetTeam(team);
        OnUnitDied.AddListener(OnThisUnitDied);
    }

    /// <summary>
    /// Zeroes health when the unit is disabled.
    /// </summary>
    protected virtual void DisableCombat()
    {
        health = 0;
        CancelInvoke("RegenTick");
    }

    /// <summary>
    /// Picks the physics layer from the team unless forcedLayer is set. Team is a flags enum but
    /// the switch matches whole values, so a combination such as Ally with Enemy gets the default
    /// layer. Among allies, the selected unit gets the selectable layer, owned NPCs get the ally
    /// layer, and everything else gets the remote ally layer.
    /// </summary>
    public virtual void SetTeam(Team newTeam)
    {
        team = newTeam;
        if (forcedLayer > -1)
        {
            mGameObject.layer = forcedLayer;
            return;
        }

        switch (team)
        {
            case Team.Ally:
            case Team.Self:
                if (selectedUnit == this)
                {
                    mGameObject.layer = LayerMasks.TeamAllySelectable;
                }
                else if (isOwner && data.npc)
                {
                    mGameObject.layer = LayerMasks.TeamAlly;
                }
                else
                {
                    mGameObject.layer = LayerMasks.TeamAllyRemote;
                }
                break;

            case Team.Enemy:
                mGameObject.layer = LayerMasks.TeamEnemy;
                break;

            default:
                mGameObject.layer = LayerMasks.TeamEverything;
                break;
        }
    }

    /// <summary>
    /// Stuns the unit until RemoveStun(key) runs after duration. Movement locks are cleared, the
    /// path is reset, and enabledStates is narrowed to dead and stunned so no other state can be
    /// entered. Keys may overlap: stuns keyed a for 2 seconds and b for 3 end at 3 seconds, when
    /// the list empties.
    /// </summary>
    [NetRPC(NetRPC.NetRPCMode.LocalInstantly)]
    protected virtual void Stun(string key, float duration)
    {
        if (!isAlive)
            return;

        movementLocks.Clear();
        stuns.Add(key);
        ResetPath();
        enabledStates = GameUnitState.dead | GameUnitState.stunned;
        SwitchState(GameUnitState.stunned);
        HUD.DisplayDamageText(mTransform.position + Vector3.up * height, Localization.COMBAT_TEXT_STUN.ToUpperInvariant(), Color.magenta);
        ThreadedDelegate.ExecuteDelayed(duration, () => RemoveStun(key));
    }

    /// <summary>
    /// Removes one entry for the key. Only when the last stun goes are all states re-enabled and
    /// the unit sent to idle.
    /// </summary>
    [NetRPC(NetRPC.NetRPCMode.LocalInstantly)]
    protected virtual void RemoveStun(string key)
    {
        if (stuns.Remove(key) && stuns.Count == 0)
        {
            EnableAllStates();
            SwitchState(GameUnitState.idle);
        }
    }

    /// <summary>
    /// Applies one damage package. Zero totals and dead receivers are ignored, and the sender,
    /// resolved from its network id, may be null.
    /// </summary>
    [NetRPC(NetRPC.NetRPCMode.LocalInstantly)]
    protected virtual void Damage(AbilityDamage damage)
    {
        if (damage.sumDamage == 0)
            return;

        if (!isAlive)
            return;

        var senderView = NetView.Find(damage.senderID);
        var sender = senderView == null ? null : senderView.gameObject;
        var amount = damage.sumDamage;

        // Direction immunity applies to harmful hits with a known sender. The angle is measured on
        // the horizontal plane between the unit's forward and the direction to the sender, and the
        // first matching rule wins: forwards within 45 degrees, backwards beyond 135, right
        // between -135 and -45, left between 45 and 135.
        if (amount < 0 && immuneDirections != 0 && sender)
        {
            var senderPosition = sender.transform.position;
            senderPosition.y = mTransform.position.y;
            var offset = senderPosition - mTransform.position;
            var angle = MathUtilities.AngleSigned(offset, mTransform.forward, Vector3.up);

            var resisted = false;
            if ((immuneDirections & UnitDirection.forwards) == UnitDirection.forwards && Mathf.Abs(angle) < 45)
            {
                resisted = true;
            }
            else if ((immuneDirections & UnitDirection.backwards) == UnitDirection.backwards && Mathf.Abs(angle) > 135)
            {
                resisted = true;
            }
            else if ((immuneDirections & UnitDirection.right) == UnitDirection.right && angle > -135 && angle < -45)
            {
                resisted = true;
            }
            else if ((immuneDirections & UnitDirection.left) == UnitDirection.left && angle < 135 && angle > 45)
            {
                resisted = true;
            }

            // A resisted hit is dropped. The resist text is shown only when visuals are shown and
            // ignoreVisuals is not set.
            if (resisted)
            {
                if (!damage.ignoreVisuals && ShouldShowLocalizedVFX(this, sender))
                {
                    HUD.DisplayDamageText(mTransform.position + Vector3.up * height, Localization.COMBAT_TEXT_RESIST, Color.yellow);
                }
                return;
            }
        }

        // Shields apply only to harm, and only while the Shield stat is positive. Each Shield
        // modifier is tried in list order.
        if (amount < 0)
        {
            var shield = GetStatValue(UnitStatType.Shield);
            if (shield > 0)
            {
                for (int i = 0; i < modifiers.Count; ++i)
                {
                    var modifier = modifiers[i];
                    if (modifier.Value.type != UnitStatType.Shield)
                        continue;

                    var absorbed = modifier.Value.value;
                    switch (modifier.Value.applyType)
                    {
                        // An additive shield absorbs up to its value. A 50 hit against a 30 shield
                        // absorbs 30 and leaves -20, and the used-up shield is removed and not
                        // reapplied. Against an 80 shield it absorbs 50, leaves 0, and the owner
                        // replaces the modifier with one worth 30.
                        case StatApplyType.Additive:
                            absorbed = -amount > absorbed ? absorbed : -amount;
                            amount += (int)absorbed;
                            if (isOwner)
                            {
                                var remaining = TypeModelSerializer.Copy<DataDrivenAbilityModifierProperty>(modifier.Value);
                                remaining.value = Mathf.Max(0, modifier.Value.value - absorbed);
                                RPC(NetRPCMethod.RemoveModifier_GameUnit, modifier.Key);
                                if (remaining.value > 0)
                                {
                                    RPC(NetRPCMethod.ApplyModifier_GameUnit, modifier.Key, remaining);
                                }
                            }
                            break;

                        // A multiplicative shield adds amount times its value to amount.
                        case StatApplyType.Multiplicative:
                            amount += (int)(amount * absorbed);
                            break;
                    }

                    // Once the hit is fully absorbed and visuals are allowed, the shield text
                    // shows and nothing else happens. With visuals suppressed, the method goes on
                    // with the absorbed amount.
                    if (amount >= 0 && !damage.ignoreVisuals && ShouldShowLocalizedVFX(this, sender))
                    {
                        HUD.DisplayDamageText(mTransform.position + Vector3.up * height, Localization.COMBAT_TEXT_SHIELD, Color.cyan);
                        return;
                    }
                }
            }
        }

        // Any positive DeathResist drops a would-be lethal hit entirely: at 20 health a 25 hit is
        // dropped, while a 15 hit lands.
        var deathResist = GetStatValue(UnitStatType.DeathResist);
        // Death resist, like the immunity check, blocks the hit; the resist text is shown only
        // when visuals are shown.
        if (deathResist > 0 && health + amount <= 0)
        {
            if (!damage.ignoreVisuals && ShouldShowLocalizedVFX(this, sender))
            {
                HUD.DisplayDamageText(mTransform.position + Vector3.up * height, Localization.COMBAT_TEXT_RESIST, Color.yellow);
            }
            return;
        }

        // The new health is clamped to 0..maxHealth, and only the owner stores it; other clients
        // still fire events with the same computed change. At 80 of 100, a -30 hit gives 50 and
        // reports -30, while a +30 heal gives 100 and reports +20.
        var previousHealth = health;
        var newHealth = Mathf.Clamp(health + amount, 0, maxHealth);
        if (isOwner)
        {
            health = newHealth;
        }

        if (newHealth != previousHealth)
        {
            amount = newHealth - previousHealth;
            OnUnitHealthChanged.Invoke(this, sender, amount);
            Game.BroadcastMessage(GameEvent.GameUnitDamaged).SetData(damage);
            OnStatValueChanged.Invoke(UnitStatType.MaxHealth, health);

            if (amount < 0)
            {
                // Damage delays the next regen tick by three seconds.
                regenTickTime = Time.time + 3;
                if (!damage.ignoreVisuals && ShouldShowLocalizedVFX(this, sender))
                {
                    FlashShader(new Color(0.75f, 0.75f, 0.75f), 0.15f);
                }

                if (mAnimator)
                {
                    mAnimator.SetTrigger(StateAnimator.Hit);
                }
            }
        }

        // Health is read after the owner's write. With a sender, the death RPC carries the
        // killer's view id, or -1 when the sender has no NetView; without a sender the plain Die
        // RPC is used.
        if (health <= 0)
        {
            if (sender)
            {
                var killerView = sender.GetComponent<NetView>();
                RPC(NetRPCMethod.DieWithKiller_GameUnit, killerView ? killerView.id : -1);
            }
            else
            {
                RPC(NetRPCMethod.Die_GameUnit);
            }
        }
    }

    [NetRPC(NetRPC.NetRPCMode.LocalInstantly)]
    protected virtual void Die()
    {
        Die(-1);
    }

    /// <summary>
    /// Plays out death. The GameUnitDied message goes out on every call, but isDying lets the rest
    /// run only once. Any remaining health is zeroed with a matching change event, the original
    /// skin is restored, and the unit is moved to the dead state with its animator forced on at
    /// normal speed.
    /// </summary>
    [NetRPC(NetRPC.NetRPCMode.LocalInstantly)]
    protected virtual void Die(int killerViewId)
    {
        GameObject killer = null;
        if (NetView.Find(killerViewId))
        {
            killer = NetView.Find(killerViewId).gameObject;
        }

        Game.BroadcastMessage(GameEvent.GameUnitDied).SetData(this).SetData(killer);

        if (isDying)
            return;

        isDying = true;
        focusedTransform = null;

        if (health > 0)
        {
            var amount = -health;
            health = 0;
            OnUnitHealthChanged.Invoke(this, killer, amount);
        }

        SwapSkin(null);
        ResetPath();
        OnUnitDied.Invoke(this);
        CancelState();
        SwitchState(GameUnitState.dead);

        if (mAnimator && mAnimator.currentAnimator)
        {
            mAnimator.currentAnimator.speed = 1;
            mAnimator.currentAnimator.enabled = true;
        }

        // NPCs stop colliding, wait for the death animation to end when they have one, recycle the
        // skin, and recycle the whole object 0.33 seconds later. Player units stay in place, with
        // revive progress starting at zero.
        if (data.npc)
        {
            if (GetComponent<Collider>())
            {
                GetComponent<Collider>().enabled = false;
            }

            if (mAnimator && mAnimator.hasDeathAnim)
            {
                ThreadedDelegate.ExecuteAfterRoutine(mAnimator.WaitForStateEnd("death", 5), () =>
                {
                    if (skin)
                    {
                        Recycler.Recycle(skin, true);
                    }
                    skin = null;
                    ThreadedDelegate.ExecuteDelayed(0.33f, () => Recycler.Recycle(mGameObject, true));
                });
            }
            else
            {
                if (skin)
                {
                    Recycler.Recycle(skin, true);
                }
                skin = null;
                ThreadedDelegate.ExecuteDelayed(0.33f, () => Recycler.Recycle(mGameObject, true));
            }
        }
        else
        {
            revivePercentage = 0;
        }
    }

    /// <summary>
    /// Brings a dead unit back. A premium revive shows a beam effect, moved onto the unit after 0.1
    /// seconds, and runs the revive 1.6 seconds later; a normal revive runs at once.
    /// </summary>
    [NetRPC(NetRPC.NetRPCMode.LocalInstantly)]
    protected virtual void Revive(bool wasPremium)
    {
        if (isAlive)
            return;

        Game.BroadcastMessage(GameEvent.CharacterRevived).SetData(this).SetData(wasPremium);

        // The unit is snapped to the nearest navmesh point and teleported there over the network.
        // OnInit then runs again, refilling health through EnableCombat and resetting the state
        // machines.
        Action revive = () =>
        {
            mTransform.position = World.ClosestPointOnNavmesh(mTransform.position, walkableMask);
            RPC(NetRPCMethod.Teleport_GameUnit, mTransform.position);
            isInitialized = false;
            OnInit();
            CancelState();
            movementLocks.Clear();

            if (mHPBar)
            {
                mHPBar.SetLabel(string.Empty);
            }

            if (mAnimator)
            {
                mAnimator.SetTrigger(StateAnimator.Revive);
            }

            // A premium revive hits locally owned enemies within premiumAllyReviveDistance with a
            // 2-second stun, a knockback to 8 units further from the revived unit, and damage
            // equal to a quarter of the revived unit's max health. It also revives other dead
            // player units within that distance. GetRange returns a squared distance, so it is
            // compared with the distance squared.
            if (wasPremium)
            {
                var reviveDistance = Game.dataModel.globals.premiumAllyReviveDistance;
                var enemies = GetTargetsInRange(this, reviveDistance, Team.Enemy);
                foreach (var enemy in enemies)
                {
                    if (!enemy.isOwner)
                        continue;

                    var offset = mTransform.position - enemy.mTransform.position;
                    enemy.RPC(NetRPCMethod.Stun_GameUnit, "revive_stun", 2f);
                    enemy.RPC(NetRPCMethod.Knockback_GameUnit, enemy.mTransform.position - offset.normalized * 8, 0);

                    var dmg = new AbilityDamage();
                    dmg.receiverID = enemy.mNetworkView.id;
                    dmg.senderID = mNetworkView.id;
                    dmg.values.Add(UnitStatType.Health, (int)(maxHealth * -0.25f));
                    enemy.RPC(NetRPCMethod.Damage_GameUnit, dmg);
                }
                enemies.ReturnToPool();

                foreach (var unit in playerUnits)
                {
                    if (GetRange(this, unit) > reviveDistance * reviveDistance)
                        continue;

                    if (unit != this && !unit.isAlive)
                    {
                        unit.RPC(NetRPCMethod.Revive_GameUnit, false);
                    }
                }
            }

            OnUnitHealthChanged.Invoke(this, null, maxHealth);
            OnStatsChanged(UnitStatType.MaxHealth, GetStatValue(UnitStatType.MaxHealth));
        };

        if (wasPremium)
        {
            var fx = Recycler.Instantiate(AssetLoader.Load<GameObject>("Miscellaneous/Effects/SatelliteBeam"), mTransform.position);
            ThreadedDelegate.ExecuteDelayed(0.1f, () => fx.transform.position = mTransform.position);
            ThreadedDelegate.ExecuteDelayed(1.6f, revive);
        }
        else
        {
            revive();
        }
    }

    /// <summary>
    /// Takes the immunity mask as an int so it can travel in an RPC.
    /// </summary>
    [NetRPC(NetRPC.NetRPCMode.LocalInstantly)]
    public virtual void SetImmunityDirections(int direction)
    {
        immuneDirections = (UnitDirection)direction;
    }

    /// <summary>
    /// Advances revive progress for a dead unit that has an HP bar. Each living player ally within
    /// allyReviveDistance adds this frame's deltaTime, so two allies revive twice as fast. With a
    /// duration of 5 and one ally, after 2 seconds the label shows 3 and the bar shows 0.4. At the
    /// duration the owner sends the Revive RPC. Returns true while still counting.
    /// </summary>
    protected virtual bool ReviveAllyCheck()
    {
        if (isAlive || !mHPBar)
            return false;

        var allies = GetTargetsInRange(this, Game.dataModel.globals.allyReviveDistance, team, true);
        allies.RemoveAll(q => !playerUnits.Contains(q));
        for (int i = 0; i < allies.Count; ++i)
        {
            if (allies[i] == this)
                continue;

            revivePercentage += Time.deltaTime;
        }
        allies.ReturnToPool();

        if (revivePercentage >= Game.dataModel.globals.allyReviveDuration)
        {
            if (isOwner)
            {
                RPC(NetRPCMethod.Revive_GameUnit, false);
            }
            return false;
        }

        mHPBar.SetLabel(string.Format(Localization.COMBAT_TEXT_REVIVE_COUNTDOWN, (int)(Game.dataModel.globals.allyReviveDuration - revivePercentage)));
        mHPBar.SetRevivePercentage(revivePercentage / Game.dataModel.globals.allyReviveDuration);
        return true;
    }

    /// <summary>
    /// Owner-only healing. The HealthRegen stat is rounded up, so 2.3 heals 3, and sent to the unit
    /// itself as a positive Damage RPC with visuals off, so regen goes through the same path and
    /// sync as other health changes.
    /// </summary>
    protected virtual void RegenTick()
    {
        if (health < maxHealth && isOwner)
        {
            var regen = Mathf.CeilToInt(GetStatValue(UnitStatType.HealthRegen));
            if (regen > 0)
            {
                var dmg = new AbilityDamage();
                dmg.receiverID = mNetworkView.id;
                dmg.senderID = mNetworkView.id;
                dmg.ignoreVisuals = true;
                dmg.values.Add(UnitStatType.Health, regen);
                RPC(NetRPCMethod.Damage_GameUnit, dmg);
            }
        }
    }
    #endregion

    #region Targeting

    /// <summary>
    /// Units from the snapshot that are targetable and whose whole team mask lies inside
    /// targetTeam.
    /// </summary>
    public static PooledList<GameUnit> GetTargetable(Team targetTeam, bool ignoreImmunity = false)
    {
        var result = PooledList<GameUnit>.Get();
        for (int i = 0; i < allUnits.Length; ++i)
        {
            if (allUnits[i].isTargetable && (allUnits[i].team & targetTeam) == allUnits[i].team)
            {
                result.Add(allUnits[i]);
            }
        }
        return result;
    }

    public static PooledList<GameUnit> GetTargetsInRange(GameUnit u, float range, Team targetTeam, bool ignoreImmunity = false)
    {
        return GetTargetsInRange(u.transform.position, range, targetTeam, u, ignoreImmunity);
    }

    /// <summary>
    /// Finds living units of the wanted teams around a point, nearest first. The attacker's radius
    /// widens the search, the range is clamped to 0..9999, and at most 50 colliders are read. Each
    /// hit is inserted into a list sorted by squared gap, after any entry with an equal gap. The
    /// result is copied into a new pooled list that the caller returns to the pool.
    /// </summary>
    public static PooledList<GameUnit> GetTargetsInRange(Vector3 position, float range, Team targetTeam, GameUnit attacker = null, bool ignoreImmunity = false)
    {
        var layerMask = GetLayerMask(targetTeam, attacker ? attacker.mGameObject : null);
        if (attacker)
        {
            range += attacker.radius;
        }
        range = Mathf.Clamp(range, 0, 9999);

        var colliders = AllocatedArray<Collider>.Get(50);
        var count = Physics.OverlapSphereNonAlloc(position, range, colliders, layerMask);
        var sortedUnits = PooledList<GameUnit>.Get(count);
        var sortedRanges = PooledList<float>.Get(count);

        var insertIndex = 0;
        var unitRange = 0f;
        var found = 0;
        for (int i = 0; i < count; ++i)
        {
            var unit = colliders[i].GetComponent<GameUnit>();
            if (!unit.isAlive)
                continue;

            if (unit.isTargetable || ignoreImmunity)
            {
                unitRange = attacker ? GetRange(attacker, unit) : GetRange(position, unit);
                insertIndex = 0;
                for (int k = 0; k < sortedUnits.Count; ++k)
                {
                    if (unitRange < sortedRanges[k])
                        break;

                    insertIndex = k + 1;
                }

                ++found;
                sortedUnits.Insert(insertIndex, unit);
                sortedRanges.Insert(insertIndex, unitRange);
            }
        }

        var result = PooledList<GameUnit>.Get(found);
        for (int i = 0; i < found; ++i)
        {
            result.Add(sortedUnits[i]);
        }

        sortedRanges.ReturnToPool();
        sortedUnits.ReturnToPool();
        AllocatedArray<Collider>.Return(colliders);
        return result;
    }

    /// <summary>
    /// The closest unit is the head of the sorted list, or null when none match.
    /// </summary>
    public static GameUnit GetClosestInRange(Vector3 position, float range, Team targetTeam, bool ignoreImmunity = false)
    {
        var targets = GetTargetsInRange(position, range, targetTeam, null, ignoreImmunity);
        GameUnit closest = null;
        if (targets.Count > 0)
        {
            closest = targets[0];
        }
        targets.ReturnToPool();
        return closest;
    }

    /// <summary>
    /// Returns the squared gap between the edges of the two units, measured from their cached
    /// positions, or 0 when either center lies within the other's radius. With the attacker at the
    /// origin and the target at x=5, both of radius 1, the edge points are x=1 and x=4, giving 9.
    /// </summary>
    public static float GetRange(GameUnit attacker, GameUnit target)
    {
        var attackerPos = attacker.cachedPosition;
        var targetPos = target.cachedPosition;
        var offset = attackerPos - targetPos;
        if (offset.sqrMagnitude <= attacker.radius * attacker.radius || offset.sqrMagnitude <= target.radius * target.radius)
        {
            return 0;
        }

        offset.Normalize();
        attackerPos -= offset * attacker.radius;
        targetPos += offset * target.radius;
        var sqrRange = (attackerPos - targetPos).sqrMagnitude;
        return Mathf.Max(sqrRange, 0);
    }

    /// <summary>
    /// Same squared gap, from a point to the target's edge.
    /// </summary>
    public static float GetRange(Vector3 pos, GameUnit target)
    {
        var targetPos = target.cachedPosition;
        var offset = pos - targetPos;
        if (offset.sqrMagnitude <= target.radius * target.radius)
        {
            return 0;
        }

        offset.Normalize();
        targetPos += offset * target.radius;
        var sqrRange = (targetPos - pos).sqrMagnitude;
        return Math.Max(sqrRange, 0);
    }

    /// <summary>
    /// Builds the layer mask for a team filter. The TeamEverything layer is always included; Ally
    /// adds the three ally layers, Enemy adds the two enemy layers, and Self adds the attacker's
    /// own layer.
    /// </summary>
    public static int GetLayerMask(Team targetTeam, GameObject attacker)
    {
        var mask = 1 << LayerMasks.TeamEverything;
        if ((targetTeam & Team.Ally) == Team.Ally)
        {
            mask += 1 << LayerMasks.TeamAlly;
            mask += 1 << LayerMasks.TeamAllySelectable;
            mask += 1 << LayerMasks.TeamAllyRemote;
        }

        if ((targetTeam & Team.Enemy) == Team.Enemy)
        {
            mask += 1 << LayerMasks.TeamEnemy;
            mask += 1 << LayerMasks.TeamEnemyPlayerOnly;
        }

        if ((targetTeam & Team.Self) == Team.Self && attacker)
        {
            mask |= 1 << attacker.layer;
        }
        return mask;
    }
    #endregion
}
