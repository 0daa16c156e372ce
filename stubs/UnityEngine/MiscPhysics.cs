// Stand-in for Unity's physics pieces (Ray, RaycastHit, Physics.Raycast, Collider, Collider2D,
// BoxCollider2D) and NavMeshAgent: no simulation; Raycast tests the ray against enabled colliders' bounds,
// and the agent keeps the destination it was given.
namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit { distance = maxDistance };
            foreach (Collider collider in Object.FindObjectsOfType<Collider>())
            {
                Bounds b = collider.bounds;
                // near starts at zero, so a ray that starts inside a box hits it at distance zero;
                // Unity's Raycast skips colliders that contain the ray's origin.
                float near = 0f, far = hitInfo.distance;
                if (collider.enabled && Slab(ray.origin.x, ray.direction.x, b.min.x, b.max.x, ref near, ref far)
                    && Slab(ray.origin.y, ray.direction.y, b.min.y, b.max.y, ref near, ref far)
                    && Slab(ray.origin.z, ray.direction.z, b.min.z, b.max.z, ref near, ref far))
                {
                    hitInfo = new RaycastHit { point = ray.origin + ray.direction * near, distance = near, collider = collider };
                }
            }
            return hitInfo.collider != null;
        }

        static bool Slab(float origin, float direction, float min, float max, ref float near, ref float far)
        {
            if (direction == 0f)
            {
                return origin >= min && origin <= max;
            }
            float t1 = (min - origin) / direction, t2 = (max - origin) / direction;
            near = Mathf.Max(near, Mathf.Min(t1, t2));
            far = Mathf.Min(far, Mathf.Max(t1, t2));
            return near <= far;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;

        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public class Collider2D : Behaviour
    {
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        public override Bounds bounds => new Bounds(transform.position, new Vector3(size.x * transform.lossyScale.x, size.y * transform.lossyScale.y, 0f));
    }

    public class NavMeshAgent : Behaviour
    {
        public Vector3 destination;

        /// <summary>
        /// Always true here and nothing moves; Unity's returns false when the request fails.
        /// </summary>
        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }
    }
}
