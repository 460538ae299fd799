// Engine stand-in (Unity): 2D physics as the scripts use it. Geometric queries over the active box and circle
// colliders by layer mask (rotation is ignored), a fixed layer table, and Rigidbody2D velocity moving its object.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [Serializable]
    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
        /// <summary>The project's layer table: 8 enemy bodies, 9 enemy heads, 10 item drops, 11 tappable bullets.</summary>
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "EnemyBody", "EnemyHead", "ItemDrop", "Bullet" };
        public static int NameToLayer(string name) => Array.IndexOf(names, name);
        public static int GetMask(params string[] layerNames) => layerNames.Select(NameToLayer).Where(l => l >= 0).Aggregate(0, (m, l) => m | (1 << l));
    }

    public abstract class Collider2D : Behaviour
    {
        public Vector2 offset;
        internal Vector2 Center => transform.TransformPoint(offset);
        internal abstract bool OverlapsCircle(Vector2 c, float r);
        internal abstract bool OverlapsBox(Vector2 min, Vector2 max);
        internal abstract bool Contains(Vector2 p);
        /// <summary>Entry distance along the segment a + t*(b-a), t in [0,1]; null when it misses.</summary>
        internal abstract float? Segment(Vector2 a, Vector2 b);
        internal bool Live => !destroyed && enabled && gameObject.activeInHierarchy && !gameObject.isAsset;
    }
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        void Bounds(out Vector2 min, out Vector2 max)
        {
            var s = transform.lossyScale; var h = new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2);
            min = Center - h; max = Center + h;
        }
        internal override bool OverlapsCircle(Vector2 c, float r)
        {
            Bounds(out var min, out var max);
            var q = new Vector2(Mathf.Clamp(c.x, min.x, max.x), Mathf.Clamp(c.y, min.y, max.y));
            return Vector2.Distance(q, c) <= r;
        }
        internal override bool OverlapsBox(Vector2 bmin, Vector2 bmax) { Bounds(out var min, out var max); return min.x <= bmax.x && max.x >= bmin.x && min.y <= bmax.y && max.y >= bmin.y; }
        internal override bool Contains(Vector2 p) { Bounds(out var min, out var max); return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y; }
        internal override float? Segment(Vector2 a, Vector2 b)
        {
            Bounds(out var min, out var max);
            float t0 = 0, t1 = 1; var d = b - a;
            for (int i = 0; i < 2; i++)
            {
                float o = i == 0 ? a.x : a.y, dd = i == 0 ? d.x : d.y, lo = i == 0 ? min.x : min.y, hi = i == 0 ? max.x : max.y;
                if (Math.Abs(dd) < 1e-7f) { if (o < lo || o > hi) return null; continue; }
                float ta = (lo - o) / dd, tb = (hi - o) / dd;
                if (ta > tb) (ta, tb) = (tb, ta);
                t0 = Math.Max(t0, ta); t1 = Math.Min(t1, tb);
                if (t0 > t1) return null;
            }
            return t0;
        }
    }
    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        float R { get { var s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); } }
        internal override bool OverlapsCircle(Vector2 c, float r) => Vector2.Distance(c, Center) <= r + R;
        internal override bool OverlapsBox(Vector2 min, Vector2 max)
        {
            var c = Center; var q = new Vector2(Mathf.Clamp(c.x, min.x, max.x), Mathf.Clamp(c.y, min.y, max.y));
            return Vector2.Distance(q, c) <= R;
        }
        internal override bool Contains(Vector2 p) => Vector2.Distance(p, Center) <= R;
        internal override float? Segment(Vector2 a, Vector2 b)
        {
            if (Contains(a)) return 0;
            var d = b - a; var f = a - Center;
            float A = d.x * d.x + d.y * d.y, B = 2 * (f.x * d.x + f.y * d.y), C = f.x * f.x + f.y * f.y - R * R;
            var disc = B * B - 4 * A * C;
            if (A < 1e-9f || disc < 0) return null;
            var t = (-B - (float)Math.Sqrt(disc)) / (2 * A);
            return t >= 0 && t <= 1 ? t : null;
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        internal void Integrate(float dt)
        {
            if (velocity.x != 0 || velocity.y != 0) transform.position += (Vector3)(velocity * dt);
            if (angularVelocity != 0) transform.rotation = transform.rotation * Quaternion.Euler(0, 0, angularVelocity * dt);
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public float distance { get; internal set; }
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        static IEnumerable<Collider2D> Live(int mask) => EngineHost.colliders.ToList().Where(c => c.Live && (mask & (1 << c.gameObject.layer)) != 0);

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = DefaultRaycastLayers) =>
            Live(layerMask).Where(c => c.OverlapsCircle(point, radius)).ToArray();
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask = DefaultRaycastLayers) =>
            Live(layerMask).FirstOrDefault(c => c.OverlapsCircle(point, radius));
        public static Collider2D[] OverlapBoxAll(Vector2 point, Vector2 size, float angle, int layerMask = DefaultRaycastLayers) =>
            Live(layerMask).Where(c => c.OverlapsBox(point - size / 2, point + size / 2)).ToArray();

        static RaycastHit2D[] Cast(Vector2 a, Vector2 b, int mask)
        {
            var len = Vector2.Distance(a, b);
            return Live(mask).Select(c => (c, t: c.Segment(a, b))).Where(x => x.t != null).OrderBy(x => x.t.Value)
                .Select(x => new RaycastHit2D { collider = x.c, point = a + (b - a) * x.t.Value, distance = len * x.t.Value }).ToArray();
        }
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = 1e6f, int layerMask = DefaultRaycastLayers) =>
            Cast(origin, origin + direction.normalized * distance, layerMask).FirstOrDefault();
        public static RaycastHit2D[] LinecastAll(Vector2 start, Vector2 end, int layerMask = DefaultRaycastLayers) => Cast(start, end, layerMask);
    }
}
