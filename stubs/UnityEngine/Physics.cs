// Stand-in for the Unity engine's physics (not Unity): box colliders with trigger messages,
// bodies that move by their velocity, rays, sphere overlaps and explosion force.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>An axis-aligned box of <see cref="size"/> centred on its object.</summary>
    public class Collider : Component
    {
        public Vector3 size = Vector3.one;
        internal Vector3 min => transform.position - size / 2;
        internal Vector3 max => transform.position + size / 2;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;

        /// <summary>One step of force away from <paramref name="explosionPosition"/>, falling off to nothing at the radius.</summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
        {
            Vector3 away = transform.position - explosionPosition;
            // The upwards modifier is never used and a kinematic body is still pushed, unlike
            // Unity, which lifts the push by that modifier and leaves kinematic bodies unmoved.
            if (away.magnitude <= explosionRadius)
                velocity += away.normalized * explosionForce * (1 - away.magnitude / explosionRadius) * Engine.Step;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
        public Rigidbody rigidbody => collider?.rigidbody;
    }

    public static class Physics
    {
        internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static List<Collider> All() => Engine.Live.SelectMany(o => o.components.OfType<Collider>()).ToList();

        static float[] Axes(Vector3 v) => new[] { v.x, v.y, v.z };

        public static Collider[] OverlapSphere(Vector3 position, float radius) => All().Where(c =>
        {
            Vector3 min = c.min, max = c.max;
            Vector3 near = new Vector3(Math.Clamp(position.x, min.x, max.x), Math.Clamp(position.y, min.y, max.y), Math.Clamp(position.z, min.z, max.z));
            return Vector3.Distance(near, position) <= radius;
        }).ToArray();

        /// <summary>
        /// Uses every layer, where Unity's default mask leaves out the Ignore Raycast layer.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) =>
            Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, -1);

        /// <summary>The nearest box on the ray, leaving out boxes that hold its origin and layers not in the mask.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            Vector3 way = direction.normalized;
            float[] from = Axes(origin), step = Axes(way);
            foreach (Collider box in All().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                float[] low = Axes(box.min), high = Axes(box.max);
                float enter = 0, leave = float.PositiveInfinity;
                bool inside = true;
                for (int i = 0; i < 3; i++)
                {
                    inside &= from[i] > low[i] && from[i] < high[i];
                    if (Math.Abs(step[i]) < 1e-9f)
                    {
                        if (from[i] < low[i] || from[i] > high[i]) leave = -1;
                        continue;
                    }
                    float a = (low[i] - from[i]) / step[i], b = (high[i] - from[i]) / step[i];
                    enter = Math.Max(enter, Math.Min(a, b));
                    leave = Math.Min(leave, Math.Max(a, b));
                }
                if (inside || leave < enter || enter > maxDistance || (hitInfo.collider != null && enter >= hitInfo.distance)) continue;
                hitInfo = new RaycastHit { collider = box, distance = enter };
            }
            return hitInfo.collider != null;
        }

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 amin = a.min, amax = a.max, bmin = b.min, bmax = b.max;
            return amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y && amin.z < bmax.z && bmin.z < amax.z;
        }

        /// <summary>Enter as an overlap starts, Stay while it lasts, Exit as it ends; the side with a body is told first.</summary>
        internal static void Triggers()
        {
            List<Collider> all = All();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                    if (Overlap(all[i], all[j]))
                    {
                        var pair = all[i].rigidbody == null && all[j].rigidbody != null ? (all[j], all[i]) : (all[i], all[j]);
                        now.Add(pair);
                        Tell(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
                    }
            foreach (var pair in touching.Where(p => !now.Contains(p)))
                Tell(pair, "OnTriggerExit");
            touching = now;
        }

        static void Tell((Collider first, Collider second) pair, string message)
        {
            if (pair.first.gameObject.activeInHierarchy) Engine.Message(pair.first.gameObject, message, pair.second);
            if (pair.second.gameObject.activeInHierarchy) Engine.Message(pair.second.gameObject, message, pair.first);
        }
    }
}
