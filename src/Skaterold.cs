using UnityEngine;
using System.Collections;
using DarkTonic.MasterAudio;

/// <summary>
/// Per-frame rider controller. Update's order matters: trick input, steering, the single Move call,
/// landing checks, then ground alignment.
/// </summary>
public class Skaterold : MonoBehaviour
{
	public Trick ollieTrick;
	public Trick halfPipeTrick;
	public Trick oneEightyTrick;
	public Trick frontFlip;
	public Trick backFlip;
	public Trick manualToe;
	public Trick manualHeel;
	public Trick staleGrab;
	public Trick starJump;
	public AudioClip skatingLoopSound;
	public AudioClip pedalSound;
	public AudioClip ollieSound;
	public AudioClip fallSound;
	public AudioClip hitSound;
	public AudioClip pipeUp;
	public AudioClip pipeDown;
	public Transform skater;
	public Transform skaterCrashRag;
	public Transform pedalModel;
	public bool trickBalanceMode;
	Transform skaterCrashInstant;
	Transform skaterCrashDollInstant;
	public bool isGrinding;
	public GameObject grindEffect;

	public string tricksString;
	public int score;
	public bool hasFallen;
	[HideInInspector]
	public bool halfPipeUp;
	public int playerRotationSpeed = 90;
	public int inAirRotationMultiplier = 2;
	public float playerSpeed;
	public float pushPower = 3.5f;
	public int maxSpeed = 12;
	public float decelerationAmount = 0.1f;
	public CameraPositions camPos;

	public Vector3 gravity = new Vector3( 0.0f, -7.0f, 0.0f );
	float dotAngle;
	public CharacterController skaterController;
	Transform myTrans;
	int raycastHitLayer;

	Vector3 playerForward;
	Vector3 playerRight;
	Vector3 playerStartPos;
	Quaternion playerStartRot;
	Quaternion targetRot;

	UIHelper uiHelper;
	Animator anim;
	AudioSource skateLoopAudioSound;
	AudioSource trickAudio;
	float pipeRotation;
	float vertOrigRot;
	public int collectablesDone;

	SkaterInput input;

	[HideInInspector]
	public SkaterAnimation skaterAnimation;

	int scoreThisTrick;
	public bool isDoingTrick;
	float tempGrindScore;

	public bool trickUp;
	public bool JumpDown;


