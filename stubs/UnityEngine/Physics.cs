// Stand-in for the Unity engine (UnityEngine), not the engine itself: bodies and colliders without a
// physics engine. Bodies keep their velocity and are not integrated; contacts are sent by the host;
// rays hit box colliders taken as axis-aligned boxes.
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force,
        Impulse
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;

        /// <summary>
        /// On a unit mass: an impulse changes the velocity by the force, a force by one physics step
        /// (0.02 s) of it.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            velocity += mode == ForceMode.Impulse ? force : force * 0.02f;
        }

        public void AddRelativeForce(Vector3 force)
        {
            AddForce(transform.TransformDirection(force));
        }

        /// <summary>
        /// No rotation is simulated here.
        /// </summary>
        public void AddTorque(Vector3 torque, ForceMode mode)
        {
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;

        public Rigidbody attachedRigidbody => GetComponent<Rigidbody>();
    }

    public class BoxCollider : Collider
    {
        /// <summary>
        /// Centred on the transform's position.
        /// </summary>
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class CharacterController : Collider
    {
        /// <summary>
        /// Set by the host: there is no ground detection here.
        /// </summary>
        public bool isGrounded;

        public Vector3 velocity { get; private set; }

        public void Move(Vector3 motion)
        {
            transform.position += motion;
            velocity = Time.deltaTime > 0 ? motion / Time.deltaTime : Vector3.zero;
        }
    }

    public class Collision
    {
        public Collision(Collider collider)
        {
            this.collider = collider;
        }

        public Collider collider { get; }

        public GameObject gameObject => collider.gameObject;
    }

    public class ControllerColliderHit
    {
        public ControllerColliderHit(CharacterController controller, Collider collider)
        {
            this.controller = controller;
            this.collider = collider;
        }

        public CharacterController controller { get; }

        public Collider collider { get; }

        public GameObject gameObject => collider.gameObject;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance);
        }

        /// <summary>
        /// The nearest box on an active object that the ray enters within maxDistance; a ray that
        /// starts inside a box does not hit it.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit { distance = float.PositiveInfinity };
            direction = direction.normalized;
            foreach (BoxCollider box in GameObject.scene.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<BoxCollider>()))
            {
                Vector3 min = box.transform.position - box.size / 2, max = box.transform.position + box.size / 2;
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                int face = 0;
                for (int axis = 0; axis < 3; axis++)
                {
                    if (direction[axis] == 0)
                    {
                        if (origin[axis] < min[axis] || origin[axis] > max[axis])
                        {
                            far = float.NegativeInfinity;
                        }
                        continue;
                    }
                    float t1 = (min[axis] - origin[axis]) / direction[axis], t2 = (max[axis] - origin[axis]) / direction[axis];
                    if (Mathf.Min(t1, t2) > near)
                    {
                        near = Mathf.Min(t1, t2);
                        face = axis;
                    }
                    far = Mathf.Min(far, System.MathF.Max(t1, t2));
                }
                if (near < 0 || near > far || near > maxDistance || near >= hitInfo.distance)
                {
                    continue;
                }
                float side = -Mathf.Sign(direction[face]);
                Vector3 normal = new Vector3(face == 0 ? side : 0, face == 1 ? side : 0, face == 2 ? side : 0);
                hitInfo = new RaycastHit { point = origin + direction * near, normal = normal, distance = near, collider = box };
            }
            return hitInfo.collider != null;
        }
    }
}
