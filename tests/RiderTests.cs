/*
 * Tests that drive a started game through a host with text commands such as "axis", "hold",
 * "touch", "air" and "ground", advance time with Wait, and then check the rider's components and
 * the HUD text returned by Screen. Each test builds its own host through Started. Values that
 * start-up reads, such as PlayerPrefs and the chosen ride, are set before that call. Time is
 * counted in thirtieths of a second, so the expected scores and input values are worked out per
 * thirtieth.
 */
using ECM.Controllers;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

/// <summary>
/// Jobs 8 to 12: the rider's input, ride stats, tricks and score, fall and respawn, and the HUD.
/// </summary>
public class RiderTests : GameTest
{
    /// <summary>
    /// Puts the rider in the air, waits (frames - 1) / 30 seconds, then lands it. With 31 frames
    /// the wait is exactly one second, with 20 it is 19/30 s and with 29 it is 28/30 s.
    /// </summary>
    static void Spin(Host host, int frames)
    {
        host.Run("air");
        host.Wait((frames - 1) / 30f);
        host.Run("ground");
    }

    [Fact]
    public void TheStickRampsAndAReleasedButtonIsSeenOnce()
    {
        Host host = Started();
        SkaterInput input = host.park.rider.GetComponent<SkaterInput>();
        host.Run("axis Vertical 1");
        // Right after the axis command the stick has ramped only to 2/30, checked to four
        // decimals, not straight to 1.
        Assert.Equal(2 / 30f, input.verticalInput, 4);
        host.Wait(0.5f);
        Assert.Equal(1, input.verticalInput);
        host.Run("axis Vertical 0");
        // Releasing the axis drops the input to zero at once, with no ramp down.
        Assert.Equal(0, input.verticalInput);

        host.Run("hold Ollie 0.1");
        // The release is reported just after the hold ends, and one thirtieth of a second later it
        // has been cleared.
        Assert.True(input.ollieButtonUp);
        host.Wait(1 / 30f);
        Assert.False(input.ollieButtonUp);
    }

    [Fact]
    public void TheJoystickOverridesTheAxesAndAFallClearsTheButtons()
    {
        // Set before Started, as in the other tests that look up trick buttons by name.
        PlayerPrefs.SetInt("Tricks", 1);
        Host host = Started();
        SkaterInput input = host.park.rider.GetComponent<SkaterInput>();
        input.joyMove = Make("JoystickMove").AddComponent<ETCJoystick>();
        input.joyMove.axisX.axisValue = -0.5f;
        input.joyMove.axisY.axisValue = 0.25f;
        // The keyboard axis is driven here, yet the expected values are the joystick's -0.5 and
        // 0.25.
        host.Run("axis Vertical 1");
        Assert.Equal(-0.5f, input.horizontalInput);
        Assert.Equal(0.25f, input.verticalInput);

        host.Run("air");
        ButtonHandler staleGrab = GameObject.Find("StaleGrab").GetComponent<ButtonHandler>();
        staleGrab.SetDownState();
        host.Wait(0.1f);
        Assert.True(input.staleGrab && input.IsButtonPressed());
        host.Run("touch Death");
        // The button is released only after the death touch, so the cleared flag has to come from
        // the fall.
        staleGrab.SetUpState();
        Assert.False(input.staleGrab);
    }

    [Fact]
    public void TheChosenRideGivesTheRiderItsSpeedJumpAndOutfit()
    {
        // Chosen before Started so the rider is set up with this ride.
        XPSettings.currentBike = "UVX";
        Host host = Started();
        host.Run("axis Horizontal 1");
        Assert.Equal(6, host.park.rider.GetComponent<Rigidbody>().velocity.magnitude, 3);
        Assert.Equal(6, host.park.rider.GetComponent<BaseCharacterController>().speed, 3);
        Assert.Equal("SkinTwo", host.park.rider.GetComponent<PlayerStats>().clothesMesh.material.name);
        Assert.Equal("BootTwo", host.park.rider.GetComponent<PlayerStats>().leftBoot.material.name);
    }

