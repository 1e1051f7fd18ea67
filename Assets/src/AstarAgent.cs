using Pathfinding;
using System;
#if UNITY_5_3_OR_NEWER
using UnityEngine;
#elif UNITY_4_6 || UNITY_4_7
using UnityEngine4xMapping;
#endif



/// <summary>
/// A lean path unit agent.
/// </summary>
[RequireComponent(typeof(Seeker))]
public class AstarAgent : CachedMonoBehaviour
{
    [Serializable]
    public class MovementEvent : UnityEngine.Events.UnityEvent<Vector3>
    {
    }

    #region Enums
    public enum MovementMode
    {
        Astar = 0,
        Raycast = 1
    }
    #endregion

    #region Configurable fields and consts
    public const int maxPlayerPathLength = 10;
    public const int maxAIPathLength = 10000;

    public float radius = 0.5f;
    public float speed = 8;
    public float acceleration = 8;
    public float height = 2;
    public float stoppingDistance = 0;
    public LayerMask walkableMask = -1;
    public int maxPathLenth = maxAIPathLength;
    public bool alwaysClampNavmesh = true;

    [Range(0, 1)]
    public float separationWeight = 0f;
    public bool lockInPlace = false;
#endregion

    #region Configurable Properties
    public Vector3 velocity { get; protected set; }
    public Vector3 destination { get { return path != null ? path.vectorPath[path.vectorPath.Count - 1] : mLastRequest; } }
    public bool hasPath { get; protected set; }
    public Path path { get; protected set; }
    #endregion

    #region local fields and properties
    [HideInInspector]
    public int avoidancePriority;
    [HideInInspector]
    public Seeker seeker;
    [HideInInspector]
    public MovementEvent OnBeganMoving;
    [HideInInspector]
    public MovementEvent OnStoppedMoving;

    protected ushort mMovementRequest;
    protected Vector3 mLastRequest;
    protected RaycastHit mRayHit;
    protected PooledList<GameUnit> neighbors = PooledList<GameUnit>.Get();
    protected GraphNode mLastNode;
    protected int framesStuck;
    protected bool initialSeparation = false;

#endregion

    #region Enable/Disable Functions
    protected virtual void OnEnable()
    {
        seeker = this.GetOrAdd<Seeker>();
        seeker.startEndModifier.mask = walkableMask;
        seeker.pathCallback += OnPathCallback;
        seeker.preProcessPath += OnPreProcessPathCallback;
        seeker.postProcessPath += OnPostProcessPathCallback;

        this.GetOrAdd<FunnelModifier>();

        initialSeparation = true;
    }

    protected virtual void OnDisable()
    {
        seeker.pathCallback -= OnPathCallback;
        seeker.preProcessPath -= OnPreProcessPathCallback;
        seeker.postProcessPath -= OnPostProcessPathCallback;

        ResetPath();
    }

    protected virtual void OnDestroy()
    {
        neighbors.ReturnToPool();
    } 
    #endregion

