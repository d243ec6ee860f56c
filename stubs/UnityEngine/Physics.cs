// Stands in for the Unity engine: physics (Collider, BoxCollider, CapsuleCollider, Rigidbody,
// RaycastHit, Physics). Nothing falls or collides, but the geometry is computed for real:
// Physics.Raycast and Collider.Raycast hit the colliders' boxes (a capsule counts as its bounding
// box), and each frame the trigger messages (OnTriggerEnter/Stay/Exit) are sent where a
// trigger collider and a collider with a Rigidbody overlap, as Unity sends them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct RaycastHit
    {
        internal Collider m_Collider;
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public float distance { get; internal set; }
        public Collider collider { get { return m_Collider; } }
    }

    public class Collider : Component
    {
        internal static readonly List<Collider> s_All = new List<Collider>();

        public Collider()
        {
            s_All.Add(this);
            PhysicsScene.Start();
        }

        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        internal Rigidbody attachedRigidbody { get { return gameObject != null ? GetComponentInParent<Rigidbody>() : null; } }

        internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
        internal virtual Vector3 LocalSize { get { return Vector3.zero; } }

        // A prefab or bundle asset's collider is outside every scene: no ray hits it and it touches nothing.
        internal bool Live { get { return this && enabled && gameObject != null && !gameObject.m_IsAsset && gameObject.activeInHierarchy; } }

        // The world-space box around the collider.
        internal Bounds bounds
        {
            get
            {
                Matrix4x4 m = transform.localToWorldMatrix;
                Vector3 c = LocalCenter, e = LocalSize * 0.5f;
                Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
                for (int i = 0; i < 8; i++)
                {
                    Vector3 p = m.MultiplyPoint3x4(c + new Vector3((i & 1) != 0 ? e.x : -e.x, (i & 2) != 0 ? e.y : -e.y, (i & 4) != 0 ? e.z : -e.z));
                    min = Vector3.Min(min, p); max = Vector3.Max(max, p);
                }
                return new Bounds((min + max) * 0.5f, max - min);
            }
        }

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            if (!Live) return false;
            // The ray is taken into the collider's own space, where its box is axis-aligned.
            Matrix4x4 toLocal = transform.worldToLocalMatrix;
            Vector3 o = toLocal.MultiplyPoint3x4(ray.origin), d = toLocal.MultiplyVector(ray.direction);
            Vector3 min = LocalCenter - LocalSize * 0.5f, max = LocalCenter + LocalSize * 0.5f;
            float tmin = 0f, tmax = float.MaxValue;
            int axis = -1; float sign = 0f;
            for (int i = 0; i < 3; i++)
            {
                float oi = o[i], di = d[i];
                if (Math.Abs(di) < 1e-12f)
                {
                    if (oi < min[i] || oi > max[i]) return false;
                    continue;
                }
                float t1 = (min[i] - oi) / di, t2 = (max[i] - oi) / di;
                float s = -1f;
                if (t1 > t2) { float t = t1; t1 = t2; t2 = t; s = 1f; }
                if (t1 > tmin) { tmin = t1; axis = i; sign = s; }
                if (t2 < tmax) tmax = t2;
                if (tmin > tmax) return false;
            }
            Vector3 localHit = o + d * tmin;
            Vector3 worldHit = transform.localToWorldMatrix.MultiplyPoint3x4(localHit);
            float dist = Vector3.Distance(ray.origin, worldHit);
            if (dist > maxDistance) return false;
            Vector3 n = Vector3.zero;
            if (axis >= 0) n[axis] = sign;
            hitInfo.m_Collider = this;
            hitInfo.point = worldHit;
            hitInfo.normal = axis >= 0 ? transform.TransformDirection(n).normalized : -ray.direction;
            hitInfo.distance = dist;
            return true;
        }
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 LocalSize { get { return size; } }
    }

    public sealed class CapsuleCollider : Collider
    {
        // Unity's default capsule: radius 0.5, height 2, upright.
        internal override Vector3 LocalSize { get { return new Vector3(1f, 2f, 1f); } }
    }

    public sealed class Rigidbody : Component
    {
        // Nothing falls or is pushed here: a body only keeps these settings.
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
    }

    public static class Physics
    {
        /// <summary>The nearest collider that the ray hits within maxDistance, on the layers of layerMask.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            foreach (var c in Collider.s_All.ToArray())
            {
                if (!c.Live || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                RaycastHit h;
                if (c.Raycast(ray, out h, maxDistance) && (!found || h.distance < hitInfo.distance)) { hitInfo = h; found = true; }
            }
            return found;
        }
    }

    // The per-frame trigger pass: pairs of a trigger and a collider, one of them with a Rigidbody.
    internal static class PhysicsScene
    {
        private static bool s_Running;
        private static HashSet<(Collider, Collider)> s_Touching = new HashSet<(Collider, Collider)>();

        internal static void Start()
        {
            if (s_Running) return;
            s_Running = true;
            Player.PhysicsStep += Step;
        }

        private static void Step()
        {
            Collider.s_All.RemoveAll(c => ReferenceEquals(c, null) || c.m_Destroyed);
            var live = Collider.s_All.FindAll(c => c.Live);
            var now = new HashSet<(Collider, Collider)>();
            foreach (var a in live)
            {
                if (a.attachedRigidbody == null) continue;
                Bounds ba = a.bounds;
                foreach (var b in live)
                {
                    if (ReferenceEquals(a, b) || (!a.isTrigger && !b.isTrigger)) continue;
                    if (a.attachedRigidbody == b.attachedRigidbody) continue;
                    var key = a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a);
                    if (now.Contains(key) || !ba.Intersects(b.bounds)) continue;
                    now.Add(key);
                }
            }
            foreach (var pair in now)
            {
                string msg = s_Touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter";
                Send(pair.Item1, pair.Item2, msg);
            }
            // As in Unity, a collider that was disabled or destroyed sends no exit.
            foreach (var pair in s_Touching)
                if (!now.Contains(pair) && pair.Item1.Live && pair.Item2.Live) Send(pair.Item1, pair.Item2, "OnTriggerExit");
            s_Touching = now;
        }

        private static void Send(Collider a, Collider b, string message)
        {
            if (a && a.gameObject != null) a.gameObject.SendMessage(message, b, SendMessageOptions.DontRequireReceiver);
            if (b && b.gameObject != null) b.gameObject.SendMessage(message, a, SendMessageOptions.DontRequireReceiver);
        }
    }
}
