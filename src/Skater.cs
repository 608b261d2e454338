/*
 * Drives a skateboarder on a CharacterMovement controller. Updates reads SkaterInput, turns it
 * into a facing and a signed playerSpeed, adds a slope-dependent gravity term, and lets the trick
 * methods add points to score and text to tricksString. SpeedUp, SlowDown, the manuals and the
 * half-pipe code all change playerSpeed, and Updates then caps it at maxSpeed. Contacts reported
 * through OnControllerColliderHit start and end grinds and score props by tag. Fall hides the
 * rider and spawns a ragdoll, and after a fade ResetAfterFall restores the start position; while
 * hasFallen is set, Updates only holds speed at zero.
 */
using System.Collections;
using UnityEngine;
using ECM.Components;
using DarkTonic.MasterAudio;

/// <summary>
/// Start fetches the Animator, UIHelper, SkaterAnimation, SkaterInput and CharacterMovement from
/// the same GameObject, and most later code uses them without checks.
/// </summary>
public class Skater : MonoBehaviour
{
    // inspector

    public int playerRotationSpeed = 90;
    /// <summary>
    /// In the air or on a pipe, horizontal input spins the rider model at playerRotationSpeed times
    /// this factor, in degrees per second; with 90 and 2, full stick gives 180 degrees per second.
    /// </summary>
    public int inAirRotationMultiplier = 2;
    /// <summary>
    /// SpeedUp adds this to playerSpeed on each call, and the overload scales it by stick
    /// magnitude, so at 3.5 a half-pressed stick adds 1.75 per update until maxSpeed.
    /// </summary>
    public float pushPower = 3.5f;
    /// <summary>
    /// Upper cap on playerSpeed; the half-pipe launch also needs speed above 65 percent of it,
    /// which is 7.8 with the default 12.
    /// </summary>
    public int maxSpeed = 12;
    /// <summary>
    /// Proportional braking rate: SlowDown removes this fraction of the current speed per second,
    /// so at 0.1 and speed 10 about 1 unit per second is lost.
    /// </summary>
    public float decelerationAmount = 0.1f;
    /// <summary>
    /// Only its magnitude and a 0.7-scaled copy are used, in the hill term and the vertical terms
    /// for pipe and jump.
    /// </summary>
    public Vector3 gravity = new Vector3(0, -7, 0);

    /// <summary>
    /// Trick assets supply points and trickText; the manual and grab tricks also keep their
    /// doingTrick flag on the asset itself.
    /// </summary>
    public Trick ollieTrick;
    public Trick halfPipeTrick;
    /// <summary>
    /// Its rotation.z times dotAngle is the degree threshold pipeRotation must pass before spin
    /// points are given.
    /// </summary>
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
    /// <summary>
    /// The visible rider model is leaned, spun in the air, and compared with myTrans.forward on
    /// landing to choose between spin points and a fall.
    /// </summary>
    public Transform skater;
    /// <summary>
    /// Prefab instantiated at the rider's pose by Fall; ResetAfterFall destroys the instance.
    /// </summary>
    public Transform skaterCrashRag;
    public Transform pedalModel;
    /// <summary>
    /// When set, Updates calls CheckBalanceToFall; BalanceMode toggles it at grind start and grind
    /// end.
    /// </summary>
    public bool trickBalanceMode;

    // privates

    private Transform skaterCrashInstant;
    private Transform skaterCrashDollInstant;
    /// <summary>
    /// True while touching a Slider-tagged collider; it zeroes steering and pushes speed up on
    /// every update.
    /// </summary>
    public bool isGrinding;
    public GameObject grindEffect;
    /// <summary>
    /// Trick methods append to or replace this text, and ResetTrickString clears it 1.5 seconds
    /// later.
    /// </summary>
    public string tricksString;
    public int score;
    public bool hasFallen;
    [HideInInspector]
    public bool halfPipeUp;
    /// <summary>
    /// Signed forward speed; the half-pipe landing negates it together with the facing.
    /// </summary>
    public float playerSpeed;
    public CameraPositions camPos;
    /// <summary>
    /// Cosine between world up and the ground-aligned forward; it nears 1 when the board points
    /// straight up a ramp wall.
    /// </summary>
    private float dotAngle;
    public CharacterMovement skaterController;
    private Transform myTrans;

