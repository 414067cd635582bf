// Plain stand-in for the Unity engine: physics without gravity. Bodies integrate forces and drag;
// colliders and renderers have world-axis bounds from a centre and size; queries and contacts test
// those bounds.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration }

    public class Rigidbody : Component
    {
        public float mass = 1f, drag, angularDrag = 0.05f;
        /// <summary>
        /// angularVelocity is only stored. Step never rotates a body by it, while Unity's physics
        /// turns the body.
        /// </summary>
        public Vector3 velocity, angularVelocity;
        internal Vector3 acceleration;

        public void AddForce(Vector3 force, ForceMode mode)
        {
            acceleration += mode == ForceMode.Force ? force / mass : force;
        }
    }

    public class Collider : Component
    {
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

        internal Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.rigidbody != null) return t.rigidbody;
                return null;
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;

        /// <summary>
        /// The box stays aligned to the world axes and ignores rotation and scale. Unity's bounds
        /// enclose the rotated, scaled box.
        /// </summary>
        public override Bounds bounds { get { return new Bounds(transform.position + center, size); } }
    }

    public class Material : Object
    {
        public Color color = Color.white;

        public Material() { }
        /// <summary>
        /// The copy keeps the source name as it is, while Unity's instanced material adds "
        /// (Instance)" to it.
        /// </summary>
        public Material(Material source) { color = source.color; name = source.name; }
    }

    public class Renderer : Component
    {
        public Vector3 center, size = Vector3.one;
        public Material sharedMaterial;
        private Material instance;

        public Bounds bounds { get { return new Bounds(transform.position + center, size); } }

        // As in Unity, the first use gives this renderer its own copy of the shared material.
        public Material material
        {
            get { return instance ?? (instance = sharedMaterial != null ? new Material(sharedMaterial) : new Material()); }
        }
    }

    public class MeshRenderer : Renderer { }

    public class ParticleSystem : Component
    {
        public float emissionRate;
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public float distance;
        public Vector3 point;
        public Collider collider;
    }

    public struct ContactPoint
    {
        public Vector3 point, normal;
    }

    public class Collision
    {
        public GameObject gameObject;
        public Transform transform;
        public Rigidbody rigidbody;
        public ContactPoint[] contacts;
        public Vector3 relativeVelocity;
    }

    public static class Physics
    {
        public static float minPenetrationForPenalty = 0.01f;
        // Boxes this close still touch, so a resting contact does not start again every step.
        private const float ContactSlop = 0.05f;
        internal static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        private static float Axis(Vector3 v, int axis) { return axis == 0 ? v.x : axis == 1 ? v.y : v.z; }

        private static IEnumerable<Collider> Active(int layerMask)
        {
            return Engine.colliders.Where(c => c.gameObject.activeInHierarchy && (layerMask & (1 << c.gameObject.layer)) != 0).ToList();
        }

        // Where a point moving from origin along direction enters and leaves the box; near < 0 when it starts inside.
        private static bool Slab(Vector3 origin, Vector3 direction, float length, Vector3 min, Vector3 max, out float near)
        {
            near = float.NegativeInfinity;
            float far = float.PositiveInfinity;
            for (int a = 0; a < 3; a++)
            {
                float o = Axis(origin, a), d = Axis(direction, a), lo = Axis(min, a), hi = Axis(max, a);
                if (Mathf.Abs(d) < 1e-6f)
                {
                    if (o < lo || o > hi) return false;
                    continue;
                }
                float t1 = (lo - o) / d, t2 = (hi - o) / d;
                near = Mathf.Max(near, Mathf.Min(t1, t2));
                far = Mathf.Min(far, Mathf.Max(t1, t2));
            }
            return near <= far && far >= 0f && near <= length;
        }

        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
        {
            hit = new RaycastHit { distance = float.PositiveInfinity };
            foreach (Collider c in Active(layerMask))
            {
                Bounds b = c.bounds;
                if (Slab(ray.origin, ray.direction, maxDistance, b.min, b.max, out float t) && t >= 0f && t < hit.distance)
                    hit = new RaycastHit { distance = t, point = ray.origin + ray.direction * t, collider = c };
            }
            return hit.collider != null;
        }

        public static bool CheckCapsule(Vector3 start, Vector3 end, float radius, int layerMask)
        {
            Vector3 r = Vector3.one * radius;
            Vector3 axis = end - start;
            // The segment is tested against the box grown by the radius along each axis. Near box
            // edges and corners this reports overlaps that Unity's rounded capsule would not.
            return Active(layerMask).Any(c => Slab(start, axis.normalized, axis.magnitude, c.bounds.min - r, c.bounds.max + r, out float t));
        }

        // Sweeps the capsule: its first point must reach the box grown by the radius and by the capsule's length.
        public static bool CapsuleCast(Vector3 point1, Vector3 point2, float radius, Vector3 direction, float maxDistance, int layerMask)
        {
            Vector3 axis = point2 - point1;
            Vector3 grow = new Vector3(Mathf.Max(axis.x, 0f), Mathf.Max(axis.y, 0f), Mathf.Max(axis.z, 0f));
            Vector3 shrink = new Vector3(Mathf.Min(axis.x, 0f), Mathf.Min(axis.y, 0f), Mathf.Min(axis.z, 0f));
            Vector3 r = Vector3.one * radius;
            return Active(layerMask).Any(c => Slab(point1, direction.normalized, maxDistance, c.bounds.min - r - grow, c.bounds.max + r - shrink, out float t) && t >= 0f);
        }

        private static float InverseMass(Rigidbody body) { return body == null ? 0f : 1f / body.mass; }

        // After each FixedUpdate: integrate the bodies, push overlapping ones apart, and send
        // OnCollisionEnter to both bodies when two colliders start to touch.
        internal static void Step(float dt)
        {
            foreach (Rigidbody body in Engine.bodies.Where(b => b.gameObject.activeInHierarchy).ToList())
            {
                body.velocity += body.acceleration * dt;
                body.velocity *= Mathf.Clamp01(1f - body.drag * dt);
                body.acceleration = Vector3.zero;
                body.transform.position += body.velocity * dt;
            }

            List<Collider> list = Active(~0).ToList();
            HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
            List<KeyValuePair<GameObject, Collision>> events = new List<KeyValuePair<GameObject, Collision>>();
            for (int i = 0; i < list.Count; i++)
                for (int j = i + 1; j < list.Count; j++)
                {
                    Collider a = list[i], b = list[j];
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if (ra == rb) continue;
                    Bounds A = a.bounds, B = b.bounds;
                    Vector3 lo = new Vector3(Mathf.Max(A.min.x, B.min.x), Mathf.Max(A.min.y, B.min.y), Mathf.Max(A.min.z, B.min.z));
                    Vector3 hi = new Vector3(Mathf.Min(A.max.x, B.max.x), Mathf.Min(A.max.y, B.max.y), Mathf.Min(A.max.z, B.max.z));
                    Vector3 overlap = hi - lo;
                    if (overlap.x < -ContactSlop || overlap.y <= 0f || overlap.z < -ContactSlop) continue;
                    touching.Add((a, b));

                    Vector3 relative = (ra != null ? ra.velocity : Vector3.zero) - (rb != null ? rb.velocity : Vector3.zero);
                    // The normal points from b to a along the axis of least penetration.
                    Vector3 normal = overlap.x < overlap.z
                        ? new Vector3(Mathf.Sign(A.center.x - B.center.x), 0f, 0f)
                        : new Vector3(0f, 0f, Mathf.Sign(A.center.z - B.center.z));
                    // Separation and the contact normal use only x and z, so vertical overlap is
                    // never pushed apart. Unity resolves contacts along any direction.
                    float depth = Mathf.Min(overlap.x, overlap.z), ia = InverseMass(ra), ib = InverseMass(rb);
                    if (depth > 0f && ia + ib > 0f)
                    {
                        Vector3 push = normal * (depth / (ia + ib));
                        if (ra != null) ra.transform.position += push * ia;
                        if (rb != null) rb.transform.position -= push * ib;
                        float closing = Vector3.Dot(relative, normal);
                        if (closing < 0f)
                        {
                            Vector3 impulse = normal * (-closing / (ia + ib));
                            if (ra != null) ra.velocity += impulse * ia;
                            if (rb != null) rb.velocity -= impulse * ib;
                        }
                    }

                    // Only OnCollisionEnter is ever sent. Unity also sends OnCollisionStay while
                    // two colliders touch and OnCollisionExit when the contact ends.
                    if (contacts.Contains((a, b))) continue;
                    Vector3 point = (lo + hi) * 0.5f;
                    events.Add(new KeyValuePair<GameObject, Collision>(ra != null ? ra.gameObject : a.gameObject, new Collision
                    {
                        gameObject = b.gameObject, rigidbody = rb, transform = rb != null ? rb.transform : b.transform,
                        contacts = new[] { new ContactPoint { point = point, normal = normal } }, relativeVelocity = relative,
                    }));
                    events.Add(new KeyValuePair<GameObject, Collision>(rb != null ? rb.gameObject : b.gameObject, new Collision
                    {
                        gameObject = a.gameObject, rigidbody = ra, transform = ra != null ? ra.transform : a.transform,
                        contacts = new[] { new ContactPoint { point = point, normal = -normal } }, relativeVelocity = -relative,
                    }));
                }
            contacts = touching;

            foreach (KeyValuePair<GameObject, Collision> e in events)
                foreach (MonoBehaviour m in e.Key.GetComponents<MonoBehaviour>())
                    if (m.awoken && !m.destroyed) Engine.Send(m, "OnCollisionEnter", e.Value);
        }
    }
}
