// Stand-in for Unity's physics (Physics, Rigidbody, colliders, RaycastHit, Collision): rays and
// sphere casts against enabled colliders; each fixed step moves every non-kinematic body by its
// velocity and stops it where one of its colliders first meets a non-trigger collider of another
// object, taking away the part of its velocity that goes into that surface and sliding the rest
// of the move along it (a collider the body is already inside when the step begins does not stop
// it). Trigger messages come when the world bounds of two colliders start or stop overlapping and
// one has a Rigidbody; collision messages likewise, but only where one of the two is a
// non-kinematic Rigidbody. No bounce, friction, push by moving colliders, joints or layer matrix.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Physics.Step moves each non-kinematic body through Rigidbody.Step and Move, then widens each
    /// pair of live colliders' bounds by Touch and compares the pairs that meet with the previous
    /// step's set in touching to send enter and exit messages; ForceMode here lacks Unity's
    /// Acceleration, and QueryTriggerInteraction lacks Collide.
    /// </summary>
    public enum ForceMode { Force, Impulse, VelocityChange }
    public enum QueryTriggerInteraction { UseGlobal, Ignore }
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16,
        FreezeRotationY = 32, FreezeRotationZ = 64, FreezeRotation = 112
    }

    public class PhysicMaterial : Object
    {
        public float dynamicFriction = 0.6f, staticFriction = 0.6f;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public bool useGravity = true;
        bool kinematic;
        public bool isKinematic
        {
            get { return kinematic; }
            set { if (value) velocity = angularVelocity = Vector3.zero; kinematic = value; }
        }
        public float mass = 1f;
        public Vector3 inertiaTensor = Vector3.one;
        public Quaternion inertiaTensorRotation = Quaternion.identity;
        public RigidbodyConstraints constraints;
        public bool freezeRotation
        {
            get { return (constraints & RigidbodyConstraints.FreezeRotation) == RigidbodyConstraints.FreezeRotation; }
            set { constraints = value ? constraints | RigidbodyConstraints.FreezeRotation : constraints & ~RigidbodyConstraints.FreezeRotation; }
        }
        /// <summary>
        /// Read-only in this stub, while Unity's Rigidbody.position can also be set to move the
        /// body.
        /// </summary>
        public Vector3 position { get { return transform.position; } }

        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
        public void AddForce(Vector3 force, ForceMode mode) { if (!isKinematic) velocity += Change(force, mode); }
        public void AddTorque(Vector3 torque, ForceMode mode) { if (!isKinematic) angularVelocity += Change(torque, mode); }
        Vector3 Change(Vector3 f, ForceMode mode)
        {
            switch (mode)
            {
                case ForceMode.Force: return f / mass * Time.fixedDeltaTime;
                case ForceMode.Impulse: return f / mass;
                default: return f;
            }
        }

        internal Vector3 velocityBeforeStep;

        internal void Step(float dt)
        {
            velocityBeforeStep = velocity;
            if (useGravity) velocity += Physics.gravity * dt;
            if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) velocity.x = 0f;
            if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) velocity.y = 0f;
            if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) velocity.z = 0f;
            Physics.Move(this, velocity * dt);
            // Only a full freezeRotation stops spinning here, so a single FreezeRotationX, Y or Z
            // flag is ignored, unlike in Unity, and no angular drag slows the spin.
            if (!freezeRotation && angularVelocity.sqrMagnitude > 1e-12f)
                transform.rotation = Quaternion.AngleAxis(angularVelocity.magnitude * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
        }
    }

    public class ConstantForce : Component { }

    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public PhysicMaterial material = new PhysicMaterial();
        public Rigidbody attachedRigidbody { get { return gameObject.GetComponentInParent<Rigidbody>(); } }
        public abstract Bounds bounds { get; }
        internal abstract float Distance(Vector3 p);
        /// <summary>A sphere or capsule as the segment ab widened by r; false for a box.</summary>
        internal virtual bool Round(out Vector3 a, out Vector3 b, out float r) { a = b = Vector3.zero; r = 0f; return false; }
        internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
        protected float MaxScale()
        {
            Vector3 s = transform.lossyScale;
            return Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
        }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        /// <summary>
        /// There is no center offset, so the sphere sits on the transform position, whereas Unity's
        /// SphereCollider has a center property.
        /// </summary>
        Vector3 WorldCenter { get { return transform.position; } }
        public override Bounds bounds { get { float r = radius * MaxScale(); return new Bounds(WorldCenter, Vector3.one * 2f * r); } }
        internal override float Distance(Vector3 p) { return (p - WorldCenter).magnitude - radius * MaxScale(); }
        internal override bool Round(out Vector3 a, out Vector3 b, out float r) { a = b = WorldCenter; r = radius * MaxScale(); return true; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        Vector3 Half
        {
            get { Vector3 h = Vector3.Scale(size, transform.lossyScale) * 0.5f; return new Vector3(Mathf.Abs(h.x), Mathf.Abs(h.y), Mathf.Abs(h.z)); }
        }
        public override Bounds bounds
        {
            get
            {
                Vector3 h = Half, c = transform.TransformPoint(center), e = Vector3.zero;
                foreach (Vector3 axis in new[] { Vector3.right * h.x, Vector3.up * h.y, Vector3.forward * h.z })
                {
                    Vector3 w = transform.rotation * axis;
                    e += new Vector3(Mathf.Abs(w.x), Mathf.Abs(w.y), Mathf.Abs(w.z));
                }
                return new Bounds(c, e * 2f);
            }
        }
        internal override float Distance(Vector3 p)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.TransformPoint(center));
            Vector3 h = Half;
            Vector3 q = new Vector3(Mathf.Abs(local.x) - h.x, Mathf.Abs(local.y) - h.y, Mathf.Abs(local.z) - h.z);
            Vector3 outside = new Vector3(Mathf.Max(q.x, 0f), Mathf.Max(q.y, 0f), Mathf.Max(q.z, 0f));
            return outside.magnitude + Mathf.Min(Mathf.Max(q.x, Mathf.Max(q.y, q.z)), 0f);
        }
        /// <summary>The box's corners, edge and face middles and centre.</summary>
        internal IEnumerable<Vector3> Probes()
        {
            Vector3 h = Half, c = transform.TransformPoint(center);
            for (int i = -1; i <= 1; i++)
                for (int j = -1; j <= 1; j++)
                    for (int k = -1; k <= 1; k++)
                        yield return c + transform.rotation * new Vector3(i * h.x, j * h.y, k * h.z);
        }
    }

    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f, height = 2f;
        internal override bool Round(out Vector3 a, out Vector3 b, out float r) { Segment(out a, out b, out r); return true; }
        void Segment(out Vector3 a, out Vector3 b, out float r)
        {
            r = radius * MaxScale();
            float half = Mathf.Max(height * Mathf.Abs(transform.lossyScale.y) * 0.5f - r, 0f);
            // The capsule always runs along the transform's up axis through its position, with no
            // center or direction setting as Unity's CapsuleCollider has.
            Vector3 c = transform.position, d = transform.up;
            a = c - d * half;
            b = c + d * half;
        }
        public override Bounds bounds
        {
            get
            {
                Segment(out Vector3 a, out Vector3 b, out float r);
                Vector3 min = new Vector3(Mathf.Min(a.x, b.x), Mathf.Min(a.y, b.y), Mathf.Min(a.z, b.z)) - Vector3.one * r;
                Vector3 max = new Vector3(Mathf.Max(a.x, b.x), Mathf.Max(a.y, b.y), Mathf.Max(a.z, b.z)) + Vector3.one * r;
                return new Bounds((min + max) * 0.5f, max - min);
            }
        }
        internal override float Distance(Vector3 p)
        {
            Segment(out Vector3 a, out Vector3 b, out float r);
            Vector3 ab = b - a;
            float t = ab.sqrMagnitude < 1e-12f ? 0f : Mathf.Clamp01(Vector3.Dot(p - a, ab) / ab.sqrMagnitude);
            return (p - (a + ab * t)).magnitude - r;
        }
    }

    /// <summary>
    /// Unlike Unity's RaycastHit, this hit carries no surface normal.
    /// </summary>
    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public class Collision
    {
        public Collider collider;
        public Vector3 relativeVelocity;
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
        public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Reset()
        {
            gravity = new Vector3(0f, -9.81f, 0f);
            touching = new HashSet<(Collider, Collider)>();
        }

        static List<Collider> Colliders() { return World.FindObjects(typeof(Collider)).Cast<Collider>().Where(c => c.Live).ToList(); }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            return Raycast(origin, direction, out hitInfo, Mathf.Infinity);
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance,
            int layerMask = DefaultRaycastLayers, QueryTriggerInteraction query = QueryTriggerInteraction.UseGlobal)
        {
            return SphereCast(origin, 0f, direction, out hitInfo, maxDistance, layerMask, query);
        }

        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity,
            int layerMask = DefaultRaycastLayers, QueryTriggerInteraction query = QueryTriggerInteraction.UseGlobal)
        {
            hitInfo = new RaycastHit();
            Vector3 dir = direction.normalized;
            if (dir == Vector3.zero) return false;
            // UseGlobal always lets triggers be hit here, whereas Unity follows
            // Physics.queriesHitTriggers.
            bool triggers = query != QueryTriggerInteraction.Ignore;
            float best = float.PositiveInfinity;
            foreach (Collider c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0 || (c.isTrigger && !triggers)) continue;
                if (c.Distance(origin) - radius <= 0f) continue;
                float t = 0f, limit = Mathf.Min(maxDistance, best);
                for (int i = 0; i < 500 && t <= limit && t < float.MaxValue; i++)
                {
                    Vector3 p = origin + dir * t;
                    float d = c.Distance(p) - radius;
                    if (d < 1e-4f)
                    {
                        best = t;
                        Vector3 n = Normal(c, p);
                        hitInfo = new RaycastHit { point = p - n * radius, distance = t, collider = c };
                        break;
                    }
                    t += Mathf.Max(d, 1e-4f);
                }
            }
            return hitInfo.collider != null;
        }

        static Vector3 Normal(Collider c, Vector3 p)
        {
            const float e = 1e-3f;
            return new Vector3(
                c.Distance(p + Vector3.right * e) - c.Distance(p - Vector3.right * e),
                c.Distance(p + Vector3.up * e) - c.Distance(p - Vector3.up * e),
                c.Distance(p + Vector3.forward * e) - c.Distance(p - Vector3.forward * e)).normalized;
        }

        internal static void Step(float dt)
        {
            foreach (Rigidbody body in World.FindObjects(typeof(Rigidbody)).Cast<Rigidbody>().ToList())
                if (!body.isKinematic && !body.destroyed) body.Step(dt);

            List<Collider> colliders = Colliders();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if ((ra == null && rb == null) || ra == rb) continue;
                    if (!a.isTrigger && !b.isTrigger && !Moving(ra) && !Moving(rb)) continue;
                    Bounds near = a.bounds;
                    near.extents += Vector3.one * Touch;
                    if (near.Intersects(b.bounds)) now.Add((a, b));
                }
            foreach ((Collider a, Collider b) in now)
                if (!touching.Contains((a, b))) Contact(a, b, true);
            foreach ((Collider a, Collider b) in touching)
                if (!now.Contains((a, b)) && a.Live && b.Live) Contact(a, b, false);
            touching = now;
        }

        static bool Moving(Rigidbody body) { return body != null && !body.isKinematic; }

        // Overlap allowed before a collider counts as inside another, and the gap that still counts as touching.
        const float Skin = 1e-4f, Touch = 1e-3f;

        /// <summary>Moves the body by move, stopping where one of its colliders first meets another
        /// non-trigger collider, then sliding the rest of the move along that surface.</summary>
        internal static void Move(Rigidbody body, Vector3 move)
        {
            Transform t = body.transform;
            List<Collider> solid = Colliders().Where(c => !c.isTrigger).ToList();
            List<Collider> own = solid.Where(c => c.attachedRigidbody == body).ToList();
            List<(Collider, Collider)> pairs = own.SelectMany(a => solid.Where(b => !Under(b.transform, t)).Select(b => (a, b)))
                .Where(p => Gap(p.Item1, p.Item2, out _) >= -Skin).ToList();
            if (pairs.Count == 0) { t.position += move; return; }
            float step = Mathf.Max(own.Min(c => Mathf.Min(c.bounds.size.x, Mathf.Min(c.bounds.size.y, c.bounds.size.z))) / 2f, 1e-3f);
            for (int pass = 0; pass < 3 && move.sqrMagnitude > 1e-12f; pass++)
            {
                Vector3 start = t.position;
                int samples = Mathf.Max(1, (int)Math.Ceiling(move.magnitude / step));
                float free = 0f, hit = -1f;
                for (int k = 1; k <= samples && hit < 0f; k++)
                {
                    float f = (float)k / samples;
                    t.position = start + move * f;
                    if (Blocked(pairs)) hit = f; else free = f;
                }
                if (hit < 0f) return;
                for (int i = 0; i < 12; i++)
                {
                    float mid = (free + hit) / 2f;
                    t.position = start + move * mid;
                    if (Blocked(pairs)) hit = mid; else free = mid;
                }
                t.position = start + move * hit;
                (Collider a, Collider b) = pairs.OrderBy(p => Gap(p.Item1, p.Item2, out _)).First();
                t.position = start + move * free;
                float gap = Gap(a, b, out Vector3 n);
                if (gap < 0f) t.position -= n * gap;
                body.velocity -= n * Mathf.Min(0f, Vector3.Dot(body.velocity, n));
                move *= 1f - free;
                move -= n * Mathf.Min(0f, Vector3.Dot(move, n));
            }
        }

        static bool Blocked(List<(Collider, Collider)> pairs) { return pairs.Any(p => Gap(p.Item1, p.Item2, out _) < -Skin); }

        static bool Under(Transform c, Transform root)
        {
            for (; c != null; c = c.parent) if (c == root) return true;
            return false;
        }

        /// <summary>How far a is from b, below zero when they overlap, and the way a leaves b.</summary>
        static float Gap(Collider a, Collider b, out Vector3 normal)
        {
            if (a.Round(out Vector3 a0, out Vector3 a1, out float r))
            {
                Vector3 p = Nearest(b, a0, a1);
                normal = Normal(b, p);
                return b.Distance(p) - r;
            }
            if (b.Round(out _, out _, out _))
            {
                float g = Gap(b, a, out normal);
                normal = -normal;
                return g;
            }
            float best = float.PositiveInfinity;
            normal = Vector3.up;
            foreach (Vector3 p in ((BoxCollider)a).Probes())
            {
                float d = b.Distance(p);
                if (d < best) { best = d; normal = Normal(b, p); }
            }
            foreach (Vector3 p in ((BoxCollider)b).Probes())
            {
                float d = a.Distance(p);
                if (d < best) { best = d; normal = -Normal(a, p); }
            }
            return best;
        }

        /// <summary>The point of segment ab nearest to the collider: distance to a convex shape
        /// is convex along a line, so a ternary search finds it.</summary>
        static Vector3 Nearest(Collider c, Vector3 a, Vector3 b)
        {
            float lo = 0f, hi = 1f;
            if ((b - a).sqrMagnitude < 1e-12f) return a;
            for (int i = 0; i < 40; i++)
            {
                float m1 = lo + (hi - lo) / 3f, m2 = hi - (hi - lo) / 3f;
                if (c.Distance(a + (b - a) * m1) <= c.Distance(a + (b - a) * m2)) hi = m2; else lo = m1;
            }
            return a + (b - a) * ((lo + hi) / 2f);
        }

        static void Contact(Collider a, Collider b, bool enter)
        {
            bool trigger = a.isTrigger || b.isTrigger;
            Vector3 va = Moving(a.attachedRigidbody) ? a.attachedRigidbody.velocityBeforeStep : Vector3.zero;
            Vector3 vb = Moving(b.attachedRigidbody) ? b.attachedRigidbody.velocityBeforeStep : Vector3.zero;
            string message = (trigger ? "OnTrigger" : "OnCollision") + (enter ? "Enter" : "Exit");
            Deliver(a, message, trigger ? (object)b : new Collision { collider = b, relativeVelocity = vb - va });
            Deliver(b, message, trigger ? (object)a : new Collision { collider = a, relativeVelocity = va - vb });
        }

        static void Deliver(Collider to, string message, object arg)
        {
            List<GameObject> targets = new List<GameObject> { to.gameObject };
            Rigidbody body = to.attachedRigidbody;
            if (body != null && body.gameObject != to.gameObject) targets.Add(body.gameObject);
            foreach (GameObject g in targets)
                foreach (MonoBehaviour m in g.GetComponents<MonoBehaviour>())
                    if (!m.destroyed && g.activeInHierarchy) World.Send(m, message, arg);
        }
    }
}
