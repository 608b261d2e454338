/*
 * Runs the skater's per-frame trick and scoring logic on top of a character movement component.
 * Update tracks speed and airborne spin, then runs the heel manual, fly, grind and flip checks,
 * each adding to score and setting tricksString. Fall hands the body to a ragdoll and freezes the
 * rigidbody; 3.5 seconds later ResetAfterFall moves the skater to the nearest respawn point.
 * isGrinding is also written by other scripts.
 */
using UnityEngine;
using System.Collections;
using ECM.Components;
using ECM.Examples;
using RootMotion.Demos;
using DarkTonic.MasterAudio;
using UnityEngine.UI;

public class NewSkater : MonoBehaviour
{
    public RootMotion.Demos.RagdollUtilityDemo ragDoll;

    public Trick ollieTrick;
    public Trick halfPipeTrick;
    public Trick oneEightyTrick;
    public Trick frontFlip;
    public Trick backFlip;
    public Trick manualToe;
    public Trick manualHeel;
    public Trick staleGrab;
    public Trick starJump;
    public Trick fly;

   


    public bool isGrinding;
    public GameObject grindEffect;

    public string tricksString;
    public int score;
	
	public bool hasFallen;



    public int collectablesDone;

    /// <summary>
    /// Points piled up by a held fly or heel manual; added to score on a clean release and
    /// discarded on a fall.
    /// </summary>
    int scoreThisTrick;

    public bool isDoingTrick;
    /// <summary>
    /// The grind total shown in the label; reset to 0 on every frame without a grind.
    /// </summary>
    float tempGrindScore;

    public Transform playerModel;

    public SkaterAnimation skaterAnimation;

    public int playerRotationSpeed = 90;
    public int inAirRotationMultiplier = 2;

    public float pushPower = 3.5f;

    public int maxSpeed = 12;
    public float decelerationAmount = 0.1f;
    public string raycastHitLayer;
    public float upImpulse;

    float halfPipeRate = 3;
    public bool halfPipeUp;

    ECM.Components.CharacterMovement move;
    ECM.Examples.EthanPlatformerController skaterController;
    ECM.Helpers.OrientModelToGround orientToGround;

    Rigidbody rigid;

    SkaterInput input;

    public float playerSpeed;
    public bool isGrounded;
    float dotAngle;

    float nextJump;
    public GameObject[] reSpawnPoints;
    float pipeRotation;

    bool justJumped;

	PlayerStats playerStats;



    public bool canControl;
    bool canHalfpipeGround;


    Vector3 previousPosition;


	void Start ()
    {

        ragDoll = GameObject.Find("Ragdoll").GetComponent<RootMotion.Demos.RagdollUtilityDemo>();
		
		skaterAnimation = GetComponent<SkaterAnimation>();

		input = GetComponent<SkaterInput>();
		
		move = GetComponent<CharacterMovement>();
		skaterController = GetComponent<EthanPlatformerController>();
		orientToGround = GetComponent<ECM.Helpers.OrientModelToGround>();
		rigid = GetComponent<Rigidbody>();
		playerStats = GetComponent<PlayerStats>();
        
        previousPosition = transform.position;

        reSpawnPoints = GameObject.FindGameObjectsWithTag("SP");

        canControl = true;

	}



	// Update is called once per frame
	void Update () {

		playerSpeed = rigid.velocity.magnitude;
        
        // Dot of world up with the model's forward: 1 facing straight up, 0 level, -1 straight
        // down.
        dotAngle = Vector3.Dot(Vector3.up, playerModel.forward);



        if (move.isGrounded == false)
        {
            // On the first airborne frame, resets the spin total, plays the jump sound and stops
            // orienting the model to the ground.
            if (!justJumped)
            {
                pipeRotation = 0;
                justJumped = true;
                MasterAudio.PlaySound("Jump");
                orientToGround.orientToGround = false;
            }


            // Spins the model at 500 degrees per second per unit of moveDirection.x, summing
            // absolute angles so turns in either direction both count.
            float airSpinner = skaterController.moveDirection.x * 500 * Time.deltaTime;
            playerModel.Rotate(0, airSpinner, 0);
            pipeRotation += Mathf.Abs(airSpinner);
            


        }
        else
        {
            
            if(justJumped)
            {
                MasterAudio.PlaySound("Land");
                justJumped = false;
                
                float facingAngle = Vector3.Dot(transform.forward, playerModel.forward);
                // A landing after more than 360 degrees of spin scores, unless the model is within
                // about 17 degrees of sideways to the body (|dot| < 0.3), which counts as a fall.
                if (pipeRotation > 360)
                {
                   

                    if(Mathf.Abs(facingAngle) < 0.3f)
                    {
                        Fall();
                    }
                    else
                    {
                        
                        // One point per 5 degrees: 540 degrees of spin gives 108.
                        int addScore = Mathf.RoundToInt(pipeRotation/5);
                        tricksString = " Rotate! " + addScore + " points!";
                        score += addScore;
                        MasterAudio.PlaySound("Points");

                    }
                }

               orientToGround.orientToGround = true;

            }
         
        }

        
        isGrounded = move.isGrounded;
        
        
		


       
        ManualHeel();
        Fly();
        Grinding();
        BackFlip();
        FrontFlip();
		
	}

