// Stand-in for the Unity engine (UnityEngine): plain 2D physics. Axis-aligned boxes, bodies that move by their
// velocity and gravity and are pushed out of solid boxes that have no body, trigger messages, and the circle, ray
// and touch queries that src/ calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        public float drag;

        /// <summary>
        /// A force (mass 1) acting for one fixed step.
        /// </summary>
        public void AddForce(Vector2 force) => velocity += force * Time.fixedDeltaTime;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        internal virtual Vector2 Size => Vector2.zero;

        /// <summary>
        /// The body this collider moves with: the nearest Rigidbody2D on it or above it.
        /// </summary>
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();

        public bool IsTouchingLayers(int layerMask)
        {
            foreach (var other in Physics2D.Colliders(layerMask))
            {
                if (other != this && Physics2D.Overlap(this, other) && (other.attachedRigidbody == null || other.attachedRigidbody != attachedRigidbody))
                {
                    return true;
                }
            }
            return false;
        }

        internal void Box(out Vector2 min, out Vector2 max)
        {
            var p = transform.position;
            var s = transform.lossyScale;
            var center = new Vector2(p.x + offset.x * s.x, p.y + offset.y * s.y);
            var half = new Vector2(Math.Abs(Size.x * s.x), Math.Abs(Size.y * s.y)) / 2;
            min = center - half;
            max = center + half;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal override Vector2 Size => size;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        const float Skin = 1e-4f;
        /// <summary>
        /// Gravity is fixed here at Unity's default pull, whereas Unity lets Physics2D.gravity be
        /// read and set.
        /// </summary>
        static readonly Vector2 gravity = new Vector2(0, -9.81f);
        static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            var pair = (Math.Min(layer1, layer2), Math.Max(layer1, layer2));
            if (ignore)
            {
                ignored.Add(pair);
            }
            else
            {
                ignored.Remove(pair);
            }
        }

        static bool Collides(Collider2D a, Collider2D b) => !ignored.Contains((Math.Min(a.gameObject.layer, b.gameObject.layer), Math.Max(a.gameObject.layer, b.gameObject.layer)));

        internal static void Reset()
        {
            ignored.Clear();
            touching.Clear();
        }

        internal static List<Collider2D> Colliders(int layerMask)
        {
            var found = new List<Collider2D>();
            foreach (var g in Engine.SceneObjects())
            {
                if ((layerMask & 1 << g.layer) != 0)
                {
                    foreach (var c in g.components)
                    {
                        if (c is Collider2D collider && collider.enabled && !c.destroyed)
                        {
                            found.Add(collider);
                        }
                    }
                }
            }
            return found;
        }

        internal static bool Overlap(Collider2D a, Collider2D b)
        {
            a.Box(out var amin, out var amax);
            b.Box(out var bmin, out var bmax);
            return amin.x < bmax.x - Skin && bmin.x < amax.x - Skin && amin.y < bmax.y - Skin && bmin.y < amax.y - Skin;
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            var all = OverlapCircleAll(point, radius, layerMask);
            return all.Length > 0 ? all[0] : null;
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask)
        {
            return Colliders(layerMask).FindAll(c =>
            {
                c.Box(out var min, out var max);
                var dx = point.x - Math.Clamp(point.x, min.x, max.x);
                var dy = point.y - Math.Clamp(point.y, min.y, max.y);
                return dx * dx + dy * dy <= radius * radius + Skin;
            }).ToArray();
        }

        /// <summary>
        /// The nearest box that the ray meets within distance; a ray that starts inside a box hits it at 0, one
        /// that starts on its face and leaves it does not.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var hit = new RaycastHit2D { distance = float.MaxValue };
            var d = direction.normalized;
            foreach (var c in Colliders(layerMask))
            {
                c.Box(out var min, out var max);
                float near = 0, far = distance;
                if (Slab(origin.x, d.x, min.x, max.x, ref near, ref far) && Slab(origin.y, d.y, min.y, max.y, ref near, ref far) && near < hit.distance)
                {
                    hit = new RaycastHit2D { collider = c, distance = near };
                }
            }
            return hit.collider == null ? default : hit;
        }

        static bool Slab(float origin, float direction, float min, float max, ref float near, ref float far)
        {
            if (Math.Abs(direction) < 1e-8f)
            {
                return origin >= min && origin <= max;
            }
            float t1 = (min - origin) / direction, t2 = (max - origin) / direction;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near < far;
        }

        /// <summary>
        /// One fixed step: move the bodies, push them out of solid boxes with no body, then send the trigger messages.
        /// </summary>
        internal static void Simulate()
        {
            var all = Colliders(~0);
            var bodyOf = new Dictionary<Collider2D, Rigidbody2D>();
            all.ForEach(c => bodyOf[c] = c.attachedRigidbody);
            float dt = Time.fixedDeltaTime;
            // Every body here moves as a dynamic one, with no body type, mass or sleeping, unlike
            // Unity's Rigidbody2D, which can also be kinematic or static.
            foreach (var body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                body.velocity = (body.velocity + gravity * body.gravityScale * dt) * (1f / (1f + body.drag * dt));
                body.transform.position += (Vector3)(body.velocity * dt);
                foreach (var c in all)
                {
                    if (!c.isTrigger && bodyOf[c] == body)
                    {
                        foreach (var s in all)
                        {
                            // A body is pushed out only of solid colliders that have no body of
                            // their own, so two bodies pass through each other and no
                            // OnCollisionEnter2D, Stay or Exit messages are sent, unlike Unity,
                            // where bodies collide with one another and receive collision
                            // messages.
                            if (!s.isTrigger && bodyOf[s] == null && Collides(c, s) && Overlap(c, s))
                            {
                                PushOut(body, c, s);
                            }
                        }
                    }
                }
            }

            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    Rigidbody2D ra = bodyOf[a], rb = bodyOf[b];
                    if ((a.isTrigger || b.isTrigger) && (ra != null || rb != null) && ra != rb && Collides(a, b) && Overlap(a, b))
                    {
                        now.Add(a.id < b.id ? (a, b) : (b, a));
                    }
                }
            }
            foreach (var pair in now)
            {
                Tell(pair, touching.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            }
            foreach (var pair in touching)
            {
                if (!now.Contains(pair))
                {
                    Tell(pair, "OnTriggerExit2D");
                }
            }
            touching = now;
        }

        static void PushOut(Rigidbody2D body, Collider2D c, Collider2D solid)
        {
            c.Box(out var amin, out var amax);
            solid.Box(out var bmin, out var bmax);
            float left = amax.x - bmin.x, right = bmax.x - amin.x, down = amax.y - bmin.y, up = bmax.y - amin.y;
            var v = body.velocity;
            if (Math.Min(left, right) < Math.Min(down, up))
            {
                float dx = left < right ? -left : right;
                body.transform.position += new Vector3(dx, 0);
                v.x = dx * v.x < 0 ? 0 : v.x;
            }
            else
            {
                float dy = down < up ? -down : up;
                body.transform.position += new Vector3(0, dy);
                v.y = dy * v.y < 0 ? 0 : v.y;
            }
            body.velocity = v;
        }

        /// <summary>
        /// Each side hears of the other: the scripts on its collider's object and on its body's object.
        /// </summary>
        static void Tell((Collider2D, Collider2D) pair, string message)
        {
            Deliver(pair.Item1, pair.Item2, message);
            Deliver(pair.Item2, pair.Item1, message);
        }

        static void Deliver(Collider2D self, Collider2D other, string message)
        {
            if (self.destroyed || !self.gameObject.activeInHierarchy)
            {
                return;
            }
            var body = self.attachedRigidbody;
            foreach (var g in body != null && body.gameObject != self.gameObject ? new[] { self.gameObject, body.gameObject } : new[] { self.gameObject })
            {
                foreach (var c in g.components.ToArray())
                {
                    if (c is MonoBehaviour)
                    {
                        Engine.Send(c, message, other);
                    }
                }
            }
        }
    }
}
