/*
 * Every three seconds, an object whose z angle lies between 150 and 220 degrees gets a half turn
 * about z.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class FlippedOver : MonoBehaviour {

	// Use this for initialization
	IEnumerator Start () {
	
		while(true)
		{
			yield return new WaitForSeconds(3);
		
			
			if(transform.eulerAngles.z > 150 && transform.eulerAngles.z < 220)
			{
				transform.DOLocalRotate(new Vector3( 0, 0,180), 0.5f, RotateMode.LocalAxisAdd);  
			}
		}
	}
}
