/*
 * Holds an empty MonoBehaviour whose Start and Update do nothing.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class SkaterInputMobile : MonoBehaviour {

	
	void Start () {
	
	}
	

	void Update () {
	
	}
}
