/*
 * Extends the level unit spawner so that animation events drive spawning at set offsets from this
 * object. When an animation event matches a free slot's spawnEventName, the slot is marked pending
 * (a null value in occupiedSpawns) and the spawn RPC is sent. GetSpawnPoint then returns that
 * slot's position, and UnitSpawned binds the new unit to the first pending slot: it moves the
 * unit's skin under skinReparent and schedules animator parameter changes. A later event matching
 * releaseSkinEventName puts the skin back under the transform recorded when it was attached and
 * frees the slot. SpawnUnitAtLocation skips slots and uses a one-shot forced position instead.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class AnimatedLevelUnitSpawner : LevelUnitSpawner {

    /// <summary>
    /// One spawn slot; the instance itself is the key in occupiedSpawns, so slots are told apart by
    /// reference, not by their values.
    /// </summary>
    [System.Serializable]
    public class AnimationSpawnEvent {

        /// <summary>
        /// type picks the Animator setter; value is read as a bool (nonzero is true), a float or a
        /// truncated int; delay is handed to ThreadedDelegate.ExecuteDelayed.
        /// </summary>
        [System.Serializable]
        public class AnimationParameterEvent {
            public AnimatorControllerParameterType type;
            public string parameterName;
            public float value;
            public float delay;
        }

        /// <summary>
        /// Local to this spawner's transform; TransformPoint converts it both when spawning and
        /// when drawing gizmos.
        /// </summary>
        public Vector3 spawnLocation;
        public string spawnEventName;
        public string releaseSkinEventName;

        /// <summary>
        /// When null, UnitSpawned returns early, so the slot keeps its null value and stays pending
        /// until its release event removes it.
        /// </summary>
        public Transform skinReparent;
        public AnimationParameterEvent[] parameterEvents;
    }

    /// <summary>
    /// Holds what is needed to undo the skin reparent when the slot is released.
    /// </summary>
    public class SpawnedAnimatedUnit {
        public Transform originalParent;
        public Transform skinTransform;
    }

    public AnimationSpawnEvent[] spawnEvents;

    /// <summary>
    /// Key present means the slot is busy; a null value means a spawn was requested but no unit is
    /// attached yet; a non-null value means a skin is attached.
    /// </summary>
    Dictionary<AnimationSpawnEvent, SpawnedAnimatedUnit> occupiedSpawns = new Dictionary<AnimationSpawnEvent, SpawnedAnimatedUnit>();
    /// <summary>
    /// Nullable so that a single forced spawn can be flagged and then cleared after use.
    /// </summary>
    Vector3? currentForcedSpawnLocation = null;

    /// <summary>
    /// Gets called from the animation clip to notify when we should repsawn.
    /// </summary>
    /// <param name="eventName"></param>
    protected virtual void OnAnimationEvent(string eventName) {
        // Each slot is tested on its own, so one event name can release some slots and claim
        // others in the same call; the if/else keeps a slot released here from being claimed again
        // in this pass.
        for (int i = 0; i < spawnEvents.Length; i++) {
            if (occupiedSpawns.ContainsKey(spawnEvents[i])) {
                if (spawnEvents[i].releaseSkinEventName == eventName) {
                    var spawned = occupiedSpawns[spawnEvents[i]];
                    // Null while the slot is still pending, in which case it is only removed.
                    if (spawned != null) {
                        spawned.skinTransform.SetParent(spawned.originalParent);
                        spawned.skinTransform.ResetAll();
                    }
                    occupiedSpawns.Remove(spawnEvents[i]);

                }

            } else {
                if (spawnEvents[i].spawnEventName == eventName) {
                    // Reserves the slot with null before the RPC so GetSpawnPoint and UnitSpawned
                    // can find it as pending; each matching free slot sends its own RPC.
                    occupiedSpawns.Add(spawnEvents[i], null);
                    RPC(NetRPCMethod.SpawnUnit_LevelUnitSpawner);
                }
            }
        }
    }

    protected override Vector3 GetSpawnPoint() {
        // A forced location wins over slots and is cleared here, so it applies to one spawn only.
        if (currentForcedSpawnLocation.HasValue) {
            var v = currentForcedSpawnLocation.Value;
            Debug.DrawLine(transform.position, v);
            currentForcedSpawnLocation = null;
            return v;
        }

        // With several pending slots, the one returned depends on the dictionary's enumeration
        // order.
        foreach (var point in occupiedSpawns) {
            if (point.Value == null) {
                return transform.TransformPoint(point.Key.spawnLocation);
            }
        }

        // No forced location and no pending slot: the base spawner's point is used.
        return base.GetSpawnPoint();
    }

    protected override void UnitSpawned(int id) {
        base.UnitSpawned(id);

        var unit = NetView.Find(id).GetComponent<GameUnit>();
        AnimationSpawnEvent location = null;
        // Takes the first pending slot in enumeration order, the same one GetSpawnPoint chose.
        foreach (var point in occupiedSpawns) {
            if (point.Value == null) {
                location = point.Key;
                break;
            }
        }

        // No pending slot, or nowhere to move the skin: the unit keeps its default setup.
        if (location == null || location.skinReparent == null) {
            return;
        }

        // Deferred because the skin is only used once the unit is initialized; the closure
        // captures location, so the slot chosen now is the one filled later.
        var initializedAction = new System.Action<GameUnit>((u) => {
            var spawned = new SpawnedAnimatedUnit() {
                originalParent = u.mTransform,
                skinTransform = u.skin,
            };
            // A non-null value marks the slot as filled, so later spawns skip it in GetSpawnPoint
            // and UnitSpawned.
            occupiedSpawns[location] = spawned;

            u.skin.SetParent(location.skinReparent);
            u.skin.ResetAll();

            // Parameter events run only if the skin has an Animator.
            var anim = u.skin.GetComponent<Animator>();
            if (anim) {
                for (int i = 0; i < location.parameterEvents.Length; i++) {
                    // Copied into a local inside the loop so each delayed closure keeps its own
                    // event.
                    var ev = location.parameterEvents[i];
                    ThreadedDelegate.ExecuteDelayed(ev.delay, () => {
                        switch (ev.type) {
                            case AnimatorControllerParameterType.Bool:
                                // Any nonzero value gives true; for example, 0.5 sets the bool to
                                // true.
                                anim.SetBool(ev.parameterName, ev.value == 0 ? false : true);
                            break;
                        case AnimatorControllerParameterType.Float:
                            anim.SetFloat(ev.parameterName, ev.value);
                            break;
                        case AnimatorControllerParameterType.Int:
                            // The cast truncates toward zero: 2.9 becomes 2 and -1.5 becomes -1.
                            anim.SetInteger(ev.parameterName, (int)ev.value);
                            break;
                        case AnimatorControllerParameterType.Trigger:
                            Debug.LogFormat("Setting trigger on {0} param {1}", anim, ev.parameterName);
                            anim.SetTrigger(ev.parameterName);
                            break;
                        }
                    });
                }
            }
        });

        // Runs at once if the unit is already initialized; otherwise it waits for the
        // initialization event.
        if (unit.isInitialized) {
            initializedAction(unit);
        } else {
            unit.OnGameUnitInitialized.AddListener((u) => {
                initializedAction(u);
            });
        }
    }

    protected override void OnDrawGizmosSelected() {
        base.OnDrawGizmosSelected();

        Gizmos.color = Color.green;
        // One line and one sphere of radius 0.5 for each slot, at its world position.
        for (int i = 0; i < spawnEvents.Length; i++) {
            Gizmos.DrawLine(transform.position, transform.TransformPoint(spawnEvents[i].spawnLocation));
            Gizmos.DrawSphere(transform.TransformPoint(spawnEvents[i].spawnLocation), 0.5f);
        }
    }

    /// <summary>
    /// Stores a world position that the next GetSpawnPoint call uses and then clears.
    /// </summary>
    public virtual void SpawnUnitAtLocation(Transform location) {
        currentForcedSpawnLocation = location.position;
        RPC(NetRPCMethod.SpawnUnit_LevelUnitSpawner);
    }
}
