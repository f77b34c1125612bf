// Stand-in of Unity's physics queries and cameras: capsule (CharacterController, CapsuleCollider) and
// box colliders, Raycast/SphereCast/SphereCastAll with Unity's rules, CharacterController.Move on the
// ground, and a perspective Camera for rays and screen points.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        /// <summary>The collider's centre in the world.</summary>
        public abstract Vector3 Center { get; }
        [SerializeField] internal bool enabledField = true;
        public bool enabled { get => enabledField; set => enabledField = value; }
        /// <summary>Whether a sphere of radius r at p overlaps the collider (strictly).</summary>
        internal abstract bool Overlaps(Vector3 p, float r);
        /// <summary>Distance along dir (unit) at which a sphere of radius r starting at o first touches.</summary>
        internal abstract float Cast(Vector3 o, Vector3 dir, float r);
    }

    /// <summary>The shape that CapsuleCollider and CharacterController share (both Colliders, as in Unity).</summary>
    public abstract class CapsuleShape : Collider
    {
        public Vector3 center = new Vector3(0, 1, 0);
        public float radius = 0.5f, height = 2;

        public override Vector3 Center => transform.TransformPoint(center);
        void Segment(out Vector3 a, out Vector3 b)
        {
            Vector3 c = transform.TransformPoint(center), up = transform.up * Mathf.Max(0, height / 2 - radius);
            a = c - up; b = c + up;
        }
        internal override bool Overlaps(Vector3 p, float r)
        {
            Segment(out Vector3 a, out Vector3 b);
            Vector3 d = b - a;
            float t = d.sqrMagnitude < 1e-8f ? 0 : Mathf.Clamp01(Vector3.Dot(p - a, d) / d.sqrMagnitude);
            return (p - (a + d * t)).magnitude < radius + r;
        }
        internal override float Cast(Vector3 o, Vector3 dir, float r)
        {
            Segment(out Vector3 a, out Vector3 b);
            float R = radius + r, best = Math.Min(Physics.RaySphere(o, dir, a, R), Physics.RaySphere(o, dir, b, R));
            Vector3 d = b - a, m = o - a;
            float dd = Vector3.Dot(d, d), md = Vector3.Dot(m, d), nd = Vector3.Dot(dir, d);
            float qa = dd - nd * nd, qb = dd * Vector3.Dot(m, dir) - nd * md, qc = dd * (Vector3.Dot(m, m) - R * R) - md * md;
            if (dd > 1e-8f && Math.Abs(qa) > 1e-8f && qb * qb - qa * qc >= 0)
            {
                float t = (-qb - (float)Math.Sqrt(qb * qb - qa * qc)) / qa, s = md + t * nd;
                if (t >= 0 && s >= 0 && s <= dd) best = Math.Min(best, t);
            }
            return best;
        }
    }

    public class CapsuleCollider : CapsuleShape { }

    public class CharacterController : CapsuleShape
    {
        /// <summary>Moves, without sinking through the top of a box collider below (the ground).</summary>
        public void Move(Vector3 motion)
        {
            // Only box colliders, and only their tops, are checked. The body is lifted onto a top
            // it would sink below, if its base was at most 0.05 under that top before the move.
            // Box sides and every other collider are passed through, unlike Unity's
            // CharacterController, which stops and slides on any collider. Move also returns
            // nothing here, where Unity returns CollisionFlags.
            Vector3 from = transform.position, to = from + motion;
            float bottom0 = from.y + center.y - height / 2, bottom1 = to.y + center.y - height / 2;
            foreach (BoxCollider box in Physics.Active().OfType<BoxCollider>())
            {
                box.Bounds(out Vector3 c, out Vector3 h);
                float top = c.y + h.y;
                if (Math.Abs(to.x - c.x) <= h.x && Math.Abs(to.z - c.z) <= h.z && bottom1 < top && bottom0 >= top - 0.05f)
                {
                    to.y += top - bottom1;
                    bottom1 = top;
                }
            }
            transform.position = to;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero, size = Vector3.one;
        public override Vector3 Center => transform.TransformPoint(center);
        /// <summary>
        /// These bounds ignore the transform's rotation, unlike Unity, where a BoxCollider turns
        /// with its transform.
        /// </summary>
        internal void Bounds(out Vector3 c, out Vector3 half)
        {
            c = transform.TransformPoint(center);
            Vector3 s = transform.lossyScale;
            half = new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) / 2;
        }
        internal override bool Overlaps(Vector3 p, float r)
        {
            Bounds(out Vector3 c, out Vector3 h);
            return Math.Abs(p.x - c.x) < h.x + r && Math.Abs(p.y - c.y) < h.y + r && Math.Abs(p.z - c.z) < h.z + r;
        }
        internal override float Cast(Vector3 o, Vector3 dir, float r)
        {
            Bounds(out Vector3 c, out Vector3 h);
            float[] oo = { o.x - c.x, o.y - c.y, o.z - c.z }, dd = { dir.x, dir.y, dir.z }, hh = { h.x + r, h.y + r, h.z + r };
            float tmin = 0, tmax = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(dd[i]) < 1e-8f) { if (Math.Abs(oo[i]) > hh[i]) return float.PositiveInfinity; continue; }
                float t1 = (-hh[i] - oo[i]) / dd[i], t2 = (hh[i] - oo[i]) / dd[i];
                tmin = Math.Max(tmin, Math.Min(t1, t2));
                tmax = Math.Min(tmax, Math.Max(t1, t2));
            }
            return tmin <= tmax ? tmin : float.PositiveInfinity;
        }
    }

    public static class Physics
    {
        internal static IEnumerable<Collider> Active() => Engine.Objects.Where(g => g.activeInHierarchy)
            .SelectMany(g => g.components).OfType<Collider>().Where(c => c.enabled && !c.destroyed).ToList();

        internal static float RaySphere(Vector3 o, Vector3 dir, Vector3 c, float R)
        {
            Vector3 m = o - c;
            float b = Vector3.Dot(m, dir), cc = Vector3.Dot(m, m) - R * R;
            if (cc > 0 && b > 0) return float.PositiveInfinity;
            float disc = b * b - cc;
            return disc < 0 ? float.PositiveInfinity : Math.Max(0, -b - (float)Math.Sqrt(disc));
        }

        static bool Nearest(Vector3 o, float r, Vector3 dir, out RaycastHit hit, float max, int mask)
        {
            hit = default;
            dir = dir.normalized;
            float best = float.PositiveInfinity;
            foreach (Collider c in Active())
            {
                if ((mask & (1 << c.gameObject.layer)) == 0 || c.Overlaps(o, r)) continue;
                float t = c.Cast(o, dir, r);
                if (t <= max && t < best) { best = t; hit = new RaycastHit { collider = c, distance = t, point = o + dir * t }; }
            }
            return hit.collider != null;
        }
        /// <summary>
        /// ~0 includes every layer. Unity's default for these overloads and for SphereCast is
        /// Physics.DefaultRaycastLayers, which leaves out the Ignore Raycast layer.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) => Nearest(origin, 0, direction, out hitInfo, maxDistance, ~0);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) => Nearest(ray.origin, 0, ray.direction, out hitInfo, maxDistance, layerMask);
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity) => Nearest(origin, radius, direction, out hitInfo, maxDistance, ~0);
        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance)
        {
            direction = direction.normalized;
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Collider c in Active())
            {
                // A collider already overlapping the sphere gets distance 0 and point equal to
                // origin here. Unity gives the zero vector as the point for such hits.
                float t = c.Overlaps(origin, radius) ? 0 : c.Cast(origin, direction, radius);
                if (t <= maxDistance) hits.Add(new RaycastHit { collider = c, distance = t, point = origin + direction * t });
            }
            return hits.ToArray();
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public static Camera main => Engine.Objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);

        float Tan => (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
        float Aspect => (float)Screen.width / Screen.height;
        /// <summary>Screen pixels, origin bottom-left.</summary>
        public Ray ScreenPointToRay(Vector3 p)
        {
            Vector3 local = new Vector3((p.x / Screen.width * 2 - 1) * Tan * Aspect, (p.y / Screen.height * 2 - 1) * Tan, 1);
            return new Ray(transform.position, transform.rotation * local);
        }
        /// <summary>z is the depth in front of the camera (negative behind it).</summary>
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (w - transform.position);
            if (l.z <= 1e-5f) return new Vector3(0, 0, l.z);
            return new Vector3((l.x / (l.z * Tan * Aspect) + 1) / 2 * Screen.width, (l.y / (l.z * Tan) + 1) / 2 * Screen.height, l.z);
        }
    }
}