    /// <summary>
    /// Layer of the object under the rider from the last RotateToNormal hit; the half-pipe launch
    /// compares it with layer index 8.
    /// </summary>
    private int raycastHitLayer;
    /// <summary>
    /// Forward projected onto the ground plane by RotateToNormal; it starts as the transform's
    /// forward.
    /// </summary>
    private Vector3 playerForward;
    private Vector3 playerRight;
    private Vector3 playerStartPos;
    private Quaternion playerStartRot;
    /// <summary>
    /// Rotation whose up is the ground normal, set only while grounded; Updates slerps toward it on
    /// every call.
    /// </summary>
    private Quaternion targetRot;
    private UIHelper uiHelper;
    private Animator anim;
    private AudioSource skateLoopAudioSound;
    private AudioSource trickAudio;
    /// <summary>
    /// Absolute degrees spun since takeoff; it is reset at the half-pipe launch and when the rider
    /// leaves the ground.
    /// </summary>
    private float pipeRotation;
    private float vertOrigRot;
    public int collectablesDone;

    SkaterInput input;
    [HideInInspector]
    public SkaterAnimation skaterAnimation;
    /// <summary>
    /// Points held back during a manual or grab; releasing the button banks them into score, and a
    /// fall drops them.
    /// </summary>
    int scoreThisTrick;

    /// <summary>
    /// Shared busy flag set by grinds, manuals, grabs and flips; it blocks ollies, flips and
    /// braking.
    /// </summary>
    public bool isDoingTrick;
    /// <summary>
    /// Points earned in the current grind, shown in tricksString.
    /// </summary>
    float tempGrindScore;

    // mobile
    public AudioSource skateLoop;

    /// <summary>
    /// skateLoop must be assigned before Start runs; it becomes the loop source and starts muted,
    /// while a new AudioSource is added for one-shot sounds.
    /// </summary>
    public void Start()
    {
        anim = GetComponent<Animator>();
        uiHelper = GetComponent<UIHelper>();
        skaterAnimation = GetComponent<SkaterAnimation>();
        input = GetComponent<SkaterInput>();
        skaterController = GetComponent<CharacterMovement>();
        myTrans = transform;
        playerForward = myTrans.forward;
        trickAudio = gameObject.AddComponent<AudioSource>();
        playerStartPos = transform.position;
        playerStartRot = transform.rotation;

        skateLoop.volume = 0;
        skateLoopAudioSound = skateLoop;
    }

    /// <summary>
    /// skateLoopAudioSound refers to the same AudioSource, so the volume Updates writes and the
    /// volume written here overwrite each other, and the last write in a frame wins.
    /// </summary>
    public void Update()
    {
        // mobile controls
        if (skaterController.isGrounded && skaterController.velocity.magnitude > 0.1f)
        {
            skateLoop.volume = .3f;
        }

        else
        {
            skateLoop.volume = 0;
        }


    }