	public void Start ()
	{
		anim = GetComponent<Animator>();
		uiHelper = GetComponent<UIHelper>();
		skaterAnimation = GetComponent<SkaterAnimation>();
		input = GetComponent<SkaterInput>();
		skaterController = GetComponent<CharacterController>();

		myTrans = transform;
		playerForward = myTrans.forward;

		skateLoopAudioSound = gameObject.AddComponent<AudioSource>();
		skateLoopAudioSound.playOnAwake = false;
		skateLoopAudioSound.clip = skatingLoopSound;
		skateLoopAudioSound.volume = 0.0f;
		skateLoopAudioSound.loop = true;

		trickAudio = gameObject.AddComponent<AudioSource>();

		playerStartPos = transform.position;
		playerStartRot = transform.rotation;
    }
    
    
    public void Update()
	{
		// While fallen, speed is held at zero and the rest of the frame is skipped.
		// iResetAfterFall clears hasFallen about 2.5 seconds after Fall.
		if( hasFallen )
		{
			playerSpeed = 0.0f;
			return;
		}
			
		// Near 0 on flat ground and near 1 when the board points straight up. It uses
		// playerForward from the previous frame's RotateToNormal, and feeds both the duck
		// animation and half-pipe entry.
		dotAngle = Vector3.Dot (Vector3.up, playerForward);

		//slow down when you brake
		if( skaterController.isGrounded && input.verticalInput < 0.0f && !isDoingTrick )
		{
			SlowDown ();
		}
			
		//GENERALLY WHEN YOU'RE GRINDING YOU WANT TO GO FASTER
		if( isGrinding )
		{
			SpeedUp ();
		}

		if( skaterAnimation )
		{
			skaterAnimation.SetDuckAnimation( Mathf.Abs( dotAngle ) );
		}

		//Ollie Animation
		if ( input.ollieButtonDown && !skaterAnimation.IsDoingATrick() && skaterController.isGrounded && !isDoingTrick ) {
			skaterAnimation.SetOllieDown ();
		}



		FrontFlip();
		BackFlip ();
		ManualToe ();
		ManualHeel ();
		StaleGrab ();

		//set volume of skateSounds depending if you are on the halfpipe or not
		if( halfPipeUp )
		{
			skateLoopAudioSound.volume = 0.0f;
		}
		else
		{
			skateLoopAudioSound.volume = 1.0f;
		}
			
		float xMovement = input.horizontalInput;
		float yMovement = input.verticalInput;

		//when you're grinding don't move the horizontal anims
		if( isGrinding )
		{
			xMovement = 0.0f;
		}
		else
		{
			skaterAnimation.SetHorizontalAnimation( xMovement );
		}

		if( !halfPipeUp && !trickUp ) //not on halfPipe, or doing an ollie/trick
		{
			//ROTATION LEFT / RIGHT on the pipe that the skater is on 
			float zRot               = xMovement * -1.0f *  10f;
			Quaternion targetRotation   = Quaternion.Euler (skater.localEulerAngles.x, skater.localEulerAngles.y, zRot );
			// Full right input targets -10 degrees of lean. A factor of deltaTime * 1 makes the
			// lean catch up slowly.
			skater.localRotation        = Quaternion.Slerp( skater.localRotation, targetRotation, Time.deltaTime * 1f );
            
			//ROTATION TO THE NEW MOVE DIRECTION BASED ON LEFT RIGHT PRESSES
			Vector3 moveDir      = new Vector3( xMovement, 0.0f, yMovement );
			if( moveDir != Vector3.zero )
			{
				Quaternion lookRot   = Quaternion.LookRotation(moveDir);
				// At 60 fps this closes about a tenth of the remaining turn each frame.
				myTrans.rotation     = Quaternion.Lerp( transform.rotation, lookRot, Time.deltaTime * 6.0f );
			}            

			//SPEED
			float len            = moveDir.magnitude;
			if( len > 0.0f )
			{
				SpeedUp (len);
			}
			else
			{
				SlowDown ();
			}

			skaterAnimation.SetVerticalAnimation( len );
		}
		else
		{
			//ROTATION FOR TRICKS
			float rotation = xMovement * playerRotationSpeed * inAirRotationMultiplier * Time.deltaTime;       
			// Absolute yaw in degrees, summed for spin scoring. At 60 fps, full input at 90 * 2
			// adds 3 degrees per frame.
			pipeRotation += Mathf.Abs( rotation );      
			//CSkater controller and slerp don't allow rotation in the air, so we are rotating manually here        
			skater.Rotate( 0.0f, rotation, 0.0f );                        
		}


		//player forward is zero if we don't rotate when input is at zero so we use myTrans.forward which is kind of sketchy but works
		Vector3 moveDirection = myTrans.forward * playerSpeed;            
        
		float dotProduct = Vector3.Dot( Vector3.up, myTrans.forward );
		// On flat ground (dot 0) this adds gravity * 0.7 = (0, -4.9, 0). On a vertical face (|dot|
		// 1) it pulls back along -forward at 7 units/s, so the rider slides down slopes.
		moveDirection += Vector3.Lerp( gravity * 0.7f, -myTrans.forward * gravity.magnitude * Mathf.Sign( dotProduct ), Mathf.Clamp( Mathf.Abs(dotProduct), 0.0f, 1.0f ) );

		// This holds the only Move call in the frame, so the isGrounded checks after it reflect
		// this frame's motion.
		CheckForHalfPipeAndOllie( moveDirection );


		CheckForTrick();            

		//Rotate skater to the ground normal unless they're in the air - allows them to ollie and pump the skater etc
		RotateToNormal();

		//completes the rotation above by actually moving the skater smoothly to the new angle its own transform
		myTrans.rotation = Quaternion.Slerp( myTrans.rotation, targetRot, Time.deltaTime * 2.0f );   


		if( skaterController.isGrounded && !skaterAnimation.IsDoingATrick() )
		{
			// sqrMagnitude above 10 means moving faster than about 3.16 units/s.
			if( skaterController.velocity.sqrMagnitude > 10.0f )
			{
				skateLoopAudioSound.volume = 0.75f;

				if (Mathf.Abs (playerSpeed) <= 0.4f)
				{
					playerSpeed = 0.0f;
					skateLoopAudioSound.Stop();
				}
			}
			else
			{
				skateLoopAudioSound.volume = 0.0f;
			}

		}
		else
		{
			skateLoopAudioSound.volume = 0.0f;
		}

		// Only the upper bound is clamped. Negative speed, as after a pipe turnaround, passes
		// through.
		if (playerSpeed > maxSpeed)
		{
			playerSpeed = maxSpeed;
		}

		// trickBalanceMode is toggled on at grind start and off at grind end, so the balance check
		// only runs while grinding.
		if (trickBalanceMode)
		{
			CheckBalanceToFall ();
		}
	}

