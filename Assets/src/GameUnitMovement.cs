/*
 * Handles where a unit goes and which way it faces, built on the AstarAgent whose properties many
 * members here pass through. Each frame UpdateMovement caches the position, runs UpdateRotation
 * (focus, look vector or velocity facing, plus auto-targeting for the selected unit) and then
 * either drops the path under a movement lock or steps the agent. Movement is blocked by named
 * keys in movementLocks and rotationLocks and by an exclusive claim object that RequestMove
 * checks. Knockback, dodge and animation moves are DOTween tweens on the transform that take a
 * movement lock and release it in their kill or complete callbacks. Teleport, Knockback, Dodge and
 * AnimationMovement are RPCs run locally at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DG.Tweening;

using Pathfinding;

using UnityEngine;

using TorlaNex.RocketBoy.Contracts;
using TorlaNex.RocketBoy.Contracts.AbilitySystem;

using ProtoBuf;

public partial class GameUnit
{
    public bool isMoving { get; protected set; }
    /// <summary>
    /// Read straight from the agent; Dodge uses it to pick a direction and UpdateRotation uses it
    /// for facing.
    /// </summary>
    public Vector3 velocity { get { return mAgent.velocity; } }
    /// <summary>
    /// True while any key is held; keys are strings, so each source adds and removes its own
    /// without clearing the others.
    /// </summary>
    public bool movementLocked { get { return movementLocks.Count > 0; } }
    public bool rotationLocked { get { return rotationLocks.Count > 0; } }
    /// <summary>
    /// Radius and height come from the agent; targeting range, knockback offset and blob shadow
    /// size all depend on them.
    /// </summary>
    public float radius { get { return mAgent.radius; } }
    public float height { get { return mAgent.height; } }

    public float speed
    {
        get { return mAgent.speed; }
        protected set { mAgent.speed = value; }
    }

    /// <summary>
    /// Converted between the agent's mask type and int; Teleport and Revive pass it to the navmesh
    /// lookups.
    /// </summary>
    public int walkableMask
    {
        get { return (int)mAgent.walkableMask; }
        set { mAgent.walkableMask = value; }
    }

    /// <summary>
    /// EnableMovement sets 1 for non-boss npcs and 0 for everything else.
    /// </summary>
    public float separationWeight
    {
        get { return mAgent.separationWeight; }
        set { mAgent.separationWeight = value; }
    }

    /// <summary>
    /// Uses the root bone height when it sits above the feet. Otherwise it uses half the agent
    /// height.
    /// </summary>
    public Vector3 center
    {
        get
        {
            if (rootBone)
            {
                var rootCenter = rootBone.position;
                // For example, with the feet at y 0 and the root bone at 1.2, the center is the
                // unit's x and z at height 1.2; a bone at or below the feet falls back to half the
                // agent height.
                if (rootCenter.y > cachedPosition.y)
                {
                    return new Vector3(cachedPosition.x, rootCenter.y, cachedPosition.z);
                }
            }
            return cachedPosition + height * 0.5f * Vector3.up;
        }
    }

    /// <summary>
    /// Unlike center, this returns the bone position in full, its x and z included, whenever a root
    /// bone exists.
    /// </summary>
    public Vector3 rootBoneCenter
    {
        get
        {
            if (rootBone)
                return rootBone.position;

            return cachedPosition + height * 0.5f * Vector3.up;
        }
    }

    public Path path { get { return mAgent.path; } }
    public bool hasPath { get { return mAgent.hasPath; } }
    public Vector3 destination { get { return mAgent.destination; } }
    /// <summary>
    /// Ignores stuns and claims, which RequestMove checks separately.
    /// </summary>
    public bool canMove { get { return !movementLocked && isAlive; } }
    /// <summary>
    /// Set by UpdateInteractionLook from the look stick; zero means no look input, so facing
    /// follows velocity.
    /// </summary>
    public Vector3 lookVector { get; set; }

    /// <summary>
    /// A tween id unique to each unit. Knockback and damage shake use it so they can be killed
    /// together.
    /// </summary>
    public string knockbackTag { get { return this.GetInstanceID() + "knockback_distance"; } }

    /// <summary>
    /// Cleared by death, teleport, dodge, an inactive target and the focus timeout; UpdateRotation
    /// faces it before anything else.
    /// </summary>
    public Transform focusedTransform { get; set; }

    /// <summary>
    /// Holds the object given to ClaimMovement, or null while unclaimed.
    /// </summary>
    public object claimedMovementLock { get; private set; }

    /// <summary>
    /// Readonly sets changed in place; GetInfo lists their keys for debugging.
    /// </summary>
    public readonly HashSet<string> movementLocks = new HashSet<string>();
    public readonly HashSet<string> rotationLocks = new HashSet<string>();

    #region Movement

    /// <summary>
    /// The agent's stopping distance is set just inside the radius, or 1.5× the radius when the
    /// unit carves the navmesh. Only non-boss npcs get a separation weight.
    /// </summary>
    protected virtual void EnableMovement()
    {
        // The position is cached first, since RequestMove and the shadow thread read
        // cachedPosition.
        cachedPosition = mTransform.position;
        claimedMovementLock = null;
        // Called before the agent is re-cached, with the current position, which returns early, so
        // no path is set up here.
        RequestMove(cachedPosition, this);

        mAgent = mGameObject.GetOrAdd<AstarAgent>();
        mAgent.enabled = true;
        // For example, radius 0.5 stops at 0.4, and with carving the stop distance becomes 0.75.
        mAgent.stoppingDistance = radius - 0.1f;

        separationWeight = 0;

        if (carveNavmesh)
        {
            mAgent.stoppingDistance = radius + radius * 0.5f;
        }

        if (data.npc)
        {
            if (isBoss)
            {
                separationWeight = 0;
            }
            else if (data.npc)
            {
                separationWeight = 1;
            }
        }
        else
        {
            separationWeight = 0;
        }

        // Applies the flag to the cut component if one exists; without one, only the field is set.
        SetNavCarving(carveNavmesh);

        // Copies of the agent size taken here; the shadow thread reads tsRadius for the blob
        // width.
        tsRadius = radius;
        tsHeight = height;
        raycastOffset = 0;

        // Locks and stuns from a previous life are dropped, so a reused unit starts free to move.
        movementLocks.Clear();
        stuns.Clear();
        ResetPath();
        UpdateRotation(true);

        // Speed comes from the stat table, so SetData must already have run; InitializeCachedData
        // calls it before this step, and OnStatsChanged refreshes speed later.
        speed = GetStatValue(UnitStatType.Speed);

        // Subscribed with a null third argument and removed in DisableMovement, which pairs with
        // this once-per-lifetime setup.
        Game.Subscribe(GameEvent.GameUnitDied, OnAnyGameUnitDied, null, 0);
    }

    protected virtual void DisableMovement()
    {
        if (mNavMeshCut)
        {
            Destroy(mNavMeshCut);
        }

        // Removes every listener from these events, including OnUnitDied listeners added by
        // combat.
        OnUnitDestinationReached.RemoveAllListeners();
        OnUnitDied.RemoveAllListeners();
        OnUnitTeleport.RemoveAllListeners();

        CancelInvoke("UpdateMovement");
        // Tweens on the skin and transform are killed without being completed.
        DOTween.Kill(skin, false);
        DOTween.Kill(mTransform, false);
        claimedMovementLock = null;
        Game.Unsubscribe(GameEvent.GameUnitDied, OnAnyGameUnitDied);
    }

    /// <summary>
    /// A movement lock cancels any active path instead of moving this frame.
    /// </summary>
    protected virtual void UpdateMovement()
    {
        // Cached every frame before rotation; LookAt, targeting and GetRange read this copy.
        cachedPosition = mTransform.position;
        UpdateRotation(true);
        // The path is reset once; on later locked frames with no path, the agent still runs
        // MoveUpdate.
        if (movementLocked && mAgent.hasPath)
        {
            ResetPath();
            return;
        }

        mAgent.MoveUpdate();
    }

    protected virtual void UpdateRotation(bool instant = false)
    {
        if (mAgent == null)
        {
            return;
        }

        // Dead units drop their focus and keep their current facing.
        if (!isAlive)
        {
            focusedTransform = null;
            return;
        }

        // Dodge and animation-driven moves keep their own facing.
        if (rotationLocked || movementLocks.Contains(MoveLock_Dodge) || movementLocks.Contains(MoveLock_Animation))
            return;

        // mFocusTimeout is float.MaxValue after ClearTargetFocus, so a cleared focus cannot time
        // out again until FocusTarget sets a time.
        if (Time.time > mFocusTimeout)
        {
            ClearTargetFocus();
        }

        UpdateAutoTargetedUnit();

        // Focus wins over the look vector; either can make the unit face away from its travel, so
        // the animator gets a strafe direction.
        if (focusedTransform || lookVector != Vector3.zero)
        {
            if (focusedTransform)
            {
                if (!focusedTransform.gameObject.activeInHierarchy)
                {
                    ClearTargetFocus();
                    return;
                }

                LookAt(focusedTransform);
            }
            else if (lookVector != Vector3.zero)
            {
                LookAt(mTransform.position + lookVector);
            }

            if (mAgent.velocity != Vector3.zero && mAnimator)
            {
                // An angle of 100 picks 3, -100 picks 2 and 160 picks 1; exactly 140 or -140 fails
                // every strict test and falls to 0.
                var angle = MathUtilities.AngleSigned(mAgent.velocity, mTransform.forward, Vector3.up);
                // Moving against facing maps to 1 for back, 2 for right, 3 for left and 0 for
                // forward.
                if (angle < -140 || angle > 140)
                {
                    mAnimator.SetFloat(StateAnimator.MoveDirection, 1);
                }
                else if (angle > -140 && angle < -45)
                {
                    mAnimator.SetFloat(StateAnimator.MoveDirection, 2);
                }
                else if (angle > 45 && angle < 140)
                {
                    mAnimator.SetFloat(StateAnimator.MoveDirection, 3);
                }
                else
                {
                    mAnimator.SetFloat(StateAnimator.MoveDirection, 0);
                }
            }
        }
        else if (mAgent.velocity != Vector3.zero)
        {
            if (mAnimator)
            {
                mAnimator.SetFloat(StateAnimator.MoveDirection, 0);
            }

            // Velocity is non-zero in this branch, so dir is always the velocity.
            Vector3 dir = mAgent.velocity == Vector3.zero ? mTransform.forward : mAgent.velocity;
            // Only this velocity-facing path passes on the instant argument.
            LookAt(cachedPosition + dir, instant);
        }
    }

    /// <summary>
    /// For the selected unit only. It focuses the target nearest the look direction by angle,
    /// preferring whatever a 20-unit ray along that direction hits first on the target's layer.
    /// </summary>
    protected virtual void UpdateAutoTargetedUnit()
    {
        if (selectedUnit != this)
            return;

        // Finds the first primary ability in the attack action; auto-targeting runs only when that
        // ability is flagged auto-targeted.
        var attackAbility = abilities.Find((q) => q.abilityData.unitAction == DataDrivenAbilityUnitAction.AttackAbility && !q.isSecondaryAbility);
        if (attackAbility == null || !attackAbility.abilityData.autoTargetedAbility)
        {
            if (focusedTransform)
            {
                ClearTargetFocus();
            }
            return;
        }

        // Candidates come from the ability's default targeter, and the pooled list is returned at
        // the end.
        var targets = attackAbility.GetTargets(attackAbility.abilityData.defaultTargeter, null);
        if (targets.Count > 0)
        {
            var forward = lookVector != Vector3.zero ? lookVector : mTransform.forward;
            // For example, targets at 10 and 35 degrees from forward: the 10-degree one is chosen
            // before the ray check.
            var smallestAngle = float.MaxValue;
            var closestToCenter = null as GameUnit;
            for (int i = 0; i < targets.Count; ++i)
            {
                var offset = targets[i].cachedPosition - cachedPosition;
                var angle = Vector3.Angle(forward, offset);
                if (angle < smallestAngle)
                {
                    smallestAngle = angle;
                    closestToCenter = targets[i];
                }
            }

            RaycastHit res;
            // The ray is masked to the chosen target's layer, so a nearer unit on that layer in
            // the look direction takes over.
            if (Physics.Raycast(new Ray(center, forward), out res, 20, 1 << closestToCenter.mGameObject.layer))
            {
                var other = res.collider.GetComponent<GameUnit>();
                if (other)
                {
                    closestToCenter = other;
                }
            }

            if (closestToCenter.mHPBar)
            {
                // SetSelected runs every frame while a target is focused; ClearTargetFocus clears
                // the current selection.
                closestToCenter.mHPBar.SetSelected(true);
            }

            // A 1-second focus, renewed each frame while targets remain, lapses a second after the
            // last target leaves.
            FocusTarget(closestToCenter.mTransform, 1);
        }
        targets.ReturnToPool();
    }

    /// <summary>
    /// Registered on OnUnitDied in EnableCombat.
    /// </summary>
    protected virtual void OnThisUnitDied(GameUnit unit)
    {
        ResetPath();
    }

    /// <summary>
    /// Listener added in EnableData; changes to other stats are ignored here.
    /// </summary>
    protected virtual void OnStatsChanged(UnitStatType type, float value)
    {
        if (type == UnitStatType.Speed)
        {
            // Reads the capped stat rather than the passed value.
            speed = GetStatValue(UnitStatType.Speed);
        }
    }

    [NetRPC(NetRPC.NetRPCMode.LocalInstantly)]
    protected virtual void Teleport(Vector3 position)
    {
        // Focus is dropped and the target snapped to the navmesh before moving; the idle state and
        // path reset follow, and listeners get the snapped position.
        focusedTransform = null;
        RaycastHit dummy;
        GraphNode node = null;
        position = World.ClosestPointOnNavmesh(position, out dummy, ref node, walkableMask);
        mTransform.position = position;
        cachedPosition = mTransform.position;
        UpdateRotation(true);
        SwitchState(GameUnitState.idle);
        ResetPath();
        OnUnitTeleport.Invoke(this, position);
    }

    /// <summary>
    /// Tweens the unit to endPos. When pushOtherUnits is set, units on layer 13 in its path are
    /// moved along for the remaining duration. A collider with no GameUnit, or an immune unit,
    /// stops the push.
    /// </summary>
    [NetRPC(NetRPC.NetRPCMode.LocalInstantly)]
    protected virtual void AnimationMovement(Vector3 endPos, 
                                             float duration, 
                                             int easeMode, 
                                             bool pushOtherUnits, 
                                             bool disableMovement,
                                             float delay)
    {
        if (isAlive == false)
            return;

        // Stops knockback and shake tweens, and completes any transform tween so an interrupted
        // move lands at its end.
        DOTween.Kill(knockbackTag);
        DOTween.Kill(mTransform, true);

        // The move direction is taken before the tween starts and is used for the push sphere
        // cast.
        var visualVelocity = endPos - mTransform.position;
        var tweener = mTransform.DOMove(endPos, duration).SetEase((Ease)easeMode).SetDelay(delay);
        // Only the owner locks movement; OnKill releases the lock, and DOTween also runs it when
        // an auto-killed tween finishes.
        if (disableMovement && isOwner)
        {
            LockMovement(MoveLock_Animation);
            ResetPath();
            tweener.OnKill(() => UnlockMovement(MoveLock_Animation));
        }

        // Pushing runs only on the owner, and each pushed unit gets its own AnimationMovement RPC
        // with pushOtherUnits false, so pushes do not chain.
        if (pushOtherUnits && isOwner)
        {
            var pushedUnits = new HashSet<Transform>();
            tweener.OnUpdate(() =>
                 {
                     Debug.DrawLine(center, center + velocity * radius * 2, Color.yellow, Time.deltaTime);
                     var hits = Physics.SphereCastAll(new Ray(center, visualVelocity.normalized), radius, radius + radius, 1 << LayerMasks.TeamEnemy);
                     for (int i = 0; i < hits.Length; i++)
                     {
                         var coll = hits[i].transform;

                         // pushedUnits keeps each unit from being pushed twice in one move.
                         if (pushedUnits.Contains(coll))
                             continue;

                         var unit = coll.GetComponent<GameUnit>();
                         if (unit == null || unit.HasFlag(UnitFlags.ImmuneToForcefulMovement))
                         {
                             tweener.Kill(false);
                             return;
                         }

                         pushedUnits.Add(coll);

                         // The pushed unit keeps its offset from this unit: one that starts 1 unit
                         // ahead ends 1 unit ahead of endPos, snapped to the navmesh.
                         var offsetFromCenter = mTransform.position - coll.position;
                         var movePoint = endPos - offsetFromCenter;
                         movePoint = World.ClosestPointOnNavmesh(movePoint);

                         // Uses the time left in this tween, so both units arrive together.
                         var remainingDuration = duration - tweener.Elapsed(true);

                         DOTween.Kill(coll, false);
                         DOTween.Kill(unit.knockbackTag, false);

                         // The pushed unit's move locks its movement and starts with no delay.
                         unit.RPC(NetRPCMethod.AnimationMovement_GameUnit, movePoint, remainingDuration, easeMode, false, true, 0);
                     }
                 });
        }
    }
    /// <summary>
    /// The distance shrinks with Tenacity: 1 - tenacity times 1.5× the raw distance. A tenacity of
    /// 1 cancels the knockback. The target is clipped by layer-23 hits and by navmesh reachability.
    /// </summary>
    [NetRPC(NetRPC.NetRPCMode.LocalInstantly)]
    protected virtual void Knockback(Vector3 endPos, float bounceHeight = 0)
    {
        // Dodging units ignore knockback.
        if (!isAlive || currentState == GameUnitState.dodging)
        {
            return;
        }

        var tenacity = GetStatValue(UnitStatType.Tenacity);
        // For example, a target 4 units away with tenacity 0.25 gives 4 × 1.5 × 0.75 = 4.5; this
        // value gates the early return and bounds the wall raycast, while the tween heads for
        // endPos.
        var distance = Vector3.Distance(mTransform.position, endPos) * 1.5f * (1 - tenacity);

        // Too little distance to perform a movement
        if (Mathf.Approximately(distance, 0))
            return;

        var direction = (endPos - mTransform.position).normalized;

        // The lock is taken before any later exit, and the tween callbacks release it.
        LockMovement(MoveLock_Knockback);
        endPos = World.ClosestPointOnNavmesh(endPos);
        // ClosestPointOnNavmesh gives Vector3.zero when it fails. That case falls back to the
        // current position.
        if (endPos == Vector3.zero)
        {
            endPos = mTransform.position;
        }

        // A bounce needs a positive height and a skin.
        var doVertical = bounceHeight > 0 && skin;
        var direction2d = (endPos - cachedPosition).normalized;
        if (doVertical)
        {
            direction2d.y += bounceHeight;
        }

        RaycastHit hit;
        // A wall hit within the distance replaces the target with the hit point snapped to the
        // navmesh and pulled back by the radius.
        if (Physics.Raycast(center, direction.normalized, out hit, distance, 1 << LayerMasks.Walls))
        {
            endPos = World.ClosestPointOnNavmesh(hit.point);
            endPos += -direction * radius;
        }

        // If the point is unreachable, the last point of a path towards it is used, or the current
        // position when that path is empty.
        if (!World.CanReach(cachedPosition, endPos))
        {
            var path = World.GetPath(cachedPosition, endPos);
            endPos = path.vectorPath.Count > 0 ? path.vectorPath[path.vectorPath.Count - 1] : cachedPosition;
        }

        DOTween.Kill(mTransform, false);
        DOTween.Kill(skin, false);
        DOTween.Kill(knockbackTag, false);

        Tweener moveTweener = null;
        // The skin goes back to its rest offset before the new tween starts.
        skin.localPosition = Vector3.zero;
        // Speed-based at 12 units per second. Both OnComplete and OnKill release the knockback
        // lock, so an interrupted knockback never leaves the unit locked.
        moveTweener = mTransform.DOMove(endPos, 12).SetSpeedBased().SetEase(Ease.OutQuart).OnUpdate(() =>
        {
            // If the unit is destroyed, disabled or deactivated mid-tween, the knockback tweens
            // are killed, which runs OnKill and frees the lock.
            if (!this || !enabled || !mGameObject.activeInHierarchy)
            {
                DOTween.Kill(knockbackTag);
                DOTween.Kill(mTransform);
                return;
            }

            if (doVertical)
            {
                // The bounce curve maps the elapsed fraction to a height factor: at a curve value
                // of 1 with bounceHeight 2, the skin sits 2 units up.
                var percent = moveTweener.ElapsedPercentage(true);
                percent = Game.dataModel.bounceCurve.Evaluate(percent);
                if (float.IsNaN(percent) || float.IsInfinity(percent))
                {
                    return;
                }
                skin.localPosition = Vector3.up * percent * bounceHeight;
            }
        })
          .OnComplete(() =>
          {
              if (doVertical)
              {
                  skin.localPosition = Vector3.zero;
              }
              UnlockMovement(MoveLock_Knockback);
          })
          .SetTarget(knockbackTag)
          .OnKill(() =>
          {
              if (doVertical)
              {
                  skin.localPosition = Vector3.zero;
              }
              UnlockMovement(MoveLock_Knockback);
          });
    }

    /// <summary>
    /// The speed argument is the tween duration in seconds. Dodging through destructibles deals 1
    /// damage to each one every tween update.
    /// </summary>
    [NetRPC(NetRPC.NetRPCMode.LocalInstantly)]
    protected virtual void Dodge(UnitDirection direction, float distance, float speed)
    {
        if (!isAlive)
            return;

        focusedTransform = null;
        // The knockback lock is released here and its transform tween killed below, so a dodge
        // cancels a knockback.
        UnlockMovement(MoveLock_Knockback);
        LockMovement(MoveLock_Dodge);

        var forward = mTransform.forward;
        // While moving, directions are relative to the travel direction; at rest they are relative
        // to facing.
        switch (direction)
        {
            case UnitDirection.forwards:
                if (velocity != Vector3.zero)
                {
                    forward = velocity;
                }
                else
                {
                    forward = mTransform.forward;
                }
                break;
            case UnitDirection.backwards:
                if (velocity != Vector3.zero)
                {
                    forward = -velocity;
                }
                else
                {
                    forward = -mTransform.forward;
                }
                break;
            case UnitDirection.left:
                if (velocity != Vector3.zero)
                {
                    forward = Quaternion.Euler(0, -90, 0) * velocity;
                }
                else
                {
                    forward = -mTransform.right;
                }
                break;
            case UnitDirection.right:
                if (velocity != Vector3.zero)
                {
                    forward = Quaternion.Euler(0, 90, 0) * velocity;
                }
                else
                {
                    forward = mTransform.right;
                }
                break;
        }

        // The target is snapped to the navmesh, then cut short at the first navmesh edge hit along
        // the way.
        var endPosition = World.ClosestPointOnNavmesh(mTransform.position + forward * distance);
        GraphHitInfo info;
        if (World.RayCastNavmesh(mTransform.position, endPosition, out info, 512))
        {
            endPosition = info.point;
        }

        LookAt(endPosition);
        // Facing and state are set before the tween, so Knockback ignores the unit for the whole
        // move.
        SwitchState(GameUnitState.dodging);

        // Any transform tween, including a knockback, is killed without completing.
        DOTween.Kill(mTransform, false);
        mTransform.DOMove(endPosition, speed)
                  .SetEase(Ease.Linear)
                  .OnUpdate(() =>
                  {
                      // Each update collects enemies within 1 plus this unit's radius.
                      var nearbyUnits = GetTargetsInRange(this, 1, Team.Enemy);
                      for (int i = 0; i < nearbyUnits.Count; i++)
                      {
                          if (nearbyUnits[i] is GameUnit_Destructible)
                          {
                              var dmg = new AbilityDamage();
                              dmg.values.Add(UnitStatType.Health, -1);
                              dmg.receiverID = id;
                              nearbyUnits[i].RPC(NetRPCMethod.Damage_GameUnit, dmg);
                          }
                      }
                      nearbyUnits.ReturnToPool();
                  })
                  .OnKill(() =>
                  {
                      // OnKill runs on completion or interruption, so the dodge lock is always
                      // released and the unit returns to idle.
                      UnlockMovement(MoveLock_Dodge);
                      ResetPath();
                      RequestMove(mTransform.position, this);
                      SwitchState(GameUnitState.idle);
                  });
    }

    public virtual bool RequestMove(Transform target, object requester)
    {
        // A null target is ignored, but true is still returned.
        if (target)
        {
            RequestMove(target.position, requester);
        }
        return true;
    }

    /// <summary>
    /// Refused while dead, stunned, locked or claimed by another requester. Only the owner sets a
    /// path, while other clients follow sync state.
    /// </summary>
    public virtual bool RequestMove(Vector3 location, object requester)
    {
        if (!isAlive || isStunned || movementLocked || (claimedMovementLock != null && claimedMovementLock != requester))
        {
            return false;
        }

        // Moving to the current spot, or to the current destination while already moving, counts
        // as success without a new path.
        if (location == cachedPosition || location == mAgent.destination && isMoving)
        {
            return true;
        }

        if (isOwner)
        {
            mAgent.SetDestination(location);
        }
        return true;
    }

    public virtual void LockMovement(string key)
    {
        // Dead units take no new locks, while UnlockMovement works at any time.
        if (!isAlive)
        {
            return;
        }

        movementLocks.Add(key);
    }

    public virtual void UnlockMovement(string key)
    {
        // Removing a key that was never added has no effect.
        movementLocks.Remove(key);
    }

    public virtual void LockRotation(string key)
    {
        if (!isAlive)
        {
            return;
        }
        rotationLocks.Add(key);
    }

    public virtual void UnlockRotation(string key)
    {
        rotationLocks.Remove(key);
    }

    public virtual void ResetPath()
    {
        mAgent.ResetPath();
    }

    public virtual void SetNavCarving(bool carving)
    {
        carveNavmesh = carving;
        if (mNavMeshCut)
        {
            mNavMeshCut.enabled = carving;
        }
    }

    /// <summary>
    /// The instant argument is not passed on, so the target is always faced instantly.
    /// </summary>
    public virtual void LookAt(Transform target, bool instant = true)
    {
        LookAt(target.position);
    }

    /// <summary>
    /// Only yaw is applied. The target is flattened to the unit's height, and pitch and roll are
    /// zeroed.
    /// </summary>
    public virtual void LookAt(Vector3 position, bool instant = true, float lookSpeed = 20)
    {
        if (position != cachedPosition && !rotationLocked)
        {
            position.y = cachedPosition.y;
            var euler = Vector3.zero;

            // Instant sets the yaw outright; otherwise it turns a fraction Time.deltaTime ×
            // lookSpeed of the way, about a third of the turn per frame at 60 fps and speed 20.
            if (instant && position != cachedPosition)
            {
                euler = Quaternion.LookRotation(position - cachedPosition, Vector3.up).eulerAngles;
            }
            else if (position != cachedPosition)
            {
                euler = Quaternion.Lerp(mTransform.rotation, Quaternion.LookRotation(position - cachedPosition, Vector3.up), Time.deltaTime * lookSpeed).eulerAngles;
            }

            euler.x = 0;
            euler.z = 0;
            mTransform.rotation = Quaternion.Euler(euler);
        }
    }

    /// <summary>
    /// Ignored for self or null. The focus lapses after the duration in UpdateRotation.
    /// </summary>
    public virtual void FocusTarget(Transform target, float duration = 2.0f)
    {
        if (target == mTransform || target == null)
            return;

        focusedTransform = target;
        // Calling again replaces the target and restarts the timeout.
        mFocusTimeout = Time.time + duration;
    }

    public virtual void ClearTargetFocus()
    {
        focusedTransform = null;
        // float.MaxValue disables the timeout until the next FocusTarget.
        mFocusTimeout = float.MaxValue;

        // Only a locally owned unit clears the shared HP bar selection.
        if (isMine && HPBar.currentlySelected)
            HPBar.currentlySelected.SetSelected(false);
    }

    /// <summary>
    /// An exclusive claim. While held, RequestMove refuses other requesters, and only the claimant
    /// can release it.
    /// </summary>
    public virtual void ClaimMovement(object obj)
    {
        if (claimedMovementLock != null && claimedMovementLock != obj)
        {
            // A conflicting claim is logged and ignored, and the existing claim stays.
            GLog.LogErrorFormat(GLogCategory.GAME, "Unable to claim movement, already claimed by {0}", claimedMovementLock);
            return;
        }

        claimedMovementLock = obj;
    }

    public virtual void ReleaseMovement(object obj)
    {
        // Releasing while nothing is claimed does nothing.
        if (claimedMovementLock == obj)
        {
            claimedMovementLock = null;
        }
        else if (claimedMovementLock != null)
        {
            GLog.LogErrorFormat(GLogCategory.GAME, "Unable to release movement, already claimed by {0}", claimedMovementLock);
        }
    }

    private void OnAnyGameUnitDied(GameMessage msg)
    {
        var unit = msg.Get<GameUnit>();
        // The death of any unit clears this unit's focus when it was the focus target.
        if (unit && unit.mTransform == focusedTransform)
        {
            focusedTransform = null;
        }
    }
    #endregion
}
