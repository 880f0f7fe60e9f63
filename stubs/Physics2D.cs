// Stand-in for Unity, not the engine: a plain 2D physics step with box colliders, impulses and
// damping; no gravity, no joints, no contact response.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 linearVelocity;
        public float mass = 1f;
        public float linearDamping;
        /// <summary>In degrees.</summary>
        public float rotation;
        public Vector2 position { get => transform.position; set => transform.position = value; }

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) =>
            linearVelocity += force / mass * (mode == ForceMode2D.Impulse ? 1f : Time.fixedDeltaTime);

        /// <summary>
        /// Sets the angle at once, while Unity's MoveRotation reaches the angle during the next
        /// physics update.
        /// </summary>
        public void MoveRotation(float angle) => rotation = angle;
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        internal virtual Vector2 half => Vector2.zero;
        internal Vector2 center => (Vector2)transform.position + offset;

        internal float Distance(Vector2 point)
        {
            float dx = Mathf.Abs(point.x - center.x) - half.x, dy = Mathf.Abs(point.y - center.y) - half.y;
            return new Vector2(dx > 0 ? dx : 0, dy > 0 ? dy : 0).magnitude;
        }

        internal bool Overlaps(Collider2D other) =>
            Mathf.Abs(center.x - other.center.x) < half.x + other.half.x && Mathf.Abs(center.y - other.center.y) < half.y + other.half.y;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        /// <summary>
        /// The box ignores the transform's scale and rotation, so a shrunken or turned object keeps
        /// its full upright box, while Unity's BoxCollider2D scales and turns with its transform.
        /// </summary>
        internal override Vector2 half => size / 2;
    }

    public class DistanceJoint2D : Behaviour { }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public class Collision2D
    {
        public GameObject gameObject;
        public Vector2 relativeVelocity;
    }

    public static class Physics2D
    {
        internal static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        static List<Collider2D> Colliders() => Player.Components<Collider2D>().Where(c => c.enabled).ToList();

        /// <summary>Only the zero direction is served: it returns the collider that holds the point.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) =>
            new RaycastHit2D { collider = Colliders().FirstOrDefault(c => c.Distance(origin) == 0) };

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) =>
            Colliders().FirstOrDefault(c => (layerMask & (1 << c.gameObject.layer)) != 0 && c.Distance(point) <= radius);

        /// <summary>
        /// Moves each body by its velocity and slows it by its damping, then sends OnCollisionEnter2D
        /// to a body's behaviours when its collider starts to overlap another.
        /// </summary>
        internal static void Step(float dt)
        {
            foreach (Rigidbody2D body in Player.Components<Rigidbody2D>().ToList())
            {
                body.position += body.linearVelocity * dt;
                body.linearVelocity = body.linearVelocity / (1f + dt * body.linearDamping);
            }
            List<Collider2D> colliders = Colliders();
            var now = new HashSet<(Collider2D, Collider2D)>();
            foreach (Collider2D a in colliders)
            {
                Rigidbody2D body = a.GetComponent<Rigidbody2D>();
                if (body == null) continue;
                foreach (Collider2D b in colliders.Where(b => b != a && a.Overlaps(b)))
                {
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    Vector2 other = b.GetComponent<Rigidbody2D>()?.linearVelocity ?? Vector2.zero;
                    Player.Send(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject, relativeVelocity = body.linearVelocity - other });
                }
            }
            touching.Clear();
            touching.UnionWith(now);
        }
    }
}