    //	Called once per frame to update player movement.
    public void Updates()
    {

        // A fallen rider is frozen: speed is held at zero and nothing else runs until
        // ResetAfterFall clears hasFallen.
        if (hasFallen)
        {

            playerSpeed = 0;
            return;

        }
        // Uses the playerForward from the previous RotateToNormal call, so this ramp angle lags
        // one update behind.
        dotAngle = Vector3.Dot(Vector3.up, playerForward);
        //	Modify the circumstances of player movement depending on whether it is 
        //		riding on the ground or in the air or sliding down... 
        if (skaterController.isGrounded && input.verticalInput < 0 && !isDoingTrick)
        {
            //	...slow down whilst the player is on the ground
            SlowDown();
        }

        // Grinding pushes with the full pushPower on every call; SpeedUp caps the result at
        // maxSpeed.
        if (isGrinding)
        {
            SpeedUp();
        }


        //	Apply animations depending on how much the character is ducking (using functions in the CharacterAnimation script)
        if (skaterAnimation)
        {
            skaterAnimation.SetDuckAnimation(Mathf.Abs(dotAngle));
        }

        // Holding Ollie only poses the crouch; the jump itself fires on release, in
        // CheckForHalfPipeAndOllie.
        if (input.ollieButtonDown &&
            !skaterAnimation.IsDoingATrick() &&
             skaterController.isGrounded &&
             !isDoingTrick)
            skaterAnimation.SetOllieDown();

        // Each trick method checks its own button on every call, and the order matters: a
        // FrontFlip that sets isDoingTrick blocks BackFlip in the same update.
        FrontFlip();
        BackFlip();
        ManualToe();
        ManualHeel();
        StaleGrab();

        if (halfPipeUp)
        {
            skateLoopAudioSound.volume = 0;
        }
        else
        {
            skateLoopAudioSound.volume = 1;
        }

        float horizontal = input.horizontalInput;
        float vertical = input.verticalInput;

        // Grinding zeroes steering, so the board neither turns nor turns stick input into speed.
        if (isGrinding)
        {
            horizontal = 0.0f;
        }
        else
        {
            skaterAnimation.SetHorizontalAnimation(horizontal);
        }

        // On the ground the stick leans, faces and pushes the rider; in the air or on a pipe it
        // only spins the rider model and adds to pipeRotation.
        if (!halfPipeUp && !trickUp)
        {
            // Full right stick (1) gives a target roll of -10 degrees on the rider model.
            float skaterAngle = horizontal * (-10f);
            Quaternion targeLeanQuat = Quaternion.Euler(skater.localEulerAngles.x, skater.localEulerAngles.y, skaterAngle);

            skater.localRotation = Quaternion.Slerp(skater.localRotation, targeLeanQuat, Time.deltaTime * 1f);

            // The stick maps to world axes, x from horizontal and z from vertical, and the facing
            // turns toward that direction.
            Vector3 targerRotVector = new Vector3(horizontal, 0, vertical);

            if (targerRotVector != Vector3.zero)
            {
                Quaternion rotation = Quaternion.LookRotation(targerRotVector);
                myTrans.rotation = Quaternion.Lerp(transform.rotation, rotation, Time.deltaTime * 6.0f);
            }

            // Stick magnitude sets the push: horizontal 0.6 with vertical 0.8 gives 1.0, the full
            // pushPower; a centred stick means SlowDown.
            var amount = targerRotVector.magnitude;
            if (amount > 0)
            {
                SpeedUp(amount);
            }

            else
            {
                SlowDown();
            }

            skaterAnimation.SetVerticalAnimation(amount);
        }
        else
        {
            // Full stick at 90 and 2 over a 0.02-second frame spins 3.6 degrees; only the absolute
            // value is added, so left and right spins both count.
            var amount = horizontal * playerRotationSpeed * inAirRotationMultiplier * Time.deltaTime;
            pipeRotation += Mathf.Abs(amount);
            skater.Rotate(0, amount, 0);
        }

        Vector3 moveDirection = myTrans.forward * playerSpeed;

        //hill gravity
        float dotSlope = Vector3.Dot(Vector3.up, myTrans.forward);
        // With dotSlope 0 the lerp gives gravity times 0.7, or (0,-4.9,0); at dotSlope 1, facing
        // straight up, it gives -forward times 7, pulling the rider back down the slope.
        moveDirection += Vector3.Lerp(gravity * .7f, -myTrans.forward * gravity.magnitude * Mathf.Sign(dotSlope), Mathf.Clamp(Mathf.Abs(dotSlope), 0, 1));

        // Runs before RotateToNormal, so the launch check uses the raycast layer and dotAngle from
        // the previous update.
        CheckForHalfPipeAndOllie(moveDirection);
        CheckForTrick();

        RotateToNormal();

        myTrans.rotation = Quaternion.Slerp(myTrans.rotation, targetRot, Time.deltaTime * 2.0f);


        if (skaterController.isGrounded && !skaterAnimation.IsDoingATrick())
        {
            skateLoopAudioSound.volume = .75f;
            // Grounded speeds within ±0.4, negative ones included, snap to zero and stop the loop.
            if (Mathf.Abs(playerSpeed) <= 0.4f)
            {
                playerSpeed = 0.0f;
                skateLoopAudioSound.Stop();
            }
        }
        else
        {
            skateLoopAudioSound.volume = 0;
        }

        // Only the upper bound is capped; a negative speed after a half-pipe landing is left as it
        // is.
        if (playerSpeed > maxSpeed) { playerSpeed = maxSpeed; }

        if (trickBalanceMode)
        {
            CheckBalanceToFall();
        }
    }

