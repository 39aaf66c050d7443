// Stand-in for the Unity engine's physics (Collider, BoxCollider, SphereCollider, Rigidbody, Collision,
// RaycastHit, Physics): own code, written from the calls that src/ makes. Colliders are boxes along the
// world axes, scaled by their object's scale; rigidbodies move by their velocity, without gravity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        bool on = true;

        public bool enabled { get { return on; } set { on = value; Physics.shapes++; } }
        public bool isTrigger;

        internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
        internal virtual Vector3 LocalHalfSize { get { return new Vector3(0.5f, 0.5f, 0.5f); } }

        Vector3 worldMin, worldMax;
        int worldStamp = -1, worldVersion = -1;

        // The box is worked out again only when a transform on the way up, or a collider's shape, changed.
        internal void WorldBox(out Vector3 min, out Vector3 max)
        {
            int stamp = transform.ChainStamp;
            if (stamp != worldStamp || worldVersion != Physics.shapes)
            {
                Vector3 c = transform.TransformPoint(LocalCenter);
                Vector3 s = transform.lossyScale;
                Vector3 half = LocalHalfSize;
                // The box keeps to the world axes when the object turns, unlike Unity, where a
                // BoxCollider turns with its object.
                Vector3 h = new Vector3(Math.Abs(half.x * s.x), Math.Abs(half.y * s.y), Math.Abs(half.z * s.z));
                worldMin = c - h;
                worldMax = c + h;
                worldStamp = stamp;
                worldVersion = Physics.shapes;
            }
            min = worldMin;
            max = worldMax;
        }

        internal bool Live { get { return !destroyed && enabled && gameObject.activeInHierarchy && !gameObject.isPrefab; } }
    }

    public class BoxCollider : Collider
    {
        Vector3 boxCenter;
        Vector3 boxSize = Vector3.one;

        public Vector3 center { get { return boxCenter; } set { boxCenter = value; Physics.shapes++; } }
        public Vector3 size { get { return boxSize; } set { boxSize = value; Physics.shapes++; } }

        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 LocalHalfSize { get { return size * 0.5f; } }
    }

    public class SphereCollider : Collider
    {
        Vector3 sphereCenter;
        float sphereRadius = 0.5f;

        public Vector3 center { get { return sphereCenter; } set { sphereCenter = value; Physics.shapes++; } }
        public float radius { get { return sphereRadius; } set { sphereRadius = value; Physics.shapes++; } }

        internal override Vector3 LocalCenter { get { return center; } }
        /// <summary>
        /// A sphere is tested as a cube here, each side scaled on its own axis, where Unity keeps
        /// it round and scales the radius by the largest axis.
        /// </summary>
        internal override Vector3 LocalHalfSize { get { return new Vector3(radius, radius, radius); } }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        /// <summary>
        /// Never read here, so a body never turns, unlike Unity, which rotates it by this value.
        /// </summary>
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
        /// <summary>
        /// Always the collider's own transform here, where Unity gives the transform of the hit
        /// collider's Rigidbody when it has one.
        /// </summary>
        public Transform transform { get { return hitCollider == null ? null : hitCollider.transform; } }
        public float distance { get { return hitDistance; } }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity); }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance); }

        // The live colliders and their world boxes, made again only after a transform or a collider changed.
        static Collider[] packed = new Collider[0];
        static Vector3[] packedMin = new Vector3[0], packedMax = new Vector3[0];
        static int packedCount, packedStamp = -1, packedVersion = -1, packedShapes = -1;
        internal static int shapes;

        static void Pack()
        {
            if (packedStamp == Transform.LastStamp && packedVersion == World.Version && packedShapes == shapes) return;
            List<Collider> live = new List<Collider>(World.Colliders());
            if (packed.Length < live.Count)
            {
                packed = new Collider[live.Count * 2];
                packedMin = new Vector3[live.Count * 2];
                packedMax = new Vector3[live.Count * 2];
            }
            packedCount = live.Count;
            for (int i = 0; i < packedCount; i++)
            {
                packed[i] = live[i];
                live[i].WorldBox(out packedMin[i], out packedMax[i]);
            }
            packedStamp = Transform.LastStamp;
            packedVersion = World.Version;
            packedShapes = shapes;
        }

        // Hits the nearest live collider that the ray enters within maxDistance; a ray that starts
        // inside a box does not hit that box.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction.normalized;
            if (d.sqrMagnitude == 0f) return false;
            Pack();
            float best = maxDistance;
            bool found = false;
            for (int i = 0; i < packedCount; i++)
            {
                float t;
                if (!Enter(origin, d, packedMin[i], packedMax[i], out t) || t > best) continue;
                best = t;
                found = true;
                hitInfo.hitCollider = packed[i];
                hitInfo.hitDistance = t;
                hitInfo.hitPoint = origin + d * t;
            }
            return found;
        }

        static bool Enter(Vector3 o, Vector3 d, Vector3 min, Vector3 max, out float tEnter)
        {
            tEnter = 0f;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            if (!Slab(o.x, d.x, min.x, max.x, ref tmin, ref tmax) || !Slab(o.y, d.y, min.y, max.y, ref tmin, ref tmax)
                || !Slab(o.z, d.z, min.z, max.z, ref tmin, ref tmax)) return false;
            if (tmin > tmax || tmin < 0f) return false;
            tEnter = tmin;
            return true;
        }

        static bool Slab(float o, float d, float min, float max, ref float tmin, ref float tmax)
        {
            if (Math.Abs(d) < 1e-9f) return o >= min && o <= max;
            float t1 = (min - o) / d, t2 = (max - o) / d;
            if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
            tmin = Math.Max(tmin, t1);
            tmax = Math.Min(tmax, t2);
            return true;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            List<Collider> found = new List<Collider>();
            Pack();
            for (int i = 0; i < packedCount; i++)
            {
                Vector3 min = packedMin[i], max = packedMax[i];
                float dx = Math.Max(min.x - position.x, Math.Max(0f, position.x - max.x));
                float dy = Math.Max(min.y - position.y, Math.Max(0f, position.y - max.y));
                float dz = Math.Max(min.z - position.z, Math.Max(0f, position.z - max.z));
                if (dx * dx + dy * dy + dz * dz <= radius * radius) found.Add(packed[i]);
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

            Pack();
            int n = packedCount;
            Collider[] live = (Collider[])packed.Clone();
            Vector3[] mins = (Vector3[])packedMin.Clone(), maxs = (Vector3[])packedMax.Clone();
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
                    // Pairs report whether or not either side has a Rigidbody, unlike Unity, which
                    // needs one for trigger messages and a non-kinematic one for collision
                    // messages.
                    if (!touching.Contains(key)) began.Add(new[] { a, b });
                }
            }
            touching = now;
            foreach (Collider[] pair in began)
            {
                Collider a = pair[0], b = pair[1];
                // Only enter messages are sent here; Unity also sends the Stay and Exit messages.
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
