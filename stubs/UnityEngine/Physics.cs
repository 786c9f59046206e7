// Stand-in for Unity's engine (not Unity's code): 2D physics on axis-aligned boxes. Bodies fall, land on
// colliders that have no Rigidbody2D, and overlapping colliders get the Enter and Exit messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1, gravityScale = 1;

        // A force over one fixed step.
        public void AddForce(Vector2 force) => velocity += force * (Time.fixedDeltaTime / mass);
    }

    public class PhysicsMaterial2D : Object
    {
        /// <summary>
        /// This stub's physics never reads friction, whereas Unity applies it to sliding contacts.
        /// </summary>
        public float friction = 0.4f;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public Vector2 size = new Vector2(1, 1);
        public PhysicsMaterial2D sharedMaterial;

        internal Vector2 center => (Vector2)transform.position + offset;
        internal float bottom => center.y - size.y / 2;
        internal float top => center.y + size.y / 2;

        // Touching counts.
        internal bool Touches(Collider2D other) =>
            Math.Abs(center.x - other.center.x) <= (size.x + other.size.x) / 2 + Physics2D.skin &&
            Math.Abs(center.y - other.center.y) <= (size.y + other.size.y) / 2 + Physics2D.skin;
    }

    public class BoxCollider2D : Collider2D { }

    // Its box is its diameter.
    public class CircleCollider2D : Collider2D
    {
        public float radius { get => size.x / 2; set => size = new Vector2(2 * value, 2 * value); }
    }

    /// <summary>
    /// Carries only the other object; Unity's Collision2D also gives contact points and relative
    /// velocity.
    /// </summary>
    public class Collision2D
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        internal const float skin = 0.001f;
        internal static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        static List<Collider2D> Colliders() => Engine.objects.Where(g => g.activeInHierarchy)
            .SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) =>
            Colliders().FirstOrDefault(c => (layerMask & 1 << c.gameObject.layer) != 0 &&
                new Vector2(Math.Max(Math.Abs(point.x - c.center.x) - c.size.x / 2, 0),
                            Math.Max(Math.Abs(point.y - c.center.y) - c.size.y / 2, 0)).magnitude <= radius);

        internal static void Step()
        {
            var colliders = Colliders();
            var ground = colliders.Where(c => !c.isTrigger && c.rigidbody2D == null).ToList();
            foreach (var body in colliders.Select(c => c.rigidbody2D).Where(b => b != null).Distinct().ToList())
            {
                body.velocity += gravity * (body.gravityScale * Time.fixedDeltaTime);
                var move = body.velocity * Time.fixedDeltaTime;
                body.transform.position += (Vector3)move;
                // Only landing is resolved: a body reaching a floor while moving down is lifted
                // onto it, but walls and ceilings do not stop it, unlike Unity, which separates
                // colliders on every side.
                foreach (var collider in colliders.Where(c => c.gameObject == body.gameObject && !c.isTrigger))
                    foreach (var floor in ground.Where(f => body.velocity.y <= 0 && collider.Touches(f) && collider.bottom - move.y >= f.top - skin))
                    {
                        body.transform.position += new Vector3(0, floor.top - collider.bottom);
                        body.velocity = new Vector2(body.velocity.x, 0);
                    }
            }
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject != b.gameObject && (a.rigidbody2D != null || b.rigidbody2D != null) && a.Touches(b))
                        now.Add((a, b));
                }
            foreach (var (a, b) in now.Except(touching).ToList()) Contact(a, b, "Enter");
            foreach (var (a, b) in touching.Except(now).ToList()) Contact(a, b, "Exit");
            touching = now;
        }

        static void Contact(Collider2D a, Collider2D b, string phase)
        {
            bool trigger = a.isTrigger || b.isTrigger;
            var method = (trigger ? "OnTrigger" : "OnCollision") + phase + "2D";
            Engine.Send(a.gameObject, method, trigger ? (object)b : new Collision2D { gameObject = b.gameObject });
            Engine.Send(b.gameObject, method, trigger ? (object)a : new Collision2D { gameObject = a.gameObject });
        }
    }
}
