// Part of the stand-in for the Unity engine: plain physics on axis-aligned collider bounds (triggers, controller moves, raycasts).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Bounds
    {
        private Vector3 m_Center;
        private Vector3 m_Extents;

        public Bounds(Vector3 center, Vector3 size)
        {
            m_Center = center;
            m_Extents = size * 0.5f;
        }

        public Vector3 size
        {
            get { return m_Extents * 2f; }
        }

        public Vector3 min
        {
            get { return m_Center - m_Extents; }
        }

        public Vector3 max
        {
            get { return m_Center + m_Extents; }
        }

        public bool Contains(Vector3 point)
        {
            Vector3 lo = min, hi = max;
            return point.x >= lo.x && point.x <= hi.x && point.y >= lo.y && point.y <= hi.y && point.z >= lo.z && point.z <= hi.z;
        }

        public bool Intersects(Bounds other)
        {
            Vector3 lo = min, hi = max, olo = other.min, ohi = other.max;
            return lo.x <= ohi.x && hi.x >= olo.x && lo.y <= ohi.y && hi.y >= olo.y && lo.z <= ohi.z && hi.z >= olo.z;
        }
    }

    public struct Ray
    {
        private Vector3 m_Origin;
        private Vector3 m_Direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            m_Origin = origin;
            m_Direction = direction.normalized;
        }

        public Vector3 origin
        {
            get { return m_Origin; }
        }

        public Vector3 direction
        {
            get { return m_Direction; }
        }
    }

    public struct RaycastHit
    {
        internal Collider m_Collider;
        internal Vector3 m_Point;
        internal float m_Distance;

        public Collider collider
        {
            get { return m_Collider; }
        }

        public Vector3 point
        {
            get { return m_Point; }
        }
    }

    [Flags]
    public enum CollisionFlags
    {
        None = 0,
        CollidedSides = 1,
        CollidedAbove = 2,
        CollidedBelow = 4,
    }

    public class Collider : Component
    {
        [SerializeField]
        private bool m_Enabled = true;
        [SerializeField]
        private bool m_IsTrigger;

        /// <summary>Turning a collider off forgets its IgnoreCollision pairs, as in Unity.</summary>
        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                m_Enabled = value;
                if (!value)
                    Physics.Forget(this);
            }
        }

        public bool isTrigger
        {
            get { return m_IsTrigger; }
            set { m_IsTrigger = value; }
        }

        /// <summary>The world box around the collider's local box, through the transform.</summary>
        public Bounds bounds
        {
            get
            {
                Vector3 c, s;
                LocalBox(out c, out s);
                Vector3 lo = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), hi = -lo;
                for (int i = 0; i < 8; i++)
                {
                    Vector3 corner = new Vector3((i & 1) == 0 ? -0.5f : 0.5f, (i & 2) == 0 ? -0.5f : 0.5f, (i & 4) == 0 ? -0.5f : 0.5f);
                    Vector3 p = transform.TransformPoint(c + Vector3.Scale(corner, s));
                    lo = new Vector3(Math.Min(lo.x, p.x), Math.Min(lo.y, p.y), Math.Min(lo.z, p.z));
                    hi = new Vector3(Math.Max(hi.x, p.x), Math.Max(hi.y, p.y), Math.Max(hi.z, p.z));
                }
                return new Bounds((lo + hi) * 0.5f, hi - lo);
            }
        }

        /// <summary>Centre and size of the collider's box in local space.</summary>
        internal virtual void LocalBox(out Vector3 center, out Vector3 size)
        {
            center = Vector3.zero;
            size = Vector3.one;
        }

        internal bool Live
        {
            get { return !destroyed && m_Enabled && go.activeInHierarchy; }
        }

        internal override void Deactivate()
        {
            Physics.Forget(this);
        }
    }

    public class BoxCollider : Collider
    {
        [SerializeField]
        private Vector3 m_Center = Vector3.zero;
        [SerializeField]
        private Vector3 m_Size = Vector3.one;

        public Vector3 center
        {
            get { return m_Center; }
            set { m_Center = value; }
        }

        public Vector3 size
        {
            get { return m_Size; }
            set { m_Size = value; }
        }

        internal override void LocalBox(out Vector3 center, out Vector3 size)
        {
            center = m_Center;
            size = m_Size;
        }
    }

    public class SphereCollider : Collider
    {
        [SerializeField]
        private Vector3 m_Center = Vector3.zero;
        [SerializeField]
        private float m_Radius = 0.5f;

        /// <summary>
        /// The sphere is treated as its cube of side 2 × radius, so a radius of 0.5 gives a 1 × 1 ×
        /// 1 box. Moves, contacts and raycasts can therefore meet its corners, which Unity's true
        /// sphere test misses.
        /// </summary>
        internal override void LocalBox(out Vector3 center, out Vector3 size)
        {
            center = m_Center;
            size = Vector3.one * (2f * m_Radius);
        }
    }

    public class ControllerColliderHit
    {
        internal ControllerColliderHit(Collider collider)
        {
            this.collider = collider;
        }

        public Collider collider { get; private set; }

        public GameObject gameObject
        {
            get { return collider.gameObject; }
        }
    }

    public class Collision
    {
        internal Collision(Collider collider)
        {
            this.collider = collider;
        }

        public Collider collider { get; private set; }

        public GameObject gameObject
        {
            get { return collider.gameObject; }
        }

        public Transform transform
        {
            get { return collider.transform; }
        }
    }

    /// <summary>
    /// A capsule that moves only through Move: it stands on what is under it (or on the ground
    /// plane y = 0, in place of the missing road art), steps up 0.3 at most, stops at what it
    /// walks into, and reports the triggers it enters and leaves.
    /// </summary>
    public class CharacterController : Collider
    {
        private const float Skin = 0.01f;
        private const float StepOffset = 0.3f;

        [SerializeField]
        private Vector3 m_Center = Vector3.zero;
        [SerializeField]
        private float m_Radius = 0.5f;
        [SerializeField]
        private float m_Height = 2f;
        private readonly List<Collider> triggersInside = new List<Collider>();

        public Vector3 center
        {
            get { return m_Center; }
            set { m_Center = value; }
        }

        public float radius
        {
            get { return m_Radius; }
            set { m_Radius = value; }
        }

        public float height
        {
            get { return m_Height; }
            set { m_Height = value; }
        }

        /// <summary>
        /// The capsule is a box here too. A radius of 0.5 and a height of 2 give a 1 × 2 × 1 box,
        /// and the height is raised to 2 × radius if it is smaller. Corners then collide where
        /// Unity's rounded capsule would not.
        /// </summary>
        internal override void LocalBox(out Vector3 center, out Vector3 size)
        {
            center = m_Center;
            size = new Vector3(2f * m_Radius, Math.Max(m_Height, 2f * m_Radius), 2f * m_Radius);
        }

        public CollisionFlags Move(Vector3 motion)
        {
            if (!Live)
                return CollisionFlags.None;
            Vector3 start = transform.position;
            transform.position = start + motion;

            CollisionFlags flags = CollisionFlags.None;
            List<Collider> hits = new List<Collider>();
            foreach (Collider other in Physics.Candidates(this))
            {
                if (other.isTrigger)
                    continue;
                Bounds me = bounds, it = other.bounds;
                if (me.min.x >= it.max.x || me.max.x <= it.min.x || me.min.z >= it.max.z || me.max.z <= it.min.z)
                    continue;
                float bottom = me.min.y, top = me.max.y;
                if ((bottom - motion.y >= it.max.y - Skin && bottom <= it.max.y + Skin) || (it.max.y > bottom && it.max.y - bottom <= StepOffset))
                {
                    // came down on it, rests on it, or steps up onto it: stand on its top
                    transform.position += new Vector3(0f, it.max.y - bottom, 0f);
                    flags |= CollisionFlags.CollidedBelow;
                }
                else if (top - motion.y <= it.min.y + Skin && top >= it.min.y)
                {
                    transform.position -= new Vector3(0f, top - it.min.y, 0f);
                    flags |= CollisionFlags.CollidedAbove;
                }
                else if (bottom < it.max.y - Skin && top > it.min.y + Skin)
                {
                    // walked into it: the horizontal part of the move is refused
                    Vector3 p = transform.position;
                    // Unity's controller slides along a wall, keeping the part of the motion
                    // parallel to it. Here the whole horizontal step is undone, so a diagonal move
                    // into a wall stops on both axes.
                    transform.position = new Vector3(start.x, p.y, start.z);
                    flags |= CollisionFlags.CollidedSides;
                }
                else
                {
                    continue;
                }
                hits.Add(other);
            }
            if ((flags & CollisionFlags.CollidedBelow) == 0 && bounds.min.y <= Skin && motion.y <= 0f)
            {
                transform.position += new Vector3(0f, -bounds.min.y, 0f);
                flags |= CollisionFlags.CollidedBelow;
            }
            foreach (Collider other in hits)
                gameObject.Deliver("OnControllerColliderHit", new ControllerColliderHit(other));
            UpdateTriggers();
            return flags;
        }

        /// <summary>OnTriggerEnter / OnTriggerExit on both sides for the triggers entered and left.</summary>
        private void UpdateTriggers()
        {
            Bounds me = bounds;
            List<Collider> now = new List<Collider>();
            foreach (Collider other in Physics.Candidates(this))
            {
                if (other.isTrigger && me.Intersects(other.bounds))
                    now.Add(other);
            }
            foreach (Collider left in triggersInside.ToArray())
            {
                if (now.Exists(c => c == (object)left))
                    continue;
                Engine.RemoveRef(triggersInside, left);
                if (left.Live && Live)
                {
                    gameObject.Deliver("OnTriggerExit", left);
                    left.gameObject.Deliver("OnTriggerExit", this);
                }
            }
            foreach (Collider entered in now)
            {
                if (triggersInside.Exists(c => c == (object)entered) || !entered.Live || !Live)
                    continue;
                triggersInside.Add(entered);
                gameObject.Deliver("OnTriggerEnter", entered);
                entered.gameObject.Deliver("OnTriggerEnter", this);
            }
        }
    }

    public class Rigidbody : Component
    {
        [SerializeField]
        private bool m_IsKinematic;
        private Vector3 m_Velocity;

        public bool isKinematic
        {
            get { return m_IsKinematic; }
            set { m_IsKinematic = value; }
        }

        public Vector3 velocity
        {
            get { return m_Velocity; }
            set { m_Velocity = value; }
        }

        /// <summary>Kept as a change of velocity over one physics step of 0.02 s (unit mass).</summary>
        public void AddForce(Vector3 force)
        {
            // Unity applies the force at the next physics step, scaled by Time.fixedDeltaTime and
            // divided by the body's mass. Here the velocity changes at once by force × 0.02, so a
            // force of (0, 0, 50) adds 1 to velocity.z.
            m_Velocity += force * 0.02f;
        }

        /// <summary>The solid colliders this body's collider touches, for OnCollisionEnter.</summary>
        internal readonly List<Collider> touching = new List<Collider>();
    }

    public static class Physics
    {
        private const int DefaultRaycastLayers = ~(1 << 2);
        private static readonly List<KeyValuePair<Collider, Collider>> ignored = new List<KeyValuePair<Collider, Collider>>();

        public static void IgnoreCollision(Collider collider1, Collider collider2)
        {
            if (!Ignored(collider1, collider2))
                ignored.Add(new KeyValuePair<Collider, Collider>(collider1, collider2));
        }

        internal static void Forget(Collider c)
        {
            ignored.RemoveAll(p => p.Key == (object)c || p.Value == (object)c);
        }

        private static bool Ignored(Collider a, Collider b)
        {
            foreach (KeyValuePair<Collider, Collider> p in ignored)
            {
                if ((p.Key == (object)a && p.Value == (object)b) || (p.Key == (object)b && p.Value == (object)a))
                    return true;
            }
            return false;
        }

        /// <summary>The live colliders a mover can meet: not its own object's or its children's, not ignored.</summary>
        internal static List<Collider> Candidates(Collider mover)
        {
            List<Collider> list = new List<Collider>();
            foreach (Collider c in Engine.colliders.ToArray())
            {
                if (c == (object)mover || !c.Live || Ignored(c, mover))
                    continue;
                Transform t = c.transform;
                while (t != null && t != (object)mover.transform)
                    t = t.parent;
                if (t == null)
                    list.Add(c);
            }
            return list;
        }

        /// <summary>
        /// One physics step before the scripts' Update: each non-kinematic Rigidbody moves by its
        /// velocity (no gravity, drag or bounce), and when its solid collider starts to touch
        /// another solid collider both objects get OnCollisionEnter.
        /// </summary>
        internal static void Step(float deltaTime)
        {
            foreach (Collider mover in Engine.colliders.ToArray())
            {
                Rigidbody body = mover.Live ? mover.GetComponent<Rigidbody>() : null;
                if (body == null || body.isKinematic || mover.isTrigger)
                    continue;
                // Bodies simply move through each other here: nothing pushes overlapping colliders
                // apart, as Unity's solver does. Only OnCollisionEnter is sent, never
                // OnCollisionStay or OnCollisionExit.
                mover.transform.position += body.velocity * deltaTime;
                Bounds me = mover.bounds;
                foreach (Collider other in Candidates(mover))
                {
                    bool touches = !other.isTrigger && me.Intersects(other.bounds);
                    bool touched = body.touching.Exists(c => c == (object)other);
                    if (!touches && touched)
                        Engine.RemoveRef(body.touching, other);
                    if (!touches || touched)
                        continue;
                    body.touching.Add(other);
                    mover.gameObject.Deliver("OnCollisionEnter", new Collision(other));
                    if (mover.Live && other.Live)
                        other.gameObject.Deliver("OnCollisionEnter", new Collision(mover));
                    if (!mover.Live)
                        break;
                }
            }
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, distance, DefaultRaycastLayers);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
        {
            RaycastHit[] hits = Cast(origin, direction, distance, layerMask);
            hitInfo = hits.Length > 0 ? hits[0] : default(RaycastHit);
            return hits.Length > 0;
        }

        public static RaycastHit[] RaycastAll(Ray ray, float distance)
        {
            return Cast(ray.origin, ray.direction, distance, DefaultRaycastLayers);
        }

        /// <summary>
        /// Slab test of the ray against each live collider's bounds, nearest first; a box the ray
        /// starts in is not hit.
        /// </summary>
        private static RaycastHit[] Cast(Vector3 origin, Vector3 direction, float distance, int layerMask)
        {
            Vector3 dir = direction.normalized;
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Collider c in Engine.colliders.ToArray())
            {
                if (!c.Live || (layerMask & (1 << c.gameObject.layer)) == 0)
                    continue;
                // Only the axis-aligned bounds are tested, so a rotated box is hit anywhere inside
                // its wider world box, where Unity tests the collider's own shape.
                Bounds b = c.bounds;
                float enter = 0f, exit = distance;
                if (!Slab(origin.x, dir.x, b.min.x, b.max.x, ref enter, ref exit)
                    || !Slab(origin.y, dir.y, b.min.y, b.max.y, ref enter, ref exit)
                    || !Slab(origin.z, dir.z, b.min.z, b.max.z, ref enter, ref exit)
                    || b.Contains(origin))
                    continue;
                hits.Add(new RaycastHit { m_Collider = c, m_Point = origin + dir * enter, m_Distance = enter });
            }
            hits.Sort((a, b) => a.m_Distance.CompareTo(b.m_Distance));
            return hits.ToArray();
        }

        private static bool Slab(float origin, float dir, float min, float max, ref float enter, ref float exit)
        {
            if (Math.Abs(dir) < 1E-08f)
                return origin >= min && origin <= max;
            float t1 = (min - origin) / dir, t2 = (max - origin) / dir;
            enter = Math.Max(enter, Math.Min(t1, t2));
            exit = Math.Min(exit, Math.Max(t1, t2));
            return enter <= exit;
        }
    }
}
