// Stand-in for the Unity engine's physics (Collider, BoxCollider, SphereCollider, Rigidbody, Collision,
// RaycastHit, Physics): own code, written from the calls that src/ makes. Colliders are boxes along the
// world axes, scaled by their object's scale; rigidbodies move by their velocity, without gravity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
        internal virtual Vector3 LocalHalfSize { get { return new Vector3(0.5f, 0.5f, 0.5f); } }

        internal void WorldBox(out Vector3 min, out Vector3 max)
        {
            Vector3 c = transform.TransformPoint(LocalCenter);
            Vector3 s = transform.lossyScale;
            Vector3 h = LocalHalfSize;
            h = new Vector3(Math.Abs(h.x * s.x), Math.Abs(h.y * s.y), Math.Abs(h.z * s.z));
            min = c - h;
            max = c + h;
        }

        internal bool Live { get { return !destroyed && enabled && gameObject.activeInHierarchy && !gameObject.isPrefab; } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 LocalHalfSize { get { return size * 0.5f; } }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 LocalHalfSize { get { return new Vector3(radius, radius, radius); } }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
    }

    public class Collision
    {
        internal Collider other;

        public GameObject gameObject { get { return other.gameObject; } }
        public Transform transform { get { return other.transform; } }
        public Collider collider { get { return other; } }
    }

    public struct RaycastHit
    {
        internal Collider hitCollider;
        internal Vector3 hitPoint;
        internal float hitDistance;

        public Collider collider { get { return hitCollider; } }
        public Vector3 point { get { return hitPoint; } }
        public Transform transform { get { return hitCollider == null ? null : hitCollider.transform; } }
        public float distance { get { return hitDistance; } }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity); }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance); }

        // Hits the nearest live collider that the ray enters within maxDistance; a ray that starts
        // inside a box does not hit that box.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction.normalized;
            if (d.sqrMagnitude == 0f) return false;
            float best = maxDistance;
            bool found = false;
            foreach (Collider c in World.Colliders())
            {
                c.WorldBox(out Vector3 min, out Vector3 max);
                float t;
                if (!Enter(origin, d, min, max, out t) || t > best) continue;
                best = t;
                found = true;
                hitInfo.hitCollider = c;
                hitInfo.hitDistance = t;
                hitInfo.hitPoint = origin + d * t;
            }
            return found;
        }

        static bool Enter(Vector3 o, Vector3 d, Vector3 min, Vector3 max, out float tEnter)
        {
            tEnter = 0f;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, mins = { min.x, min.y, min.z }, maxs = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-9f)
                {
                    if (os[i] < mins[i] || os[i] > maxs[i]) return false;
                    continue;
                }
                float t1 = (mins[i] - os[i]) / ds[i], t2 = (maxs[i] - os[i]) / ds[i];
                if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
                tmin = Math.Max(tmin, t1);
                tmax = Math.Min(tmax, t2);
            }
            if (tmin > tmax || tmin < 0f) return false;
            tEnter = tmin;
            return true;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            List<Collider> found = new List<Collider>();
            foreach (Collider c in World.Colliders())
            {
                c.WorldBox(out Vector3 min, out Vector3 max);
                float dx = Math.Max(min.x - position.x, Math.Max(0f, position.x - max.x));
                float dy = Math.Max(min.y - position.y, Math.Max(0f, position.y - max.y));
                float dz = Math.Max(min.z - position.z, Math.Max(0f, position.z - max.z));
                if (dx * dx + dy * dy + dz * dz <= radius * radius) found.Add(c);
            }
            return found.ToArray();
        }

        static HashSet<long> touching = new HashSet<long>();

        internal static void Reset() { touching = new HashSet<long>(); }

        // Moves every rigidbody by its velocity, then sends the enter messages of pairs that began to
        // overlap: OnTriggerEnter to both objects if either is a trigger, else OnCollisionEnter.
        internal static void Step(float dt)
        {
            foreach (Rigidbody rb in World.Components<Rigidbody>())
                rb.transform.position = rb.transform.position + rb.velocity * dt;

            List<Collider> live = World.Colliders();
            int n = live.Count;
            Vector3[] mins = new Vector3[n], maxs = new Vector3[n];
            for (int i = 0; i < n; i++) live[i].WorldBox(out mins[i], out maxs[i]);
            int[] order = new int[n];
            for (int i = 0; i < n; i++) order[i] = i;
            Array.Sort(order, (a, b) => mins[a].x.CompareTo(mins[b].x));
            HashSet<long> now = new HashSet<long>();
            List<Collider[]> began = new List<Collider[]>();
            for (int oi = 0; oi < n; oi++)
            {
                int i = order[oi];
                for (int oj = oi + 1; oj < n; oj++)
                {
                    int j = order[oj];
                    if (mins[j].x > maxs[i].x) break;
                    if (mins[j].y > maxs[i].y || mins[i].y > maxs[j].y || mins[j].z > maxs[i].z || mins[i].z > maxs[j].z) continue;
                    Collider a = live[i], b = live[j];
                    if (a.transform.root == b.transform.root) continue;
                    long key = a.id < b.id ? ((long)a.id << 32) | (uint)b.id : ((long)b.id << 32) | (uint)a.id;
                    now.Add(key);
                    if (!touching.Contains(key)) began.Add(new[] { a, b });
                }
            }
            touching = now;
            foreach (Collider[] pair in began)
            {
                Collider a = pair[0], b = pair[1];
                if (a.isTrigger || b.isTrigger)
                {
                    World.SendMessage(a.gameObject, "OnTriggerEnter", b);
                    World.SendMessage(b.gameObject, "OnTriggerEnter", a);
                }
                else
                {
                    World.SendMessage(a.gameObject, "OnCollisionEnter", new Collision { other = b });
                    World.SendMessage(b.gameObject, "OnCollisionEnter", new Collision { other = a });
                }
            }
        }
    }
}