	/// <summary>
	/// Arms trickUp once per airborne stretch off a ramp, then on landing either crashes the rider
	/// or scores the spin.
	/// </summary>
	private void CheckForTrick()
	{		
        //STARTING TRICK CHECK -- remove player movement and setup rotations if your skater goes off the ramp
        if( !skaterController.isGrounded && !halfPipeUp )
        {
            if( !trickUp )
            {
                trickUp = true;
                pipeRotation = 0.0f;
            }
        }

        //DONE TRICK CHECK
		if( trickUp )
        {
            if ( skaterController.isGrounded )
			{
                trickUp = false;

                float dotProduct = Vector3.Dot( myTrans.forward, skater.forward );

                // |dot| below 0.1 means body and board are within about 6 degrees of
                // perpendicular.
                if ( Mathf.Abs ( dotProduct ) < 0.1f)
				{
                    Fall();
                }
				else if ( pipeRotation > oneEightyTrick.rotation.z * oneEightyTrick.dotAngle )
				{
					// Rounds to the nearest half turn: 300 degrees gives round(1.67) = 2, so it is
					// shown as 360 and earns double points.
					float timesSpun = Mathf.Round ( pipeRotation / 180.0f );
					int amountPointsTotal = (int) (oneEightyTrick.points * timesSpun);

					score +=  amountPointsTotal;
					MasterAudio.PlaySound( "Points" );
					tricksString +=  " -- " + oneEightyTrick.trickText + " " + ( 180.0f * timesSpun ) + 
						" --  " +  amountPointsTotal + " points!!!" ;
				}
				StartCoroutine (ResetTrickString ());
            }
        }
	}

