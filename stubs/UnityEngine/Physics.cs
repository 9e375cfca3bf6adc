// Stand-in for Unity's physics (UnityEngine): box colliders taken from the transform, ray and sphere queries,
// trigger entry, and a CharacterController that lands on the colliders below it. No forces are simulated.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask m) { return m.value; }
        public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
        internal virtual Vector3 LocalSize { get { return Vector3.one; } }
        public Bounds bounds
        {
            get
            {
                Matrix4x4 m = transform.localToWorldMatrix;
                Vector3 c = LocalCenter, e = LocalSize * 0.5f;
                Bounds b = new Bounds(m.MultiplyPoint3x4(c), Vector3.zero);
                for (int i = 0; i < 8; i++)
                    b.Encapsulate(m.MultiplyPoint3x4(c + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z)));
                return b;
            }
        }
        internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy && !gameObject.InPrefab; } }
        internal bool Moving { get { return this is CharacterController || GetComponent<Rigidbody>() != null; } }

        // Ray against the box in its local space; a ray that starts inside the box does not hit it.
        internal bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, out RaycastHit hit)
        {
            hit = default;
            Matrix4x4 toLocal = transform.worldToLocalMatrix;
            Vector3 o = toLocal.MultiplyPoint3x4(origin), d = toLocal.MultiplyVector(direction);
            Vector3 min = LocalCenter - LocalSize * 0.5f, max = LocalCenter + LocalSize * 0.5f;
            float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity; int axis = -1; float sign = 0;
            for (int i = 0; i < 3; i++)
            {
                if (Mathf.Abs(d[i]) < 1e-9f)
                {
                    if (o[i] < min[i] || o[i] > max[i]) return false;
                    continue;
                }
                float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
                float s = -1;
                if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; s = 1; }
                if (t1 > tMin) { tMin = t1; axis = i; sign = s; }
                tMax = Mathf.Min(tMax, t2);
            }
            if (tMin > tMax || tMin < 0 || tMin > maxDistance || axis < 0) return false;
            Vector3 n = Vector3.zero; n[axis] = sign;
            hit.distance = tMin;
            hit.point = origin + direction * tMin;
            hit.normal = (transform.rotation * n).normalized;
            hit.collider = this;
            return true;
        }

        internal Vector3 ClosestPoint(Vector3 point)
        {
            Vector3 p = transform.worldToLocalMatrix.MultiplyPoint3x4(point);
            Vector3 min = LocalCenter - LocalSize * 0.5f, max = LocalCenter + LocalSize * 0.5f;
            for (int i = 0; i < 3; i++) p[i] = Mathf.Clamp(p[i], min[i], max[i]);
            return transform.localToWorldMatrix.MultiplyPoint3x4(p);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 LocalSize { get { return size; } }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public enum CollisionFlags { None = 0, Below = 4 }

    public class ControllerColliderHit
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Vector3 point { get; internal set; }
    }

    public class CharacterController : Collider
    {
        public float height = 2f, radius = 0.5f, stepOffset = 0.3f;
        public Vector3 center;
        public bool isGrounded { get; private set; }
        internal override Vector3 LocalCenter { get { return center; } }
        /// <summary>
        /// The controller is handled as this box, where Unity collides a capsule of this height and
        /// radius.
        /// </summary>
        internal override Vector3 LocalSize { get { return new Vector3(radius * 2, height, radius * 2); } }

        // Moves by the motion, and stands on the highest collider top that the feet pass through on the way down.
        public CollisionFlags Move(Vector3 motion)
        {
            // Only landing is resolved: sideways and upward motion pass through colliders, and
            // Below is the only flag ever set, unlike Unity, which stops the controller at walls
            // and ceilings and reports Sides and Above.
            Bounds before = bounds;
            transform.position += motion;
            Bounds after = bounds;
            Collider ground = null; float top = float.NegativeInfinity;
            foreach (Collider c in Engine.All<Collider>())
            {
                if (c == this || c.isTrigger || !c.Live || c.transform.IsChildOf(transform)) continue;
                Bounds b = c.bounds;
                if (after.max.x <= b.min.x || after.min.x >= b.max.x || after.max.z <= b.min.z || after.min.z >= b.max.z) continue;
                float cTop = b.max.y;
                if (motion.y <= 0 && after.min.y <= cTop + 0.001f && before.min.y >= cTop - stepOffset - 0.001f && cTop > top) { top = cTop; ground = c; }
            }
            isGrounded = ground != null;
            if (ground == null) return CollisionFlags.None;
            transform.position += new Vector3(0, top - after.min.y, 0);
            var hit = new ControllerColliderHit { collider = ground, point = new Vector3(transform.position.x, top, transform.position.z) };
            Engine.Send(gameObject, "OnControllerColliderHit", hit, false);
            return CollisionFlags.Below;
        }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        static IEnumerable<Collider> Candidates(int layerMask)
        {
            return Engine.All<Collider>().Where(c => c.Live && ((1 << c.gameObject.layer) & layerMask) != 0);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default;
            bool found = false;
            Vector3 dir = direction.normalized;
            foreach (Collider c in Candidates(layerMask))
            {
                if (c.Raycast(origin, dir, maxDistance, out RaycastHit h) && (!found || h.distance < hitInfo.distance)) { hitInfo = h; found = true; }
            }
            return found;
        }
        public static bool Linecast(Vector3 start, Vector3 end, int layerMask = DefaultRaycastLayers)
        {
            return Raycast(start, end - start, out RaycastHit _, (end - start).magnitude, layerMask);
        }
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = -1)
        {
            return Candidates(layerMask).Where(c => (c.ClosestPoint(position) - position).sqrMagnitude <= radius * radius).ToArray();
        }

        // Sends OnTriggerEnter to both sides when a collider first overlaps a trigger; one side must move
        // (a Rigidbody or a CharacterController), as in Unity.
        internal static void UpdateTriggers(HashSet<(Collider, Collider)> touching)
        {
            var live = Engine.All<Collider>().Where(c => c.Live).ToList();
            var now = new HashSet<(Collider, Collider)>();
            foreach (Collider trigger in live.Where(c => c.isTrigger))
            {
                Bounds tb = trigger.bounds;
                foreach (Collider other in live)
                {
                    if (other == trigger || other.transform.root == trigger.transform.root) continue;
                    if (!trigger.Moving && !other.Moving) continue;
                    if (!tb.Intersects(other.bounds)) continue;
                    now.Add((trigger, other));
                }
            }
            // Only entry is reported: no OnTriggerStay or OnTriggerExit is sent, unlike Unity.
            foreach (var pair in now)
            {
                if (touching.Contains(pair)) continue;
                if (pair.Item1.Live && pair.Item2.Live) Engine.Send(pair.Item1.gameObject, "OnTriggerEnter", pair.Item2, false);
                if (pair.Item1.Live && pair.Item2.Live) Engine.Send(pair.Item2.gameObject, "OnTriggerEnter", pair.Item1, false);
            }
            touching.Clear();
            touching.UnionWith(now);
        }
    }
}