    void DoAudio()
    {
    }

    void CheckForHalfPipe()
    {
        // Launches only when grounded, tilted up past the trick's dot threshold, faster than its
        // launch speed, and at least halfPipeRate seconds after the last launch.
        if (move.isGrounded == true && halfPipeUp == false)
        {
            if (dotAngle > halfPipeTrick.dotAngle && playerSpeed > halfPipeTrick.lauchSpeed)
            {
                if (Time.time > nextJump)
                {
                    move.ApplyVerticalImpulseNoForward(upImpulse);

                    halfPipeUp = true;
                    nextJump = Time.time + halfPipeRate;
                    Debug.Log("Impulse ");

                    // halfPipeUp cannot clear on touchdown until StopHalfpipe has waited 3
                    // seconds.
                    canHalfpipeGround = false;
                    StartCoroutine(StopHalfpipe());
                }
            }
        }
        else if(halfPipeUp && move.isGrounded == true && canHalfpipeGround)
        {
            halfPipeUp = false;
        }


    }

    IEnumerator StopHalfpipe()
    {
        yield return new WaitForSeconds(3);

        canHalfpipeGround = true;
    }

    float forwardVelocity()
    {
        // Speed from the local position change since the last call, divided by frame time. Because
        // it updates previousPosition, a second call in the same frame returns 0.
        Vector3 p = transform.localPosition - previousPosition;

        float magg = p.magnitude / Time.deltaTime;
        
        previousPosition = transform.localPosition;

        return magg;
    }

    void HitLayer()
    {
        Ray rayo = new Ray(playerModel.position + Vector3.up, -Vector3.up);

		RaycastHit rch = new RaycastHit();//Where the collision occurs

        // Stores the hit object's tag; when nothing lies within 3 units below, the previous value
        // stays.
        if (Physics.Raycast(rayo, out rch, 3))
        {
            raycastHitLayer = rch.transform.gameObject.tag;
        }
    }


    void Fly()
    {
        // Holding fly in the air adds fly.points every frame, so the pending total grows with
        // frame count: at 30 fps with 10 points, one second banks 300.
        if (input.fly && !move.isGrounded)
        {
            scoreThisTrick += fly.points;
            MasterAudio.PlaySound("Points");
            tricksString = fly.trickText + " " + scoreThisTrick + " points!";
            if (!fly.doingTrick)
            {
                skaterAnimation.SetAnimByString("Fly", true);
            }
            fly.doingTrick = true;
            isDoingTrick = true;
        
        }
        else if(!input.fly && fly.doingTrick)
        {
            isDoingTrick = false;
            score += scoreThisTrick;
            scoreThisTrick = 0;
            fly.doingTrick = false;
            skaterAnimation.SetAnimByString("Fly", false);
           
        }
        
		// Still holding fly on touchdown causes a fall and loses the pending points.
		if(input.fly && fly.doingTrick && isGrounded)
		{
            isDoingTrick =false;
            fly.doingTrick = false;
			Fall();
            tricksString = "Points lost";
            scoreThisTrick = 0;
		}

    }