	private void CheckForHalfPipeAndOllie( Vector3 moveDirection )
	{
		// Needs a steep enough slope, speed above 65% of maxSpeed (7.8 at the default 12), and a
		// ground ray that last hit layer 8.
		if( dotAngle >= halfPipeTrick.dotAngle  && playerSpeed > maxSpeed * 0.65f && !halfPipeUp && raycastHitLayer == 8 )
		{
			halfPipeUp = true;
			pipeRotation = 0.0f;
			tricksString += " -- " + halfPipeTrick.trickText;

			trickAudio.PlayOneShot( pipeUp );
		}

		//MOVING UP THE HALFPIPE
		if( halfPipeUp )
		{
			
			if (input.staleGrab)
			{
				skaterAnimation.SetLayerMaskByLayerNumber( 1, 0.0f );
			}
			else
			{
				skaterAnimation.SetLayerMaskByLayerNumber( 1, 1.0f );
			}


			// Horizontal motion is dropped. Speed 10 climbs at 15 units/s.
			moveDirection = Vector3.up * playerSpeed * 1.5f;
			//slow it down somewhat -- if you're at max speed when you go up the pipe you will fall off for sure...
			playerSpeed -= Time.deltaTime * ( gravity.magnitude / 2.0f );
		}

		// The ollie fires on button release. JumpDown blocks another ollie for the 0.4 s it lasts.
		if( input.ollieButtonUp && !JumpDown && skaterController.isGrounded && !isDoingTrick )
		{            
			StartCoroutine (OllieJump ());
        }

		if (JumpDown && !halfPipeUp)
		{
			// Replaces the vertical component for 0.4 s, about 3.2 units of rise.
			moveDirection.y = 8.0f;
		}

		moveDirection.y -= Time.deltaTime * ( gravity.magnitude * 0.5f );

		skaterController.Move( moveDirection * Time.deltaTime );

		// Back on the ground after the pipe: turn the rider around, then judge the landing.
		if( ( halfPipeUp && skaterController.isGrounded ) )
		{
			skaterAnimation.SetLayerMaskByLayerNumber( 1, 0.0f );
			trickAudio.PlayOneShot( pipeDown );

			halfPipeUp = false;

			//MAGIC! we need to make the skater turn around here otherwise the skater will keep on his merry way and then slide down AGAIN!
			myTrans.forward = -myTrans.forward;
			// forward * speed equals (-forward) * (-speed), so the world-space motion is unchanged
			// while the facing flips.
			playerSpeed = playerSpeed * -1.0f;

			//BAD "DOFALL" CALC	
			float dotProduct = Vector3.Dot( myTrans.forward, skater.forward );
			// Stricter than a flat landing: more than about 53 degrees between body and board
			// crashes.
			if ( Mathf.Abs( dotProduct ) < 0.6f)
			{
				Fall();
			}
			else if ( pipeRotation > oneEightyTrick.rotation.z * oneEightyTrick.dotAngle )
			{
				float timesSpun = Mathf.Round ( pipeRotation / 180.0f );
				int amountPointsTotal = (int) (oneEightyTrick.points * timesSpun);

				score +=  amountPointsTotal;
				MasterAudio.PlaySound( "Points" );
				tricksString +=  " -- " + oneEightyTrick.trickText + " " + ( 180.0f * timesSpun ) + 
					" --  " +  amountPointsTotal + " points!!!" ;
			}

			// Realigns the body to the board after judging, so the next landing starts from zero
			// offset.
			skater.forward = myTrans.forward;
			StartCoroutine (ResetTrickString ());

		}

	}

	IEnumerator OllieJump()
	{
		JumpDown = true;        

		Ollie ();

		yield return new WaitForSeconds (.4f);

		JumpDown = false;        
	}

	/// <summary>
	/// Can fire for several contacts during one Move, so each rail contact adds another 3 points.
	/// </summary>
	private void OnControllerColliderHit( ControllerColliderHit hit )
	{		
		if( hit.collider.CompareTag( "Slider" ) )
		{
			//begin slider if we're not on one already
			if( !isGrinding )
			{
				// BalanceMode toggles, so it must run exactly once at grind start and once at
				// grind end to keep the slider in step.
				BalanceMode ();

				//reset your score from the last slide
				tempGrindScore = 0;
			}
			//incase we missed a grind, set our animation to grinding
			skaterAnimation.SetAnimByString( "Grind", true );
			grindEffect.SetActive( true );

			isGrinding = true;
			isDoingTrick = true;

			//Set our camera position to the grind position
			camPos.SetGrindPosition();

			// Shows the grind total before this contact's 3 is added.
			tricksString = " -- Royal! + " + tempGrindScore;
			score = score + 3;
			tempGrindScore = tempGrindScore + 3.0f;

			MasterAudio.PlaySound( "Grind" );
		}
		// Any contact with a non-rail collider, or being airborne, ends the grind.
		if( !hit.collider.CompareTag( "Slider" ) || !skaterController.isGrounded )
		{
			if( isGrinding )
			{
				BalanceMode();
				skaterAnimation.SetAnimByString( "Grind", false );
				grindEffect.SetActive( false );
				isGrinding = false;
				isDoingTrick = false;

				//Reset camera position
				camPos.SetHomePosition();

				tricksString = string.Empty;
			}
		}

		if( hit.collider.CompareTag( "Hitable" ) )
        {
            //Hit the collectable boxes
			Rigidbody rb = hit.collider.attachedRigidbody;
			HitAble hitAble = rb.gameObject.GetComponent<HitAble>();
			// Returning here also skips the tag checks below. It relies on each collider carrying
			// one tag.
			if( hitAble.beenHit ) return;
			score = score + hitAble.points;
			if ( !uiHelper.showingInfoToo )
			{
				uiHelper.StartCoroutine( uiHelper.ShowInfoToo( hitAble.nameOfProp ) );
			}
			hitAble.StartCoroutine( hitAble.WaitAndDeactivate() );
			hitAble.PlaySound();

			// Kinematic bodies are skipped. Others get twice the rider's velocity added.
			if( rb != null && !rb.isKinematic )
			{
				rb.velocity += hit.controller.velocity * 2.0f;
			}
		}
		if( hit.collider.CompareTag( "Death" ) )
		{
			Fall();
		}
		if( hit.collider.CompareTag( "Bounce" ) )
		{
			Bounce bouncePad = hit.gameObject.GetComponent<Bounce>();
			bouncePad.PlaySound();
			score = score + bouncePad.points;
			if ( !uiHelper.showingInfoToo )
			{
				uiHelper.StartCoroutine( uiHelper.ShowInfoToo ( bouncePad.nameOfProp ) );
			}

		}

		if( hit.collider.CompareTag( "Collectable" ) )
		{
			//Hit the collectable boxes
			Rigidbody rb = hit.collider.attachedRigidbody;
			Collectable collectable = rb.gameObject.GetComponent<Collectable>();
			if( collectable.beenHit ) return;

			score = score + collectable.points;
			collectablesDone++;
			if ( !uiHelper.showingInfoToo )
			{
				// The total in the message is fixed at 5, whatever collectablesDone reaches.
				uiHelper.StartCoroutine( uiHelper.ShowInfoToo( collectablesDone + " out of 5 " + collectable.nameOfProp + " found" ) );
			}
			collectable.StartCoroutine( collectable.WaitAndDeactivate() );
			collectable.PlaySound();
		}
	}

