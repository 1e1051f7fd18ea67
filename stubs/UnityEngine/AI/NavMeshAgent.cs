// Stand-in for the Unity engine (UnityEngine, the Unity 5.4 navigation API the scripts name without
// UnityEngine.AI): NavMeshAgent and OffMeshLink; plain: settings are kept, no navigation mesh exists.
namespace UnityEngine
{
    /// <summary>
    /// SetDestination only records the point and returns false, and Warp moves the transform and
    /// returns true, whereas Unity's Warp returns false away from a navigation mesh.
    /// </summary>
    public sealed class NavMeshAgent : Behaviour
    {
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public float speed { get; set; } = 3.5f;
        public float acceleration { get; set; } = 8f;
        public float angularSpeed { get; set; } = 120f;
        public float stoppingDistance { get; set; }
        public int areaMask { get; set; } = -1;
        public int avoidancePriority { get; set; } = 50;
        public float baseOffset { get; set; }
        public bool autoBraking { get; set; } = true;
        public bool updatePosition { get; set; } = true;
        public bool updateRotation { get; set; } = true;
        public bool isStopped { get; set; }
        public bool hasPath { get { return false; } }
        public bool pathPending { get { return false; } }
        public bool isOnNavMesh { get { return false; } }
        public float remainingDistance { get { return 0f; } }
        public Vector3 destination { get; set; }
        public Vector3 velocity { get; set; }
        public Vector3 desiredVelocity { get { return Vector3.zero; } }

        public bool SetDestination(Vector3 target) { destination = target; return false; }
        public void Stop() { isStopped = true; }
        public void Resume() { isStopped = false; }
        public void ResetPath() { }
        public bool Warp(Vector3 newPosition) { transform.position = newPosition; return true; }
    }

    public sealed class OffMeshLink : Component
    {
        public bool activated { get; set; } = true;
        public int area { get; set; }
        public bool biDirectional { get; set; } = true;
        public float costOverride { get; set; } = -1f;
        public Transform startTransform { get; set; }
        public Transform endTransform { get; set; }
        public bool occupied { get { return false; } }
    }
}
