using UnityEngine;
using ECM.Controllers;
using ECM.Helpers;
using DarkTonic.MasterAudio;

public class FootTrigger : MonoBehaviour {

	public NewSkater tricks;
	public BaseCharacterController controller;
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Grinding is cleared each stay call and set again only while touching a "Slider".
	/// </summary>
	void OnTriggerStay(Collider other)
	{
		tricks.isGrinding = false;
		
		
		if(other.CompareTag("HalfPipe"))
		{
			
			
		}
		else if(other.CompareTag("Slider"))
		{
			// Grinding rails use a lower jump height than untagged ground.
			controller.baseJumpHeight = 1;
			tricks.isGrinding = true;
		}
		else if(other.CompareTag("Untagged"))
		{
			controller.baseJumpHeight = 2;
		}
	
		
	}
	
	/// <summary>
	/// Leaving a "Slider", as when jumping off a rail, ends the grind.
	/// </summary>
	void OnTriggerExit(Collider other)
	{
		if(other.CompareTag("Slider"))
		{
			tricks.isGrinding = false;
		}
	}
	
	
	
	
}