	/// <summary>
	/// Hides the rider, spawns the ragdoll at its pose, and schedules the reset, once until the reset.
	/// ResetAfterFall destroys the ragdoll stored here.
	/// </summary>
	void Fall()
	{
		if( hasFallen ) return;
		//player crash sounds
		skater.forward = myTrans.forward;
		hasFallen = true;

		skateLoopAudioSound.Stop();
		trickAudio.PlayOneShot(  fallSound );

		skater.gameObject.SetActive( false );
		skaterCrashDollInstant = Instantiate( skaterCrashRag, skater.position, skater.rotation );

		StartCoroutine( iResetAfterFall() );
	}

	void Ollie()
	{
		int scoreToAdd = ollieTrick.points;
		score = score + scoreToAdd;   
		tricksString += " -- " + ollieTrick.trickText + " " + scoreToAdd;           
		skaterAnimation.StartCoroutine( skaterAnimation.DoOllie() );

		if( !halfPipeUp )
		{
			trickAudio.PlayOneShot( ollieSound );
		}

		StartCoroutine (ResetTrickString());
	}

	//STALE GRAB trick is kind of magic and might need rework - it should work by going over a slider with the board having a normal
	//but if you happen to be in the ramp it can be sketchy
	void StaleGrab()
	{
		// Points accrue every frame while the grab is held in the air, doubled on the pipe. At 60
		// fps with 1 point, that is 60 per second, banked on release.
		int scoreToAdd = staleGrab.points;

		if( input.staleGrab && !skaterController.isGrounded )
		{
			if( halfPipeUp ){
				scoreToAdd *= 2;
			}
			scoreThisTrick += scoreToAdd;
			MasterAudio.PlaySound( "Points" );
			tricksString = staleGrab.trickText + " " + scoreThisTrick + " points!";

			if( !staleGrab.doingTrick )
			{
				skaterAnimation.SetAnimByString( "StaleGrab", true );
			}
			staleGrab.doingTrick = true;
			isDoingTrick = true;
		}
		else if( !input.staleGrab && staleGrab.doingTrick )
		{
			isDoingTrick = false;
			score += scoreThisTrick;
			scoreThisTrick = 0;
			staleGrab.doingTrick = false;
			skaterAnimation.SetAnimByString( "StaleGrab", false );
		}

		// Runs after the accrual block. Touching ground while still holding crashes the rider and
		// discards the unbanked points.
		if( input.staleGrab && staleGrab.doingTrick && skaterController.isGrounded )
		{
			isDoingTrick = false;
			Fall();
			tricksString = "Points lost";
			scoreThisTrick = 0; 
		}
	}

