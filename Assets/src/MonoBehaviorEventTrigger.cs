/*
 * Forwards the Awake, OnEnable, Start, OnDisable and OnDestroy messages to matching UnityEvents,
 * so inspector-assigned listeners can react to this object's lifecycle.
 */
using UnityEngine;
using UnityEngine.Events;

public class MonoBehaviorEventTrigger : MonoBehaviour {
    public UnityEvent   OnAwakeEvent;
    public UnityEvent   OnEnableEvent;
    public UnityEvent   OnStartEvent;
    public UnityEvent   OnDisableEvent;
    public UnityEvent   OnDestroyEvent;

    void Awake()   {
        OnAwakeEvent.Invoke();
    }

    void OnEnable() {
        OnEnableEvent.Invoke();
    }

    void Start()    {
        OnStartEvent.Invoke();
    }

    void OnDisable()    {
        OnDisableEvent.Invoke();
    }

    void OnDestroy() {
        OnDestroyEvent.Invoke();
    }
}
