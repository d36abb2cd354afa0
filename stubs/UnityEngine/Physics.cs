// Stand-in for the Unity engine, written from this project's calls: sphere colliders and bodies
// on the XZ plane. Mass 1, no drag, no gravity and no bouncing: touching pairs get the collision
// or trigger messages and pass through each other.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force,
        Acceleration,
        Impulse,
        VelocityChange
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionY = 4
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }

        /// <summary>
        /// In radians per second, around the world axes.
        /// </summary>
        public Vector3 angularVelocity { get; set; }

        public bool useGravity { get; set; }
        public RigidbodyConstraints constraints { get; set; }

        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        private static Vector3 Change(Vector3 amount, ForceMode mode)
        {
            return mode == ForceMode.Force || mode == ForceMode.Acceleration ? amount * Time.fixedDeltaTime : amount;
        }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            velocity += Change(force, mode);
        }

        public void AddRelativeForce(float x, float y, float z, ForceMode mode = ForceMode.Force)
        {
            AddForce(transform.rotation * new Vector3(x, y, z), mode);
        }

        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            angularVelocity += Change(torque, mode);
        }

        public void AddTorque(float x, float y, float z, ForceMode mode = ForceMode.Force)
        {
            AddTorque(new Vector3(x, y, z), mode);
        }
    }

    public class Collider : Component
    {
        public bool isTrigger { get; set; }

        public virtual Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.zero); }
        }

        internal virtual float Reach
        {
            get { return 0f; }
        }
    }

    public class SphereCollider : Collider
    {
        public float radius { get; set; }

        public SphereCollider()
        {
            radius = 0.5f;
        }

        public override Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.one * (2f * radius)); }
        }

        internal override float Reach
        {
            get { return radius; }
        }
    }

    /// <summary>
    /// Holds only the other collider and its game object, unlike Unity's Collision, which also
    /// gives contact points and relative velocity.
    /// </summary>
    public class Collision
    {
        private readonly Collider _other;

        internal Collision(Collider other)
        {
            _other = other;
        }

        public Collider collider { get { return _other; } }
        public GameObject gameObject { get { return _other.gameObject; } }
    }

    public static class Physics
    {
        private static HashSet<Tuple<Collider, Collider>> _contacts = new HashSet<Tuple<Collider, Collider>>();

        /// <summary>
        /// The colliders physics sees: in the scene, active, not waiting to be destroyed.
        /// </summary>
        private static List<Collider> Colliders()
        {
            List<Collider> colliders = new List<Collider>();
            foreach (GameObject go in Engine.objects)
            {
                if (go.pendingDestroy || !go.activeInHierarchy)
                    continue;
                foreach (Collider collider in go.GetComponents<Collider>())
                    colliders.Add(collider);
            }
            return colliders;
        }

        private static bool Touch(Collider a, Vector3 position, float radius)
        {
            // Compares straight-line distance between transform positions with the summed reaches,
            // strictly less than, while Unity tests the real collider shapes; a plain Collider has
            // reach 0 here.
            return (a.transform.position - position).magnitude < a.Reach + radius;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return Colliders().FindAll(c => Touch(c, position, radius)).ToArray();
        }

        public static bool CheckSphere(Vector3 position, float radius)
        {
            return OverlapSphere(position, radius).Length > 0;
        }

        internal static void Step()
        {
            foreach (GameObject go in Engine.objects.ToArray())
            {
                Rigidbody body = go.GetComponent<Rigidbody>();
                if (body == null || go.pendingDestroy || !go.activeInHierarchy)
                    continue;
                if ((body.constraints & RigidbodyConstraints.FreezePositionY) != 0)
                    body.velocity = new Vector3(body.velocity.x, 0f, body.velocity.z);
                go.transform.position += body.velocity * Time.fixedDeltaTime;
                float spin = body.angularVelocity.magnitude;
                if (spin > 0f)
                    go.transform.rotation = Quaternion.AngleAxis(spin * Time.fixedDeltaTime * 57.29578f, body.angularVelocity) * go.transform.rotation;
            }

            List<Collider> colliders = Colliders();
            HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Rigidbody bodyA = a.rigidbody, bodyB = b.rigidbody;
                    if ((bodyA == null && bodyB == null) || a.gameObject == b.gameObject)
                        continue;
                    if (Touch(a, b.transform.position, b.Reach))
                        touching.Add(Tuple.Create(a, b));
                }
            }
            foreach (Tuple<Collider, Collider> pair in touching)
                Deliver(pair, _contacts.Contains(pair) ? "Stay" : "Enter");
            foreach (Tuple<Collider, Collider> pair in _contacts)
            {
                if (!touching.Contains(pair))
                    Deliver(pair, "Exit");
            }
            _contacts = touching;
        }

        private static void Deliver(Tuple<Collider, Collider> pair, string phase)
        {
            Collider a = pair.Item1, b = pair.Item2;
            if (a == null || b == null || a.gameObject.pendingDestroy || b.gameObject.pendingDestroy)
                return;
            if (a.isTrigger || b.isTrigger)
            {
                Engine.SendToObject(a.gameObject, "OnTrigger" + phase, b);
                Engine.SendToObject(b.gameObject, "OnTrigger" + phase, a);
            }
            else
            {
                Engine.SendToObject(a.gameObject, "OnCollision" + phase, new Collision(b));
                Engine.SendToObject(b.gameObject, "OnCollision" + phase, new Collision(a));
            }
        }
    }
}
