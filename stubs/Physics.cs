// Stand-in for Unity's physics: box colliders as world-aligned boxes around their transformed
// corners, rays, trigger contacts and the layer collision matrix. No rigid bodies.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        internal void Bounds(out Vector3 min, out Vector3 max)
        {
            min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            max = -min;
            for (int i = 0; i < 8; i++)
            {
                var corner = new Vector3((i & 1) == 0 ? -0.5f : 0.5f, (i & 2) == 0 ? -0.5f : 0.5f, (i & 4) == 0 ? -0.5f : 0.5f);
                Vector3 p = transform.TransformPoint(center + Vector3.Scale(corner, size));
                min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
                max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
            }
        }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Collider collider { get; internal set; }
    }

    public static class Physics
    {
        const float Epsilon = 1e-4f;
        static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
        static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

        internal static void Reset()
        {
            ignored.Clear();
            touching.Clear();
        }

        public static void IgnoreLayerCollision(int layer1, int layer2)
        {
            ignored.Add((layer1, layer2));
            ignored.Add((layer2, layer1));
        }

        static List<BoxCollider> Colliders() =>
            Engine.Live().SelectMany(g => g.components).OfType<BoxCollider>().ToList();

        // Distance along the unit direction to the box, or null; a ray that starts inside or on it misses.
        static float? Hit(BoxCollider c, Vector3 origin, Vector3 dir)
        {
            c.Bounds(out Vector3 min, out Vector3 max);
            float[] o = { origin.x, origin.y, origin.z }, d = { dir.x, dir.y, dir.z }, lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            if (Enumerable.Range(0, 3).All(i => o[i] >= lo[i] - Epsilon && o[i] <= hi[i] + Epsilon)) return null;
            float near = 0, far = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-9f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) return null;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far ? near : (float?)null;
        }

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance = float.PositiveInfinity)
        {
            Vector3 dir = direction.normalized;
            // Hits come back sorted nearest first, whereas Unity leaves the order of RaycastAll
            // results undefined. No layer mask is applied either, so colliders on the Ignore
            // Raycast layer, which Unity's default mask skips, are hit here.
            return Colliders().Select(c => (c, t: Hit(c, origin, dir))).Where(h => h.t <= distance)
                .OrderBy(h => h.t).Select(h => new RaycastHit { collider = h.c, distance = h.t.Value, point = origin + dir * h.t.Value }).ToArray();
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = float.PositiveInfinity)
        {
            hitInfo = RaycastAll(origin, direction, distance).FirstOrDefault();
            return hitInfo.collider != null;
        }

        static bool Overlap(BoxCollider a, BoxCollider b)
        {
            a.Bounds(out Vector3 amin, out Vector3 amax);
            b.Bounds(out Vector3 bmin, out Vector3 bmax);
            return amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y && amin.z < bmax.z && bmin.z < amax.z;
        }

        // Sends OnTriggerEnter to both objects when a trigger starts to overlap another collider.
        internal static void Triggers()
        {
            var all = Colliders();
            var now = new HashSet<(BoxCollider, BoxCollider)>();
            foreach (var a in all.Where(c => c.isTrigger))
                foreach (var b in all)
                    if (a != b && !(b.isTrigger && now.Contains((b, a))) && a.gameObject != b.gameObject
                        && !ignored.Contains((a.gameObject.layer, b.gameObject.layer)) && Overlap(a, b))
                        now.Add((a, b));
            // Only the start of an overlap is reported. Unity also sends OnTriggerStay and
            // OnTriggerExit, and it needs a Rigidbody on one of the pair before it sends any
            // trigger message; this stub asks for none.
            foreach (var (a, b) in now.Where(p => !touching.Contains(p) && !touching.Contains((p.Item2, p.Item1))).ToList())
            {
                foreach (var c in a.gameObject.components.ToList()) Engine.Send(c, "OnTriggerEnter", b);
                foreach (var c in b.gameObject.components.ToList()) Engine.Send(c, "OnTriggerEnter", a);
            }
            touching = now;
        }
    }
}