    [Fact]
    public void SpeedEasesToZeroWithoutControlAndBackToAnUnknownRidesNine()
    {
        Host host = Started();
        BaseCharacterController controller = host.park.rider.GetComponent<BaseCharacterController>();
        // No ride is chosen in this test, and the expected base speed is 9.
        Assert.Equal(9, controller.speed, 3);
        host.park.skater.canControl = false;
        host.Wait(0.1f);
        // After 0.1 s without control the speed has been multiplied by 0.9 three times: 9 × 0.729
        // = 6.561.
        Assert.Equal(9 * 0.9f * 0.9f * 0.9f, controller.speed, 3);
        host.park.skater.canControl = true;
        host.Wait(2);
        // After two seconds with control back, the speed is within 0.1 of 9 but not above it.
        Assert.InRange(controller.speed, 8.9f, 9);
    }

    [Fact]
    public void ASpinPastAFullTurnScoresOnLanding()
    {
        Host host = Started();
        host.Run("axis Horizontal 1");
        Spin(host, 31);
        // One second in the air with full horizontal input is expected to score 103, shown both as
        // the info line and as the score.
        Assert.Equal(103, host.park.skater.score);
        Assert.Contains("Info:  Rotate! 103 points!", host.Screen());
        Assert.Contains("Score : 103", host.Screen());
    }

    [Fact]
    public void LessThanATurnScoresNothingAndASidewaysLandingFalls()
    {
        Host host = Started();
        host.Run("axis Horizontal 1");
        Spin(host, 20);
        Assert.Equal(0, host.park.skater.score);
        Assert.False(host.park.skater.hasFallen);
        // The rider is still the same one from the first spin, so this longer 28/30 s spin builds
        // on that state and is expected to end in a fall with no points.
        Spin(host, 29);
        Assert.Equal(0, host.park.skater.score);
        Assert.True(host.park.skater.hasFallen);
    }

    [Fact]
    public void FlyPointsAreBankedOnReleaseAndLostWhenStillHeldOnLanding()
    {
        PlayerPrefs.SetInt("Tricks", 1);
        Host host = Started();
        host.Run("air");
        // Half a second holding Fly in the air banks 30 points.
        host.Run("hold Fly 0.5");
        Assert.Equal(30, host.park.skater.score);
        // Pressing Fly again and landing while it is held keeps the 30 already banked, clears the
        // button and sets the fall and the "Points lost" text.
        GameObject.Find("Fly").GetComponent<ButtonHandler>().SetDownState();
        host.Wait(0.2f);
        host.Run("ground");
        Assert.False(CrossPlatformInputManager.GetButton("Fly"));
        Assert.Equal(30, host.park.skater.score);
        Assert.True(host.park.skater.hasFallen);
        Assert.Equal("Points lost", host.park.skater.tricksString);
    }

    [Fact]
    public void AManualScoresEachGroundedFrameAndFallsOnceBelowSpeedOne()
    {
        Host host = Started();
        host.Run("axis Vertical 1");
        host.Run("hold ManualHeel 0.2");
        // 0.2 s of ManualHeel at full forward input gives 6, one point per thirtieth of a second.
        Assert.Equal(6, host.park.skater.score);
        Assert.False(host.park.skater.hasFallen);
        // Holding for a further second adds nothing, because the rider has fallen.
        host.Run("hold ManualHeel 1");
        Assert.Equal(6, host.park.skater.score);
        Assert.True(host.park.skater.hasFallen);
    }

    [Fact]
    public void TheFootOnARailGrindsForThreeAFrameJumpingOffEndsItAndTooSlowFalls()
    {
        Host host = Started();
        host.Run("axis Vertical 1");
        host.Run("touch Rail");
        Assert.Equal(3, host.park.skater.score);
        Assert.True(host.park.skater.grindEffect.activeSelf);
        // While grinding the jump height drops from 2 to 1, and leaving the rail puts it back.
        Assert.Equal(1, host.park.rider.GetComponent<BaseCharacterController>().baseJumpHeight);
        host.Run("leave Rail");
        Assert.False(host.park.skater.grindEffect.activeSelf);
        Assert.Equal(2, host.park.rider.GetComponent<BaseCharacterController>().baseJumpHeight);

        host.Run("touch Rail");
        host.Run("air");
        host.Run("leave Rail");
        int score = host.park.skater.score;
        // Once the rider is in the air off the rail, half a second passes with no more grind
        // points and the effect off.
        host.Wait(0.5f);
        Assert.Equal(score, host.park.skater.score);
        Assert.False(host.park.skater.grindEffect.activeSelf);
        host.Run("ground");

        host.Run("axis Vertical 0");
        // With forward input at zero the rider is too slow for the rail and falls on touching it.
        host.Run("touch Rail");
        Assert.True(host.park.skater.hasFallen);
    }

