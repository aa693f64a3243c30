// Stand-in for the Unity engine's physics, on axis-aligned boxes: colliders, triggers, raycasts,
// overlap spheres, CharacterController.isGrounded and Rigidbody forces.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Collider : Behaviour
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        public bool isTrigger;

        internal bool InWorld => enabled && !destroyed && gameObject.activeInHierarchy;
        /// <summary>
        /// Boxes stay aligned to the world axes and ignore rotation, unlike Unity's BoxCollider.
        /// </summary>
        internal Vector3 Center => transform.position + Vector3.Scale(center, Scale);
        internal Vector3 Extents => Vector3.Scale(size, Scale) / 2;
        Vector3 Scale
        {
            get
            {
                var s = transform.lossyScale;
                return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
            }
        }
        internal float Min(int axis) => Get(Center, axis) - Get(Extents, axis);
        internal float Max(int axis) => Get(Center, axis) + Get(Extents, axis);
        internal static float Get(Vector3 v, int axis) => axis == 0 ? v.x : axis == 1 ? v.y : v.z;
        internal bool Contains(Vector3 p) => Enumerable.Range(0, 3).All(a => Get(p, a) > Min(a) && Get(p, a) < Max(a));
        internal bool Overlaps(Collider o) => Enumerable.Range(0, 3).All(a => Min(a) < o.Max(a) && o.Min(a) < Max(a));
    }

    public class CharacterController : Collider
    {
        /// <summary>A solid box lies just under the bottom.</summary>
        public bool isGrounded => GapBelow() <= 0.01f;

        internal float GapBelow()
        {
            float bottom = Min(1), gap = float.PositiveInfinity;
            foreach (var c in Physics.Colliders().Where(c => c != this && !c.isTrigger && c.Max(1) <= bottom + 0.01f))
                if (c.Min(0) < Max(0) && Min(0) < c.Max(0) && c.Min(2) < Max(2) && Min(2) < c.Max(2))
                    gap = Math.Min(gap, bottom - c.Max(1));
            return gap;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
        public Vector3 point;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public float mass = 1f;
        public bool useGravity = true;

        static Vector3 Change(Vector3 f, float mass, ForceMode mode) =>
            mode == ForceMode.Force ? f / mass * Time.fixedDeltaTime : mode == ForceMode.Impulse ? f / mass
            : mode == ForceMode.Acceleration ? f * Time.fixedDeltaTime : f;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) => velocity += Change(force, mass, mode);
        public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) => AddForce(new Vector3(x, y, z), mode);
        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) => angularVelocity += Change(torque, mass, mode);
        public void AddTorque(float x, float y, float z, ForceMode mode = ForceMode.Force) => AddTorque(new Vector3(x, y, z), mode);

        /// <summary>Pushes away from the blast, weaker toward the radius; nothing beyond it.</summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
        {
            float distance = Vector3.Distance(transform.position, explosionPosition);
            if (distance > explosionRadius) return;
            var from = explosionPosition - Vector3.up * upwardsModifier;
            AddForce((transform.position - from).normalized * explosionForce * (1 - distance / explosionRadius), mode);
        }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        internal static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static IEnumerable<Collider> Colliders() =>
            Engine.objects.SelectMany(g => g.components.OfType<Collider>()).Where(c => c.InWorld).ToList();

        /// <summary>The nearest box the ray meets, skipping boxes that hold its origin.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit { distance = float.PositiveInfinity };
            var d = direction.normalized;
            foreach (var c in Colliders().Where(c => !c.Contains(origin)))
            {
                float near = 0, far = float.PositiveInfinity;
                for (int a = 0; a < 3 && near <= far; a++)
                {
                    float o = Collider.Get(origin, a), v = Collider.Get(d, a);
                    if (Math.Abs(v) < 1e-7f) { if (o < c.Min(a) || o > c.Max(a)) near = far + 1; continue; }
                    float t1 = (c.Min(a) - o) / v, t2 = (c.Max(a) - o) / v;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far && near < hitInfo.distance)
                    hitInfo = new RaycastHit { collider = c, distance = near, point = origin + d * near };
            }
            return hitInfo.collider != null;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius) =>
            Colliders().Where(c =>
            {
                var p = new Vector3(Math.Clamp(position.x, c.Min(0), c.Max(0)), Math.Clamp(position.y, c.Min(1), c.Max(1)), Math.Clamp(position.z, c.Min(2), c.Max(2)));
                return Vector3.Distance(p, position) <= radius;
            }).ToArray();

        /// <summary>Moves the bodies, then sends OnTriggerEnter/OnTriggerExit for boxes that began or stopped overlapping.</summary>
        internal static void Step()
        {
            foreach (var body in Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody>()).ToList())
            {
                if (body.useGravity) body.velocity += gravity * Time.deltaTime;
                // Bodies pass through solid boxes, since nothing here stops them.
                body.transform.position += body.velocity * Time.deltaTime;
                body.transform.rotation = Quaternion.Euler(body.angularVelocity * Mathf.Rad2Deg * Time.deltaTime) * body.transform.rotation;
            }
            var all = Colliders().ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                    if ((all[i].isTrigger || all[j].isTrigger) && Engine.Root(all[i]) != Engine.Root(all[j]) && all[i].Overlaps(all[j]))
                        now.Add((all[i], all[j]));
            foreach (var (a, b) in now.Where(p => !touching.Contains(p)).ToList()) Tell(a, b, "OnTriggerEnter");
            foreach (var (a, b) in touching.Where(p => !now.Contains(p) && p.Item1.InWorld && p.Item2.InWorld).ToList()) Tell(a, b, "OnTriggerExit");
            touching.Clear();
            touching.UnionWith(now);
        }

        static void Tell(Collider a, Collider b, string message)
        {
            foreach (var mb in a.gameObject.components.OfType<MonoBehaviour>().Where(m => m.awoken).ToList()) Engine.Send(mb, message, b);
            foreach (var mb in b.gameObject.components.OfType<MonoBehaviour>().Where(m => m.awoken).ToList()) Engine.Send(mb, message, a);
        }
    }
}
