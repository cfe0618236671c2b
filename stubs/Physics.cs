// Stand-in for the Unity 4 engine: cameras, colliders, raycasts, the character controller and
// falling rigidbodies. Every camera looks straight along +z; a screen point has the world's x and y.
namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Transform transform => collider.transform;
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType<Camera>())
                    if (c.enabled) return c;
                return null;
            }
        }

        public Ray ScreenPointToRay(Vector3 position) => new Ray(new Vector3(position.x, position.y, transform.position.z), Vector3.forward);
    }

    // A box of this size about the object's position.
    public class Collider : Component
    {
        public Vector3 size = Vector3.one;

        // Whether the box, grown by extra, holds the point in x and in y or z as asked.
        internal bool Holds(Vector3 point, Vector3 extra, bool y, bool z)
        {
            Vector3 at = transform.position, half = (size + extra) * 0.5f;
            return Mathf.Abs(point.x - at.x) <= half.x && (!y || Mathf.Abs(point.y - at.y) <= half.y) && (!z || Mathf.Abs(point.z - at.z) <= half.z);
        }
    }

    public class BoxCollider : Collider
    {
    }

    public static class Physics
    {
        // The active collider nearest along the ray whose box holds the ray's x and y.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
                if (c.Holds(ray.origin, Vector3.zero, true, false) &&
                    (hitInfo.collider == null || c.transform.position.z < hitInfo.collider.transform.position.z))
                    hitInfo.collider = c;
            return hitInfo.collider != null;
        }
    }

    public class ControllerColliderHit
    {
        public GameObject gameObject;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class CharacterController : Collider
    {
        // A move that brings the box into overlap, in x and z, with another collider is not made,
        // and the mover's scripts get OnControllerColliderHit with that collider's object.
        public void Move(Vector3 motion)
        {
            Vector3 from = transform.position, to = from + motion;
            foreach (Collider c in FindObjectsOfType<Collider>())
            {
                if (c.gameObject == gameObject) continue;
                if (c.Holds(to, size, false, true) && !c.Holds(from, size, false, true))
                {
                    Host.Send(gameObject, "OnControllerColliderHit", new ControllerColliderHit { gameObject = c.gameObject });
                    return;
                }
            }
            transform.position = to;
        }
    }

    public class Rigidbody : Component
    {
        Vector3 velocity;
        bool stopped;

        // Falls under gravity; on coming into a collider whose object has no Rigidbody it stops, and
        // both objects' scripts get OnCollisionEnter once.
        internal void Fall()
        {
            if (stopped) return;
            velocity.y -= 9.81f * Time.deltaTime;
            transform.position = transform.position + velocity * Time.deltaTime;
            foreach (Collider c in FindObjectsOfType<Collider>())
                if (c.GetComponent<Rigidbody>() == null && c.Holds(transform.position, Vector3.zero, true, true))
                {
                    stopped = true;
                    Host.Send(gameObject, "OnCollisionEnter", new Collision { gameObject = c.gameObject });
                    Host.Send(c.gameObject, "OnCollisionEnter", new Collision { gameObject = gameObject });
                    return;
                }
        }
    }
}