    [Fact]
    public void AFlipScoresOnlyInTheAirAndOncePerSecond()
    {
        PlayerPrefs.SetInt("Tricks", 1);
        Host host = Started();
        // The button is left pressed on the ground for half a second, and no points are expected.
        GameObject.Find("BackFlip").GetComponent<ButtonHandler>().SetDownState();
        host.Wait(0.5f);
        Assert.Equal(0, host.park.skater.score);
        host.Run("air");
        // 1.5 s of holding in the air yields 300.
        host.Run("hold BackFlip 1.5");
        Assert.Equal(300, host.park.skater.score);
    }

    [Fact]
    public void ADeathZoneDropsTheRiderWhoRespawnsAtTheNearerPointThreeAndAHalfSecondsLater()
    {
        Host host = Started();
        host.park.rider.transform.position = new Vector3(12, 0, 0);
        host.Run("touch Death");
        Assert.True(host.park.skater.hasFallen && host.park.rider.GetComponent<Rigidbody>().isKinematic);
        // Still down at 3.3 s and back up by 3.6 s, with physics no longer kinematic.
        host.Wait(3.3f);
        Assert.True(host.park.skater.hasFallen);
        host.Wait(0.3f);
        Assert.False(host.park.skater.hasFallen || host.park.rider.GetComponent<Rigidbody>().isKinematic);
        // Starting from x = 12, the rider is expected to reappear at (30, 0, 0).
        Assert.Equal(new Vector3(30, 0, 0), host.park.rider.transform.position);
    }

    [Fact]
    public void OnePickupMessageShowsAtATimeForTwoSeconds()
    {
        Host host = Started();
        // A second pickup built by hand, with a collider and its own name and effect, so two
        // pickups can be touched one second apart.
        GameObject second = Make("Collectable2", "Collectable");
        second.AddComponent<BoxCollider>();
        Collectable collectable = second.AddComponent<Collectable>();
        collectable.nameOfProp = "silver boards";
        collectable.effect = Make("Effect2");
        host.Run("touch Collectable");
        Assert.Contains("InfoToo: 1 out of 5 golden boards found", host.Screen());
        host.Wait(1);
        host.Run("touch Collectable2");
        Assert.Equal(2, host.park.skater.collectablesDone);
        // The second pickup is counted, but the first message stays on screen because only one
        // shows at a time.
        Assert.Contains("InfoToo: 1 out of 5 golden boards found", host.Screen());
        host.Wait(1);
        // Two seconds after the first touch, the line is empty and the helper no longer reports a
        // message showing.
        Assert.Contains("InfoToo:  |", host.Screen());
        Assert.False(host.park.rider.GetComponent<UIHelper>().showingInfoToo);
    }

    [Fact]
    public void UIManagerInfoClearsAfterThreeSecondsAndTheBalanceSliderToggles()
    {
        Host host = Started();
        host.park.ui.ShowInfo("Hello");
        Assert.Equal("Hello", host.park.ui.infoLabel.text);
        host.Wait(3.1f);
        Assert.Equal("", host.park.ui.infoLabel.text);

        UIHelper uiHelper = host.park.rider.GetComponent<UIHelper>();
        uiHelper.BalanceSliderMode();
        Assert.True(uiHelper.balanceSlider.activeSelf);
        // A second call hides the slider again, so each call flips its visibility.
        uiHelper.BalanceSliderMode();
        Assert.False(uiHelper.balanceSlider.activeSelf);
    }
}