	void ManualHeel()
	{
		
		// Holding the heel manual on the ground adds points each frame and takes control away
		// until release.
		if (input.manualHeel && move.isGrounded)
		{
            scoreThisTrick += manualHeel.points;
            MasterAudio.PlaySound("Points");
            tricksString = manualHeel.trickText + " " + scoreThisTrick + " points!";
			if(!manualHeel.doingTrick)
			{
				skaterAnimation.SetAnimByString("ManualHeel", true, 1,1);	
			}
			manualHeel.doingTrick = true;
            isDoingTrick = true;
			
			canControl = false;
			
		}
		else if(!input.manualHeel && manualHeel.doingTrick)
		{
            isDoingTrick = false;
            score += scoreThisTrick;
            scoreThisTrick = 0;
			manualHeel.doingTrick = false;
			skaterAnimation.SetAnimByString("ManualHeel", false,1,0);	
			
			canControl = true;
		}
		
		// Falling below speed 1 while still holding the manual causes a fall and loses the pending
		// points.
		if(input.manualHeel && manualHeel.doingTrick && isGrounded &&	playerSpeed < 1 )
		{
            isDoingTrick = false;
            manualHeel.doingTrick = false;
            Fall();
            tricksString = "Points lost";
            scoreThisTrick = 0;
		}
		
	}

    public void Grinding()
    {
        // Each grinding frame adds 3 to score and to the displayed total; the label shows the
        // total from before this frame's add.
        if (!isGrinding)
        {
            tempGrindScore = 0;
            skaterAnimation.SetAnimByString("Grind", false);
            grindEffect.SetActive(false);
        }
        else
        {
            skaterAnimation.SetAnimByString("Grind", true);
            grindEffect.SetActive(true);
            tricksString = " -- Royal! + " + tempGrindScore;
            score += 3;
            tempGrindScore += 3;
            MasterAudio.PlaySound("Grind");

            if (playerSpeed < 1)
            {
                Fall();
                isGrinding = false;
            }
        }

    }


    void BackFlip()
    {
        // A flip needs the air and no active trick. The points are added at once and iResetTrick
        // clears the active mark one second later, so a held button flips at most once per second.
        if (input.backFlip && !isGrounded && !isDoingTrick)
        {
            isDoingTrick = true;
            skaterAnimation.SetAnimByString("BackFlip", true);

         
            StartCoroutine(iResetTrick());
            // Appends to tricksString, whereas the fly, manual and grind branches replace it.
            tricksString += " -- " + backFlip.trickText + " + " + backFlip.points;
            score += backFlip.points;
            
        }
        else
        {
            skaterAnimation.SetAnimByString("BackFlip", false);
        }
    }

    void FrontFlip()
    {
        if (input.frontFlip && !isGrounded && !isDoingTrick)
        {
            isDoingTrick = true;
            skaterAnimation.SetAnimByString("FrontFlip", true);

            tricksString += " -- " + frontFlip.trickText + " + " + frontFlip.points;
            
            StartCoroutine(iResetTrick());

            score += frontFlip.points;
        }
        else
        {
            skaterAnimation.SetAnimByString("FrontFlip", false);
        }
    }

    public void ResetAfterFall()
    {
        hasFallen = false;
	
		skaterAnimation.SetAnimByString("ManualHeel",false,1,0);	
        ragDoll.Reset();



        // Teleports to the nearest respawn point before the rigidbody is made non-kinematic again.
        transform.position = GetClosestRespawnPoint().position;
        rigid.isKinematic = false;
        canControl = true;
    }

    IEnumerator iResetAfterFall()
    {
		skaterAnimation.SetAnimByString("Fly",false);
		skaterAnimation.SetAnimByString("ManualHeel",false);
		skaterAnimation.SetAnimByString("ManualToe",false);
        // The two waits add up to 3.5 seconds of scaled time before the reset.
        yield return new WaitForSeconds(1);
		yield return new WaitForSeconds(2.5f);
        ResetAfterFall();
    }



    IEnumerator iResetTrick()
    {
        yield return new WaitForSeconds(1);
        isDoingTrick = false;
    }

    public Transform GetClosestRespawnPoint()
    {
        // Starts from the first tagged point, so at least one object tagged SP must exist; on a
        // tie the earlier point is kept.
        Transform closestPoint = reSpawnPoints[0].transform;
        foreach(GameObject sp in reSpawnPoints)
        {
            if(Vector3.Distance(transform.position, sp.transform.position) < Vector3.Distance(transform.position, closestPoint.position))
            {
                closestPoint = sp.transform;
            }
        }

        return closestPoint;
    }

    public void Fall()
    {
		
		// hasFallen makes Fall run only once until ResetAfterFall clears it.
		if(!hasFallen)
		{
			MasterAudio.PlaySound("Fall1");
			hasFallen = true;
		
		    // The rigidbody is frozen and the model's local rotation zeroed while the ragdoll
		    // takes over.
		    rigid.isKinematic = true;
		    playerModel.localEulerAngles = Vector3.zero;
		    ragDoll.Fall();
		    
		    StartCoroutine(iResetAfterFall());
		}
    }
}