    #region Pathing Events
    protected virtual void OnPathCallback(Path p)
    {
        // handle error in pathing rquest
        if (p.error)
        {
            GLog.LogError(p.errorLog, this);

            ResetPath();

            // move to the nearest position on the navmesh
            mTransform.position = World.ClosestPointOnNavmesh(mTransform.position, -1);

            return;
        }

        // eject if the path request movement id does not match (pre-empt older request)
        if (mMovementRequest != p.pathID)
            return;

        var start = mTransform.position;

        // handle overpath distance, if the path is too long, force calculate an early agent path shortening
        if (p.GetTotalLength() > maxPathLenth)
        {
            GraphHitInfo hitinfo;
            var result = World.RayCastNavmesh(start, p.vectorPath[p.vectorPath.Count - 1], out hitinfo, -1);

            if (result)
            {
                p = PathPool<ABPath>.GetPath();
                p.vectorPath = Pathfinding.Util.ListPool<Vector3>.Claim();
                p.vectorPath.Add(hitinfo.point);
            }
            else
            {
                return;
            }
        }

        // remove points too close to our current location (reduces jittering)
        var radsquared = stoppingDistance * stoppingDistance;
        for (var i = p.vectorPath.Count - 1; i >= 0; i--)
        {
            if ((start - p.vectorPath[i]).sqrMagnitude <= radsquared)
                p.vectorPath.RemoveAt(i);
        }

        if (p.vectorPath.Count == 0)
            return;

        // adjust the target path point to avoid occupied neighbors
        var end = p.vectorPath[p.vectorPath.Count - 1];
        for (var i = 0; i < neighbors.Count; i++)
        {
            if (neighbors[i] == null)
                continue;

            var opos = neighbors[i].mTransform.position;
            var rad = (neighbors[i].radius + radius);
            if (end.InRange(neighbors[i].mTransform.position, rad))
            {
                var dirvec = end - opos;

                if (dirvec == Vector3.zero)
                {
                    dirvec = UnityEngine.Random.insideUnitSphere;
                    dirvec.y = 0;
                }

                p.vectorPath[p.vectorPath.Count - 1] = World.ClosestPointOnNavmesh((end + dirvec.normalized * rad),-1);
            }
        }


        // claim and assign the path to our path handle, clean up the old path request if it exists
        p.Claim(this);

        var oldpath = path;
        path = p;
        framesStuck = 0;
        hasPath = true;

        if (oldpath != null)
        {
            try
            {
                oldpath.Release(this);
            }
            catch ( Exception e) { GLog.LogException(e); }
        }
        else
            OnBeganMoving.Invoke(destination);
    }
    #endregion

    #region Pre/Post process path callbacks
    protected virtual void OnPreProcessPathCallback(Path p) { }
    protected virtual void OnPostProcessPathCallback(Path p) { } 
    #endregion

    #region Public Pathing Functions
    public void ResetPath()
    {
        mMovementRequest = 0;

        if (hasPath || path != null)
        {
            hasPath = false;
            path.Release(this);
            path = null;
            OnStoppedMoving.Invoke(mTransform.position);
        }
        mLastRequest = Vector3.zero;
        velocity = Vector3.zero;
    }

    public bool SetDestination(Vector3 movePoint)
    {
        if (hasPath && destination == movePoint)
            return true;

        mLastRequest = movePoint;
        return true;
    } 
    #endregion

    protected virtual bool UpdateInitialSeperation()
    {
        if (mTransform == null || !isActiveAndEnabled || separationWeight == 0)
            return false;

        if (lockInPlace)
            return false;

        var cp = mTransform.position;
        var ssep = GetSeperationVelocity(cp ,true, 1f);

        if (ssep != Vector3.zero)
        {
            cp += ssep;
            cp = World.ClosestPointOnNavmesh(cp); // clamp to navmesh 
            mTransform.position = cp;
        }

        return !hasPath;
    }

    public virtual void MoveUpdate()
    {
        if (lockInPlace)
            return;

        if (initialSeparation)
            initialSeparation = UpdateInitialSeperation();

        var cpos = mTransform.position;

        // handle a path request from the last frame
        if (mLastRequest != Vector3.zero && mLastRequest != cpos)
        {
            mMovementRequest = seeker.StartPath(cpos, mLastRequest).pathID;
            mLastRequest = Vector3.zero;
        }


        // path movement loop
        if (hasPath)
        {
            if (path.vectorPath.Count == 0)
            {
                ResetPath();
                return;
            }

            var ssep = GetSeperationVelocity(cpos);
            var originalPos = cpos;

            var target = path.vectorPath[0];

            // adjust the target path point to avoid occupied neighbors
            for (var i = 0; i < neighbors.Count; i++)
            {
                if (!neighbors[i] || neighbors[i].mTransform == mTransform)
                    continue;

                var opos = neighbors[i].mTransform.position;
                var rad = (neighbors[i].radius + radius);
                if (target.InRange(neighbors[i].mTransform.position, rad))
                {
                    var dirvec = target - opos;


                    if (dirvec == Vector3.zero)
                    {
                        dirvec = UnityEngine.Random.insideUnitSphere;
                        dirvec.y = 0;
                    }

                    path.vectorPath[0] = World.ClosestPointOnNavmesh((target + dirvec.normalized * rad));
                }
            }

            target = path.vectorPath[0];

            cpos = Vector3.MoveTowards(cpos, target, Time.deltaTime * speed);

            if (cpos == target)
            {
                path.vectorPath.RemoveAt(0);
                if (path.vectorPath.Count == 0)
                {
                    ResetPath();
                    return;
                }
            }

            velocity = (cpos - originalPos).normalized;

            if (ssep != Vector3.zero)
            {
                cpos += (ssep * separationWeight);

                if (!alwaysClampNavmesh)
                    cpos = World.ClosestPointOnNavmesh(cpos, out mRayHit, ref mLastNode);
            }

            if (alwaysClampNavmesh)
                cpos = World.ClosestPointOnNavmesh(cpos, out mRayHit, ref mLastNode);

            var d = cpos - originalPos;
            if (d.sqrMagnitude <= 1.0000001e-06f)
            {
                // the agent is surrounded and cannot move so force a new path
                framesStuck++;
            }

            if (framesStuck > 30)
            {
                ResetPath();
                return;
            }

            mTransform.position = cpos;
        }
    }

