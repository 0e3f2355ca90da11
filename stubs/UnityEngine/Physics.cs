// Plain stand-in for the Unity engine (not Unity's code): colliders as world-space boxes, bodies
// that move by their velocity, a character controller that moves by what it is told, trigger and
// collision messages on overlapping bounds, and rays cast against those bounds.
//
// What is modelled, and no more:
// - Every collider is its axis-aligned world bounds (a box or sphere turned with its transform is
//   the box around it; a character controller is the upright box around its capsule).
// - Once a frame, before Update, each Rigidbody that is not kinematic moves by its velocity (after
//   adding Physics.gravity * dt when useGravity) and turns by its angularVelocity, minus the axes
//   frozen by its constraints. Nothing bounces, slides or stops it.
// - Then, as in Unity, a pair of colliders makes messages only when one of them moves as a body
//   (it has a Rigidbody on its object or a parent, or it is a CharacterController):
//   OnTriggerEnter/OnTriggerExit(Collider) when either is a trigger, OnCollisionEnter/Exit(Collision)
//   when neither is and one body is not kinematic. Messages go to the MonoBehaviours of both
//   objects (and of the Rigidbody's object when the collider is its child). A pair counts while
//   the bounds overlap, or while a body's path since the last check (the box around where it was
//   and where it is) crossed the other, so that a fast body does not pass through a trigger unseen.
//   Disabled colliders, colliders on inactive or destroyed objects, pairs given to
//   Physics.IgnoreCollision and pairs where one object is inside the other's hierarchy do not
//   count; a pair that stops counting because one side went away gets no exit, as in Unity.
// - CharacterController.Move moves the transform by the motion. Solid colliders (not triggers)
//   that its path touches are reported to OnControllerColliderHit and in the returned flags; the
//   only blocking is vertical: moving down from above onto a solid collider stops on its top,
//   which sets CollisionFlags.Below. Sideways motion is never blocked.
// - Physics.Raycast tests the ray against those bounds; a ray that starts inside a collider does
//   not hit that collider.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public virtual Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }

        /// <summary>The Rigidbody on this object or the nearest parent, as Unity attaches it.</summary>
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

        /// <summary>The world box around a local box of the transform, turned and scaled.</summary>
        internal static Bounds WorldBox(Transform t, Vector3 center, Vector3 size)
        {
            Vector3 h = size * 0.5f;
            Bounds b = new Bounds(t.TransformPoint(center), Vector3.zero);
            for (int i = 0; i < 8; i++)
                b.Encapsulate(t.TransformPoint(center + new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z)));
            return b;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        public override Bounds bounds { get { return WorldBox(transform, center, size); } }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
                return new Bounds(transform.TransformPoint(center), Vector3.one * (2f * r));
            }
        }
    }

    [Flags]
    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    /// <summary>What CharacterController.Move sends to OnControllerColliderHit.</summary>
    public class ControllerColliderHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
    }

    /// <summary>A capsule that moves only when told to (see the top of this file).</summary>
    public class CharacterController : Collider
    {
        const float Skin = 0.01f;
        public Vector3 center;
        public float height = 2f;
        public float radius = 0.5f;

        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.z));
                float h = Mathf.Max(height * Mathf.Abs(s.y), 2f * r);
                return new Bounds(transform.TransformPoint(center), new Vector3(2f * r, h, 2f * r));
            }
        }

        public CollisionFlags Move(Vector3 motion)
        {
            if (!PhysicsWorld.Live(this)) return CollisionFlags.None;
            Bounds start = bounds;
            transform.position += motion;
            Bounds end = bounds;
            CollisionFlags flags = CollisionFlags.None;
            List<ControllerColliderHit> hits = new List<ControllerColliderHit>();
            Bounds path = start;
            path.Encapsulate(end);
            foreach (Collider c in PhysicsWorld.Colliders())
            {
                if (c == this || c.isTrigger || PhysicsWorld.Related(this, c) || PhysicsWorld.Ignored(this, c)) continue;
                Bounds b = c.bounds;
                b.extents += Vector3.one * Skin;
                if (!b.Intersects(path)) continue;
                float top = c.bounds.max.y;
                Vector3 point, normal;
                if (motion.y < 0f && start.min.y >= top - Skin && end.min.y < top && Across(end, b))
                {
                    // Landing: the controller stops on the collider's top.
                    transform.position += new Vector3(0f, top - end.min.y, 0f);
                    end = bounds;
                    point = new Vector3(end.center.x, top, end.center.z);
                    normal = Vector3.up;
                }
                else
                {
                    point = Closest(c.bounds, end.center);
                    normal = (end.center - point).normalized;
                    if (normal == Vector3.zero) normal = motion == Vector3.zero ? Vector3.up : -motion.normalized;
                }
                flags |= normal.y > 0.7f ? CollisionFlags.Below : normal.y < -0.7f ? CollisionFlags.Above : CollisionFlags.Sides;
                hits.Add(new ControllerColliderHit { collider = c, point = point, normal = normal });
            }
            path.Encapsulate(end);
            PhysicsWorld.Sweep(this, path);
            foreach (ControllerColliderHit hit in hits)
                if (!destroyed && gameObject != null) gameObject.SendMessage("OnControllerColliderHit", hit, SendMessageOptions.DontRequireReceiver);
            return flags;
        }

        static bool Across(Bounds a, Bounds b)
        {
            return a.min.x <= b.max.x && a.max.x >= b.min.x && a.min.z <= b.max.z && a.max.z >= b.min.z;
        }

        static Vector3 Closest(Bounds b, Vector3 p)
        {
            Vector3 lo = b.min, hi = b.max;
            return new Vector3(Mathf.Clamp(p.x, lo.x, hi.x), Mathf.Clamp(p.y, lo.y, hi.y), Mathf.Clamp(p.z, lo.z, hi.z));
        }
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
        FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }

    /// <summary>A body that moves by its velocity each frame unless kinematic (see the top of this file).</summary>
    public class Rigidbody : Component
    {
        const float MaxAngularVelocity = 7f; // Unity's default limit, in radians per second
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public RigidbodyConstraints constraints;
        public bool isKinematic;
        public bool useGravity = true;

        internal void Step(float dt)
        {
            if (isKinematic || dt <= 0f) return;
            if (useGravity) velocity += Physics.gravity * dt;
            velocity = Free(velocity, (int)constraints >> 1);
            angularVelocity = Vector3.ClampMagnitude(Free(angularVelocity, (int)constraints >> 4), MaxAngularVelocity);
            transform.position += velocity * dt;
            float speed = angularVelocity.magnitude;
            if (speed > 0f) transform.rotation = Quaternion.AngleAxis(speed * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
        }

        static Vector3 Free(Vector3 v, int frozen)
        {
            if ((frozen & 1) != 0) v.x = 0f;
            if ((frozen & 2) != 0) v.y = 0f;
            if ((frozen & 4) != 0) v.z = 0f;
            return v;
        }
    }

    /// <summary>What OnCollisionEnter/Exit receive: the other collider.</summary>
    public class Collision
    {
        public Collider collider { get; internal set; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        /// <summary>The nearest collider bounds on the ray within maxDistance, in the layers of the mask.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            Vector3 dir = direction.normalized;
            if (dir == Vector3.zero) return false;
            bool found = false;
            float best = maxDistance;
            foreach (Collider c in PhysicsWorld.Colliders())
            {
                if ((layerMask & (1 << (c.gameObject.layer & 31))) == 0) continue;
                Bounds b = c.bounds;
                if (b.Contains(origin)) continue;
                float t;
                Vector3 n;
                if (!RayBox(origin, dir, b, out t, out n) || t > best) continue;
                best = t;
                found = true;
                hitInfo = new RaycastHit { point = origin + dir * t, normal = n };
            }
            return found;
        }

        static bool RayBox(Vector3 o, Vector3 d, Bounds b, out float t, out Vector3 normal)
        {
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            normal = Vector3.zero;
            t = 0f;
            Vector3 lo = b.min, hi = b.max;
            for (int i = 0; i < 3; i++)
            {
                if (Mathf.Abs(d[i]) < 1e-9f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) return false;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
                if (t1 > near)
                {
                    near = t1;
                    normal = Vector3.zero;
                    normal[i] = d[i] > 0f ? -1f : 1f;
                }
                if (t2 < far) far = t2;
                if (near > far || far < 0f) return false;
            }
            if (near < 0f) return false;
            t = near;
            return true;
        }

        public static void IgnoreCollision(Collider collider1, Collider collider2) { IgnoreCollision(collider1, collider2, true); }
        public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore)
        {
            if (collider1 == null || collider2 == null) return;
            PhysicsWorld.SetIgnored(collider1, collider2, ignore);
        }
    }

    /// <summary>The engine side of the plain physics: bodies step, pairs are found, messages sent.</summary>
    internal static class PhysicsWorld
    {
        class Contact { public Collider a, b; public bool trigger; }

        static Dictionary<long, Contact> contacts = new Dictionary<long, Contact>();
        static readonly HashSet<long> ignored = new HashSet<long>();
        static readonly Dictionary<Collider, Bounds> swept = new Dictionary<Collider, Bounds>();

        static long Key(Collider a, Collider b)
        {
            int x = a.instanceId, y = b.instanceId;
            if (x > y) { int s = x; x = y; y = s; }
            return ((long)x << 32) | (uint)y;
        }

        internal static bool Live(Collider c)
        {
            return !c.destroyed && c.enabled && c.gameObject != null && c.gameObject.activeInHierarchy;
        }

        static List<Collider> frameColliders = new List<Collider>();
        static int collidersFrame = -1;

        /// <summary>The live colliders; the scene's colliders are gathered once a frame.</summary>
        internal static List<Collider> Colliders()
        {
            if (collidersFrame != Time.frameCount)
            {
                collidersFrame = Time.frameCount;
                frameColliders = new List<Collider>();
                foreach (GameObject go in Engine.Live())
                    foreach (Component c in go.components)
                        if (c is Collider col) frameColliders.Add(col);
            }
            return frameColliders.FindAll(Live);
        }

        internal static void SetIgnored(Collider a, Collider b, bool ignore)
        {
            if (ignore) ignored.Add(Key(a, b)); else ignored.Remove(Key(a, b));
        }
        internal static bool Ignored(Collider a, Collider b) { return ignored.Contains(Key(a, b)); }

        /// <summary>One object is the other or inside its hierarchy: parts of one body.</summary>
        internal static bool Related(Collider a, Collider b)
        {
            return a.transform.IsChildOf(b.transform) || b.transform.IsChildOf(a.transform);
        }

        /// <summary>Remembers the box a collider passed through since the last check.</summary>
        internal static void Sweep(Collider c, Bounds path)
        {
            Bounds b;
            if (swept.TryGetValue(c, out b)) { b.Encapsulate(path); swept[c] = b; }
            else swept[c] = path;
        }

        internal static void Clear()
        {
            contacts.Clear();
            ignored.Clear();
            swept.Clear();
        }

        /// <summary>Moves the bodies, then sends the enter and exit messages of the pairs that changed.</summary>
        internal static void Step(float dt)
        {
            List<Collider> all = new List<Collider>();
            List<Rigidbody> bodies = new List<Rigidbody>();
            foreach (GameObject go in Engine.Live())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    if (c.destroyed) continue;
                    if (c is Collider col && col.enabled) all.Add(col);
                    else if (c is Rigidbody r) bodies.Add(r);
                }
            }
            Dictionary<Collider, Rigidbody> bodyOf = new Dictionary<Collider, Rigidbody>();
            foreach (Collider c in all) bodyOf[c] = bodies.Count == 0 ? null : c.attachedRigidbody;

            foreach (Rigidbody r in bodies)
            {
                if (r.destroyed || r.isKinematic || !r.gameObject.activeInHierarchy) continue;
                List<Collider> own = all.FindAll(c => bodyOf[c] == (object)r);
                Bounds[] before = own.ConvertAll(c => c.bounds).ToArray();
                r.Step(dt);
                for (int i = 0; i < own.Count; i++) { Bounds b = before[i]; b.Encapsulate(own[i].bounds); Sweep(own[i], b); }
            }

            // Where each collider is, grown by the path it swept since the last step.
            Dictionary<Collider, Bounds> reach = new Dictionary<Collider, Bounds>();
            Func<Collider, Bounds> Reach = c =>
            {
                Bounds b, path;
                if (reach.TryGetValue(c, out b)) return b;
                b = c.bounds;
                if (swept.TryGetValue(c, out path)) b.Encapsulate(path);
                return reach[c] = b;
            };

            Dictionary<long, Contact> now = new Dictionary<long, Contact>();
            foreach (Collider a in all)
            {
                if (!(a is CharacterController) && bodyOf[a] == null) continue;
                foreach (Collider b in all)
                {
                    if (a == (object)b) continue;
                    long key = Key(a, b);
                    if (now.ContainsKey(key) || ignored.Contains(key)) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (!trigger && !Dynamic(bodyOf[a]) && !Dynamic(bodyOf[b])) continue;
                    if (!Reach(a).Intersects(Reach(b)) || Related(a, b)) continue;
                    now[key] = new Contact { a = a, b = b, trigger = trigger };
                }
            }
            swept.Clear();

            List<KeyValuePair<string, Contact>> events = new List<KeyValuePair<string, Contact>>();
            foreach (KeyValuePair<long, Contact> p in contacts)
                if (!now.ContainsKey(p.Key) && Live(p.Value.a) && Live(p.Value.b))
                    events.Add(new KeyValuePair<string, Contact>(p.Value.trigger ? "OnTriggerExit" : "OnCollisionExit", p.Value));
            foreach (KeyValuePair<long, Contact> p in now)
                if (!contacts.ContainsKey(p.Key))
                    events.Add(new KeyValuePair<string, Contact>(p.Value.trigger ? "OnTriggerEnter" : "OnCollisionEnter", p.Value));
            contacts = now;

            foreach (KeyValuePair<string, Contact> e in events)
            {
                Contact c = e.Value;
                if (!Live(c.a) || !Live(c.b)) continue;
                Send(c.a, e.Key, c.b, c.trigger);
                if (!Live(c.a) || !Live(c.b)) continue;
                Send(c.b, e.Key, c.a, c.trigger);
            }
        }

        static bool Dynamic(Rigidbody r) { return r != null && !r.isKinematic; }

        static void Send(Collider self, string message, Collider other, bool trigger)
        {
            object arg = trigger ? (object)other : new Collision { collider = other };
            GameObject go = self.gameObject;
            go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
            Rigidbody r = self.attachedRigidbody;
            if (r != null && r.gameObject != go && !r.destroyed && r.gameObject.activeInHierarchy)
                r.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
        }
    }
}