    public bool trickUp;
    /// <summary>
    /// Tracks an ordinary jump: leaving the ground without a pipe launch starts a spin count, and
    /// the next grounded call scores it or fails it. Landing with the model nearly perpendicular to
    /// travel (|dot| &lt; 0.1, about 84 to 96 degrees off) is a fall; otherwise a spin past the 180
    /// threshold scores.
    /// </summary>
    void CheckForTrick()
    {
        if (!skaterController.isGrounded && !halfPipeUp && !trickUp)
        {
            trickUp = true;
            pipeRotation = 0.0f;
        }

        if (trickUp && skaterController.isGrounded)
        {
            trickUp = false;
            float dot = Vector3.Dot(myTrans.forward, skater.forward);
            if (Mathf.Abs(dot) < 0.1f)
            {
                Fall();
            }
            else if (pipeRotation > oneEightyTrick.rotation.z * oneEightyTrick.dotAngle)
            {
                // Rounds to the nearest half turn: 300 degrees gives round(1.67) = 2, so points
                // are doubled and the text shows 360.
                float timesSpun = Mathf.Round(pipeRotation / 180);

                var points = (int)(oneEightyTrick.points * timesSpun);
                score += points;
                MasterAudio.PlaySound("Points");
                tricksString += " -- " + oneEightyTrick.trickText + " " + (180 * timesSpun) + " -- " + " " + points + " points!!!";
            }

            // Clears the text 1.5 seconds later, together with anything added to it in between.
            StartCoroutine(ResetTrickString());
        }
    }

    /// <summary>
    /// Launches onto the half pipe when the ramp is steep enough, speed exceeds 65 percent of
    /// maxSpeed and the ground is on layer index 8. It then handles the ollie release and the pipe
    /// landing. moveDirection arrives by value, so changes to it stay local to this call.
    /// </summary>
    void CheckForHalfPipeAndOllie(Vector3 moveDirection)
    {
        // Pipe Code / Half Pipe Code
        if (dotAngle >= halfPipeTrick.dotAngle && playerSpeed > maxSpeed * 0.65f && !halfPipeUp && raycastHitLayer == 8)
        {
            // The !halfPipeUp guard stops the launch from firing again on every update; zeroing
            // pipeRotation starts a fresh spin count.
            halfPipeUp = true;
            pipeRotation = 0.0f;
            tricksString += " -- " + halfPipeTrick.trickText;
            trickAudio.PlayOneShot(pipeUp);
        }

        if (halfPipeUp)
        {
            // Holding the grab button sets animator layer 1 weight to 0; otherwise that layer is
            // fully on.
            if (input.staleGrab)
            {
                skaterAnimation.SetLayerMaskByLayerNumber(1, 0.0f);
            }
            else
            {
                skaterAnimation.SetLayerMaskByLayerNumber(1, 1);
            }

            moveDirection = Vector3.up * playerSpeed * 1.5f;
            // On the pipe, speed falls by gravity.magnitude / 2 per second, which is 3.5 with the
            // default gravity, so speed 10 lasts about 2.9 seconds.
            playerSpeed -= Time.deltaTime * (gravity.magnitude / 2);
        }

        // ollie

        if (input.ollieButtonUp &&
            !JumpDown &&
            skaterController.isGrounded &&
            !isDoingTrick)
            StartCoroutine(OllieJump());


        // gravity and jump apply


        if (JumpDown && !halfPipeUp)
        {
            // During the 0.4-second JumpDown window, vertical motion is forced to 8, except on a
            // pipe.
            moveDirection.y = 8;

        }

        //	...apply gravity

        moveDirection.y -= Time.deltaTime * (gravity.magnitude * .5f);

        // Is the skater coming down (half pipe)?

        if (halfPipeUp && skaterController.isGrounded)
        {

            skaterAnimation.SetLayerMaskByLayerNumber(1, 0.0f);
            trickAudio.PlayOneShot(pipeDown);
            halfPipeUp = false;
            // Negating both forward and speed turns the rider around, so it rolls back down the
            // pipe.
            myTrans.forward = -myTrans.forward;
            playerSpeed *= -1;

            float dot = Vector3.Dot(myTrans.forward, skater.forward);
            // The tolerance is looser than for a normal landing: |dot| < 0.6, about 53 to 127
            // degrees off, counts as a fall.
            if (Mathf.Abs(dot) < 0.6f)
            {
                Fall();
            }
            else if (pipeRotation > oneEightyTrick.rotation.z * oneEightyTrick.dotAngle)
            {
                float timesSpun = Mathf.Round(pipeRotation / 180);

                var points = (int)(oneEightyTrick.points * timesSpun);
                score += points;
                MasterAudio.PlaySound("Points");
                tricksString += " -- " + oneEightyTrick.trickText + " " + (180 * timesSpun) + " -- " + " " + points + " points!!!";
            }

            // Snapping the model to the new facing discards any leftover spin.
            skater.forward = myTrans.forward;
            StartCoroutine(ResetTrickString());


        }

    }
    /// <summary>
    /// True for 0.4 seconds after an ollie release; it blocks another ollie and forces upward
    /// motion meanwhile.
    /// </summary>
    public bool JumpDown;

