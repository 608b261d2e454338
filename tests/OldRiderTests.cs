/*
 * Tests for the two rider components, Skaterold and Skater, built in code instead of from the
 * scene. Hud and Dress give both riders the same parts: the named HUD texts, a disabled UIHelper
 * with a hidden balance slider, a fade image, and model, ragdoll, grind-effect and camera objects.
 * OldRider adds a grounded CharacterController, a SkaterInput whose fields the tests set by hand,
 * tricks and a floor. MobileRider adds a Rigidbody, a grounded CharacterMovement and a loop sound.
 * The tests then step frames with Frames, 30 per second, or send collision messages through Hit,
 * and check speed, score, trick text, falling, reset and the slider.
 */
using ECM.Components;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Jobs 19 to 21: the older rider Skaterold, the mobile rider Skater and the balance slider.
/// </summary>
public class OldRiderTests : GameTest
{
    /// <summary>
    /// The HUD texts and the balance slider; UIHelper stays off, as its Update reads a NewSkater.
    /// </summary>
    static void Hud(GameObject rider)
    {
        // These texts are created by name only, with nothing keeping a reference, so whatever
        // needs them must find them by their names. The mobile rider's crate test reads "InfoToo"
        // back this way.
        foreach (string name in new[] { "Info", "InfoToo", "Score New" })
        {
            Make(name).AddComponent<Text>();
        }
        UIHelper uiHelper = rider.AddComponent<UIHelper>();
        // UIHelper is turned off before its first Update, but its balanceSlider and slider fields
        // are still filled in for the riders to show, hide and read.
        uiHelper.enabled = false;
        uiHelper.balanceSlider = Make("BalanceSlider");
        // The slider starts hidden, so the tests can assert that grinding or balance mode shows
        // it.
        uiHelper.balanceSlider.SetActive(false);
        uiHelper.slider = uiHelper.balanceSlider.AddComponent<Slider>();
    }

    /// <summary>
    /// What both riders are given in the inspector.
    /// </summary>
    static void Dress(dynamic skater)
    {
        // skater is dynamic so that this one method can fill the same-named fields on both Skater
        // and Skaterold.
        GameObject rider = skater.gameObject;
        rider.AddComponent<SkaterAnimation>().animator = rider.AddComponent<Animator>();
        Hud(rider);
        rider.AddComponent<FadeInOut>().fadeImage = Make("Fade").AddComponent<Image>();
        skater.skater = Make("Model").transform;
        skater.skaterCrashRag = Make("Ragdoll").transform;
        skater.grindEffect = Make("GrindEffect");
        skater.camPos = Make("Camera").AddComponent<CameraPositions>();
        // The trick text starts empty, so after one ollie it reads exactly " -- Ollie 50".
        skater.tricksString = "";
    }

    /// <summary>
    /// This is public because the rail and slope tests in PropTests reuse this rider.
    /// </summary>
    public static Skater MobileRider()
    {
        GameObject rider = Make("SkaterController");
        rider.AddComponent<Rigidbody>();
        // The mobile rider counts as on the ground from its first frame.
        rider.AddComponent<CharacterMovement>().isGrounded = true;
        Skater skater = rider.AddComponent<Skater>();
        skater.skateLoop = rider.AddComponent<AudioSource>();
        Dress(skater);
        return skater;
    }

    static Skaterold OldRider()
    {
        GameObject rider = Make("Skater");
        rider.AddComponent<CharacterController>().isGrounded = true;
        // SkaterInput is disabled, so its Update does not overwrite the verticalInput,
        // horizontalInput and ollieButtonUp values that the tests set directly.
        rider.AddComponent<SkaterInput>().enabled = false;
        Skaterold skater = rider.AddComponent<Skaterold>();
        Dress(skater);
        // Only the ollie (50 points) and the 180 (100 points, a 180° turn about z) carry text and
        // points. The other tricks are left blank.
        skater.ollieTrick = new Trick { trickText = "Ollie", points = 50 };
        skater.oneEightyTrick = new Trick { trickText = "180", points = 100, rotation = new Vector3(0, 0, 180) };
        skater.halfPipeTrick = new Trick();
        skater.frontFlip = new Trick();
        skater.backFlip = new Trick();
        skater.manualToe = new Trick();
        skater.manualHeel = new Trick();
        skater.staleGrab = new Trick();
        GameObject ground = Make("Ground");
        ground.transform.position = new Vector3(0, -1, 0);
        // The floor is a 100 × 100 box centred at y = -1, one unit thick, so its top is at y =
        // -0.5.
        ground.AddComponent<BoxCollider>().size = new Vector3(100, 1, 100);
        // One 1/30 s frame is run before returning, so the rider's first frame has passed before
        // any test acts.
        Frames(1 / 30f);
        return skater;
    }

    static void Hit(MonoBehaviour rider, string tag, CharacterController controller = null)
    {
        // The collider is a new box whose name and tag are both the given tag. The controller is
        // null unless one is passed.
        rider.gameObject.SendMessage("OnControllerColliderHit", new ControllerColliderHit(controller, Make(tag, tag).AddComponent<BoxCollider>()));
    }

