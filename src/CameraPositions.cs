/*
 * Moves and turns this camera between three preset local poses (home, grind and halfpipe) using
 * one-second DOTween tweens. The enum field records which pose was last requested.
 */
using UnityEngine;
using DG.Tweening;

public class CameraPositions : MonoBehaviour
{

	public enum CamPositions
	{
		home,
		grind,
		halfpipe,
	}

	
    public CamPositions camPositions;

	public Vector3 homePosition;
	public Vector3 homeRotation;
	public Vector3 grindPosition;
	public Vector3 grindRotation;
	public Vector3 pipePosition;
	public Vector3 pipeRotation;



	private void Start ()
	{
		DOTween.Init();
	}

	public void SetHomePosition ()
	{
		// Asking for the pose already set does nothing, so calling this every frame never restarts
		// the tween.
		if(camPositions != CamPositions.home)
		{
			transform.DOLocalMove(homePosition,1.0f);
			transform.DOLocalRotate(homeRotation,1.0f);
			camPositions = CamPositions.home;
		}
	}

	public void SetGrindPosition ()
	{
		if(camPositions != CamPositions.grind)
		{
			transform.DOLocalMove(grindPosition,1.0f);
			transform.DOLocalRotate(grindRotation,1.0f);
			camPositions = CamPositions.grind;
		}
	}

	public void SetPipePosition ()
	{
		if(camPositions != CamPositions.halfpipe)
		{
			transform.DOLocalMove(pipePosition,1.0f);
			transform.DOLocalRotate(pipeRotation,1.0f);
			camPositions = CamPositions.halfpipe;
		}
	}
}