	//Manual Toe -- just lose speed and score for manualling - you basically will be doing fakie afterwards which is easier
	void ManualToe()
	{
		if( input.manualToe && skaterController.isGrounded )
		{
			// Multiplies speed by (1 - 0.03 * deltaTime) at the default deceleration, about 3% per
			// second.
			playerSpeed = playerSpeed - ( decelerationAmount * 0.3f ) * Time.deltaTime * playerSpeed;
			scoreThisTrick += manualToe.points;
			MasterAudio.PlaySound( "Points" );
			tricksString = manualToe.trickText + " " + scoreThisTrick + " points!";
			if( !manualToe.doingTrick )
			{
				skaterAnimation.SetAnimByString( "ManualToe", true );
			}
			manualToe.doingTrick = true;
			isDoingTrick = true;
		}
		else if( !input.manualToe && manualToe.doingTrick )
		{
			isDoingTrick = false;
			score += scoreThisTrick;
			scoreThisTrick = 0;
			manualToe.doingTrick = false;
			skaterAnimation.SetAnimByString( "ManualToe", false );
		}

		// Holding the manual below speed 1 crashes. scoreThisTrick is shared with the other held
		// tricks.
		if( input.manualToe && manualToe.doingTrick && skaterController.isGrounded && playerSpeed < 1.0f )
		{
			isDoingTrick = false;
			manualToe.doingTrick = false;
			Fall();
			tricksString = "Points lost";
			scoreThisTrick = 0; 
		}
	}

	//Manual Heel -- same as the toe manual
	void ManualHeel()
	{
		if( input.manualHeel && skaterController.isGrounded )
		{
			// Same decay as the toe manual: about 3% per second at the default deceleration.
			playerSpeed = playerSpeed - ( decelerationAmount * 0.3f ) * Time.deltaTime * playerSpeed;
			scoreThisTrick += manualHeel.points;
			MasterAudio.PlaySound( "Points" );
			tricksString = manualHeel.trickText + " " + scoreThisTrick + " points!";
			if( !manualHeel.doingTrick )
			{
				skaterAnimation.SetAnimByString( "ManualHeel", true );
			}
			manualHeel.doingTrick = true;
			isDoingTrick = true;
		}
		else if( !input.manualHeel && manualHeel.doingTrick )
		{
			isDoingTrick = false;
			score += scoreThisTrick;
			scoreThisTrick = 0;
			manualHeel.doingTrick = false;
			skaterAnimation.SetAnimByString( "ManualHeel", false );
		}

		if( input.manualHeel && manualHeel.doingTrick && skaterController.isGrounded && playerSpeed < 1.0f )
		{
			isDoingTrick = false;
			manualHeel.doingTrick = false;
            Fall();
			tricksString = "Points lost";
			scoreThisTrick = 0; 
		}
	}

	//Don't SpeedUp when you are doing a trick because you'll lose control
	void SpeedUp()
	{
		if( skaterAnimation.IsDoingATrick() ) return;

		// Not scaled by deltaTime. Grinding adds 3.5 per frame, so it reaches maxSpeed within a
		// few frames.
		playerSpeed += pushPower;
		playerSpeed = Mathf.Min( playerSpeed, maxSpeed );

		if( !skateLoopAudioSound.isPlaying )
		{
			skateLoopAudioSound.Play();
		}
	}

	void SpeedUp( float amount )
	{
		if( skaterAnimation.IsDoingATrick() ) return;

        playerSpeed += pushPower * amount;
		playerSpeed = Mathf.Min( playerSpeed, maxSpeed );

		if( !skateLoopAudioSound.isPlaying )
		{
			skateLoopAudioSound.Play();
		}
	}

	void SlowDown()
	{
		if( skaterAnimation.IsDoingATrick() ) return;

		// Exponential decay, 10% per second at the default, which never reaches zero by itself.
		playerSpeed -= decelerationAmount * Time.deltaTime * playerSpeed;
        
		if( !skateLoopAudioSound.isPlaying )
		{
			skateLoopAudioSound.Play();
		}
	}

