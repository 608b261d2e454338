/*
 * Samples cross-platform axes and buttons into public fields on each frame for the skater scripts
 * to read. An on-screen joystick named JoystickMove, if present and deflected, overrides both
 * axes. While the NewSkater on the same object reports hasFallen, most button flags are cleared
 * and the axes keep their last values.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class SkaterInput : MonoBehaviour {

	public ETCJoystick joyMove;
	public float horizontalInput, verticalInput;

	public bool ollieButtonDown, ollieButtonUp, kickFlipButtonDown, popShoveItButtonDown, manualToe, manualHeel, staleGrab,star,fly, frontFlip, backFlip;
	NewSkater skater;
	void Awake () {

		if(GameObject.Find("JoystickMove")){
			joyMove = GameObject.Find("JoystickMove").GetComponent<ETCJoystick>();
		}
		skater = GetComponent<NewSkater>();
	}
	void Update () {


		if(skater.hasFallen){
			ollieButtonDown = false;
			ollieButtonUp = false;
			manualToe = false;
			fly = false;
			manualHeel = false;
			staleGrab = false;
			star=false;
			frontFlip = false;
			backFlip = false;
			return;
		}

		horizontalInput = CrossPlatformInputManager.GetAxis("Horizontal");
		
		
		// Vertical ramps up: a zero axis resets it, otherwise it gains twice the axis per second,
		// clamped to ±1, so full forward reaches 1 after half a second.
		if( CrossPlatformInputManager.GetAxis("Vertical") == 0){
			verticalInput = 0;
		}
		verticalInput += CrossPlatformInputManager.GetAxis("Vertical") * Time.deltaTime * 2;
		verticalInput = Mathf.Clamp(verticalInput, -1, 1);
		
		
		if(joyMove){
			// A deflected joystick replaces both axes outright, skipping the ramp.
			if (Mathf.Abs (joyMove.axisX.axisValue) > 0f || Mathf.Abs (joyMove.axisY.axisValue) > 0f) {
				horizontalInput = joyMove.axisX.axisValue;
				verticalInput = joyMove.axisY.axisValue;
			}
		}
		
		ollieButtonDown = CrossPlatformInputManager.GetButton("Ollie");
		// True only on the frame the button is released.
		ollieButtonUp   = CrossPlatformInputManager.GetButtonUp("Ollie");
		manualToe = CrossPlatformInputManager.GetButton("ManualToe");
		fly = CrossPlatformInputManager.GetButton("Fly");
		manualHeel = CrossPlatformInputManager.GetButton("ManualHeel");
		staleGrab = CrossPlatformInputManager.GetButton("StaleGrab");
		star = CrossPlatformInputManager.GetButton("Star");
		frontFlip = CrossPlatformInputManager.GetButton("FrontFlip");
		backFlip = CrossPlatformInputManager.GetButton("BackFlip");
		
	}
	public bool IsButtonPressed(){
		if( ollieButtonDown || 
		    manualToe || 
		    manualHeel || 
		    staleGrab || 
		    star || 
		    frontFlip || 
		    backFlip ||
		    fly )
		  return true;
		else 
			return false;
	}
}
