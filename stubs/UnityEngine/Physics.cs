// Stand-in for Unity's physics: box and sphere colliders, rigidbodies integrated each fixed step,
// raycasts and overlap queries, collision and trigger messages, and the layer collision matrix.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public abstract class Collider : Component
    {
        public bool isTrigger;
        public abstract Bounds bounds { get; }
        internal abstract bool Hit(Vector3 origin, Vector3 direction, out float distance);
        internal bool Live => !destroyed && gameObject.activeInHierarchy;
        internal Rigidbody Body
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody>() is Rigidbody r) return r;
                return null;
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        public override Bounds bounds
        {
            get
            {
                var b = new Bounds(transform.TransformPoint(center), Vector3.zero);
                for (int i = 0; i < 8; i++)
                    b.Encapsulate(transform.TransformPoint(center + Vector3.Scale(size / 2, new Vector3(i % 2 * 2 - 1, i / 2 % 2 * 2 - 1, i / 4 * 2 - 1))));
                return b;
            }
        }

        internal override bool Hit(Vector3 origin, Vector3 direction, out float distance)
        {
            // Slab test in the box's own space; the map is affine, so the ray parameter stays the world distance.
            Vector3 o = transform.InverseTransformPoint(origin), d = transform.InverseTransformPoint(origin + direction) - o;
            Vector3 min = center - size / 2, max = center + size / 2;
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float oi = i == 0 ? o.x : i == 1 ? o.y : o.z, di = i == 0 ? d.x : i == 1 ? d.y : d.z;
                float lo = i == 0 ? min.x : i == 1 ? min.y : min.z, hi = i == 0 ? max.x : i == 1 ? max.y : max.z;
                if (Math.Abs(di) < 1e-9f) { if (oi < lo || oi > hi) { distance = 0; return false; } continue; }
                float t1 = (lo - oi) / di, t2 = (hi - oi) / di;
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            distance = near;
            return near <= far && near >= 0;
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }
        public override Bounds bounds => new Bounds(transform.TransformPoint(center), Vector3.one * WorldRadius * 2);

        internal override bool Hit(Vector3 origin, Vector3 direction, out float distance)
        {
            Vector3 m = origin - transform.TransformPoint(center);
            float b = Vector3.Dot(m, direction), c = m.sqrMagnitude - WorldRadius * WorldRadius, disc = b * b - c;
            distance = -b - (float)Math.Sqrt(Math.Max(disc, 0));
            return c > 0 && disc >= 0 && distance >= 0;
        }
    }

    public class Rigidbody : Component
    {
        public float mass = 1f;
        public Vector3 velocity, angularVelocity;
        public bool useGravity = true, isKinematic;
        Vector3 force, impulse;
        public Vector3 position { get => transform.position; set => transform.position = value; }

        public void AddForce(Vector3 f) => AddForce(f, ForceMode.Force);
        public void AddForce(Vector3 f, ForceMode mode)
        {
            if (mode == ForceMode.Force) force += f / mass;
            else if (mode == ForceMode.Acceleration) force += f;
            else if (mode == ForceMode.Impulse) impulse += f / mass;
            else impulse += f;
        }

        internal void Integrate(float dt)
        {
            if (!isKinematic)
            {
                velocity += (force + (useGravity ? Physics.gravity : Vector3.zero)) * dt + impulse;
                transform.position += velocity * dt;
                float w = angularVelocity.magnitude;
                if (w > 0) transform.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, angularVelocity / w) * transform.rotation;
            }
            force = impulse = Vector3.zero;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
        public Transform transform => collider?.transform;
    }

    public class Collision
    {
        public Collider collider;
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        /// <summary>
        /// Read-only here, while Unity's Physics.gravity can be assigned.
        /// </summary>
        public static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
        const int DefaultRaycastLayers = ~(1 << 2);
        static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>(), inside = new HashSet<(Collider, Collider)>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            if (ignore) { ignored.Add((layer1, layer2)); ignored.Add((layer2, layer1)); }
            else { ignored.Remove((layer1, layer2)); ignored.Remove((layer2, layer1)); }
        }

        internal static void Reset() { ignored.Clear(); touching.Clear(); inside.Clear(); }

        static List<Collider> Colliders() => Engine.Live<Collider>().Where(c => c.Live).ToList();

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) => Raycast(origin, direction, out hitInfo, maxDistance, DefaultRaycastLayers);
        /// <summary>
        /// Triggers are always skipped here, while Unity's raycasts hit them by default
        /// (Physics.queriesHitTriggers).
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            direction = direction.normalized;
            if (direction == Vector3.zero) return false;
            float best = maxDistance;
            foreach (var c in Colliders())
                if (!c.isTrigger && (layerMask & (1 << c.gameObject.layer)) != 0 && c.Hit(origin, direction, out float d) && d <= best)
                {
                    best = d;
                    hitInfo = new RaycastHit { point = origin + direction * d, collider = c };
                }
            return hitInfo.collider != null;
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo) => Raycast(start, end - start, out hitInfo, Vector3.Distance(start, end));

        /// <summary>
        /// Measures to each collider's world bounding box rather than its shape, so it can return
        /// colliders that Unity's OverlapSphere would not.
        /// </summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius) =>
            Colliders().Where(c => Vector3.Distance(c.bounds.ClosestPoint(position), position) <= radius).ToArray();

        /// <summary>
        /// Unlike Unity, pairs overlap by their world bounding boxes only, overlapping bodies are
        /// never pushed apart, trigger pairs need no Rigidbody, and OnTriggerEnter, OnCollisionStay
        /// and OnCollisionExit are never sent.
        /// </summary>
        internal static void Step(float dt)
        {
            foreach (var r in Engine.Live<Rigidbody>().Where(r => r.gameObject.activeInHierarchy)) r.Integrate(dt);
            var all = Colliders();
            var nowTouching = new HashSet<(Collider, Collider)>();
            var nowInside = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (!a.Live || !b.Live || ignored.Contains((a.gameObject.layer, b.gameObject.layer)) || !a.bounds.Intersects(b.bounds)) continue;
                    if (a.isTrigger || b.isTrigger)
                    {
                        nowInside.Add((a, b));
                        Tell(a, b, "OnTriggerStay", b);
                        Tell(b, a, "OnTriggerStay", a);
                    }
                    else if (a.Body is Rigidbody ra && !ra.isKinematic || b.Body is Rigidbody rb && !rb.isKinematic)
                    {
                        nowTouching.Add((a, b));
                        if (touching.Contains((a, b))) continue;
                        Tell(a, b, "OnCollisionEnter", new Collision { collider = b });
                        Tell(b, a, "OnCollisionEnter", new Collision { collider = a });
                    }
                }
            foreach (var (a, b) in inside.Where(p => !nowInside.Contains(p) && p.Item1.Live && p.Item2.Live))
            {
                Tell(a, b, "OnTriggerExit", b);
                Tell(b, a, "OnTriggerExit", a);
            }
            touching = nowTouching;
            inside = nowInside;
        }

        /// <summary>
        /// Only the collider's own GameObject gets the message, while Unity also sends it to the
        /// GameObject of the Rigidbody the collider belongs to.
        /// </summary>
        static void Tell(Collider to, Collider other, string message, object arg)
        {
            if (!to.Live || !other.Live) return;
            foreach (var b in to.gameObject.components.OfType<MonoBehaviour>().ToList()) Engine.Call(b, message, arg);
        }
    }
}
