// Stand-in for the Unity engine's physics, plainly: rigidbodies move by their velocity (with gravity),
// sphere and box colliders (boxes axis-aligned) send trigger and collision messages while they overlap.
// There is no collision response.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's physics in one fixed step. Step moves each non-kinematic rigidbody, then
    /// tests every pair of live colliders that belong to different rigidbodies, or where only one
    /// has a rigidbody. It turns each change in overlap into messages, and the contacts set carries
    /// the touching pairs from one step to the next.
    /// </summary>
    public enum ForceMode { Force, Impulse }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
        bool kinematic;
        public bool isKinematic { get => kinematic; set { kinematic = value; if (value) velocity = Vector3.zero; } }

        /// <summary>
        /// There is no mass: Force adds the force times fixedDeltaTime to velocity as if the mass
        /// were 1, whereas Unity divides by the body's mass.
        /// </summary>
        public void AddRelativeForce(float x, float y, float z, ForceMode mode) =>
            velocity += transform.rotation * new Vector3(x, y, z) * (mode == ForceMode.Impulse ? 1 : Time.fixedDeltaTime);
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
        internal Vector3 Center => transform.position;
        internal virtual Vector3 Half => Vector3.zero;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal float WorldRadius
        {
            get { Vector3 s = transform.lossyScale; return radius * Mathf.Abs(System.Math.Max(s.x, System.Math.Max(s.y, s.z))); }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override Vector3 Half
        {
            get { Vector3 s = Vector3.Scale(transform.lossyScale, size) / 2; return new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)); }
        }
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject => collider.gameObject;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        internal static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        static bool Live(Collider c) => c.enabled && !c.destroyed && c.gameObject.activeInHierarchy;

        internal static void Step()
        {
            float dt = Time.fixedDeltaTime;
            foreach (Rigidbody rb in Engine.objects.ToArray().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Rigidbody>()).ToArray())
            {
                if (rb.isKinematic) continue;
                if (rb.useGravity) rb.velocity += gravity * dt;
                rb.transform.position += rb.velocity * dt;
            }

            Collider[] all = Engine.objects.ToArray().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).Where(Live).ToArray();
            Rigidbody[] bodies = all.Select(c => c.attachedRigidbody).ToArray();
            foreach (var pair in contacts.ToArray())
                if (!Live(pair.Item1) || !Live(pair.Item2)) contacts.Remove(pair);
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                {
                    if (bodies[i] == null && bodies[j] == null || bodies[i] == bodies[j]) continue;
                    Collider a = all[i], b = all[j];
                    // Only trigger pairs get a Stay message. Touching solid pairs send nothing
                    // between Enter and Exit, unlike Unity's OnCollisionStay.
                    bool touching = Overlap(a, b), was = contacts.Contains((a, b));
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (touching && !was)
                    {
                        contacts.Add((a, b));
                        Send(a, b, trigger ? "OnTriggerEnter" : "OnCollisionEnter");
                    }
                    else if (touching && trigger) Send(a, b, "OnTriggerStay");
                    else if (!touching && was)
                    {
                        contacts.Remove((a, b));
                        Send(a, b, trigger ? "OnTriggerExit" : "OnCollisionExit");
                    }
                }
        }

        static void Send(Collider a, Collider b, string message)
        {
            bool trigger = message.StartsWith("OnTrigger");
            foreach (var (self, other) in new[] { (a, b), (b, a) })
            {
                if (!Live(self) || !Live(other)) continue;
                object arg = trigger ? (object)other : new Collision { collider = other };
                Engine.Message(self.gameObject, message, arg);
                Rigidbody rb = self.attachedRigidbody;
                if (rb != null && rb.gameObject != self.gameObject) Engine.Message(rb.gameObject, message, arg);
            }
        }

        static bool Overlap(Collider a, Collider b)
        {
            if (a is SphereCollider sa && b is SphereCollider sb)
                return (sa.Center - sb.Center).magnitude <= sa.WorldRadius + sb.WorldRadius;
            if (a is SphereCollider s1) return SphereBox(s1, b);
            if (b is SphereCollider s2) return SphereBox(s2, a);
            Vector3 d = a.Center - b.Center, h = a.Half + b.Half;
            return Mathf.Abs(d.x) <= h.x && Mathf.Abs(d.y) <= h.y && Mathf.Abs(d.z) <= h.z;
        }

        static bool SphereBox(SphereCollider s, Collider box)
        {
            Vector3 c = s.Center, bc = box.Center, h = box.Half;
            Vector3 nearest = new Vector3(Mathf.Clamp(c.x, bc.x - h.x, bc.x + h.x), Mathf.Clamp(c.y, bc.y - h.y, bc.y + h.y), Mathf.Clamp(c.z, bc.z - h.z, bc.z + h.z));
            return (nearest - c).magnitude <= s.WorldRadius;
        }
    }
}