    protected virtual void UpdateNeighbors(Vector3 currentPosition)
    {
        neighbors.ReturnToPool();
        neighbors = GameUnit.GetTargetsInRange(currentPosition, radius*2, TorlaNex.RocketBoy.Contracts.Team.All);
    }

    protected virtual Vector3 GetSeperationVelocity(Vector3 cPos, bool force = false, float COLLISION_RESOLVE_FACTOR = 0.7f)
    {
        if (separationWeight > 0 || force)
        {
            if (Time.frameCount % 30 == 0)
                UpdateNeighbors(cPos);

            var pushvec = Vector3.zero;

            if (neighbors.Count > 0)
            {
                pushvec = Vector3.zero;
                float ssep = 0f;
                for (var i = 0; i < neighbors.Count; i++)
                {
                    GameUnit other = neighbors[i];
                    if (!other || (other.mGameObject == mGameObject))
                        continue;

                    var offset = cPos - other.mTransform.position;
                    float magnitude = offset.sqrMagnitude;

                    // now offset = the total distance between our two units, so offset - thier 2 radius = overlapping distance
                    if (magnitude > ((radius + other.radius) * (radius + other.radius)))
                        continue;

                    magnitude = Mathf.Sqrt(magnitude);
                    float pushdist = (radius + other.radius) - magnitude; // positive value!

                    // if we are basicly in the same place, we randomly chose a place nearby (to restrict units from being fully 'inside' eachother, we wont chose the opposite direction);
                    if (magnitude < 0.0001f)
                    {

                        if (GetInstanceID() < other.GetInstanceID())
                            offset = new UnityEngine.Vector3(-velocity.x, velocity.y, velocity.z);
                        else
                            offset = new UnityEngine.Vector3(velocity.x, velocity.y, -velocity.z);


                        pushdist = 0.01f;
                    }
                    else
                    {
                        // normalize the vector notation with our cumulitive vector (*=)
                        pushdist = (1f / magnitude) * (pushdist * 0.5f) * COLLISION_RESOLVE_FACTOR; // final value = minor push distance
                    }

                    // vecpush = adjustment vector = (offset* magnitude (to get normalized (0.xx..1] value)) * push distance * colision adjustment factor factor
                    pushvec += (offset * pushdist);
                    ssep++;
                }

                if (ssep > 0.0001f)
                {
                    float temp = (1f / ssep); // ssep is the magnitude of all conjoining forces so now we scale that to get the average force as a scaling factor
                    pushvec *= temp; // adjust our pushvector by the average (not cumulitive) scaling factor
                }
            }

            pushvec.y = 0;
            if (force)
                return pushvec;

            return pushvec * separationWeight;
        }

        return Vector3.zero;
    }

    protected virtual void OnDrawGizmosSelected()
    {
        Gizmos.color = new Color(0, 0.85f, 0, 0.5f);
        Gizmos.DrawWireCube(transform.position + (Vector3.up * height * 0.5f), new Vector3(radius, height, radius));
    }
}
