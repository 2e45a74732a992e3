// Stand-in for the Unity engine: axis-aligned box colliders with trigger and collision messages, and
// raycasts. No forces: bodies stay where they are put.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal bool live => enabled && gameObject.inScene && gameObject.activeInHierarchy;
        internal abstract Bounds bounds { get; }
        internal Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody>() is Rigidbody body) return body;
                return null;
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
        internal override Bounds bounds => new Bounds(transform.position + center - size / 2, transform.position + center + size / 2);
    }

    /// <summary>The terrain's extent, from its position up to its highest current height.</summary>
    public class TerrainCollider : Collider
    {
        /// <summary>
        /// The terrain collides as one box reaching its tallest sample, while Unity's terrain
        /// collider follows the heightmap surface, so here anything inside that box counts as
        /// touching.
        /// </summary>
        internal override Bounds bounds
        {
            get
            {
                TerrainData data = GetComponent<Terrain>().terrainData;
                Vector3 min = transform.position;
                return new Bounds(min, min + new Vector3(data.size.x, data.maxHeight * data.size.y, data.size.z));
            }
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool freezeRotation;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
        public Vector3 point;
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public ContactPoint[] contacts;
    }

    internal struct Bounds
    {
        public Vector3 min, max;
        public Bounds(Vector3 min, Vector3 max) { this.min = min; this.max = max; }

        static float At(Vector3 v, int axis) => axis == 0 ? v.x : axis == 1 ? v.y : v.z;

        public bool Overlaps(Bounds o) => min.x < o.max.x && o.min.x < max.x && min.y < o.max.y && o.min.y < max.y && min.z < o.max.z && o.min.z < max.z;
        public bool Contains(Vector3 p) => p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z;

        /// <summary>Distance along a unit direction to where the ray enters the box.</summary>
        public bool Intersect(Vector3 origin, Vector3 direction, out float distance)
        {
            float near = 0, far = float.MaxValue;
            for (int axis = 0; axis < 3; axis++)
            {
                float o = At(origin, axis), d = At(direction, axis), lo = At(min, axis), hi = At(max, axis);
                if (Math.Abs(d) < 1e-9f)
                {
                    if (o < lo || o > hi) { distance = 0; return false; }
                    continue;
                }
                float t1 = (lo - o) / d, t2 = (hi - o) / d;
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            distance = near;
            return near <= far;
        }
    }

    public static class Physics
    {
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static Collider[] LiveColliders() =>
            Engine.objects.SelectMany(go => go.components.OfType<Collider>()).Where(c => c.live).ToArray();

        internal static void Clear() => touching.Clear();

        /// <summary>
        /// Overlapping pairs with a body among them (and not both on one body) get Enter, then Stay,
        /// then Exit messages; a collider that goes inactive leaves without Exit.
        /// </summary>
        internal static void Step()
        {
            Collider[] colliders = LiveColliders();
            Bounds[] bounds = colliders.Select(c => c.bounds).ToArray();
            Rigidbody[] bodies = colliders.Select(c => c.attachedRigidbody).ToArray();
            var now = new List<(Collider, Collider)>();
            // isKinematic is never read, so two kinematic bodies still get collision messages,
            // which Unity would not send; collision pairs get only OnCollisionEnter, with no
            // OnCollisionStay or OnCollisionExit as in Unity.
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                    if ((bodies[i] != null || bodies[j] != null) && bodies[i] != bodies[j] && bounds[i].Overlaps(bounds[j]))
                        now.Add((colliders[i], colliders[j]));
            foreach (var pair in touching.Except(now).ToArray())
            {
                touching.Remove(pair);
                Send(pair, "OnTriggerExit", true);
            }
            foreach (var pair in now)
            {
                if (touching.Add(pair))
                    Send(pair, IsTrigger(pair) ? "OnTriggerEnter" : "OnCollisionEnter", false);
                else
                    Send(pair, "OnTriggerStay", true);
            }
        }

        static bool IsTrigger((Collider a, Collider b) pair) => pair.a.isTrigger || pair.b.isTrigger;

        static void Send((Collider a, Collider b) pair, string message, bool triggerOnly)
        {
            if (triggerOnly && !IsTrigger(pair)) return;
            foreach (var (self, other) in new[] { (pair.a, pair.b), (pair.b, pair.a) })
            {
                object argument = message == "OnCollisionEnter" ? Contact(self, other) : other;
                foreach (MonoBehaviour mb in Engine.Scripts(self.gameObject))
                {
                    if (!self.live || !other.live) return;
                    mb.Call(message, argument);
                }
            }
        }

        static Collision Contact(Collider a, Collider b)
        {
            Bounds x = a.bounds, y = b.bounds;
            Vector3 min = new Vector3(Math.Max(x.min.x, y.min.x), Math.Max(x.min.y, y.min.y), Math.Max(x.min.z, y.min.z));
            Vector3 max = new Vector3(Math.Min(x.max.x, y.max.x), Math.Min(x.max.y, y.max.y), Math.Min(x.max.z, y.max.z));
            return new Collision { contacts = new[] { new ContactPoint { point = (min + max) / 2 } } };
        }

        /// <summary>
        /// ~0 takes in every layer, including the Ignore Raycast layer that Unity's Raycast leaves
        /// out when no mask is given.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) =>
            Cast(origin, direction, maxDistance, ~0, out hitInfo);

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask) =>
            Cast(start, end - start, (end - start).magnitude, layerMask, out hitInfo);

        /// <summary>The nearest collider hit, triggers included, skipping any that holds the origin.</summary>
        static bool Cast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask, out RaycastHit hitInfo)
        {
            direction = Vector3.Normalize(direction);
            hitInfo = default;
            foreach (Collider c in LiveColliders())
            {
                Bounds b = c.bounds;
                if ((layerMask & (1 << c.gameObject.layer)) == 0 || b.Contains(origin)) continue;
                if (b.Intersect(origin, direction, out float d) && d <= maxDistance && (hitInfo.collider == null || d < hitInfo.distance))
                    hitInfo = new RaycastHit { collider = c, distance = d, point = origin + direction * d };
            }
            return hitInfo.collider != null;
        }
    }
}
