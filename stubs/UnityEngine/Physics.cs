// A plain stand-in for the game engine, which is not here: boxes, bodies, contacts and rays.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64
    }

    public struct Bounds
    {
        public Vector3 center, size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
        public Vector3 extents => size * 0.5f;
        public Vector3 min => center - extents;
        public Vector3 max => center + extents;
        public bool Contains(Vector3 p) =>
            p.x > min.x && p.x < max.x && p.y > min.y && p.y < max.y && p.z > min.z && p.z < max.z;
        public bool Intersects(Bounds b) =>
            min.x <= b.max.x && max.x >= b.min.x && min.y <= b.max.y && max.y >= b.min.y && min.z <= b.max.z && max.z >= b.min.z;
        public Vector3 ClosestPoint(Vector3 p) => Vector3.Min(Vector3.Max(p, min), max);
    }

    public class PhysicMaterial
    {
        public float dynamicFriction = 0.6f;
        public float staticFriction = 0.6f;
    }

    public class Collider : Component
    {
        public bool isTrigger;
        public PhysicMaterial material = new PhysicMaterial();
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
        public Rigidbody attachedRigidbody => GetComponentInParentAny<Rigidbody>();
        internal bool live => this && gameObject.inScene && gameObject.activeInHierarchy;

        T GetComponentInParentAny<T>() where T : Component
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c) return c;
            }
            return null;
        }

        internal override void Cloned(Dictionary<Object, Object> map) =>
            material = new PhysicMaterial { dynamicFriction = material.dynamicFriction, staticFriction = material.staticFriction };
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
        /// <summary>The axis-aligned box in world space; rotation is ignored.</summary>
        public override Bounds bounds
        {
            // Unity's bounds of a rotated box grow to enclose it. A rotated box here is therefore
            // smaller and can miss overlaps and rays that Unity would report.
            get
            {
                Vector3 s = transform.localScale;
                for (Transform p = transform.parent; p != null; p = p.parent) s = Vector3.Scale(s, p.localScale);
                Vector3 world = Vector3.Scale(size, s);
                return new Bounds(transform.TransformPoint(center), new Vector3(Math.Abs(world.x), Math.Abs(world.y), Math.Abs(world.z)));
            }
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float drag;
        public float mass = 1f;
        public bool useGravity = true;
        public bool isKinematic;
        public RigidbodyConstraints constraints;
        internal Vector3 pendingVelocity;

        public Vector3 position { get => transform.position; set => transform.position = value; }

        public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);
        public void AddForce(Vector3 force, ForceMode mode)
        {
            // Force and Acceleration are scaled by Time.deltaTime at the moment of the call, not
            // by the step dt that Simulate later uses. Unity scales them by the physics step.
            float dt = Time.deltaTime;
            switch (mode)
            {
                case ForceMode.Force: pendingVelocity += force / mass * dt; break;
                case ForceMode.Acceleration: pendingVelocity += force * dt; break;
                case ForceMode.Impulse: pendingVelocity += force / mass; break;
                case ForceMode.VelocityChange: pendingVelocity += force; break;
            }
        }

        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
        {
            float distance = (position - explosionPosition).magnitude;
            if (explosionRadius > 0 && distance > explosionRadius) return;
            float falloff = explosionRadius > 0 ? 1f - distance / explosionRadius : 1f;
            Vector3 direction = (position - (explosionPosition - Vector3.up * upwardsModifier)).normalized;
            AddForce(direction * explosionForce * falloff);
        }

        internal Vector3 Freeze(Vector3 v)
        {
            if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0;
            if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0;
            if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0;
            return v;
        }
    }

    public struct ContactPoint
    {
        public Vector3 point;
        public Vector3 normal;
    }

    public class Collision
    {
        public Collider collider;
        public ContactPoint[] contacts;
        public GameObject gameObject => collider.gameObject;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~4;
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static HashSet<(Collider, Collider)> lastTriggers = new HashSet<(Collider, Collider)>();
        static Dictionary<(Collider, Collider), ContactPoint> lastContacts = new Dictionary<(Collider, Collider), ContactPoint>();

        internal static void Clear()
        {
            lastTriggers.Clear();
            lastContacts.Clear();
        }

        static List<Collider> Colliders() =>
            Engine.components.OfType<Collider>().Where(c => c.live).ToList();

        /// <summary>One physics step: forces, gravity, drag, moves, push-outs, then trigger and collision messages.</summary>
        internal static void Simulate(float dt)
        {
            var bodies = Engine.components.OfType<Rigidbody>().Where(b => b && b.gameObject.inScene && b.gameObject.activeInHierarchy).ToList();
            foreach (Rigidbody b in bodies)
            {
                Vector3 pending = b.pendingVelocity;
                b.pendingVelocity = Vector3.zero;
                if (b.isKinematic) continue;
                Vector3 v = b.velocity + pending;
                if (b.useGravity) v += gravity * dt;
                v *= 1f / (1f + b.drag * dt);
                b.velocity = b.Freeze(v);
                b.position += b.velocity * dt;
            }

            List<Collider> colliders = Colliders();
            var contacts = new Dictionary<(Collider, Collider), ContactPoint>();
            var triggers = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], c = colliders[j];
                    Rigidbody ra = a.attachedRigidbody, rc = c.attachedRigidbody;
                    if (ra == null && rc == null || ra != null && ra == rc) continue;
                    if (!a.live || !c.live || !a.bounds.Intersects(c.bounds)) continue;
                    // Some pairs have no free body: two kinematic bodies, or one kinematic body
                    // and one collider with no body. Such a pair still gets collision messages
                    // here, with nothing moved. Unity sends collision messages only when a
                    // non-kinematic rigidbody is involved.
                    if (a.isTrigger || c.isTrigger) triggers.Add((a, c));
                    else contacts[(a, c)] = PushOut(a, ra, c, rc);
                }
            }

            foreach (var p in triggers)
                Pair(p.Item1, p.Item2, lastTriggers.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter", null);
            foreach (var p in lastTriggers.Where(p => !triggers.Contains(p)).ToList())
                if (p.Item1.live && p.Item2.live) Pair(p.Item1, p.Item2, "OnTriggerExit", null);
            foreach (var p in contacts)
                Pair(p.Key.Item1, p.Key.Item2, lastContacts.ContainsKey(p.Key) ? "OnCollisionStay" : "OnCollisionEnter", p.Value);
            foreach (var p in lastContacts.Where(p => !contacts.ContainsKey(p.Key)).ToList())
                if (p.Key.Item1.live && p.Key.Item2.live) Pair(p.Key.Item1, p.Key.Item2, "OnCollisionExit", p.Value);
            lastTriggers = triggers;
            lastContacts = contacts;
        }

        /// <summary>Pushes the moving side out along the axis of least overlap; it loses its velocity into the other.</summary>
        static ContactPoint PushOut(Collider a, Rigidbody ra, Collider c, Rigidbody rc)
        {
            Bounds ba = a.bounds, bc = c.bounds;
            Vector3 overlap = Vector3.Min(ba.max, bc.max) - Vector3.Max(ba.min, bc.min);
            int axis = overlap.x <= overlap.y && overlap.x <= overlap.z ? 0 : overlap.y <= overlap.z ? 1 : 2;
            float sign = ba.center[axis] >= bc.center[axis] ? 1f : -1f;
            var normal = Vector3.zero;
            normal[axis] = sign;
            bool movesA = ra != null && !ra.isKinematic, movesC = rc != null && !rc.isKinematic;
            float share = movesA && movesC ? 0.5f : 1f;
            if (movesA) Separate(ra, normal * overlap[axis] * share);
            if (movesC) Separate(rc, -normal * overlap[axis] * share);
            if (axis == 1) Tilt(sign > 0 ? rc : ra, sign * (ba.center.z - bc.center.z));
            Vector3 point = (Vector3.Max(ba.min, bc.min) + Vector3.Min(ba.max, bc.max)) * 0.5f;
            return new ContactPoint { point = point, normal = normal };
        }

        static void Separate(Rigidbody body, Vector3 push)
        {
            push = body.Freeze(push);
            body.position += push;
            Vector3 n = push.normalized;
            float into = Vector3.Dot(body.velocity, n);
            if (into < 0) body.velocity -= n * into;
        }

        /// <summary>A free body that another rests on turns about its x axis, 10 degrees a second per unit the other sits off its centre in z.</summary>
        static void Tilt(Rigidbody lower, float offsetZ)
        {
            if (lower == null || lower.isKinematic || (lower.constraints & RigidbodyConstraints.FreezeRotationX) != 0) return;
            lower.transform.rotation *= Quaternion.Euler(10f * offsetZ * Time.deltaTime, 0, 0);
        }

        /// <summary>Sends the message to both objects, and to a body's object when the collider sits on a child.</summary>
        static void Pair(Collider a, Collider c, string message, ContactPoint? contact)
        {
            Deliver(a, c, message, contact);
            if (a.live && c.live) Deliver(c, a, message, contact.HasValue ? new ContactPoint { point = contact.Value.point, normal = -contact.Value.normal } : (ContactPoint?)null);
        }

        static void Deliver(Collider self, Collider other, string message, ContactPoint? contact)
        {
            object arg = contact.HasValue ? new Collision { collider = other, contacts = new[] { contact.Value } } : (object)other;
            Engine.Send(self.gameObject, message, arg);
            Rigidbody body = self.attachedRigidbody;
            if (body != null && body.gameObject != self.gameObject) Engine.Send(body.gameObject, message, arg);
        }

        static bool Hit(Collider c, Ray ray, float maxDistance, out RaycastHit hit)
        {
            hit = default;
            // Every collider is tested as its axis-aligned bounds. For a BoxCollider that is its
            // box; for any other collider it is a zero-size box at its position. Unity instead
            // tests each collider's actual shape.
            Bounds b = c.bounds;
            if (b.Contains(ray.origin)) return false;
            float tmin = 0, tmax = maxDistance;
            for (int i = 0; i < 3; i++)
            {
                float o = ray.origin[i], d = ray.direction[i];
                if (Math.Abs(d) < 1e-8f)
                {
                    if (o < b.min[i] || o > b.max[i]) return false;
                    continue;
                }
                float t1 = (b.min[i] - o) / d, t2 = (b.max[i] - o) / d;
                float near = Math.Min(t1, t2), far = Math.Max(t1, t2);
                tmin = Math.Max(tmin, near);
                tmax = Math.Min(tmax, far);
                if (tmin > tmax) return false;
            }
            hit = new RaycastHit { collider = c, distance = tmin, point = ray.origin + ray.direction * tmin };
            return true;
        }

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask)
        {
            var hits = new List<RaycastHit>();
            foreach (Collider c in Colliders())
                if ((layerMask & (1 << c.gameObject.layer)) != 0 && Hit(c, ray, maxDistance, out RaycastHit h)) hits.Add(h);
            // Hits come back sorted nearest first, while Unity's RaycastAll gives them in no set
            // order. Raycast below relies on this order to take the nearest hit.
            return hits.OrderBy(h => h.distance).ToArray();
        }
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance) =>
            RaycastAll(new Ray(origin, direction), maxDistance, DefaultRaycastLayers);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            RaycastHit[] hits = RaycastAll(ray, maxDistance, layerMask);
            hitInfo = hits.FirstOrDefault();
            return hits.Length > 0;
        }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) =>
            RaycastAll(new Ray(origin, direction), maxDistance, DefaultRaycastLayers).Length > 0;

        public static Collider[] OverlapSphere(Vector3 position, float radius) =>
            Colliders().Where(c => (c.bounds.ClosestPoint(position) - position).magnitude <= radius).ToArray();
    }
}
