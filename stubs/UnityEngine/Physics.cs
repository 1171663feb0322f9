// Stand-in for the Unity engine (4.x API): plain 2D physics. Bodies move by their velocity each
// frame (no gravity), forces add to it and drag slows it; overlaps of circles and boxes (no
// rotation) send the trigger messages. It is not Unity's physics.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float drag;
        public float mass = 1;
        internal Vector2 force;
        public void AddForce(Vector2 f) { force = force + f; }
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        internal Vector2 Center { get { return (Vector2)transform.position + offset; } }
        internal virtual Vector2 Half { get { return Vector2.zero; } }
        internal virtual bool IsCircle { get { return false; } }
        internal virtual float Radius { get { return 0; } }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override bool IsCircle { get { return true; } }
        internal override float Radius { get { return radius; } }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 Half { get { return size * 0.5f; } }
    }

    public class BoxCollider : Behaviour
    {
        public Vector3 size = Vector3.one;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class LayerMask
    {
        public static int NameToLayer(string name) { return name == "Default" ? 0 : name == "BackGroud" ? 8 : -1; }
    }

    public static class Physics2D
    {
        internal static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        static List<Collider2D> Colliders()
        {
            return Host.objects.Where(go => go.activeInHierarchy)
                .SelectMany(go => go.components.OfType<Collider2D>()).Where(c => c.enabled && !c.destroyed).ToList();
        }

        static float DistanceToBox(Vector2 p, Collider2D box)
        {
            float dx = Math.Max(Math.Abs(p.x - box.Center.x) - box.Half.x, 0), dy = Math.Max(Math.Abs(p.y - box.Center.y) - box.Half.y, 0);
            return (float)Math.Sqrt(dx * dx + dy * dy);
        }

        static bool Overlap(Collider2D a, Collider2D b)
        {
            if (a.IsCircle && b.IsCircle) return (a.Center - b.Center).sqrMagnitude <= (a.Radius + b.Radius) * (a.Radius + b.Radius);
            if (a.IsCircle) return DistanceToBox(a.Center, b) <= a.Radius;
            if (b.IsCircle) return DistanceToBox(b.Center, a) <= b.Radius;
            return Math.Abs(a.Center.x - b.Center.x) <= a.Half.x + b.Half.x && Math.Abs(a.Center.y - b.Center.y) <= a.Half.y + b.Half.y;
        }

        /// <summary>Moves the bodies, then sends OnTriggerEnter2D, Stay2D and Exit2D to both sides of each overlap.</summary>
        internal static void Step()
        {
            float dt = Time.deltaTime;
            foreach (Rigidbody2D body in Host.objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<Rigidbody2D>()).ToList())
            {
                body.velocity = (body.velocity + body.force * (dt / body.mass)) * Math.Max(0, 1 - body.drag * dt);
                body.force = Vector2.zero;
                body.transform.localPosition = body.transform.localPosition + (Vector3)(body.velocity * dt);
            }
            List<Collider2D> all = Colliders();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    if (a.gameObject == b.gameObject || (a.rigidbody2D == null && b.rigidbody2D == null) || !Overlap(a, b)) continue;
                    now.Add((a, b));
                }
            var messages = new List<(Collider2D, Collider2D, string)>();
            foreach (var p in now) messages.Add((p.Item1, p.Item2, contacts.Contains(p) ? "OnTriggerStay2D" : "OnTriggerEnter2D"));
            foreach (var p in contacts) if (!now.Contains(p)) messages.Add((p.Item1, p.Item2, "OnTriggerExit2D"));
            contacts.Clear();
            contacts.UnionWith(now);
            foreach (var (a, b, message) in messages)
            {
                if (!a.destroyed && !b.destroyed) a.gameObject.SendMessage(message, b);
                if (!a.destroyed && !b.destroyed) b.gameObject.SendMessage(message, a);
            }
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = -1)
        {
            return Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0
                && (c.IsCircle ? (c.Center - point).sqrMagnitude <= (radius + c.Radius) * (radius + c.Radius) : DistanceToBox(point, c) <= radius)).ToArray();
        }

        /// <summary>A hit when a collider on the mask's layers touches the segment.</summary>
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask = -1)
        {
            foreach (Collider2D c in Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
                for (int i = 0; i <= 20; i++)
                {
                    Vector2 p = start + (end - start) * (i / 20f);
                    if (c.IsCircle ? (c.Center - p).sqrMagnitude <= c.Radius * c.Radius : DistanceToBox(p, c) <= 0)
                        return new RaycastHit2D { collider = c };
                }
            return new RaycastHit2D();
        }
    }
}
