// Stand-in for the Unity engine: plain 2D physics with axis-aligned boxes, no physics engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force,
        Impulse,
    }

    public class Rigidbody2D : Component
    {
        Vector2 _force;
        Vector2 _impulse;
        float _torque;
        float _torqueImpulse;
        float _rotation;

        public float mass { get; set; } = 1f;
        public float gravityScale { get; set; } = 1f;
        public bool isKinematic { get; set; }
        public Vector2 velocity { get; set; }

        /// <summary>Degrees per second.</summary>
        public float angularVelocity { get; set; }

        public Vector2 position
        {
            get { return transform.position; }
            set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
        }

        /// <summary>Degrees, not wrapped, as Unity keeps them.</summary>
        public float rotation
        {
            get { return _rotation; }
            set
            {
                _rotation = value;
                transform.rotation = Quaternion.AngleAxis(value, Vector3.forward);
            }
        }

        internal float Inertia
        {
            get
            {
                Vector2 size = GetComponents<Collider2D>().Select(c => (Vector2)c.WorldBounds.size).FirstOrDefault();
                return Math.Max(mass * (size.x * size.x + size.y * size.y) / 12f, 0.0001f);
            }
        }

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Force) _force += force;
            else _impulse += force;
        }

        public void AddRelativeForce(Vector2 relativeForce, ForceMode2D mode = ForceMode2D.Force)
        {
            AddForce(transform.rotation * (Vector3)relativeForce, mode);
        }

        public void AddForceAtPosition(Vector2 force, Vector2 position, ForceMode2D mode = ForceMode2D.Force)
        {
            AddForce(force, mode);
            Vector2 arm = position - this.position;
            AddTorque(arm.x * force.y - arm.y * force.x, mode);
        }

        public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Force) _torque += torque;
            else _torqueImpulse += torque;
        }

        public void MoveRotation(float angle) { rotation = angle; }

        internal void Step(float dt)
        {
            // A kinematic body does not move at all here; in Unity it still moves by its velocity
            // and only ignores gravity and forces.
            if (!isKinematic)
            {
                // Gravity is fixed at (0, -9.81) times gravityScale; Unity takes it from
                // Physics2D.gravity, whose default is the same.
                velocity += (new Vector2(0, -9.81f * gravityScale) + _force / mass) * dt + _impulse / mass;
                angularVelocity += ((_torque * dt + _torqueImpulse) / Inertia) * Mathf.Rad2Deg;
                position += velocity * dt;
                rotation = _rotation + angularVelocity * dt;
            }
            _force = _impulse = Vector2.zero;
            _torque = _torqueImpulse = 0f;
        }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }

        public Bounds bounds { get { return WorldBounds; } }

        internal abstract Vector2 LocalSize { get; }

        internal Bounds WorldBounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector2 size = LocalSize;
                Vector3 center = transform.position + new Vector3(offset.x * s.x, offset.y * s.y);
                return new Bounds(center, new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y)));
            }
        }

        internal Rigidbody2D Body { get { return GetComponent<Rigidbody2D>(); } }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1, 1);

        internal override Vector2 LocalSize { get { return size; } }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        /// <summary>
        /// A circle is treated as the square around it for overlaps, raycasts and inertia, unlike
        /// Unity, which uses the true circle.
        /// </summary>
        internal override Vector2 LocalSize { get { return new Vector2(radius * 2, radius * 2); } }
    }

    public struct ContactPoint2D
    {
        public Vector2 point { get; internal set; }
        public Collider2D collider { get; internal set; }
        public Collider2D otherCollider { get; internal set; }
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public Collider2D otherCollider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Vector2 relativeVelocity { get; internal set; }
        public ContactPoint2D[] contacts { get; internal set; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public float distance { get; internal set; }
    }

    public static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static HashSet<(Collider2D, Collider2D)> triggering = new HashSet<(Collider2D, Collider2D)>();

        static IEnumerable<Collider2D> Colliders()
        {
            return Engine.SceneObjects(true).SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.enabled);
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var best = new RaycastHit2D();
            float nearest = float.MaxValue;
            Vector2 dir = direction.normalized;
            foreach (var c in Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                Bounds b = c.WorldBounds;
                float enter = 0f, exit = distance;
                if (!Slab(origin.x, dir.x, b.min.x, b.max.x, ref enter, ref exit)) continue;
                if (!Slab(origin.y, dir.y, b.min.y, b.max.y, ref enter, ref exit)) continue;
                if (enter < nearest)
                {
                    nearest = enter;
                    best = new RaycastHit2D { collider = c, point = origin + dir * enter, distance = enter };
                }
            }
            return best;
        }

        static bool Slab(float origin, float dir, float min, float max, ref float enter, ref float exit)
        {
            if (Math.Abs(dir) < 1e-8f) return origin >= min && origin <= max;
            float t1 = (min - origin) / dir, t2 = (max - origin) / dir;
            enter = Math.Max(enter, Math.Min(t1, t2));
            exit = Math.Min(exit, Math.Max(t1, t2));
            return enter <= exit;
        }

        /// <summary>
        /// One step: bodies move, a body that newly overlaps a solid collider sends
        /// OnCollisionEnter2D to both objects; every overlapping body is pushed out and stops.
        /// Triggers send OnTriggerEnter2D and OnTriggerExit2D.
        /// </summary>
        internal static void Simulate(float dt)
        {
            var bodies = Engine.SceneObjects(true).Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null).ToArray();
            foreach (var body in bodies) body.Step(dt);

            var colliders = Colliders().ToArray();
            var nowTouching = new HashSet<(Collider2D, Collider2D)>();
            var nowTriggering = new HashSet<(Collider2D, Collider2D)>();
            foreach (var body in bodies.Where(b => !b.isKinematic && !b.destroyed))
            {
                foreach (var mine in body.GetComponents<Collider2D>().Where(c => c.enabled))
                {
                    foreach (var other in colliders.Where(o => o.gameObject != body.gameObject))
                    {
                        if (mine.destroyed || other.destroyed || !other.enabled || !mine.enabled) continue;
                        Bounds a = mine.WorldBounds, b = other.WorldBounds;
                        if (!a.Intersects2D(b)) continue;
                        var pair = Pair(mine, other);
                        if (mine.isTrigger || other.isTrigger)
                        {
                            if (nowTriggering.Add(pair) && !triggering.Contains(pair))
                            {
                                Engine.SendToObject(mine.gameObject, "OnTriggerEnter2D", other);
                                Engine.SendToObject(other.gameObject, "OnTriggerEnter2D", mine);
                            }
                            continue;
                        }
                        Vector2 point = new Vector2((Math.Max(a.min.x, b.min.x) + Math.Min(a.max.x, b.max.x)) / 2,
                                                    (Math.Max(a.min.y, b.min.y) + Math.Min(a.max.y, b.max.y)) / 2);
                        Rigidbody2D otherBody = other.Body;
                        Vector2 relative = body.velocity - (otherBody != null ? otherBody.velocity : Vector2.zero);
                        PushOut(body, a, b);
                        // Only the enter message is sent. There is no OnCollisionStay2D or
                        // OnCollisionExit2D, and triggers get no OnTriggerStay2D, though Unity
                        // sends all three.
                        if (nowTouching.Add(pair) && !touching.Contains(pair))
                        {
                            Engine.SendToObject(mine.gameObject, "OnCollisionEnter2D", Collision(other, mine, relative, point));
                            Engine.SendToObject(other.gameObject, "OnCollisionEnter2D", Collision(mine, other, -relative, point));
                        }
                    }
                }
            }
            foreach (var pair in triggering.Where(p => !nowTriggering.Contains(p)))
            {
                if (Object.IsNull(pair.Item1) || Object.IsNull(pair.Item2)) continue;
                Engine.SendToObject(pair.Item1.gameObject, "OnTriggerExit2D", pair.Item2);
                Engine.SendToObject(pair.Item2.gameObject, "OnTriggerExit2D", pair.Item1);
            }
            touching = nowTouching;
            triggering = nowTriggering;
        }

        static (Collider2D, Collider2D) Pair(Collider2D a, Collider2D b)
        {
            return a.GetHashCode() <= b.GetHashCode() ? (a, b) : (b, a);
        }

        static Collision2D Collision(Collider2D incoming, Collider2D own, Vector2 relative, Vector2 point)
        {
            var contact = new ContactPoint2D { point = point, collider = incoming, otherCollider = own };
            return new Collision2D { collider = incoming, otherCollider = own, relativeVelocity = relative, contacts = new[] { contact } };
        }

        static void PushOut(Rigidbody2D body, Bounds mine, Bounds other)
        {
            float left = mine.max.x - other.min.x, right = other.max.x - mine.min.x;
            float down = mine.max.y - other.min.y, up = other.max.y - mine.min.y;
            float min = Math.Min(Math.Min(left, right), Math.Min(down, up));
            Vector2 push = min == up ? new Vector2(0, up) : min == down ? new Vector2(0, -down)
                : min == left ? new Vector2(-left, 0) : new Vector2(right, 0);
            body.position += push;
            // All velocity and spin are cleared, including sliding along the surface; Unity's
            // solver keeps motion along the contact, subject to friction and bounciness.
            body.velocity = Vector2.zero;
            body.angularVelocity = 0f;
        }

        internal static void Reset()
        {
            touching.Clear();
            triggering.Clear();
        }
    }
}
