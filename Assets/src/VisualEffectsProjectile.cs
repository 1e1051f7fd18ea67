/*
 * Reports where an effect projectile hits. SetInfo must be called first: it stores the spawning
 * system, action and shared properties, picks a radius, and sets up a trigger sphere and
 * rigidbody. Contacts arrive through OnTriggerEnter, or through CheckFastCollision with an
 * explicit point. CheckCollision counts each unit collider once. A unit counts as a hit if it is
 * on the target team's layer mask and fits the ability's targeting; certain layers count as a
 * final, blocking hit. The result is then sent upward from the spawning system as
 * OnProjectileImpact and/or OnProjectileComplete.
 */
using UnityEngine;
using System.Collections.Generic;

public class VisualEffectsProjectile : CachedMonoBehaviour {

    private const float projectileDefaultRadius = 0.5f;

    public GameUnitDataDrivenAbility ability;
    public TorlaNex.RocketBoy.Contracts.Team targetTeam;
    public VisualEffects spawningSystem;
    public VisualEffects.ModuleFXAction spawningAction;
    public VisualEffects.ProjectileProperties projectileProperties;

    public bool hitTarget;
    public float radius;
    public bool isFinished = false;
    /// <summary>
    /// Cleared in OnDisable, so a re-enabled projectile can hit the same colliders again.
    /// </summary>
    private HashSet<Collider> hitUnits = new HashSet<Collider>();
	private SphereCollider sphereCollider;

    void OnEnable() {
        hitTarget = false;
    }

    void OnDisable() {
        hitUnits.Clear();
        ability = null;
    }

    void SetupCollider() {
		// A sphere is added only if no collider is cached or the cached one is a sphere not yet
		// stored; an existing collider of another shape is kept and gets no radius.
		if (mCollider == null || (mCollider is SphereCollider && sphereCollider == null)) {
			sphereCollider = this.GetOrAdd<SphereCollider>();
		}
		if (sphereCollider) {
			sphereCollider.radius = radius;
			sphereCollider.center = Vector3.zero;
		}
		if (mRigidbody == null) {
			this.GetOrAdd<Rigidbody> ().isKinematic = true;
		}

        // Recaches so mCollider and mRigidbody refer to any components just added before their
        // flags are set.
        RecacheComponents();
        mCollider.isTrigger = true;
        mRigidbody.interpolation = RigidbodyInterpolation.Interpolate;
        mRigidbody.collisionDetectionMode = CollisionDetectionMode.Continuous;
    }

    void OnTriggerEnter(Collider other) {
        CheckCollision(other);
    }

    private void CheckCollision(Collider other, Vector3? hitPointOverride = null) {
        if (isFinished) { return; }

        var hit = false;
        var end = false;

        GameUnit unit;
        if (unit = other.GetComponent<GameUnit>()) {
            // Recorded before the mask check, so a unit that is rejected once is never checked
            // again.
            if (hitUnits.Contains(other)) { return; }
            hitUnits.Add(other);

            LayerMask collisionMask = GameUnit.GetLayerMask(targetTeam, spawningSystem.mGameObject);
            if (collisionMask.Contains(other.gameObject.layer) && ability && ability.TargetFitsMask(unit, ability.abilityData.defaultTargeter.targetMask)) {
                hit = true;
            }
        }

        // Only the first blocking contact counts; disabling the component runs OnDisable, which
        // clears hitUnits and nulls ability, so later unit contacts fail the ability check.
        if (!hitTarget) {
            var hitBlocker = false;
            if ((spawningAction.hitsCollision)) {
                var otherLayer = other.gameObject.layer;
                hitBlocker = otherLayer == 9 || otherLayer == 23;
            }

            if (hitBlocker) {
                hit = true;
                end = true;
                hitTarget = true;
                enabled = false;
            }
        }

        if (hit || end) {
            // Uses the fast-path point when given, else the rigidbody position; the projectile is
            // moved there.
            projectileProperties.impactPosition = hitPointOverride.HasValue ? hitPointOverride.Value : mRigidbody.position;
            mRigidbody.MovePosition(projectileProperties.impactPosition);
            if (hit) {
                spawningSystem.SendMessageUpwards("OnProjectileImpact", projectileProperties, SendMessageOptions.DontRequireReceiver);

                // With the on-impact auto-destroy option, the first unit hit also completes the
                // projectile.
                if (!end && spawningAction.autoDestroy == VisualEffects.FXAutoDestroyOption.Projectile_OnImpact) {
                    end = true;
                }
            }

            if (end) {
                spawningSystem.SendMessageUpwards("OnProjectileComplete", projectileProperties, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    public void CheckFastCollision(Collider other, Vector3 hitPoint) {
        CheckCollision(other, hitPoint);
    }

    public void SetInfo(VisualEffects spawningSystem, VisualEffects.ModuleFXAction spawnAction, VisualEffects.ProjectileProperties properties) {
        this.spawningSystem = spawningSystem;
        this.spawningAction = spawnAction;
        this.projectileProperties = properties;
        properties.projectile = this;
        // A projectileRadius of 0 or less falls back to 0.5; for example, 1.2 stays 1.2.
        this.radius = spawningAction.projectileRadius > 0 ? spawningAction.projectileRadius : projectileDefaultRadius;
        // Reset so a projectile given new info can report hits again.
        this.isFinished = false;
        SetupCollider();
    }
}
