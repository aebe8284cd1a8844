// Stand-in for the Unity engine's physics, plain: box colliders, bodies that move by their forces
// (no gravity, no collision response), trigger and collision messages, rays and cameras.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Impulse }
    public enum RigidbodyConstraints { None, FreezeAll }

    // Every collider is a box: center ± size / 2 around its position.
    public class Collider : Component
    {
        public bool isTrigger;
        public Vector3 center;
        public Vector3 size = new Vector3(1f, 1f, 1f);

        internal Vector3 min { get { return transform.position + center - size / 2f; } }
        internal Vector3 max { get { return transform.position + center + size / 2f; } }
        internal Rigidbody attachedRigidbody
        {
            get
            {
                Rigidbody body = null;
                for (Transform t = transform; body == null && t != null; t = t.parent)
                    body = t.GetComponent<Rigidbody>();
                return body;
            }
        }
    }

    public class Rigidbody : Component
    {
        public float mass = 1f, drag, angularDrag;
        public RigidbodyConstraints constraints;
        public Vector3 velocity;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            velocity += force / mass * (mode == ForceMode.Force ? Time.deltaTime : 1f);
        }
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction / direction.magnitude; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
    }

    public static class Physics
    {
        static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

        internal static void Reset() { touching = new HashSet<Tuple<Collider, Collider>>(); }

        static List<Collider> Colliders() { return Host.Live().SelectMany(g => g.components.OfType<Collider>()).ToList(); }

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 a0 = a.min, a1 = a.max, b0 = b.min, b1 = b.max;
            return a0.x <= b1.x && b0.x <= a1.x && a0.y <= b1.y && b0.y <= a1.y && a0.z <= b1.z && b0.z <= a1.z;
        }

        // Moves the bodies, then sends the messages for overlaps that began or ended.
        internal static void Step()
        {
            foreach (Rigidbody body in Host.Live().Select(g => g.GetComponent<Rigidbody>()).Where(b => b != null))
            {
                body.velocity = body.velocity * Mathf.Clamp(1f - body.drag * Time.deltaTime, 0f, 1f);
                body.transform.position += body.velocity * Time.deltaTime;
            }
            List<Collider> all = Colliders();
            List<Rigidbody> bodies = all.Select(c => c.attachedRigidbody).ToList();
            HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    // Neither side has a body, or both share one.
                    if (bodies[i] == bodies[j] || !Overlap(a, b)) continue;
                    Tuple<Collider, Collider> pair = Tuple.Create(a, b);
                    now.Add(pair);
                    if (touching.Contains(pair)) continue;
                    if (a.isTrigger || b.isTrigger) { Tell(a, "OnTriggerEnter", b); Tell(b, "OnTriggerEnter", a); }
                    else { Tell(a, "OnCollisionEnter", new Collision { collider = b }); Tell(b, "OnCollisionEnter", new Collision { collider = a }); }
                }
            foreach (Tuple<Collider, Collider> pair in touching.Where(p => !now.Contains(p) && (p.Item1.isTrigger || p.Item2.isTrigger)).ToList())
            {
                if (pair.Item1) Tell(pair.Item1, "OnTriggerExit", pair.Item2);
                if (pair.Item2) Tell(pair.Item2, "OnTriggerExit", pair.Item1);
            }
            touching = now;
        }

        static void Tell(Collider to, string message, object other)
        {
            if (to.gameObject.activeInHierarchy) to.gameObject.SendMessage(message, other);
        }

        public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray.origin, ray.direction, out hit, float.PositiveInfinity); }

        // The nearest box hit along the ray; a box that holds the origin is not hit, as in Unity.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            hit = new RaycastHit();
            float best = maxDistance;
            Vector3 d = direction / direction.magnitude;
            foreach (Collider c in Colliders())
            {
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                Vector3 lo = c.min, hi = c.max;
                float[] o = { origin.x, origin.y, origin.z }, dir = { d.x, d.y, d.z }, l = { lo.x, lo.y, lo.z }, h = { hi.x, hi.y, hi.z };
                for (int k = 0; k < 3; k++)
                {
                    if (Math.Abs(dir[k]) < 1e-9f) { if (o[k] < l[k] || o[k] > h[k]) far = -1f; continue; }
                    float t0 = (l[k] - o[k]) / dir[k], t1 = (h[k] - o[k]) / dir[k];
                    near = Math.Max(near, Math.Min(t0, t1));
                    far = Math.Min(far, Math.Max(t0, t1));
                }
                if (near >= 0f && near <= far && near <= best)
                {
                    best = near;
                    hit = new RaycastHit { point = origin + d * near, collider = c };
                }
            }
            return hit.collider != null;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return Colliders().Where(c =>
            {
                Vector3 lo = c.min, hi = c.max;
                Vector3 closest = new Vector3(Mathf.Clamp(position.x, lo.x, hi.x), Mathf.Clamp(position.y, lo.y, hi.y), Mathf.Clamp(position.z, lo.z, hi.z));
                return Vector3.Distance(closest, position) <= radius;
            }).ToArray();
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main
        {
            get { return Host.Live().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }

        // Orthographic: the ray leaves the camera's plane at the screen point, along its forward.
        public Ray ScreenPointToRay(Vector3 p)
        {
            float unit = 2f * orthographicSize / Screen.height;
            Vector3 origin = transform.position + transform.right * ((p.x - Screen.width / 2f) * unit) + transform.up * ((p.y - Screen.height / 2f) * unit);
            return new Ray(origin, transform.forward);
        }
    }

    public struct WheelHit
    {
        public float sidewaysSlip;
        public Vector3 point;
    }

    public class WheelCollider : Component
    {
        public Vector3 center;
        public float radius = 0.5f, suspensionDistance = 0.3f, steerAngle, rpm;
        // What GetGroundHit gives; the stand-in has no tyre model, so it is set from outside.
        public WheelHit groundHit;

        public bool GetGroundHit(out WheelHit hit)
        {
            hit = groundHit;
            return true;
        }
    }
}
