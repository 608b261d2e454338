/*
 * While L is held, animator layer 1 gets full weight and plays ManHeel.
 */
using UnityEngine;

public class SkaterNewAnims : MonoBehaviour
{
	Animator anim;

	void Start ()
	{
		anim = GetComponent<Animator>();
	}

	void Update ()
	{
		if( Input.GetKey( KeyCode.L ) )
		{
			anim.SetLayerWeight(1, 1.0f);
			anim.Play("ManHeel", 1);
		}
	}
}