    [Fact]
    public void TheOldRiderSpeedsUpWithTheStickAndOlliesOnRelease()
    {
        Skaterold skater = OldRider();
        SkaterInput input = skater.GetComponent<SkaterInput>();
        input.verticalInput = 1;
        Frames(0.5f);
        // Full stick for 15 frames brings playerSpeed to 12. Because the rider speeds up from
        // rest, the distance covered stays between 4 and 6, and 12 × 0.5 = 6 is the top of that
        // range.
        Assert.Equal(12, skater.playerSpeed);
        Assert.InRange(skater.transform.position.z, 4, 6);
        Assert.Equal(1, skater.GetComponent<Animator>().GetFloat("Vertical"));
        input.verticalInput = 0;
        // The ollie fires on the frame the button is released. ollieButtonUp is held for exactly
        // one frame and then cleared so it does not fire again.
        input.ollieButtonUp = true;
        Frames(1 / 30f);
        input.ollieButtonUp = false;
        Assert.True(skater.JumpDown);
        Assert.Equal(50, skater.score);
        Assert.Equal(" -- Ollie 50", skater.tricksString);
        float height = skater.transform.position.y;
        Frames(0.2f);
        // The rider is still rising after 0.2 s, and JumpDown has cleared by 0.4 s.
        Assert.True(skater.transform.position.y > height);
        Frames(0.2f);
        Assert.False(skater.JumpDown);
    }

    [Fact]
    public void TheOldRiderScoresWholeHalfTurnsOnLandingAndFallsSideways()
    {
        Skaterold skater = OldRider();
        SkaterInput input = skater.GetComponent<SkaterInput>();
        CharacterController controller = skater.GetComponent<CharacterController>();
        // Half a turn, then a quarter.
        foreach (float seconds in new[] { 1f, 15 / 30f })
        {
            // Each pass lifts off for a frame, steers for the given time, then lands for a frame.
            controller.isGrounded = false;
            Frames(1 / 30f);
            input.horizontalInput = 1;
            Frames(seconds);
            input.horizontalInput = 0;
            controller.isGrounded = true;
            Frames(1 / 30f);
        }
        // The score ends at 100, the 180 trick's points. So only one landing scores, and the other
        // leaves the rider fallen.
        Assert.Equal(100, skater.score);
        Assert.Contains("180 180 --  100 points!!!", skater.tricksString);
        Assert.True(skater.hasFallen);
    }

    [Fact]
    public void OffTheHalfPipeTheOldRiderTurnsRoundAndFallsMoreThanFiftyThreeDegreesOffLine()
    {
        Skaterold skater = OldRider();
        CharacterController controller = skater.GetComponent<CharacterController>();
        for (int pipe = 0; pipe < 2; pipe++)
        {
            // Each pass sends the rider up the half-pipe at speed 10. The test asserts a rise of
            // more than 2 units in 0.2 s.
            skater.halfPipeUp = true;
            skater.playerSpeed = 10;
            controller.isGrounded = false;
            float height = skater.transform.position.y;
            Frames(0.2f);
            Assert.True(skater.transform.position.y > height + 2);
            // The model's yaw is 0° on the first pass and 60° on the second. Only the second
            // landing falls, which fits a limit of 53°.
            skater.skater.rotation = Quaternion.Euler(0, pipe * 60, 0);
            controller.isGrounded = true;
            Frames(1 / 30f);
            Assert.False(skater.halfPipeUp);
            // The rider lands facing back along the line each time, so forward.z flips from -1 to
            // +1 over the two passes.
            Assert.Equal(pipe == 0 ? -1 : 1, skater.transform.forward.z, 2);
            Assert.Equal(pipe == 1, skater.hasFallen);
        }
    }

    [Fact]
    public void TheOldRiderCrashesOnDeathAndResetsToTheStartBehindABlackFade()
    {
        Skaterold skater = OldRider();
        Image fade = skater.GetComponent<FadeInOut>().fadeImage;
        skater.transform.position = new Vector3(0, -5, 0);
        // A "Death" hit drops the rider at once: the model is hidden and a ragdoll clone is
        // spawned.
        Hit(skater, "Death");
        Assert.True(skater.hasFallen);
        Assert.False(skater.skater.gameObject.activeSelf);
        GameObject ragdoll = GameObject.Find("Ragdoll(Clone)");
        // A Unity object tests false once it is destroyed, so this check and the later
        // Assert.False(ragdoll) follow the ragdoll's lifetime.
        Assert.True(ragdoll);
        Frames(2);
        // After 2 s the screen is black (alpha near 1) but the rider has not reset yet.
        Assert.Equal(1, fade.color.a, 2);
        Assert.True(skater.hasFallen);
        Frames(0.5f);
        // Between 2 s and 2.5 s the rider resets to the origin and the ragdoll is gone, while the
        // fade is still fully black.
        Assert.False(skater.hasFallen);
        Assert.True(skater.skater.gameObject.activeSelf);
        Assert.Equal(Vector3.zero, skater.transform.position);
        Assert.False(ragdoll);
        Assert.Equal(1, fade.color.a);
        Frames(1.6f);
        // The fade clears to alpha 0 within the next 1.6 s.
        Assert.Equal(0, fade.color.a);
    }

