// Stand-in for the Unity engine's 2D physics (UnityEngine): boxes, velocities, plain bounces and
// collision messages, enough for the game's scripts. It is not the engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public bool isKinematic;
        public Vector2 velocity;
    }

    /// <summary>
    /// A box centred on its transform; box colliders are the only kind here.
    /// </summary>
    public class Collider2D : Component
    {
        public Bounds bounds => new Bounds(transform.position, ((BoxCollider2D)this).size);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>
        /// Moves non-kinematic bodies by their velocity, then tests each body's collider against
        /// every other active collider. When two boxes first touch, a non-kinematic body's velocity
        /// is reflected on the axis of the smaller overlap and both objects get OnCollisionEnter2D.
        /// </summary>
        internal static void Simulate(float step)
        {
            List<Rigidbody2D> bodies = Engine.Live<Rigidbody2D>();
            foreach (Rigidbody2D body in bodies.Where(b => !b.isKinematic))
            {
                body.transform.position += body.velocity * step;
            }
            List<Collider2D> colliders = Engine.Live<Collider2D>();
            HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
            foreach (Collider2D a in bodies.Select(b => b.GetComponent<Collider2D>()).Where(c => c != null))
            {
                foreach (Collider2D b in colliders)
                {
                    Bounds p = a.bounds, q = b.bounds;
                    float overlapX = (p.size.x + q.size.x) / 2f - Math.Abs(p.center.x - q.center.x);
                    float overlapY = (p.size.y + q.size.y) / 2f - Math.Abs(p.center.y - q.center.y);
                    if (a == b || overlapX <= 0f || overlapY <= 0f || touching.Contains((b, a)))
                    {
                        continue;
                    }
                    touching.Add((a, b));
                    if (!contacts.Contains((a, b)) && !contacts.Contains((b, a)))
                    {
                        Bounce(a, overlapX < overlapY);
                        Bounce(b, overlapX < overlapY);
                        Hit(a, b);
                        Hit(b, a);
                    }
                }
            }
            contacts = touching;
        }

        static void Bounce(Collider2D collider, bool acrossX)
        {
            Rigidbody2D body = collider.GetComponent<Rigidbody2D>();
            if (body != null && !body.isKinematic)
            {
                body.velocity = acrossX ? new Vector2(-body.velocity.x, body.velocity.y) : new Vector2(body.velocity.x, -body.velocity.y);
            }
        }

        static void Hit(Collider2D collider, Collider2D other)
        {
            foreach (MonoBehaviour behaviour in collider.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                behaviour.Send("OnCollisionEnter2D", new Collision2D { gameObject = other.gameObject });
            }
        }
    }
}
