/*
 * Moves a projectile each frame toward a target position at a fixed speed. While a live, active
 * target exists, it follows that unit's center or the target's transform. When it reaches the
 * point, it explodes once. The explosion collects units of targetTeam within the splash radius and
 * passes them to OnExplodeEvent. The projectile then resets its state and hands its game object to
 * Recycler.Recycle.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using TorlaNex.RocketBoy.Contracts;

/// <summary>
/// A Projectile
/// </summary>
public class Projectile : CachedMonoBehaviour
{
    /// <summary>
    /// Invoked with this projectile and the units found in the splash area. DestroyProjectile
    /// clears it, so a reused instance starts with no subscribers.
    /// </summary>
    public System.Action<Projectile, List<GameUnit>> OnExplodeEvent;

    /// <summary>
    ///  Damage caused by this projectile
    /// </summary>
    public int damage;

    /// <summary>
    /// The knockback amount.
    /// </summary>
    public float knockback;

    /// <summary>
    /// The Target position
    /// </summary>
    public Vector3 targetPosition;

    /// <summary>
    /// The speed of this projectile in World Units/Second.
    /// </summary>
    public float speed;
    public float splashRadius;

    public Team targetTeam;
    public bool useRecycler;

    protected Transform mTarget;

    /// <summary>
    /// Setting null keeps the last targetPosition, so the projectile still flies to the final known
    /// spot.
    /// </summary>
    public Transform target
    {
        set
        {
            mTarget = value;
            if (mTarget)
            {
                targetPosition = target.position;
                targetUnit = target.GetComponent<GameUnit>();
            }
        }
        get
        {
            return mTarget;
        }
    }


    protected GameUnit targetUnit;
    protected Vector3 vel;
    protected bool exploded;

    // Use this for initialization
    public virtual void Start()
    {
    }

    public virtual void OnEnable()
    {
        exploded = false;
    }

    public virtual void OnDisable()
    {
        DestroyProjectile();
    }

    // Update is called once per frame
    public virtual void Update()
    {
        // A dead unit is dropped as target, and flight continues toward its last position.
        if (targetUnit && !targetUnit.isAlive)
        {
            target = null;
        }

        if (target && target.gameObject.activeSelf)
        {
            if (targetUnit)
                targetPosition = targetUnit.center;
            else
                targetPosition = target.position;
        }
        else
        {
            target = null;
        }

        // MoveTowards never overshoots. For example, speed 10 and delta 0.02 move 0.2 units, or
        // land exactly on targetPosition when it is closer, which makes the equality check below
        // reachable.
        var dist = speed * Time.deltaTime;
        var currPos = Vector3.MoveTowards(mTransform.position, targetPosition, dist);

        vel = (currPos - mTransform.position).normalized;
        mTransform.position = currPos;
        mTransform.LookAt(currPos + vel, Vector3.up);

        if (currPos == targetPosition)
        {
            OnExplode();
        }
    }

    public virtual void OnExplode()
    {
        // Guards against a second explosion and event within one flight.
        if (exploded)
            return;

        exploded = true;

        // A splashRadius of 0 becomes 0.1, so a small area around the impact point is still
        // queried.
        var radius = Mathf.Max(0.1f, splashRadius);

        var targets = GameUnit.GetTargetsInRange(
            targetPosition,
            radius,
            targetTeam,
            null,
            false
        );

        if (OnExplodeEvent != null)
            OnExplodeEvent(this, targets);

        DestroyProjectile();
    }

    public virtual void DestroyProjectile()
    {
        // Clears per-flight state before recycling.
        OnExplodeEvent = null;
        targetUnit = null;
        target = null;
        exploded = false;

        this.enabled = false;
        Recycler.Recycle(gameObject, true);
    }
}
