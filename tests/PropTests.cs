/*
 * Tests for the level's props: jump and effect triggers, barriers, pushers, wheels, a
 * self-righting cart, random props, herd spawning, rails, slopes, grind triggers and a drifting
 * pivot. Some props are added to a started level and driven with touch/leave commands. Others are
 * built bare and stepped with Frames, or given collision and trigger messages directly. Each test
 * then checks velocities, rotations, scores and the trick text after set times.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Job 16: the level's props.
/// </summary>
public class PropTests : GameTest
{
    static GameObject Trigger(string name)
    {
        GameObject gameObject = Make(name);
        // A trigger box, so that "touch" and "leave" commands can enter and exit it.
        gameObject.AddComponent<BoxCollider>().isTrigger = true;
        return gameObject;
    }

    [Fact]
    public void TheFootLaunchesJumpsStartsEffectsAndTurnsAtBarriers()
    {
        Host host = Started();
        GameObject camera = Make("Main Camera", "MainCamera");
        camera.AddComponent<Camera>();
        // A tagged main camera with CameraFOV is made before the props are added.
        camera.AddComponent<CameraFOV>();
        Trigger("Jump").AddComponent<TriggerJump>();
        PropPlane plane = Make("Plane").AddComponent<PropPlane>();
        plane.sfx = Make("PlaneSfx");
        plane.sfx.SetActive(false);
        plane.engine = plane.gameObject.AddComponent<AudioSource>();
        Trigger("Runway").AddComponent<TriggerEffect>().prop = plane;
        Trigger("Barrier").AddComponent<BarrierTrigger>();
        host.Wait(0.1f);

        host.Run("touch Jump");
        // The jump trigger sets the rider's upward velocity to 12.
        Assert.Equal(12, host.park.rider.GetComponent<Rigidbody>().velocity.y, 3);
        host.park.rider.GetComponent<Rigidbody>().velocity = Vector3.zero;
        host.Run("leave Jump");
        host.Wait(1);
        host.Run("touch Jump");
        // One second after leaving, a new touch gives no lift. Three seconds after leaving, the
        // jump launches again.
        Assert.Equal(0, host.park.rider.GetComponent<Rigidbody>().velocity.y);
        host.Wait(2);
        host.Run("touch Jump");
        Assert.Equal(12, host.park.rider.GetComponent<Rigidbody>().velocity.y, 3);

        host.Run("touch Runway");
        Assert.True(plane.sfx.activeSelf && plane.engine.isPlaying);
        // The runway starts the plane's sound object and engine and turns the plane to a yaw of
        // 10°.
        Assert.Equal(10, plane.transform.eulerAngles.y, 3);

        host.Run("touch Barrier");
        // The barrier turns the foot round to face -z.
        Assert.Equal(-1, host.park.foot.transform.forward.z, 3);
    }

    [Fact]
    public void PropsPushSpinAndRightThemselves()
    {
        Rigidbody pushed = Make("Pushed").AddComponent<Rigidbody>();
        pushed.gameObject.AddComponent<ForceAdd>();
        GameObject flipped = Make("Cart");
        flipped.transform.rotation = Quaternion.Euler(0, 0, 180);
        flipped.AddComponent<FlippedOver>();
        SpinWheels wheel = Make("Wheel").AddComponent<SpinWheels>();
        wheel.carScript = Make("Car").AddComponent<Skater>();
        // The car script is disabled so that it does not run. Its playerSpeed of 5 is there only
        // for the wheels to read.
        wheel.carScript.enabled = false;
        wheel.carScript.playerSpeed = 5;
        SpinWheels back = Make("BackWheel").AddComponent<SpinWheels>();
        back.spinDirection = SpinWheels.SpinDirection.backwards;
        back.carScript = wheel.carScript;
        Frames(1 / 30f);
        // After one frame the pushed body moves at 10 along z.
        Assert.Equal(10, pushed.velocity.z, 3);
        // At playerSpeed 5 a wheel turns 200/30° in one 1/30 s frame. The backwards wheel turns
        // the same amount the other way, which reads as 360 minus that.
        Assert.Equal(200 / 30f, wheel.transform.eulerAngles.x, 2);
        Assert.Equal(360 - 200 / 30f, back.transform.eulerAngles.x, 2);

        Frames(2.9f);
        // The upside-down cart is still flipped after about 2.93 s and upright by about 3.63 s.
        Assert.Equal(-1, flipped.transform.up.y, 3);
        Frames(0.7f);
        Assert.Equal(1, flipped.transform.up.y, 3);
    }

    [Fact]
    public void RandomPropsShowOneAndHerdsTakeDistinctSpawnPoints()
    {
        RandomProp random = Make("Random").AddComponent<RandomProp>();
        random.props = new[] { Make("A"), Make("B"), Make("C") };
        for (int i = 0; i < 5; i++)
        {
            // Five spawn points, at x = 0 to 4, all tagged "HerdSP".
            Make("HerdSP", "HerdSP").transform.position = new Vector3(i, 0, 0);
        }
        GameObject herd = Make("Herd");
        HerdSpawn spawn = Make("Herds").AddComponent<HerdSpawn>();
        spawn.SpawnPointsReduced = new List<GameObject>();
        spawn.herds = new List<GameObject> { herd };
        Frames(1 / 30f);
        // Exactly one of the three props is active, and it is the one stored as chosen.
        Assert.Equal(random.choosen, random.props.Single(prop => prop.activeSelf));

        float[] placed = GameObject.FindGameObjectsWithTag("Untagged").Where(g => g.name == "Herd(Clone)").Select(g => g.transform.position.x).ToArray();
        // Between 1 and 4 herd clones are placed, and no two share a spawn point's x.
        Assert.InRange(placed.Length, 1, 4);
        Assert.Equal(placed.Length, placed.Distinct().Count());
    }

    [Fact]
    public void RailsAndSlopesScoreHoldAndPush()
    {
        Skater skater = OldRiderTests.MobileRider();
        skater.gameObject.AddComponent<BoxCollider>();
        SliderJump slider = Make("SliderJump").AddComponent<SliderJump>();
        slider.transform.position = new Vector3(0, 0, -1);
        slider.toPoint = Make("SlideEnd").transform;
        slider.toPoint.position = new Vector3(0, 0, 9);
        slider.ignoreAngleMin = 90;
        Grind grind = Make("GrindTrigger").AddComponent<Grind>();
        grind.stuntText = Make("Stunt").AddComponent<Text>();
        Rigidbody board = Make("F1").AddComponent<Rigidbody>();
        Slides slides = Make("Slide").AddComponent<Slides>();
        slides.gameObject.AddComponent<Rigidbody>();
        Frames(1 / 30f);

        slider.gameObject.SendMessage("OnTriggerStay");
        // Two trigger stays score 3 each, 6 in all, and set the trick text to " * Grind * ".
        slider.gameObject.SendMessage("OnTriggerStay");
        Assert.Equal(6, skater.score);
        Assert.Equal(" * Grind * ", skater.tricksString);

        // The object entering the grind trigger is named "NoseTrigger". The board object is named
        // "F1".
        grind.gameObject.SendMessage("OnTriggerEnter", Make("NoseTrigger").AddComponent<BoxCollider>());
        Assert.Equal("Grind", grind.stuntText.text);
        Assert.True(board.isKinematic);
        Frames(1.4f);
        Assert.Equal("", grind.stuntText.text);
        // After 1.4 s the stunt text is cleared and the board is released moving at -2 along z.
        Assert.Equal(-2, board.velocity.z, 3);

        // A hit from a collider tagged "SpeedUp" sets the slide's velocity to 4 along z.
        slides.gameObject.SendMessage("OnCollisionEnter", new Collision(Make("Boost", "SpeedUp").AddComponent<BoxCollider>()));
        Assert.Equal(4, slides.GetComponent<Rigidbody>().velocity.z, 3);

        // The rider ahead of the slide is carried halfway or to its end, then let go.
        Rigidbody body = skater.GetComponent<Rigidbody>();
        slider.gameObject.SendMessage("OnTriggerEnter", skater.GetComponent<BoxCollider>());
        Assert.True(body.isKinematic);
        Frames(1.4f);
        // The slide runs from z = -1 to its end at z = 9, and halfway is z = 4. The rider ends at
        // one of those two and is no longer kinematic.
        Assert.Contains(body.transform.position.z, new[] { 4f, 9f });
        Assert.False(body.isKinematic);

        // A peg over a rail grinds for three a frame at speed, and the grind ends off the rail.
        RayCastPeg peg = Make("Peg").AddComponent<RayCastPeg>();
        peg.transform.position = new Vector3(20, 0.2f, 0);
        peg.camPos = skater.camPos;
        peg.grindEffect = skater.grindEffect;
        GameObject rail = Make("Rail", "Slider");
        // The rail's box spans y = -1 to 0, just below the peg at y = 0.2.
        rail.transform.position = new Vector3(20, -0.5f, 0);
        rail.AddComponent<BoxCollider>();
        skater.playerSpeed = 5;
        int score = skater.score;
        Frames(1 / 30f);
        // At playerSpeed 5, one frame over the rail adds 3 and sets "Royal!".
        Assert.Equal(score + 3, skater.score);
        Assert.Equal("Royal!", skater.tricksString);
        Assert.True(peg.grindEffect.activeSelf);
        // Untagging the rail ends the grind on the next frame: the effect turns off and the camera
        // returns home.
        rail.tag = "Untagged";
        Frames(1 / 30f);
        Assert.False(peg.grindEffect.activeSelf);
        Assert.Equal(CameraPositions.CamPositions.home, skater.camPos.camPositions);
    }

    [Fact]
    public void APivotDriftsAgainstTheRidersSideways()
    {
        Host host = Started();
        LerpPIvot pivot = Make("Pivot").AddComponent<LerpPIvot>();
        // leftPos is -2. After 1 s of full right stick, the pivot's local x is between -1 and
        // -0.5.
        pivot.leftPos = -2;
        host.Run("axis Horizontal 1");
        host.Wait(1);
        Assert.InRange(pivot.transform.localPosition.x, -1, -0.5f);
        host.Run("axis Horizontal 0");
        host.Wait(2);
        // Two seconds after the stick is released, the pivot's local x is back within 0.01 of 0.
        Assert.InRange(pivot.transform.localPosition.x, -0.01f, 0);
    }
}
