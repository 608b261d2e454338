// Stand-in for Final IK and its ragdoll demo (RootMotion), not the library itself: the effectors keep
// their targets and weights and nothing is solved; the ragdoll is animation and physics, which do
// not run here.
using UnityEngine;

namespace RootMotion.FinalIK
{
    public class FullBodyBipedIK : MonoBehaviour
    {
        public IKSolverFullBodyBiped solver = new IKSolverFullBodyBiped();
    }

    public class IKSolverFullBodyBiped
    {
        public IKEffector bodyEffector = new IKEffector();
        public IKEffector leftHandEffector = new IKEffector();
        public IKEffector rightHandEffector = new IKEffector();
        public IKEffector leftFootEffector = new IKEffector();
        public IKEffector rightFootEffector = new IKEffector();
    }

    public class IKEffector
    {
        public Transform target;
        public float positionWeight;
        public float rotationWeight;
    }
}

namespace RootMotion.Demos
{
    public class RagdollUtilityDemo : MonoBehaviour
    {
        public void Fall()
        {
        }

        public void Reset()
        {
        }
    }
}
