/*
 * Turns a collider into a trigger zone that fires UnityEvents, with and without the collider
 * argument, when objects enter, stay in or leave it. Unity's trigger callbacks feed ProcessEvent,
 * which applies per-event fire limits, the layer mask, a once-per-collider rule and a minimum
 * occupant count before invoking, and its result decides whether the collider is added to or
 * removed from objectsInside. A repeating tick started in OnEnable forces exits for colliders that
 * were disabled or deactivated. OnDisable resets all counters and records.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class TriggerVolume : CachedMonoBehaviour {
    private const float MANUAL_OBJECT_CHECK_TICKRATE = 0.25f;

    #region Event Declares
    [Serializable]
    public class TriggerColliderEvent : UnityEvent<Collider> { }
    #endregion

    #region Serialized Fields
    public LayerMask layermask = ~0;
    
    [Tooltip("# of times the TriggerEnter event can fire, 0 = unlimited")]
    public int enterTriggerLimit = 0;
    [Tooltip("# of times the TriggerExit event can fire, 0 = unlimited")]
    public int exitTriggerLimit = 0;
    [Tooltip("# of times the TriggerStay event can fire, 0 = unlimited")]
    public int stayTriggerLimit = 0;
    
    [Tooltip("Can the object re-trigger a triggered event")]
    public bool canTriggerMultiples = true;
    [Tooltip("If a collider is inside, does the exit event fire?")]
    public bool stayOverridesExit = true;
 
    [Tooltip("Minimum number of objects required inside of the volume to fire enter events")]
    public int enterObjRequirement = 1;
    #endregion

    #region Public Fields
    public UnityEvent TriggerEnter;
    public TriggerColliderEvent TriggerEnterCollider = new TriggerColliderEvent();

    public UnityEvent TriggerExit;
    public TriggerColliderEvent TriggerExitCollider = new TriggerColliderEvent();

    public UnityEvent TriggerStay;
    public TriggerColliderEvent TriggerStayCollider = new TriggerColliderEvent();

    /// <summary>
    /// Colliders currently counted as inside. They drive the minimum-occupant test and the exit
    /// suppression.
    /// </summary>
    public HashSet<Collider> objectsInside = new HashSet<Collider>();
    #endregion

    #region Protected Fields
    /// <summary>
    /// Per-event record of colliders that have already fired that event, checked when
    /// canTriggerMultiples is false. It is keyed by the argument-less event.
    /// </summary>
    protected Dictionary<UnityEvent, HashSet<Collider>> triggeredObjects =
        new Dictionary<UnityEvent, HashSet<Collider>>();
    
    protected int enterFireCount = 0;
    protected int exitFireCount = 0;
    protected int stayFireCount = 0;
    #endregion

    public Collider[] insideDebug;
     #region MonoBehaviour

    protected virtual void Awake() {
        OnGUIModularDebugger.AddModule("TriggerVolume " + GetInstanceID(), sb => {
            sb.AppendLine();
            sb.AppendLineFormat("Path: {0}", transform.GetPath());
            sb.AppendLine("Contains:");
            foreach (var col in objectsInside) {
                sb.AppendLineFormat("\t{0}", col.transform.GetPath());
            }
        }, "Room");
        // A volume that starts disabled or inactive turns its collider off, so no trigger
        // callbacks arrive before OnEnable re-enables it.
        if (!enabled || !mGameObject.activeInHierarchy) {
            if (mCollider) {
                mCollider.enabled = false;
            }
        }
    }

    protected virtual void UpdateTick() {
        if (objectsInside.Count > 0) {
            var objsToRemove = PooledList<Collider>.Get();
            // Destroyed colliders compare equal to null in Unity and are dropped here without an
            // exit event.
            objectsInside.RemoveWhere(q => q == null);
            foreach (var col in objectsInside) {
                if (!col.enabled || !col.gameObject.activeInHierarchy) {
                    objsToRemove.Add(col);
                }
            }
            // Exits are collected first and fired afterwards because OnTriggerExit removes from
            // objectsInside, which must not change while it is being enumerated.
            for (int i = 0; i < objsToRemove.Count; i++) {
                OnTriggerExit(objsToRemove[i]);
            }
            objsToRemove.ReturnToPool();
        }
    }

    protected virtual void OnEnable() {
        if (mCollider) {
            mCollider.isTrigger = true;
            mCollider.enabled = true;
        }
        else {
            GLog.LogWarning(GLogCategory.Level, "TriggerVolume has no assigned collider.", this);
        }

        // do manual checks for objects in/out to see if game obj or col has been disabled
        InvokeRepeating("UpdateTick", MANUAL_OBJECT_CHECK_TICKRATE, MANUAL_OBJECT_CHECK_TICKRATE);
    }

    protected virtual void OnDisable() {
        enterFireCount = 0;
        exitFireCount = 0;
        stayFireCount = 0;

        mCollider.enabled = false;

        triggeredObjects.Clear();
        objectsInside.Clear();

        // Stops the UpdateTick repeat started in OnEnable. Re-enabling starts it again with fresh
        // counters, so fire limits count per enabled period.
        CancelInvoke();
    }

    protected virtual void OnTriggerEnter(Collider other) {
        if (ProcessEvent(TriggerEnter, TriggerEnterCollider, other, enterTriggerLimit, ref enterFireCount, enterObjRequirement)) {
            objectsInside.Add(other);
        }
        insideDebug = objectsInside.ToPooledList().ToArray();
    }

    protected virtual void OnTriggerExit(Collider other) {
        // With several colliders inside, a leaving one is removed silently. For example, with two
        // inside, the first to leave sees Count 2 and no event fires; the last sees Count 1 and
        // TriggerExit fires.
        if (stayOverridesExit && objectsInside.Count > 1) {
            objectsInside.Remove(other);
            insideDebug = objectsInside.ToPooledList().ToArray();
            return;
        }

        if (ProcessEvent(TriggerExit, TriggerExitCollider, other, exitTriggerLimit, ref exitFireCount)) {
            objectsInside.Remove(other);
        }
        insideDebug = objectsInside.ToPooledList().ToArray();
    }

    protected virtual void OnTriggerStay(Collider other) {
        if (ProcessEvent(TriggerStay, TriggerStayCollider, other, stayTriggerLimit, ref stayFireCount)) {
            objectsInside.Add(other);
        }
        insideDebug = objectsInside.ToPooledList().ToArray();
    }
    #endregion

    #region Virtual Methods
    protected virtual bool ProcessEvent(UnityEvent ev1, TriggerColliderEvent ev2, 
                                        Collider other, int limit, ref int count, int minimum = 0) {
        if (limit > 0 && count >= limit) {
            return false;
        }
        if (layermask.Contains(other.gameObject.layer)) {
            if (!canTriggerMultiples && triggeredObjects.ContainsKey(ev1) && triggeredObjects[ev1].Contains(other)) {
                return false;
            }
            // The fire count and the triggered record advance even when the minimum below holds
            // the events back, so suppressed entries still use up the limit.
            count++;

            // The +1 counts the incoming collider. With enterObjRequirement 2, the first entry
            // sees 0+1 = 1, fires nothing, but is still added; the second sees 1+1 = 2 and fires.
            // Stay and exit pass no minimum, so they always meet it.
            if ((objectsInside.Count + 1) >= minimum) {
                if (ev1 != null) ev1.Invoke();
                if (ev2 != null) ev2.Invoke(other);
            }

            if (!triggeredObjects.ContainsKey(ev1)) {
                triggeredObjects.Add(ev1, new HashSet<Collider>());
            }
            triggeredObjects[ev1].Add(other);
            return true;
        }
        return false;
    }
    #endregion

    #region Public Methods
    public void SetLayerMask(LayerMask mask) {
        this.layermask = mask;
    }
    #endregion
}
