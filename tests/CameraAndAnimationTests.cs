/*
 * Checks the camera, animation, IK and sound behaviours by building bare objects in code, wiring
 * their references by hand, calling Frames with a span in seconds and asserting on the transforms,
 * animator flags, layer weights and volumes that result. No test shares objects with another.
 */
using System.Reflection;
using ECM.Components;
using RootMotion.FinalIK;
using UnityEngine;
using UnityStandardAssets.Utility;
using Xunit;

/// <summary>
/// Jobs 17 and 18: the camera, and the animation, IK and sound helpers.
/// </summary>
public class CameraAndAnimationTests : GameTest
{
    [Fact]
    public void TheCameraEasesToAPresetInOneSecondWithoutRestarting()
    {
        CameraPositions camera = Make("Camera").AddComponent<CameraPositions>();
        camera.grindPosition = new Vector3(0, 2, -4);
        camera.grindRotation = new Vector3(20, 0, 0);
        // One frame before SetGrindPosition, so the component has gone through Awake and Start,
        // which the player loop only runs inside a frame.
        Frames(1 / 30f);
        camera.SetGrindPosition();
        Frames(0.5f);
        // Half a second into the one-second ease, y has covered half of 0 to 2, so 1.
        Assert.Equal(1, camera.transform.localPosition.y, 3);
        // A second call mid-ease must not restart it: 0.6 s more takes the total to 1.1 s and the
        // camera sits on the preset, while a restart would leave it short after only 0.6 s.
        camera.SetGrindPosition();
        Frames(0.6f);
        Assert.Equal(camera.grindPosition, camera.transform.localPosition);
        Assert.Equal(20, camera.transform.localEulerAngles.x, 3);
    }

    [Fact]
    public void TheFollowCameraSitsBehindAndAboveItsTargetLookingAtIt()
    {
        SmoothFollow follow = Make("Camera").AddComponent<SmoothFollow>();
        Transform target = Make("Target").transform;
        target.position = new Vector3(3, 0, 0);
        target.rotation = Quaternion.Euler(0, 90, 0);
        // The inspector's values.
        foreach ((string field, object value) in new (string, object)[] { ("target", target), ("rotationDamping", 100f), ("heightDamping", 100f) })
        {
            // The fields are non-public, so reflection sets them.
            typeof(SmoothFollow).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(follow, value);
        }
        Frames(1 / 30f);
        // Euler(0, 90, 0) turns the target to face +x, so the camera sits 10 units behind it (3 -
        // 10 = -7) and 5 above.
        Assert.Equal(new Vector3(-7, 5, 0), follow.transform.position);
        // Both vectors are unit length, so a dot of 1 means the camera looks straight at the
        // target.
        Assert.Equal(1, Vector3.Dot(follow.transform.forward, (target.position - follow.transform.position).normalized), 4);
    }

    [Fact]
    public void AnOllieWeighsInLayerOneForSevenTenthsOfASecond()
    {
        SkaterAnimation animation = Make("Rider").AddComponent<SkaterAnimation>();
        Animator animator = animation.animator = animation.gameObject.AddComponent<Animator>();
        // The asserts just below run with no frame in between; they rely on the coroutine reaching
        // its first yield as soon as it is started.
        animation.StartCoroutine(animation.DoOllie());
        Assert.True(animation.IsDoingATrick() && animator.GetBool("OllieUp"));
        Assert.Equal(1, animator.GetLayerWeight(1));
        // 0.8 s outlasts the ollie, so its flag and the layer weight have both gone back.
        Frames(0.8f);
        Assert.False(animation.IsDoingATrick() || animator.GetBool("OllieUp"));
        Assert.Equal(0, animator.GetLayerWeight(1));
        animation.SetAnimByString("Grind", false, 1, 1);
        Assert.True(animator.GetBool("GrindOff"));
        Assert.Equal(1, animator.GetLayerWeight(1));
    }

    [Fact]
    public void TheBikerKeepsLayerOneOnAndTheLKeyWeighsItIn()
    {
        BikerAnimation biker = Make("Biker").AddComponent<BikerAnimation>();
        biker.animator = biker.gameObject.AddComponent<Animator>();
        Animator skaterAnimator = Make("Skater").AddComponent<Animator>();
        skaterAnimator.gameObject.AddComponent<SkaterNewAnims>();
        Frames(1 / 30f);
        Assert.Equal(1, biker.animator.GetLayerWeight(1));
        Assert.Equal(0, skaterAnimator.GetLayerWeight(1));
        // Holding L through one frame is enough to lift the skater's layer 1 weight from 0 to 1.
        Input.keysHeld.Add(KeyCode.L);
        Frames(1 / 30f);
        Assert.Equal(1, skaterAnimator.GetLayerWeight(1));
    }

    [Fact]
    public void TheIkTakesItsTargetsAndEasesItsWeightsTowardThem()
    {
        IkStuff ik = Make("Body").AddComponent<IkStuff>();
        ik.ik = ik.gameObject.AddComponent<FullBodyBipedIK>();
        ik.leftHand = Make("LeftHand").transform;
        ik.bodyWeight = 0.5f;
        Frames(1 / 30f);
        Assert.Same(ik.leftHand, ik.ik.solver.leftHandEffector.target);
        // One 1/30 s frame gives 1/15, a rise of 2 per second.
        Assert.Equal(1 / 15f, ik.ik.solver.leftHandEffector.positionWeight, 4);
        Frames(3);
        // Three more seconds bring the weights to their targets from below, 1 for the foot and the
        // 0.5 set as bodyWeight.
        Assert.InRange(ik.ik.solver.leftFootEffector.rotationWeight, 0.99f, 1);
        Assert.InRange(ik.ik.solver.bodyEffector.positionWeight, 0.49f, 0.5f);
    }

    [Fact]
    public void TheSkateLoopSoundsOnlyWhileRollingOnTheGround()
    {
        GameObject rider = Make("Rider");
        Rigidbody body = rider.AddComponent<Rigidbody>();
        CharacterMovement movement = rider.AddComponent<CharacterMovement>();
        SkateSounds sounds = rider.AddComponent<SkateSounds>();
        sounds.skateLoop = rider.AddComponent<AudioSource>();
        movement.isGrounded = true;
        body.velocity = new Vector3(0, 0, 2);
        Frames(1 / 30f);
        // Grounded and moving at 2 units per second, the loop plays at 0.3; the next frame, in the
        // air, it is silenced.
        Assert.Equal(0.3f, sounds.skateLoop.volume);
        movement.isGrounded = false;
        Frames(1 / 30f);
        Assert.Equal(0, sounds.skateLoop.volume);
    }
}
