// Stand-in for Unity's engine, written from this project's calls (see the README's "Unity stand-in"); not Unity's code.
// Colliders are spheres for trigger overlaps and rays; there is no rigid-body simulation.
using System;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool isTrigger { get; set; }
        public bool enabled { get; set; } = true;
        internal abstract float Radius { get; }

        // The sphere taken for this collider: radius times the largest scale component, on the object.
        internal float WorldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return Radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            }
        }

        internal bool Live => Alive(this) && enabled && owner.inScene && owner.activeInHierarchy;
    }

    public class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
        internal override float Radius => radius;
    }

    public class CapsuleCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
        internal override float Radius => radius;
    }

    public enum ForceMode { Acceleration }

    public class Rigidbody : Component
    {
        public float maxAngularVelocity { get; set; } = 7;
        public Vector3 angularVelocity { get; set; }

        // Torque in the body's own axes, capped at maxAngularVelocity.
        public void AddRelativeTorque(Vector3 torque, ForceMode mode)
        {
            Vector3 spin = angularVelocity + transform.rotation * torque * Time.deltaTime;
            angularVelocity = spin.Length > maxAngularVelocity ? spin.Normalized * maxAngularVelocity : spin;
        }
    }

    public struct Ray
    {
        internal Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.Normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    public static class Physics
    {
        // The nearest live collider that the ray meets, leaving out layer 2 (Ignore Raycast).
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            float nearest = maxDistance;
            foreach (Collider c in Object.FindObjectsOfType<Collider>().Where(c => c.Live && c.gameObject.layer != 2))
            {
                Vector3 offset = ray.origin - c.transform.position;
                float b = Vector3.Dot(offset, ray.direction);
                float disc = b * b - (Vector3.Dot(offset, offset) - c.WorldRadius * c.WorldRadius);
                if (disc < 0) continue;
                float t = -b - MathF.Sqrt(disc);
                if (t < 0) t = -b + MathF.Sqrt(disc);
                if (t < 0 || t > nearest) continue;
                nearest = t;
                hitInfo = new RaycastHit { collider = c };
            }
            return !(hitInfo.collider is null);
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; } = 60;

        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera")
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => !(c is null) && c.enabled);

        // A plain perspective projection over the screen; z is the distance in front of the camera.
        public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + transform.rotation * View(position) * position.z;
        public Ray ScreenPointToRay(Vector3 position) => new Ray(transform.position, transform.rotation * View(position));

        Vector3 View(Vector3 screen)
        {
            float tan = MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            float aspect = Screen.width / (float)Screen.height;
            return new Vector3((screen.x / Screen.width * 2 - 1) * tan * aspect, (screen.y / Screen.height * 2 - 1) * tan, 1);
        }
    }
}
