/*
 * Each LateUpdate, places this camera a fixed distance behind the target and looks at it,
 * smoothing only the yaw and the height. Yaw eases toward the target's Y rotation, and height
 * toward the target's height plus height, each by its damping times Time.deltaTime. A damping of 0
 * therefore freezes that value.
 */
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    /// <summary>
    /// Smooth follow.
    /// </summary>
    public class SmoothFollow : MonoBehaviour
    {

        [SerializeField]
        private Transform target;
        [SerializeField]
        private float rotationDamping;
        [SerializeField]
        private float heightDamping;
        [SerializeField]
        private float distance = 10f;
        [SerializeField]
        private float height = 5f;

        private void Start()
        {
        }

        private void LateUpdate()
        {
            // With no target, or a destroyed one, the camera stays where it is.
            if (!target)
            {
                return;
            }
            float wantedRotationAngle = this.target.eulerAngles.y;
            float wantedHeight = this.target.position.y + this.height;
            float currentRotationAngle = base.transform.eulerAngles.y;
            float currentHeight = base.transform.position.y;
            currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, this.rotationDamping * Time.deltaTime);
            currentHeight = Mathf.Lerp(currentHeight, wantedHeight, this.heightDamping * Time.deltaTime);
            Quaternion rotation = Quaternion.Euler(0f, currentRotationAngle, 0f);
            base.transform.position = this.target.position;
            // Steps back along the eased yaw; at yaw 90 and distance 10 the camera sits 10 units
            // toward -X from the target.
            base.transform.position -= rotation * Vector3.forward * this.distance;
            base.transform.position = new Vector3(base.transform.position.x, currentHeight, base.transform.position.z);
            base.transform.LookAt(this.target);
        }
    }
}
