// Stand-in for the Unity engine (UnityEngine): plain 2D physics. Bodies move by their velocity
// and gravity and stop on solid colliders that have no body (ground, walls); overlaps give
// trigger and collision messages; OverlapCircle and Linecast answer from the colliders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
        internal virtual Vector2 Size => Vector2.zero;

        /// <summary>World box, lower-left and upper-right corners (rotation is not applied).</summary>
        internal (Vector2 min, Vector2 max) Box()
        {
            Vector2 c = transform.TransformPoint(offset);
            Vector3 s = transform.lossyScale;
            var h = new Vector2(Math.Abs(Size.x * s.x) / 2, Math.Abs(Size.y * s.y) / 2);
            return (c - h, c + h);
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 Size => size;
    }

    public class Collision2D
    {
        public Collider2D collider;
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public float distance;
        public Transform transform => collider?.transform;
        public static implicit operator bool(RaycastHit2D h) => h.collider != null;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        const float Skin = 0.02f, Friction = 0.4f;
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        static List<Collider2D> Colliders() =>
            Engine.Active().SelectMany(g => g.components).OfType<Collider2D>().Where(c => c.enabled).ToList();

        static bool InMask(Collider2D c, int mask) => (mask & (1 << c.gameObject.layer)) != 0;

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            foreach (var c in Colliders())
            {
                if (!InMask(c, layerMask)) continue;
                var (min, max) = c.Box();
                float dx = point.x - Mathf.Clamp(point.x, min.x, max.x), dy = point.y - Mathf.Clamp(point.y, min.y, max.y);
                if (dx * dx + dy * dy <= radius * radius) return c;
            }
            return null;
        }

        /// <summary>The nearest collider on the mask's layers that the segment crosses; one that
        /// holds the start is hit at once.</summary>
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
        {
            var best = new RaycastHit2D();
            float bestT = float.MaxValue;
            Vector2 d = end - start;
            foreach (var c in Colliders())
            {
                if (!InMask(c, layerMask)) continue;
                var (min, max) = c.Box();
                float t0 = 0, t1 = 1;
                if (!Slab(start.x, d.x, min.x, max.x, ref t0, ref t1) || !Slab(start.y, d.y, min.y, max.y, ref t0, ref t1)) continue;
                if (t0 < bestT) { bestT = t0; best = new RaycastHit2D { collider = c, point = start + d * t0, distance = d.magnitude * t0 }; }
            }
            return best;
        }

        static bool Slab(float s, float d, float min, float max, ref float t0, ref float t1)
        {
            if (Math.Abs(d) < 1e-9f) return s >= min && s <= max;
            float a = (min - s) / d, b = (max - s) / d;
            if (a > b) (a, b) = (b, a);
            t0 = Math.Max(t0, a);
            t1 = Math.Min(t1, b);
            return t0 <= t1;
        }

        static bool Overlap(Collider2D a, Collider2D b, float skin)
        {
            var (amin, amax) = a.Box();
            var (bmin, bmax) = b.Box();
            return amin.x < bmax.x + skin && bmin.x < amax.x + skin && amin.y < bmax.y + skin && bmin.y < amax.y + skin;
        }

        /// <summary>Moves the bodies, stops them on solid colliders without a body, then sends
        /// Enter, Stay and Exit for every pair that touches, triggers and solids alike. Paused
        /// time (dt 0) runs no physics, as in the engine.</summary>
        internal static void Step(float dt)
        {
            if (dt <= 0) return;
            var cols = Colliders();
            var walls = cols.Where(c => !c.isTrigger && c.attachedRigidbody == null).ToList();
            // Bodies stop only on solid colliders without a body. Two bodies therefore pass
            // through each other here and only get collision messages, unlike Unity, which keeps
            // dynamic bodies apart.
            foreach (var body in Engine.Active().SelectMany(g => g.components).OfType<Rigidbody2D>())
            {
                // Only gravity.y is applied, so an x component set on Physics2D.gravity has no
                // effect here, unlike in Unity.
                body.velocity.y += gravity.y * body.gravityScale * dt;
                body.transform.position += (Vector3)(body.velocity * dt);
                foreach (var s in cols.Where(c => !c.isTrigger && c.attachedRigidbody == body))
                    foreach (var w in walls)
                        PushOut(body, s, w);
            }

            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider2D a = cols[i], b = cols[j];
                    Rigidbody2D ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if (ra == null && rb == null || ra == rb) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (!Overlap(a, b, trigger ? 0 : Skin)) continue;
                    var key = a.GetHashCode() < b.GetHashCode() ? (a, b) : (b, a);
                    now.Add(key);
                    string phase = touching.Contains(key) ? "Stay" : "Enter";
                    Send(a, b, phase, trigger);
                    Send(b, a, phase, trigger);
                }
            foreach (var (a, b) in touching.Where(k => !now.Contains(k)).ToList())
            {
                bool trigger = a.isTrigger || b.isTrigger;
                Send(a, b, "Exit", trigger);
                Send(b, a, "Exit", trigger);
            }
            touching = now;
        }

        static void PushOut(Rigidbody2D body, Collider2D s, Collider2D w)
        {
            var (smin, smax) = s.Box();
            var (wmin, wmax) = w.Box();
            float left = smax.x - wmin.x, right = wmax.x - smin.x, down = smax.y - wmin.y, up = wmax.y - smin.y;
            if (left <= 0 || right <= 0 || down <= 0 || up <= 0) return;
            float dx = left < right ? -left : right, dy = down < up ? -down : up;
            if (Math.Abs(dx) < Math.Abs(dy))
            {
                body.transform.position += new Vector3(dx, 0, 0);
                if (body.velocity.x * dx < 0) body.velocity.x = 0;
            }
            else
            {
                body.transform.position += new Vector3(0, dy, 0);
                if (body.velocity.y * dy < 0) body.velocity.y = 0;
                if (dy > 0)
                {
                    // Resting on top: the ground's friction slows sliding, as the engine's default material does.
                    float slow = Friction * Math.Abs(gravity.y * body.gravityScale) * Time.deltaTime;
                    body.velocity.x = Math.Sign(body.velocity.x) * Math.Max(0, Math.Abs(body.velocity.x) - slow);
                }
            }
        }

        /// <summary>Sends OnTrigger/OnCollision{phase}2D to the scripts on self's object and on its
        /// body's object.</summary>
        static void Send(Collider2D self, Collider2D other, string phase, bool trigger)
        {
            var to = new List<GameObject> { self.gameObject };
            var body = self.attachedRigidbody;
            if (body != null && body.gameObject != self.gameObject) to.Add(body.gameObject);
            var otherBody = other.attachedRigidbody;
            object arg = trigger ? other : (object)new Collision2D
            { collider = other, gameObject = otherBody != null ? otherBody.gameObject : other.gameObject };
            string message = (trigger ? "OnTrigger" : "OnCollision") + phase + "2D";
            foreach (var go in to)
                if (go && go.activeInHierarchy)
                    foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
                        Engine.Call(mb, message, arg);
        }
    }
}