    IEnumerator OllieJump()
    {
        JumpDown = true;
        Ollie();
        yield return new WaitForSeconds(.4f);
        JumpDown = false;
    }

    /// <summary>
    /// The CharacterController raises this for each contact during a move, possibly several times
    /// per frame. Each tag branch runs on its own, except that an already-hit Hitable or
    /// Collectable returns early and skips the branches after it.
    /// </summary>
    void OnControllerColliderHit(ControllerColliderHit hit)
    {

        // grind

        if (hit.collider.CompareTag("Slider"))
        {
            // Only the first contact of a grind toggles balance mode and resets the tally; later
            // contacts keep adding points.
            if (!isGrinding)
            {
                BalanceMode();

                tempGrindScore = 0;
            }

            skaterAnimation.SetAnimByString("Grind", true);
            grindEffect.SetActive(true);
            isGrinding = true;
            isDoingTrick = true;
            camPos.SetGrindPosition();
            tricksString = " -- Royal! + " + tempGrindScore;
            // Each Slider contact adds 3 points, so the grind score grows with the number of
            // contacts, not with time.
            score += 3;
            tempGrindScore += 3;
            MasterAudio.PlaySound("Grind");
        }


        // Any non-Slider contact, the ground included, or an airborne contact ends the grind and
        // toggles balance mode back.
        if (!hit.collider.CompareTag("Slider") || !skaterController.isGrounded)
        {

            if (isGrinding)
            {
                BalanceMode();

                skaterAnimation.SetAnimByString("Grind", false);
                grindEffect.SetActive(false);
                isGrinding = false;
                isDoingTrick = false;
                camPos.SetHomePosition();
                tricksString = string.Empty;
            }
        }

        // hitable

        if (hit.collider.CompareTag("Hitable"))
        {

            // The Hitable collider's attached Rigidbody is expected to carry a HitAble component.
            Rigidbody body = hit.collider.attachedRigidbody;
            HitAble hitable = body.gameObject.GetComponent<HitAble>();
            if (hitable.beenHit) { return; }  //no more point if it has already been hit
            score += hitable.points;
            // A new popup starts only when none is showing, so rapid hits do not stack messages.
            if (!uiHelper.showingInfoToo)
            {
                uiHelper.StartCoroutine(uiHelper.ShowInfoToo(hitable.nameOfProp));
            }
            hitable.StartCoroutine(hitable.WaitAndDeactivate());
            hitable.PlaySound();
            if (body != null && !body.isKinematic)
            {
                // Non-kinematic props are knocked along at twice the skater's velocity.
                body.velocity += hit.controller.velocity * 2;
            }
        }

        // deathzone
        if (hit.collider.CompareTag("Death"))
        {
            Fall();
        }

        // bounce
        if (hit.collider.CompareTag("Bounce"))
        {
            // Bounce reads its component from hit.gameObject, not from an attached Rigidbody.
            Bounce bounce = hit.gameObject.GetComponent<Bounce>();
            bounce.PlaySound();

            score += bounce.points;
            if (!uiHelper.showingInfoToo)
            {
                uiHelper.StartCoroutine(uiHelper.ShowInfoToo(bounce.nameOfProp));
            }
        }

        //collectable

        if (hit.collider.CompareTag("Collectable"))
        {

            Rigidbody body = hit.collider.attachedRigidbody;
            Collectable collectable = body.gameObject.GetComponent<Collectable>();
            if (collectable.beenHit) { return; }  //no more point if it has already been hit
            score += collectable.points;
            // The beenHit guard counts each collectable once; the message text has a fixed total
            // of 5.
            this.collectablesDone++;
            if (!uiHelper.showingInfoToo)
            {
                uiHelper.StartCoroutine(uiHelper.ShowInfoToo(this.collectablesDone + " out of 5 " + collectable.nameOfProp + " found"));
            }
            collectable.StartCoroutine(collectable.WaitAndDeactivate());
            collectable.PlaySound();
        }
    }



