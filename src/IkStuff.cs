/*
 * Binds a FinalIK full-body solver's body, hand and foot effectors to target transforms at start.
 * Then, while the state is on, it eases every effector weight toward its configured value each
 * frame. The weights start from wherever the solver left them and move smoothly toward their
 * targets instead of jumping.
 */
using UnityEngine;
using RootMotion.FinalIK;
using DG.Tweening;

public class IkStuff : MonoBehaviour
{
	public enum AnimState
	{
		none,
		on,
		off
	}


	public AnimState animState;


	public Transform leftHand;
	public Transform rightHand;
	public Transform leftFoot;
	public Transform rightFoot;
	public Transform body;
	public Transform lookAt;

	public FullBodyBipedIK ik;
	
	public float leftHandWeight = 1;
	public float leftHandWeightRotation = 1;

	public float rightHandWeight= 1;
	public float rightHandWeightRotation= 1;
	
	public float leftFootWeight= 1;
	public float leftFootWeightRotation= 1;
	
	public float rightFootWeight= 1;
	public float rightFootWeightRotation = 1;

	public float bodyWeight = 1;
	
	
	// Use this for initialization
	void Start ()
	{
        DOTween.Init();
		
		BeginAnim();
	
	}

	public void BeginAnim()
	{
		
				// Update eases the weights only in the on state, which this method sets.
				animState = AnimState.on;
				// Targets are assigned once; moving these transforms later moves the limbs without
				// calling this again.
				ik.solver.bodyEffector.target = body;
				ik.solver.leftHandEffector.target = leftHand;
				ik.solver.rightHandEffector.target = rightHand;
				ik.solver.leftFootEffector.target = leftFoot;
				ik.solver.rightFootEffector.target = rightFoot;
		
	}
	
	
	

	
	
	// Update is called once per frame
	void Update () {

				if (animState == AnimState.on) {
						// Lerp with t = deltaTime*2 closes that share of the gap each frame. At 30
						// fps a weight moves about 6.7% of the way per frame, so going from 0
						// toward 1 it reaches roughly 0.87 after one second.
						ik.solver.leftFootEffector.positionWeight = Mathf.Lerp (ik.solver.leftFootEffector.positionWeight, leftFootWeight, Time.deltaTime * 2);
						ik.solver.leftFootEffector.rotationWeight = Mathf.Lerp (ik.solver.leftFootEffector.rotationWeight, leftFootWeightRotation, Time.deltaTime * 2);
				
						ik.solver.rightFootEffector.positionWeight = Mathf.Lerp (ik.solver.rightFootEffector.positionWeight, rightFootWeight, Time.deltaTime * 2);
						ik.solver.rightFootEffector.rotationWeight = Mathf.Lerp (ik.solver.rightFootEffector.rotationWeight, rightFootWeightRotation, Time.deltaTime * 2);
				
						ik.solver.leftHandEffector.positionWeight = Mathf.Lerp (ik.solver.leftHandEffector.positionWeight, leftHandWeight, Time.deltaTime * 2);
						ik.solver.leftHandEffector.rotationWeight = Mathf.Lerp (ik.solver.leftHandEffector.rotationWeight, leftHandWeightRotation, Time.deltaTime * 2);
				
						ik.solver.rightHandEffector.positionWeight = Mathf.Lerp (ik.solver.rightHandEffector.positionWeight, rightHandWeight, Time.deltaTime * 2);
						ik.solver.rightHandEffector.rotationWeight = Mathf.Lerp (ik.solver.rightHandEffector.rotationWeight, rightHandWeightRotation, Time.deltaTime * 2);
					
						// The body effector gets a position weight only; no rotation weight is
						// eased for it.
						ik.solver.bodyEffector.positionWeight = Mathf.Lerp (ik.solver.bodyEffector.positionWeight, bodyWeight, Time.deltaTime * 2);
				}
	}
}
