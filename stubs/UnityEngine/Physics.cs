// Stands in for Unity's engine: a plain replacement written from the scripts' calls, not the engine.
// Plain physics: every collider is an upright box; a Rigidbody falls and lands on the boxes below it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;

        internal virtual Vector3 Size() { return new Vector3(); }

        internal Vector3 min { get { return transform.position - 0.5f * Scaled(); } }
        internal Vector3 max { get { return transform.position + 0.5f * Scaled(); } }

        Vector3 Scaled()
        {
            Vector3 s = transform.localScale, size = Size();
            return new Vector3(s.x * size.x, s.y * size.y, s.z * size.z);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        internal override Vector3 Size() { return size; }
    }

    // Radius 0.5 and height 2, as Unity gives a new one.
    public class CapsuleCollider : Collider
    {
        internal override Vector3 Size() { return new Vector3(1, 2, 1); }
    }

    public enum ForceMode { Impulse }

    public class Rigidbody : Component
    {
        internal float mass = 1;
        internal Vector3 velocity;

        public void AddForce(Vector3 force, ForceMode mode)
        {
            velocity = velocity + (1 / mass) * force;
        }
    }

    public class Collision
    {
        public Transform transform;
    }

    public class Camera : Behaviour
    {
        // The camera tagged MainCamera.
        public static Camera main
        {
            get
            {
                GameObject g = GameObject.FindGameObjectWithTag("MainCamera");
                return g == null ? null : g.GetComponent<Camera>();
            }
        }

        // The ray from the camera through a point in screen pixels, y counted from the bottom; the
        // view is 60 degrees high.
        public Ray ScreenPointToRay(Vector3 p)
        {
            float k = (float)Math.Tan(Math.PI / 6) / (Screen.height / 2f);
            Vector3 d = new Vector3((p.x - Screen.width / 2f) * k, (p.y - Screen.height / 2f) * k, 1);
            return new Ray(transform.position, transform.rotation * d);
        }
    }

    public static class Physics
    {
        static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
        static Dictionary<Rigidbody, Collider> floors = new Dictionary<Rigidbody, Collider>();
        static HashSet<(Rigidbody, Collider)> inside = new HashSet<(Rigidbody, Collider)>();

        public static void IgnoreCollision(Collider a, Collider b)
        {
            ignored.Add((a, b));
            ignored.Add((b, a));
        }

        // The nearest collider that the ray enters; one that holds its origin is passed over.
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit();
            float best = float.MaxValue;
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                float near = Enter(ray, c.min, c.max);
                if (near > 0 && near < best)
                {
                    best = near;
                    hit.collider = c;
                    hit.point = ray.origin + near * ray.direction;
                }
            }
            return hit.collider != null;
        }

        // How far along the ray it enters the box, or -1 when it misses it.
        static float Enter(Ray ray, Vector3 min, Vector3 max)
        {
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z };
            float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { min.x, min.y, min.z };
            float[] hi = { max.x, max.y, max.z };
            float near = float.MinValue, far = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                float a = (lo[i] - o[i]) / d[i], b = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(a, b));
                far = Math.Min(far, Math.Max(a, b));
            }
            return near <= far ? near : -1;
        }

        // One frame for every Rigidbody: gravity, landing, and the collision and trigger messages.
        internal static void Step()
        {
            Collider[] colliders = Object.FindObjectsOfType<Collider>();
            foreach (Rigidbody rb in Object.FindObjectsOfType<Rigidbody>())
            {
                Collider[] own = rb.gameObject.GetComponents<Collider>();
                float bottom = Bottom(own);
                rb.velocity = rb.velocity + Time.deltaTime * gravity;
                rb.transform.position = rb.transform.position + Time.deltaTime * rb.velocity;
                float now = Bottom(own);
                Collider floor = null;
                foreach (Collider c in colliders)
                {
                    if (c.gameObject == rb.gameObject || Apart(own, c) || !Overlap(own, c, false)) continue;
                    if (c.isTrigger)
                    {
                        if (Overlap(own, c, true) && inside.Add((rb, c))) Touch(rb, c, "OnTriggerEnter", true);
                        continue;
                    }
                    float top = c.max.y;
                    if (bottom >= top - 0.001f && now < top && (floor == null || top > floor.max.y)) floor = c;
                }
                inside.RemoveWhere(p => p.Item1 == rb && (p.Item2.gameObject.gone || !Overlap(own, p.Item2, true)));
                Collider before;
                floors.TryGetValue(rb, out before);
                floors[rb] = floor;
                if (floor == null) continue;
                rb.transform.position = rb.transform.position + new Vector3(0, floor.max.y - now, 0);
                rb.velocity.y = 0;
                Touch(rb, floor, floor == before ? "OnCollisionStay" : "OnCollisionEnter", false);
            }
        }

        // Tells both objects; trigger messages take the other collider, collision messages a Collision.
        static void Touch(Rigidbody rb, Collider c, string message, bool trigger)
        {
            Collider own = rb.GetComponent<Collider>();
            PlayerLoop.Send(rb.gameObject, message, trigger ? (object)c : new Collision { transform = c.transform });
            PlayerLoop.Send(c.gameObject, message, trigger ? (object)own : new Collision { transform = rb.transform });
        }

        // The body moves as one box, so a collider kept apart from any of its colliders is kept
        // apart from the whole body.
        static bool Apart(Collider[] own, Collider c)
        {
            foreach (Collider o in own) if (ignored.Contains((o, c))) return true;
            return false;
        }

        static float Bottom(Collider[] own)
        {
            float bottom = float.MaxValue;
            foreach (Collider o in own) bottom = Math.Min(bottom, o.min.y);
            return bottom;
        }

        // Whether the boxes overlap, seen from above or also in height.
        static bool Overlap(Collider[] own, Collider c, bool height)
        {
            foreach (Collider o in own)
                if (o.min.x < c.max.x && c.min.x < o.max.x && o.min.z < c.max.z && c.min.z < o.max.z
                    && (!height || o.min.y < c.max.y && c.min.y < o.max.y)) return true;
            return false;
        }
    }
}