    //	This function's called when the player hits an obstacle and falls

    void Fall()
    {
        // The guard makes repeated contacts or balance checks during one fall do nothing.
        if (hasFallen) { return; }
        skater.forward = myTrans.forward;
        hasFallen = true;
        skateLoopAudioSound.Stop();
        trickAudio.PlayOneShot(fallSound);
        // The rider is hidden and replaced by a ragdoll at the same position and rotation.
        skater.gameObject.SetActive(false);
        skaterCrashDollInstant = Instantiate(skaterCrashRag, skater.position, skater.rotation);
        StartCoroutine(iResetAfterFall());
    }

    //	This function is called whenever the player jumps off a ramp or curb

    void Ollie()
    {
        // Ollie points are banked at once; DoOllie runs on SkaterAnimation and keeps its
        // isDoingATrick set for 0.7 seconds, which makes SpeedUp and SlowDown return early.
        var points = ollieTrick.points;
        score += points;
        tricksString += " -- " + ollieTrick.trickText + " " + points;
        skaterAnimation.StartCoroutine(skaterAnimation.DoOllie());
        if (!halfPipeUp)
        {
            trickAudio.PlayOneShot(ollieSound);
        }

        StartCoroutine(ResetTrickString());

    }
    /// <summary>
    /// Airborne grab: each update with the button held adds points to scoreThisTrick, doubled on
    /// the half pipe, and releasing the button banks them. Still holding it on reaching the ground
    /// means a fall, and the held points are lost.
    /// </summary>
    void StaleGrab()
    {
        var points = staleGrab.points;
        if (input.staleGrab && !skaterController.isGrounded)
        {
            if (halfPipeUp)
            {
                points *= 2;
            }
            // Points accrue per update, so the total depends on frame rate: at 60 fps, a
            // one-second grab adds 60 times the rate.
            scoreThisTrick += points;
            MasterAudio.PlaySound("Points");
            tricksString = staleGrab.trickText + " " + scoreThisTrick + " points!";
            if (!staleGrab.doingTrick)
            {
                skaterAnimation.SetAnimByString("StaleGrab", true);
            }
            staleGrab.doingTrick = true;
            isDoingTrick = true;
        }
        else if (!input.staleGrab && staleGrab.doingTrick)
        {
            isDoingTrick = false;
            score += scoreThisTrick;
            scoreThisTrick = 0;
            staleGrab.doingTrick = false;
            skaterAnimation.SetAnimByString("StaleGrab", false);
        }

        if (input.staleGrab && staleGrab.doingTrick)
        {
            if (skaterController.isGrounded)
            {
                isDoingTrick = false;
                Fall();
                tricksString = "Points lost";
                scoreThisTrick = 0;
            }

        }
    }
    /// <summary>
    /// Grounded manual: speed decays at 30 percent of the normal braking rate, points accrue on
    /// each held update, and releasing the button banks them. Dropping below speed 1 while holding
    /// is a fall.
    /// </summary>
    void ManualToe()
    {
        if (input.manualToe && skaterController.isGrounded)
        {
            // With decelerationAmount 0.1 and speed 10, this loses 0.3 per second.
            playerSpeed -= decelerationAmount * .3f * Time.deltaTime * playerSpeed;
            scoreThisTrick += manualToe.points;
            MasterAudio.PlaySound("Points");
            tricksString = manualToe.trickText + " " + scoreThisTrick + " points!";
            if (!manualToe.doingTrick)
            {
                skaterAnimation.SetAnimByString("ManualToe", true);
            }
            manualToe.doingTrick = true;
            isDoingTrick = true;
        }
        else if (!input.manualToe && manualToe.doingTrick)
        {
            isDoingTrick = false;
            score += scoreThisTrick;
            scoreThisTrick = 0;
            manualToe.doingTrick = false;
            skaterAnimation.SetAnimByString("ManualToe", false);
        }

        if (input.manualToe && manualToe.doingTrick)
        {
            if (skaterController.isGrounded && playerSpeed < 1)
            {

                isDoingTrick = false;
                manualToe.doingTrick = false;
                Fall();
                tricksString = "Points lost";
                scoreThisTrick = 0;
            }

        }

    }

