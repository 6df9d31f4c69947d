// Stand-in for the Unity engine: colliders, raycasts and rigidbodies. Trigger messages are sent by the
// host, as the engine's physics would.
using System;

namespace UnityEngine
{
    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public float distance;
        public Collider collider;

        /// <summary>
        /// Always the collider's transform here; Unity returns the transform of the attached
        /// Rigidbody when there is one.
        /// </summary>
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public class Collider : Component
    {
        public bool enabled = true;

        // distance along a unit ray to its entry, or false when it misses or starts inside
        internal virtual bool Hit(Vector3 origin, Vector3 direction, out float distance, out Vector3 normal)
        {
            distance = 0f;
            normal = Vector3.zero;
            return false;
        }
    }

    public class BoxCollider : Collider
    {
        /// <summary>
        /// The box is centred on the transform and shaped only by size, position and rotation;
        /// Unity's BoxCollider also applies its center offset and the transform's scale.
        /// </summary>
        public Vector3 size = new Vector3(1f, 1f, 1f);

        internal override bool Hit(Vector3 origin, Vector3 direction, out float distance, out Vector3 normal)
        {
            Quaternion rot = transform.rotation, inv = Quaternion.Inverse(rot);
            Vector3 o = inv * (origin - transform.position), d = inv * direction;
            float[] lo = { o.x, o.y, o.z }, dir = { d.x, d.y, d.z }, half = { size.x / 2f, size.y / 2f, size.z / 2f };
            float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
            int axis = 0;
            distance = 0f;
            normal = Vector3.zero;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(dir[i]) < 1e-8f)
                {
                    if (lo[i] < -half[i] || lo[i] > half[i])
                        return false;
                    continue;
                }
                float t1 = (-half[i] - lo[i]) / dir[i], t2 = (half[i] - lo[i]) / dir[i];
                if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
                if (t1 > enter) { enter = t1; axis = i; }
                exit = Math.Min(exit, t2);
            }
            if (enter > exit || enter < 0f)
                return false;
            float[] n = new float[3];
            n[axis] = dir[axis] > 0f ? -1f : 1f;
            distance = enter;
            normal = rot * new Vector3(n[0], n[1], n[2]);
            return true;
        }
    }

    public class SphereCollider : Collider
    {
        /// <summary>
        /// Likewise centred on the transform and unscaled here, unlike Unity's center and scaled
        /// radius.
        /// </summary>
        public float radius = 0.5f;

        internal override bool Hit(Vector3 origin, Vector3 direction, out float distance, out Vector3 normal)
        {
            Vector3 c = transform.position, oc = origin - c;
            float b = Vector3.Dot(oc, direction), k = oc.sqrMagnitude - radius * radius, disc = b * b - k;
            distance = -b - (float)Math.Sqrt(Math.Max(disc, 0f));
            normal = (origin + direction * distance - c).normalized;
            return k > 0f && disc >= 0f && distance >= 0f;
        }
    }

    public static class Physics
    {
        // the nearest enabled collider of an active object that the ray meets within maxDistance
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            Vector3 dir = direction.normalized;
            bool found = false;
            foreach (GameObject g in Engine.Live())
                foreach (Component c in g.components)
                    if (c is Collider col && col.enabled && col.Hit(origin, dir, out float d, out Vector3 n) && d <= maxDistance && (!found || d < hitInfo.distance))
                    {
                        hitInfo = new RaycastHit { point = origin + dir * d, normal = n, distance = d, collider = col };
                        found = true;
                    }
            return found;
        }
    }

    public class Rigidbody : Component
    {
        // moves the transform on each physics step
        public Vector3 velocity;
    }
}