    [Fact]
    public void GrindingShowsTheBalanceSliderAndTippingItFallsAndEndsTheGrind()
    {
        Skaterold skater = OldRider();
        Slider slider = skater.GetComponent<UIHelper>().slider;
        Hit(skater, "Slider");
        Hit(skater, "Slider");
        // Each "Slider" hit scores 3, so two hits give 6.
        Assert.Equal(6, skater.score);
        Assert.True(skater.isGrinding && skater.trickBalanceMode && slider.gameObject.activeSelf);
        Assert.Equal(CameraPositions.CamPositions.grind, skater.camPos.camPositions);
        Frames(0.1f);
        Assert.False(skater.hasFallen);
        // A slider value of 0.7 tips the rider off within one frame. The grind, balance mode and
        // slider are all cleared within 2.5 s.
        slider.value = 0.7f;
        Frames(1 / 30f);
        Assert.True(skater.hasFallen);
        Frames(2.5f);
        Assert.False(skater.isGrinding || skater.trickBalanceMode || slider.gameObject.activeSelf);
    }

    [Fact]
    public void TheMobileRidersLoopSoundsWhileRollingAndDeathStopsItAndPutsTheRiderBackAtTheStart()
    {
        Skater skater = MobileRider();
        Frames(1 / 30f);
        // Standing still, the loop volume is 0. At a velocity of 1 along z it is 0.3.
        Assert.Equal(0, skater.skateLoop.volume);
        skater.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 1);
        Frames(1 / 30f);
        Assert.Equal(0.3f, skater.skateLoop.volume);

        // The loop is started by hand, so the assert after the death hit shows that the hit stops
        // it.
        skater.skateLoop.Play();
        skater.transform.position = new Vector3(0, -5, 0);
        Hit(skater, "Death");
        Assert.True(skater.hasFallen);
        Assert.False(skater.skateLoop.isPlaying || skater.skater.gameObject.activeSelf);
        // The mobile rider is back at the origin within 2.5 s of dying.
        Frames(2.5f);
        Assert.False(skater.hasFallen);
        Assert.Equal(Vector3.zero, skater.transform.position);
    }

    [Fact]
    public void TheMobileRiderTogglesBalanceModeWithTheGrindAndScoresAHitAbleOnce()
    {
        Skater skater = MobileRider();
        Frames(1 / 30f);
        UIHelper uiHelper = skater.GetComponent<UIHelper>();
        Hit(skater, "Slider");
        Assert.True(skater.trickBalanceMode && uiHelper.balanceSlider.activeSelf);

        HitAble crate = Make("Crate", "Hitable").AddComponent<HitAble>();
        crate.points = 50;
        crate.nameOfProp = "Crate!";
        Rigidbody body = crate.gameObject.AddComponent<Rigidbody>();
        // The controller is moved 0.1 along z so that its velocity is not zero, which gives the
        // crate's Rigidbody a velocity to match.
        CharacterController controller = skater.gameObject.AddComponent<CharacterController>();
        controller.Move(new Vector3(0, 0, 0.1f));
        ControllerColliderHit hit = new ControllerColliderHit(controller, crate.gameObject.AddComponent<BoxCollider>());
        // The same crate hit is sent twice. The score of 3 + 50 (one "Slider" hit plus the crate's
        // 50) shows that the crate scores only once.
        skater.gameObject.SendMessage("OnControllerColliderHit", hit);
        skater.gameObject.SendMessage("OnControllerColliderHit", hit);
        Assert.False(skater.trickBalanceMode || uiHelper.balanceSlider.activeSelf || skater.isGrinding);
        Assert.Equal(3 + 50, skater.score);
        Assert.Equal("Crate!", GameObject.Find("InfoToo").GetComponent<Text>().text);
        // The crate is pushed at twice the controller's velocity.
        Assert.Equal(2 * controller.velocity, body.velocity);
    }

    [Fact]
    public void TheBalanceSliderRecentresEachTimeItShowsAndFollowsTheTilt()
    {
        Skater skater = MobileRider();
        Slider slider = skater.GetComponent<UIHelper>().slider;
        // SkiUIControllerHorizontal moves this slider, both in the easing checked below and in
        // following the tilt.
        slider.gameObject.AddComponent<SkiUIControllerHorizontal>().slider = slider;
        Frames(1 / 30f);
        slider.value = 0.9f;
        skater.BalanceMode();
        Frames(1 / 30f);
        // Recentred, then a frame's easing toward the target of +0.5 or -0.5.
        Assert.Equal(0.5f / 30, Mathf.Abs(slider.value), 4);
        slider.value = 0.4f;
        skater.BalanceMode();
        // Two calls in a row leave the slider at 0, so it is recentred each time balance mode is
        // entered, whatever value it had.
        skater.BalanceMode();
        Assert.Equal(0, slider.value);
        // A full tilt along x for 1 s moves the slider to between 0.7 and 1.5.
        Input.acceleration = new Vector3(1, 0, 0);
        Frames(1);
        Assert.InRange(slider.value, 0.7f, 1.5f);
    }
}
