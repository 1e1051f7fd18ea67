// Stand-in for the Unity engine (UnityEngine): colliders; shapes are kept and bounds computed from the
// transform, no physics simulation runs.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public PhysicMaterial sharedMaterial { get; set; }
        public PhysicMaterial material { get; set; }
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
        public Vector3 ClosestPoint(Vector3 position) { return bounds.ClosestPoint(position); }
        public Vector3 ClosestPointOnBounds(Vector3 position) { return bounds.ClosestPoint(position); }

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            float d;
            hitInfo = new RaycastHit();
            if (!enabled || !bounds.IntersectRay(ray, out d) || d > maxDistance) return false;
            // The hit is tested against the axis-aligned bounds and not the real shape, and the
            // normal is the reversed ray direction, while Unity reports the surface normal of the
            // collider's shape.
            hitInfo = new RaycastHit { point = ray.GetPoint(d), distance = d, normal = -ray.direction, collider = this };
            return true;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Vector3.Scale(size, transform.lossyScale)); } }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
                return new Bounds(transform.TransformPoint(center), new Vector3(r, r, r) * 2f);
            }
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public int direction { get; set; } = 1;
        /// <summary>
        /// These bounds ignore direction, rotation and scale and always stand the capsule along y,
        /// while Unity's bounds follow all three.
        /// </summary>
        public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), new Vector3(radius * 2f, height, radius * 2f)); } }
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh { get; set; }
        public bool convex { get; set; }
        public override Bounds bounds
        {
            get
            {
                if (sharedMesh == null) return base.bounds;
                Bounds b = sharedMesh.bounds;
                return new Bounds(transform.TransformPoint(b.center), Vector3.Scale(b.size, transform.lossyScale));
            }
        }
    }

    public class CharacterController : Collider
    {
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public Vector3 center { get; set; }
        /// <summary>
        /// isGrounded is always true here, while Unity reports it only when the last Move touched
        /// ground below.
        /// </summary>
        public bool isGrounded { get { return true; } }
        public Vector3 velocity { get; private set; }

        public CollisionFlags Move(Vector3 motion)
        {
            transform.position += motion;
            velocity = Time.deltaTime > 0f ? motion / Time.deltaTime : Vector3.zero;
            return CollisionFlags.None;
        }

        public bool SimpleMove(Vector3 speed)
        {
            // speed is applied in full here, including its y part, while Unity ignores the y part
            // and applies gravity.
            Move(speed * Time.deltaTime);
            return true;
        }
    }

    public enum CollisionFlags
    {
        None = 0,
        Sides = 1,
        Above = 2,
        Below = 4
    }

    public class PhysicMaterial : Object
    {
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset { get; set; }
        public bool isTrigger { get; set; }
        public Bounds bounds { get { return new Bounds(transform.position + (Vector3)offset, Vector3.zero); } }
    }

    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points { get; set; } = new Vector2[0];
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
    }
}