    /// <summary>
    /// Follows the same rules as ManualToe with its own Trick and triggers; both share
    /// scoreThisTrick, so releasing one manual banks points the other earned.
    /// </summary>
    void ManualHeel()
    {
        if (input.manualHeel && skaterController.isGrounded)
        {
            playerSpeed -= decelerationAmount * .3f * Time.deltaTime * playerSpeed;
            scoreThisTrick += manualHeel.points;
            MasterAudio.PlaySound("Points");
            tricksString = manualHeel.trickText + " " + scoreThisTrick + " points!";
            if (!manualHeel.doingTrick)
            {
                skaterAnimation.SetAnimByString("ManualHeel", true);
            }
            manualHeel.doingTrick = true;
            isDoingTrick = true;
        }
        else if (!input.manualHeel && manualHeel.doingTrick)
        {
            isDoingTrick = false;
            score += scoreThisTrick;
            scoreThisTrick = 0;
            manualHeel.doingTrick = false;
            skaterAnimation.SetAnimByString("ManualHeel", false);
        }

        if (input.manualHeel && manualHeel.doingTrick)
        {
            if (skaterController.isGrounded && playerSpeed < 1)
            {

                isDoingTrick = false;
                manualHeel.doingTrick = false;
                Fall();
                tricksString = "Points lost";
                scoreThisTrick = 0;
            }

        }

    }
    /// <summary>
    /// Full push used while grinding; it is skipped while an animation trick such as the ollie
    /// runs.
    /// </summary>
    void SpeedUp()
    {
        if (skaterAnimation.IsDoingATrick())
            return;
        // Speed up
        playerSpeed += pushPower;
        // Cap player speed to it's max
        playerSpeed = Mathf.Min(playerSpeed, maxSpeed);

        // play audio
        if (!skateLoopAudioSound.isPlaying)
        {
            skateLoopAudioSound.Play();
        }
    }

    /// <summary>
    /// The stick-scaled push; playerSpeed is capped here and again in Updates.
    /// </summary>
    void SpeedUp(float amount)
    {
        if (skaterAnimation.IsDoingATrick())
            return;
        // Speed up
        playerSpeed += pushPower * amount;
        // Cap player speed to it's max
        playerSpeed = Mathf.Min(playerSpeed, maxSpeed);

        // play audio
        if (!skateLoopAudioSound.isPlaying)
        {
            skateLoopAudioSound.Play();
        }
    }

    //	Called when the player slows down. Player slows down when braking or when there is no steering input.
    void SlowDown()
    {
        if (skaterAnimation.IsDoingATrick())
            return;
        // Decay is proportional, so speed approaches zero without reaching it; Updates snaps it to
        // zero below 0.4.
        playerSpeed -= decelerationAmount * Time.deltaTime * playerSpeed;
        if (!skateLoopAudioSound.isPlaying)
        {
            skateLoopAudioSound.Play();
        }
    }