	void FrontFlip()
	{
		// Air only. isDoingTrick blocks another flip or grab until iResetTrick clears it one
		// second later.
		if ( input.frontFlip && !skaterController.isGrounded && !isDoingTrick )
		{
			isDoingTrick = true;
			skaterAnimation.SetAnimByString( "FrontFlip", true );
			tricksString += " -- " + frontFlip.trickText + " + " + frontFlip.points;
			StartCoroutine (iResetTrick ());


			score = score + frontFlip.points;
		}
	}

	void BackFlip()
	{
		// Same rules as the front flip: air only, one flip per second.
		if ( input.backFlip && !skaterController.isGrounded && !isDoingTrick )
		{
			isDoingTrick = true;
			skaterAnimation.SetAnimByString( "BackFlip", true );
			StartCoroutine (iResetTrick ());
			tricksString += " -- " + backFlip.trickText + " + " + backFlip.points;

			score = score + backFlip.points;
		}
	}

	IEnumerator iResetTrick()
	{
		yield return new WaitForSeconds( 1.00f );
		isDoingTrick = false;
	}
	
	/// <summary>
	/// Expects Fall to have run first, because it destroys the ragdoll Fall created. The rider goes
	/// back to where it started.
	/// </summary>
	public void ResetAfterFall()
	{
		hasFallen = false;
		Destroy( skaterCrashDollInstant.gameObject );
        skater.gameObject.SetActive( true );
		transform.position = playerStartPos;

		//if you're grinding while you die we need to reset our state
		if( isGrinding )
		{
			BalanceMode ();
			skaterAnimation.SetAnimByString( "Grind", false );
			grindEffect.SetActive( false );
			isGrinding = false;
			isDoingTrick = false;

			//Reset camera position
			camPos.SetHomePosition();

			tricksString = string.Empty;
		}
	}

	/// <summary>
	/// The fade starts 1 s after the crash, and the reset follows 1.5 s later.
	/// </summary>
	IEnumerator iResetAfterFall()
	{
		yield return new WaitForSeconds( 1.00f );
		GetComponent<FadeInOut>().StartCoroutine(GetComponent<FadeInOut>().FadeToBlackThenBack() );
		yield return new WaitForSeconds( 1.50f );

		ResetAfterFall ();
	}

    private void RotateToNormal()
	{
		Ray  lowRay    = new Ray( myTrans.position + Vector3.up, -Vector3.up);
        RaycastHit hit = new RaycastHit();
        // The ray starts 1 unit above the rider and reaches 120 down. With no hit, the previous
        // frame's axes and layer stay.
        if( Physics.Raycast( lowRay, out hit, 120.0f ) )
		{
            playerRight  = Vector3.Cross(hit.normal, myTrans.forward);
            // The cross products put forward in the ground plane, perpendicular to the hit normal.
            playerForward= Vector3.Cross(playerRight, hit.normal);
            
			// The target only updates on the ground, so in the air the last ground tilt is kept.
			if( skaterController.isGrounded )
			{
				targetRot    = Quaternion.LookRotation( playerForward, hit.normal );
			}

			raycastHitLayer = hit.transform.gameObject.layer;
		}
    }

	private void CheckBalanceToFall()
	{
		// A slider beyond ±0.6 crashes the rider.
		if (Mathf.Abs (uiHelper.slider.value) > 0.6f)
		{
			Fall() ;
		}
	}

	
	public void BalanceMode()
	{
		if (trickBalanceMode )
		{
			trickBalanceMode = false;
		}
		else
		{
			trickBalanceMode = true;
		}
		uiHelper.BalanceSliderMode();
	}

	IEnumerator ResetTrickString()
	{
		// Clears the text after 1.5 s, including anything added in the meantime.
		yield return new WaitForSeconds (1.5f);
		tricksString = string.Empty;
	}

}

/// <summary>
/// Per-trick tuning set in the inspector. dotAngle acts as a slope threshold for pipe entry and as
/// a multiplier on the required spin.
/// </summary>
[System.Serializable]
public class Trick
{
    public string trickText;
    public Vector3 rotation;
    public int points;
    public float angleThreshold;
    public float multi = 1.0f;
    [System.NonSerialized]
    public float progress;
    public bool doingTrick;
    public float lauchSpeed;
    [Range( 0.0f, 1.0f)]
    public float dotAngle = 0.8f;
}
