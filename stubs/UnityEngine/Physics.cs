// Stand-in for the Unity engine (not the engine): box colliders aligned to the world axes, rays,
// rigidbodies and the character controller, with only the members the game's scripts call.
using System;

namespace UnityEngine
{
    public abstract class Collider : Behaviour
    {
        public bool isTrigger;

        internal abstract Vector3 Center { get; }
        internal abstract Vector3 Size { get; }

        internal bool Live => enabled && gameObject.activeInHierarchy;

        internal bool Contains(Vector3 point) => Inside(point, Center, Size);

        internal static bool Inside(Vector3 p, Vector3 center, Vector3 size) =>
            Math.Abs(p.x - center.x) < size.x / 2 && Math.Abs(p.y - center.y) < size.y / 2 && Math.Abs(p.z - center.z) < size.z / 2;

        internal bool Overlaps(Collider other)
        {
            Vector3 d = Center - other.Center, s = (Size + other.Size) / 2;
            return Math.Abs(d.x) < s.x && Math.Abs(d.y) < s.y && Math.Abs(d.z) < s.z;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        /// <summary>
        /// The local center is added along the world axes and the box never turns, whereas Unity
        /// rotates and scales center and box with the transform.
        /// </summary>
        internal override Vector3 Center => transform.position + center;
        internal override Vector3 Size => size;
    }

    public class CharacterController : Collider
    {
        public float height = 2;
        public float radius = 0.5f;
        public Vector3 center;
        /// <summary>
        /// Writable here; in Unity CharacterController.velocity is read-only.
        /// </summary>
        public Vector3 velocity;

        internal override Vector3 Center => transform.position + center;
        internal override Vector3 Size => new Vector3(radius * 2, height, radius * 2);

        /// <summary>
        /// Moves the object by motion while enabled; velocity is that move over the frame's time.
        /// </summary>
        public void Move(Vector3 motion)
        {
            if (!enabled)
            {
                return;
            }
            // The full motion is applied straight through any collider, whereas Unity's Move stops
            // and slides at colliders and returns CollisionFlags.
            transform.position += motion;
            velocity = Time.deltaTime > 0 ? motion / Time.deltaTime : Vector3.zero;
        }
    }

    public enum ForceMode
    {
        Impulse
    }

    /// <summary>
    /// A body of mass 1: when not kinematic it moves by its velocity and, with gravity, falls. The
    /// scripts only push with impulses, which add straight to the velocities.
    /// </summary>
    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
        public Vector3 velocity;
        public Vector3 angularVelocity;

        /// <summary>
        /// mode is ignored; Unity's Impulse divides the force by the body's mass.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode)
        {
            velocity += force;
        }

        public void AddTorque(Vector3 torque, ForceMode mode)
        {
            angularVelocity += torque;
        }

        internal void Step(float dt)
        {
            if (useGravity)
            {
                velocity += new Vector3(0, -9.81f, 0) * dt;
            }
            transform.position += velocity * dt;
            transform.rotation = Quaternion.Euler(angularVelocity * (dt * 180 / (float)Math.PI)) * transform.rotation;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
    }

    public static class Physics
    {
        /// <summary>
        /// The nearest live collider along the ray within maxDistance. Layer 2 ("Ignore Raycast")
        /// and colliders holding the origin are passed through.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            Vector3 dir = direction.normalized;
            float nearest = maxDistance;
            foreach (Collider c in Engine.Live<Collider>())
            {
                if (c.gameObject.layer == 2 || c.Contains(origin))
                {
                    continue;
                }
                float? d = Entry(origin, dir, c.Center, c.Size);
                if (d.HasValue && d.Value <= nearest)
                {
                    nearest = d.Value;
                    hitInfo = new RaycastHit { collider = c, point = origin + dir * d.Value, distance = d.Value };
                }
            }
            return hitInfo.collider != null;
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
        {
            return Raycast(start, end - start, out hitInfo, (end - start).magnitude);
        }

        static float? Entry(Vector3 o, Vector3 d, Vector3 center, Vector3 size)
        {
            double near = 0, far = double.MaxValue;
            float[] origin = { o.x, o.y, o.z }, dir = { d.x, d.y, d.z }, c = { center.x, center.y, center.z }, s = { size.x, size.y, size.z };
            for (int i = 0; i < 3; i++)
            {
                double min = c[i] - s[i] / 2, max = c[i] + s[i] / 2;
                if (Math.Abs(dir[i]) < 1e-9)
                {
                    if (origin[i] < min || origin[i] > max)
                    {
                        return null;
                    }
                    continue;
                }
                double t1 = (min - origin[i]) / dir[i], t2 = (max - origin[i]) / dir[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
                if (near > far)
                {
                    return null;
                }
            }
            return (float)near;
        }
    }
}
