// Stand-in for the Unity engine's physics, plain: box colliders, bodies that move by their forces
// and gravity and stop against solid colliders that have no body, trigger and collision messages,
// rays, cameras and wheels.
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
        public Vector3 size = new Vector3(1f, 1f, 1f);

        /// <summary>
        /// Boxes stay aligned to the world axes and ignore the transform's rotation and scale,
        /// unlike Unity's BoxCollider, which turns and scales with its object.
        /// </summary>
        internal Vector3 min { get { return transform.position - size / 2f; } }
        internal Vector3 max { get { return transform.position + size / 2f; } }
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
        /// <summary>
        /// angularDrag is only stored: Step never turns a body, while Unity applies angular drag to
        /// its spin.
        /// </summary>
        public float drag, angularDrag;
        public RigidbodyConstraints constraints;
        public Vector3 velocity;

        /// <summary>
        /// Mass is not modelled: both modes change velocity as for a body of mass one, and Force
        /// scales by Time.deltaTime. Unity divides by the body's mass and scales Force by the fixed
        /// time step.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            velocity += force * (mode == ForceMode.Force ? Time.deltaTime : 1f);
        }
    }

    public class Collision
    {
        internal Collider collider;
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public struct Ray
    {
        internal Vector3 origin, direction;
        internal Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction / direction.magnitude; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
    }

    public static class Physics
    {
        static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();
        /// <summary>
        /// Fixed here, while Unity's Physics.gravity can be set.
        /// </summary>
        static readonly Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        internal static void Reset() { touching = new HashSet<Tuple<Collider, Collider>>(); }

        static List<Collider> Colliders() { return Host.Live().SelectMany(g => g.components.OfType<Collider>()).ToList(); }

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 a0 = a.min, a1 = a.max, b0 = b.min, b1 = b.max;
            return a0.x <= b1.x && b0.x <= a1.x && a0.y <= b1.y && b0.y <= a1.y && a0.z <= b1.z && b0.z <= a1.z;
        }

        static readonly Vector3[] axes = { Vector3.right, Vector3.up, Vector3.forward };

        // Overlapping once a is moved by offset; boxes that only touch don't count.
        static bool Inside(Collider a, Collider b, Vector3 offset)
        {
            Vector3 a0 = a.min + offset - b.max, a1 = a.max + offset - b.min;
            const float e = 1e-4f;
            return a0.x < -e && a1.x > e && a0.y < -e && a1.y > e && a0.z < -e && a1.z > e;
        }

        // Moves the bodies, then sends the messages for overlaps that began or ended.
        internal static void Step()
        {
            List<Collider> all = Colliders();
            List<Rigidbody> bodies = all.Select(c => c.attachedRigidbody).ToList();
            List<Collider> solids = all.Where((c, i) => bodies[i] == null && !c.isTrigger).ToList();
            foreach (Rigidbody body in Host.Live().Select(g => g.GetComponent<Rigidbody>()).Where(b => b != null))
            {
                if (body.constraints == RigidbodyConstraints.FreezeAll) { body.velocity = Vector3.zero; continue; }
                body.velocity = (body.velocity + gravity * Time.deltaTime) * Mathf.Clamp(1f - body.drag * Time.deltaTime, 0f, 1f);
                List<Collider> own = all.Where((c, i) => bodies[i] == body && !c.isTrigger).ToList();
                // One axis at a time, so a body that moves into a solid stops against it and slides on.
                foreach (Vector3 axis in axes)
                {
                    float d = Vector3.Dot(body.velocity, axis) * Time.deltaTime;
                    if (d == 0f) continue;
                    bool stopped = false;
                    foreach (Collider c in own)
                        foreach (Collider solid in solids)
                            if (!Inside(c, solid, Vector3.zero) && Inside(c, solid, axis * d))
                            {
                                d = Vector3.Dot(d > 0f ? solid.min - c.max : solid.max - c.min, axis);
                                stopped = true;
                            }
                    body.transform.position += axis * d;
                    if (stopped) body.velocity -= axis * Vector3.Dot(body.velocity, axis);
                }
            }
            foreach (WheelCollider wheel in Host.Live().SelectMany(g => g.components.OfType<WheelCollider>())) wheel.Step();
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
            // Only pairs with a trigger get an exit message; this stub sends no OnCollisionExit
            // and no Stay messages, which Unity sends.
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

    /// <summary>
    /// The wheel only measures: it puts no suspension or friction force on its body and steerAngle
    /// does nothing here. Unity's WheelCollider applies such forces to its Rigidbody and steers by
    /// steerAngle.
    /// </summary>
    public class WheelCollider : Component
    {
        public Vector3 center;
        public float radius = 0.5f, suspensionDistance = 0.3f, steerAngle;
        public float rpm { get; private set; }
        WheelHit groundHit;
        bool grounded, placed;
        Vector3 last;

        // Each step: the spin from how far it moved along its forward, the sideways slip from how
        // fast it moved sideways, and where a ray down meets the ground.
        internal void Step()
        {
            Vector3 now = transform.TransformPoint(center), moved = placed ? now - last : Vector3.zero;
            float minutes = Time.deltaTime / 60f;
            rpm = minutes > 0f ? Vector3.Dot(moved, transform.forward) / (2f * (float)Math.PI * radius) / minutes : 0f;
            groundHit.sidewaysSlip = Time.deltaTime > 0f ? Vector3.Dot(moved, transform.right) / Time.deltaTime : 0f;
            RaycastHit hit;
            grounded = Physics.Raycast(now, -transform.up, out hit, suspensionDistance + radius);
            groundHit.point = hit.point;
            last = now;
            placed = true;
        }

        public bool GetGroundHit(out WheelHit hit)
        {
            hit = groundHit;
            return grounded;
        }
    }
}
