// Stand-in for Easy Character Movement (ECM), not the library itself: the rider's body is moved from
// the cross-platform stick without a physics engine, and the host says when it is on the ground.
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

namespace ECM.Components
{
    public class CharacterMovement : MonoBehaviour
    {
        /// <summary>
        /// Set by the host in place of ground detection.
        /// </summary>
        public bool isGrounded;

        public float maxMoveSpeed;

        public Vector3 velocity => GetComponent<Rigidbody>().velocity;

        /// <summary>
        /// Pushes the body up without adding to its forward speed.
        /// </summary>
        public void ApplyVerticalImpulseNoForward(float impulse)
        {
            GetComponent<Rigidbody>().AddForce(Vector3.up * impulse, ForceMode.Impulse);
        }
    }
}

namespace ECM.Controllers
{
    using ECM.Components;

    public class BaseCharacterController : MonoBehaviour
    {
        public float speed;
        public float baseJumpHeight;
        public Vector3 moveDirection;

        /// <summary>
        /// Sets the body's velocity to moveDirection times speed, no more than maxMoveSpeed, keeping
        /// its y, and moves the rider by its x and z; a kinematic body is left alone.
        /// </summary>
        void Update()
        {
            moveDirection = new Vector3(CrossPlatformInputManager.GetAxis("Horizontal"), 0, CrossPlatformInputManager.GetAxis("Vertical"));
            Rigidbody body = GetComponent<Rigidbody>();
            if (body.isKinematic)
            {
                return;
            }
            Vector3 planar = moveDirection * speed;
            float maxMoveSpeed = GetComponent<CharacterMovement>().maxMoveSpeed;
            if (planar.magnitude > maxMoveSpeed)
            {
                planar = planar.normalized * maxMoveSpeed;
            }
            body.velocity = new Vector3(planar.x, body.velocity.y, planar.z);
            transform.position += planar * Time.deltaTime;
        }
    }
}

namespace ECM.Examples
{
    public class EthanPlatformerController : ECM.Controllers.BaseCharacterController
    {
    }
}

namespace ECM.Helpers
{
    public class OrientModelToGround : MonoBehaviour
    {
        public bool orientToGround = true;
    }
}
