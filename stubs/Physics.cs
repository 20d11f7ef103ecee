// Stand-in for the Unity engine's physics: bodies and colliders, and a ray test against colliders
// as spheres. Contacts are not detected; the host sends them (Engine.Hit, Engine.Contact).
using System;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;
        public Vector3 angularVelocity;

        public Vector3 position { get => transform.position; set => transform.position = value; }

        /// <summary>
        /// Adds the torque straight to angularVelocity, scaled by frame time, with no mass or
        /// inertia; Unity lets the body's inertia tensor set the change.
        /// </summary>
        public void AddRelativeTorque(float x, float y, float z) =>
            angularVelocity += transform.rotation * new Vector3(x, y, z) * Time.deltaTime;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody>() != null) return t.GetComponent<Rigidbody>();
                return null;
            }
        }
    }

    public class Collision
    {
        internal Collision(GameObject other, Vector3 relativeVelocity)
        {
            gameObject = other;
            collider = other.GetComponent<Collider>();
            this.relativeVelocity = relativeVelocity;
        }

        public GameObject gameObject { get; }
        public Collider collider { get; }
        public Vector3 relativeVelocity { get; }
    }

    public struct SoftJointLimitSpring
    {
        public float spring;
        public float damper;
    }

    public class ConfigurableJoint : Component
    {
        public Rigidbody connectedBody;
        public SoftJointLimitSpring linearLimitSpring;
    }

    public struct Ray
    {
        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }

        public Vector3 origin { get; }
        public Vector3 direction { get; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Rigidbody rigidbody => collider.attachedRigidbody;
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~4;

        /// <summary>
        /// The nearest active, enabled, non-trigger collider along the ray, each a sphere whose
        /// radius is half its largest scale axis; a collider holding the origin is not hit.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            Vector3 dir = direction.normalized;
            float best = maxDistance;
            // layerMask is never read, so every layer is tested, unlike Unity, which skips layers
            // outside the mask; triggers are always skipped, though Unity hits them by default.
            foreach (Collider c in Engine.Active().SelectMany(g => g.components).OfType<Collider>().Where(c => c.enabled && !c.isTrigger))
            {
                Vector3 s = c.transform.lossyScale, oc = origin - c.transform.position;
                float r = Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))) / 2;
                float b = Vector3.Dot(oc, dir), disc = b * b - (oc.sqrMagnitude - r * r);
                if (disc < 0) continue;
                float t = -b - (float)Math.Sqrt(disc);
                if (t >= 0 && t <= best)
                {
                    best = t;
                    hitInfo.collider = c;
                }
            }
            return hitInfo.collider != null;
        }
    }
}
