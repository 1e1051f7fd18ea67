using System;
using UnityEngine;

/// <summary>
/// A MonoBehaviour that looks its usual components up once (on first use) and keeps them in the
/// m* members. RecacheComponents looks them up again after components were added or removed.
/// </summary>
public class CachedMonoBehaviour : MonoBehaviour
{
    [NonSerialized] public bool cached;

    Transform mTransformCache;
    RectTransform mRectTransformCache;
    GameObject mGameObjectCache;
    Collider mColliderCache;
    Renderer mRendererCache;
    Rigidbody mRigidbodyCache;
    NetView mNetworkViewCache;
    AstarAgent mAgentCache;

    public Transform mTransform { get { CacheComponents(); return mTransformCache; } }
    public RectTransform mRectTransform { get { CacheComponents(); return mRectTransformCache; } }
    public GameObject mGameObject { get { CacheComponents(); return mGameObjectCache; } }
    public Collider mCollider { get { CacheComponents(); return mColliderCache; } }
    public Renderer mRenderer { get { CacheComponents(); return mRendererCache; } }
    public Rigidbody mRigidbody { get { CacheComponents(); return mRigidbodyCache; } }
    public NetView mNetworkView { get { CacheComponents(); return mNetworkViewCache; } }
    public AstarAgent mAgent
    {
        get { CacheComponents(); return mAgentCache; }
        set { CacheComponents(); mAgentCache = value; }
    }

    public virtual void CacheComponents()
    {
        if (cached)
            return;

        cached = true;
        mTransformCache = transform;
        mRectTransformCache = transform as RectTransform;
        mGameObjectCache = gameObject;
        mColliderCache = GetComponent<Collider>();
        mRendererCache = GetComponent<Renderer>();
        mRigidbodyCache = GetComponent<Rigidbody>();
        mNetworkViewCache = GetComponent<NetView>();
        mAgentCache = GetComponent<AstarAgent>();
    }

    public void RecacheComponents()
    {
        cached = false;
        CacheComponents();
    }

    /// <summary>
    /// Instantiates the template as a child (see UnityObjectExtensions.AddChild); a member so that
    /// subclasses can call it without a receiver.
    /// </summary>
    public GameObject AddChild(GameObject template, Transform parent = null)
    {
        return UnityObjectExtensions.AddChild(this, template, parent);
    }
}
