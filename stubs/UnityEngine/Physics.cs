// Stand-in for the Unity engine's physics, kept plain: axis-aligned world boxes of BoxCollider and
// SphereCollider, CheckBox and Raycast against them, trigger and collision messages between
// touching colliders, and gravity and forces on non-kinematic Rigidbodies. No push-back, no friction.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        bool _enabled = true;
        public bool enabled { get => _enabled; set => _enabled = value; }
        public bool isTrigger { get; set; }
        public Rigidbody attachedRigidbody => gameObject.GetComponentInParent<Rigidbody>();
        internal virtual (Vector3 min, Vector3 max) LocalBox => (Vector3.zero, Vector3.zero);

        // The world box that holds the collider's local box as its transform places it.
        internal (Vector3 min, Vector3 max) WorldBox
        {
            get
            {
                var (lo, hi) = LocalBox;
                Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
                for (int i = 0; i < 8; i++)
                {
                    Vector3 p = transform.TransformPoint(new Vector3((i & 1) == 0 ? lo.x : hi.x, (i & 2) == 0 ? lo.y : hi.y, (i & 4) == 0 ? lo.z : hi.z));
                    min = Vector3.Min(min, p); max = Vector3.Max(max, p);
                }
                return (min, max);
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        internal override (Vector3 min, Vector3 max) LocalBox => (center - size / 2, center + size / 2);
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        internal override (Vector3 min, Vector3 max) LocalBox => (center - Vector3.one * radius, center + Vector3.one * radius);
    }

    public class Collider2D : Behaviour { }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public float mass { get; set; } = 1;
        // A force applied for one physics step (ForceMode.Force, the only mode the game uses).
        public void AddForce(Vector3 force) => velocity += force * (Time.FrameSeconds / mass);
        public void AddTorque(Vector3 torque) => angularVelocity += torque * (Time.FrameSeconds / mass);
        public void MovePosition(Vector3 position) => transform.position = position;
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform => collider?.transform;
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = -5;
        public static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Reset() => touching = new HashSet<(Collider, Collider)>();

        static IEnumerable<Collider> Live(int layerMask) =>
            EngineHost.Objects.Where(g => g.activeInHierarchy && ((1 << g.layer) & layerMask) != 0)
                .SelectMany(g => g.GetComponents<Collider>()).Where(c => c.enabled);

        static bool Overlap((Vector3 min, Vector3 max) a, (Vector3 min, Vector3 max) b) =>
            a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y && a.min.z <= b.max.z && b.min.z <= a.max.z;

        public static bool CheckBox(Vector3 center, Vector3 halfExtents, Quaternion orientation, int layerMask = -1)
        {
            var box = (center - halfExtents, center + halfExtents);
            // The orientation argument is ignored and trigger colliders are skipped. Unity tests
            // the rotated box and by default counts triggers too, since Physics.queriesHitTriggers
            // starts true.
            return Live(layerMask).Any(c => !c.isTrigger && Overlap(box, c.WorldBox));
        }

        /// <summary>
        /// The default mask of -1 covers every layer, whereas Unity's default is
        /// DefaultRaycastLayers, which leaves out the Ignore Raycast layer.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance = float.PositiveInfinity, int layerMask = -1)
        {
            hit = default;
            Vector3 d = direction.normalized;
            float best = maxDistance;
            foreach (var c in Live(layerMask))
            {
                // Triggers are always skipped here, whereas Unity's ray hits them by default while
                // Physics.queriesHitTriggers is true.
                if (c.isTrigger) continue;
                var (min, max) = c.WorldBox;
                // As Unity documents, a ray does not hit a collider that its origin is inside.
                if (min.x < origin.x && origin.x < max.x && min.y < origin.y && origin.y < max.y && min.z < origin.z && origin.z < max.z) continue;
                float t0 = 0, t1 = best;
                bool miss = false;
                for (int i = 0; i < 3 && !miss; i++)
                {
                    if (Math.Abs(d[i]) < 1e-8f) { miss = origin[i] < min[i] || origin[i] > max[i]; continue; }
                    float a = (min[i] - origin[i]) / d[i], b = (max[i] - origin[i]) / d[i];
                    if (a > b) (a, b) = (b, a);
                    t0 = Math.Max(t0, a); t1 = Math.Min(t1, b);
                    miss = t0 > t1;
                }
                if (!miss && t0 <= best) { best = t0; hit = new RaycastHit { collider = c, point = origin + d * t0, distance = t0 }; }
            }
            return hit.collider != null;
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = -1) => Raycast(origin, direction, out _, maxDistance, layerMask);

        // Moves the non-kinematic bodies, then sends the messages of the colliders that touch.
        internal static void Step()
        {
            foreach (var rb in EngineHost.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Rigidbody>()).ToList())
            {
                if (rb.isKinematic) continue;
                if (rb.useGravity) rb.velocity += gravity * Time.deltaTime;
                rb.transform.position += rb.velocity * Time.deltaTime;
                if (rb.angularVelocity.sqrMagnitude > 0) rb.transform.Rotate(rb.angularVelocity * (Time.deltaTime * Mathf.Rad2Deg), Space.World);
            }
            var all = Live(-1).Select(c => (c, box: c.WorldBox, rb: c.attachedRigidbody)).ToList();
            var now = new HashSet<(Collider, Collider)>();
            var messages = new List<(Collider, Collider, Rigidbody, Rigidbody, bool trigger, bool enter)>();
            for (int i = 0; i < all.Count; i++)
            {
                if (all[i].rb == null) continue;
                for (int j = 0; j < all.Count; j++)
                {
                    if (i == j || (all[j].rb != null && j < i) || all[i].rb == all[j].rb) continue;
                    if (!Overlap(all[i].box, all[j].box)) continue;
                    var (a, _, ra) = all[i];
                    var (b, _, rb) = all[j];
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (!trigger && (ra.isKinematic && (rb == null || rb.isKinematic))) continue;
                    var key = a.GetHashCode() < b.GetHashCode() ? (a, b) : (b, a);
                    now.Add(key);
                    bool enter = !touching.Contains(key);
                    if (trigger && !enter) continue;
                    messages.Add((a, b, ra, rb, trigger, enter));
                }
            }
            touching = now;
            foreach (var (a, b, ra, rb, trigger, enter) in messages)
            {
                if (!a || !b) continue;
                // Only OnTriggerEnter, OnCollisionEnter and OnCollisionStay are sent here. Unity
                // also sends OnTriggerStay, OnTriggerExit and OnCollisionExit.
                string name = trigger ? "OnTriggerEnter" : enter ? "OnCollisionEnter" : "OnCollisionStay";
                Deliver(a, ra, name, trigger ? (object)b : new Collision { collider = b });
                Deliver(b, rb, name, trigger ? (object)a : new Collision { collider = a });
            }
        }

        static void Deliver(Collider self, Rigidbody body, string message, object arg)
        {
            if (!self) return;
            self.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
            if (body && body.gameObject != self.gameObject) body.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
        }
    }
}