    /// <summary>
    /// Airborne flip: points go straight to score, and iResetTrick keeps isDoingTrick set for one
    /// second, which blocks the other flip.
    /// </summary>
    void FrontFlip()
    {
        if (input.frontFlip && !skaterController.isGrounded && !isDoingTrick)
        {
            isDoingTrick = true;
            skaterAnimation.SetAnimByString("FrontFlip", true);
            tricksString += " -- " + frontFlip.trickText + " + " + frontFlip.points;
            StartCoroutine(iResetTrick());
            score += frontFlip.points;

        }
    }

    void BackFlip()
    {
        if (input.backFlip && !skaterController.isGrounded && !isDoingTrick)
        {
            isDoingTrick = true;
            skaterAnimation.SetAnimByString("BackFlip", true);
            StartCoroutine(iResetTrick());
            tricksString += " -- " + backFlip.trickText + " + " + backFlip.points;
            score += backFlip.points;

        }
    }
    /// <summary>
    /// Clears isDoingTrick after one second whatever set it in the meantime, a grind or manual
    /// included.
    /// </summary>
    IEnumerator iResetTrick()
    {
        yield return new WaitForSeconds(1f);
        isDoingTrick = false;
    }

    /// <summary>
    /// Restores position only; playerSpeed was held at zero while fallen. An active grind ends the
    /// same way as leaving a rail.
    /// </summary>
    public void ResetAfterFall()
    {
        hasFallen = false;
        // Relies on Fall having stored the ragdoll instance.
        Destroy(skaterCrashDollInstant.gameObject);
        skater.gameObject.SetActive(true);
        transform.position = playerStartPos;

        if (isGrinding)
        {
            BalanceMode();
            skaterAnimation.SetAnimByString("Grind", false);
            grindEffect.SetActive(false);
            isGrinding = false;
            isDoingTrick = false;
            camPos.SetHomePosition();
            tricksString = string.Empty;
        }


    }

    /// <summary>
    /// One second after the fall, the FadeInOut fade on this GameObject starts; 1.5 seconds later
    /// the rider is reset, 2.5 seconds in total.
    /// </summary>
    IEnumerator iResetAfterFall()
    {
        yield return new WaitForSeconds(1.0f);
        GetComponent<FadeInOut>().StartCoroutine(GetComponent<FadeInOut>().FadeToBlackThenBack());
        yield return new WaitForSeconds(1.5f);
        ResetAfterFall();
    }

    /// <summary>
    /// Casts 120 units down from one unit above the pivot. From the hit normal, right = normal ×
    /// forward and forward = right × normal, which gives a forward lying in the ground plane. A
    /// miss changes nothing.
    /// </summary>
    void RotateToNormal()
    {
        Ray ray = new Ray(myTrans.position + Vector3.up, -Vector3.up);
        RaycastHit hit = new RaycastHit();

        if (Physics.Raycast(ray, out hit, 120.0f))
        {
            playerRight = Vector3.Cross(hit.normal, myTrans.forward);
            playerForward = Vector3.Cross(playerRight, hit.normal);
            if (skaterController.isGrounded)
            {
                targetRot = Quaternion.LookRotation(playerForward, hit.normal);
            }

            raycastHitLayer = hit.transform.gameObject.layer;
        }
    }

    /// <summary>
    /// Falls once the UI balance slider passes ±0.6 in either direction.
    /// </summary>
    void CheckBalanceToFall()
    {
        if (Mathf.Abs(uiHelper.slider.value) > 0.6f)
        {

            Fall();

        }

    }
    /// <summary>
    /// Toggles rather than sets: grind start and grind end each call it once, so calls must stay
    /// paired for the mode to end off. It also switches the UI slider.
    /// </summary>
    public void BalanceMode()
    {
        if (trickBalanceMode)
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
        yield return new WaitForSeconds(1.5f);
        tricksString = string.Empty;
    }


}
