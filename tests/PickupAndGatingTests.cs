/*
 * Tests for pickups, for the trick buttons that swap between air and ground, and for components
 * that destroy their object depending on the bought version, the "Unlock" pref or the platform.
 * Pickup tests run in a started level and use touch/leave commands or sent collision messages,
 * then check score, effects and timers. Gating tests build bare objects with Gated, run a few
 * frames and check which objects still exist. A destroyed Unity object tests false, so destroyed
 * objects are found through plain bool checks.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

/// <summary>
/// Jobs 13 to 15: pickups, the trick buttons and what the version or the device removes.
/// </summary>
public class PickupAndGatingTests : GameTest
{
    [Fact]
    public void ACoinAddsTwoHundredOnceAndShowsItsEffectForHalfASecond()
    {
        Host host = Started();
        GameObject coin = GameObject.Find("Coin");
        // A coin scores 200, hides its mesh and shows its effect. Within 0.6 s the effect is off
        // and the CoinCollected component is disabled, so touching it again after leaving adds
        // nothing.
        host.Run("touch Coin");
        Assert.Equal(200, host.park.skater.score);
        Assert.False(coin.GetComponent<MeshRenderer>().enabled);
        Assert.True(coin.GetComponent<CoinCollected>().effect.activeSelf);
        host.Wait(0.6f);
        Assert.False(coin.GetComponent<CoinCollected>().effect.activeSelf || coin.GetComponent<CoinCollected>().enabled);
        host.Run("leave Coin");
        host.Run("touch Coin");
        Assert.Equal(200, host.park.skater.score);
    }

    [Fact]
    public void ACollectableScoresOnceByContactOrTriggerAndTurnsIntoATriggerAfterFiveSeconds()
    {
        Host host = Started();
        Collectable collectable = GameObject.Find("Collectable").GetComponent<Collectable>();
        BoxCollider box = collectable.GetComponent<BoxCollider>();
        // The box is made solid so that the pickup can be scored by collision as well as by
        // trigger.
        box.isTrigger = false;
        host.park.rider.SendMessage("OnCollisionEnter", new Collision(box));
        Assert.Equal(500, host.park.skater.score);
        Assert.True(collectable.beenHit && collectable.effect.activeSelf);
        host.Run("touch Collectable");
        // A later trigger touch neither scores again nor raises collectablesDone past 1.
        Assert.Equal(500, host.park.skater.score);
        Assert.Equal(1, host.park.skater.collectablesDone);
        host.Wait(4.9f);
        Assert.False(box.isTrigger);
        host.Wait(0.2f);
        // The box turns back into a trigger between 4.9 s and 5.1 s after the hit.
        Assert.True(box.isTrigger);
    }

    [Fact]
    public void AHitAbleSwitchesItselfOffFiveSecondsAfterItIsHit()
    {
        HitAble hitAble = Make("Box").AddComponent<HitAble>();
        // beenHit is already true right after the coroutine is started, before any frame runs. The
        // object switches off between 4.9 s and 5.1 s.
        hitAble.StartCoroutine(hitAble.WaitAndDeactivate());
        Assert.True(hitAble.beenHit);
        Frames(4.9f);
        Assert.True(hitAble.gameObject.activeSelf);
        Frames(0.2f);
        Assert.False(hitAble.gameObject.activeSelf);
    }

    static bool Shown(string name)
    {
        GameObject button = GameObject.Find(name);
        // A button counts as shown only when both its Button and its Image are enabled.
        return button.GetComponent<Button>().enabled && button.GetComponent<Image>().enabled;
    }

    [Fact]
    public void AirButtonsAreHiddenInTheFreeVersionAndShowInTheAirWithTheTricksUnlock()
    {
        Host host = Started();
        host.Run("air");
        int frame = Time.frameCount;
        // Without the "Tricks" pref, holding Fly in the air leaves the frame count and the score
        // unchanged.
        host.Run("hold Fly 1");
        Assert.Equal(frame, Time.frameCount);
        Assert.Equal(0, host.park.skater.score);

        PlayerPrefs.SetInt("Tricks", 1);
        // The pref is read when a level starts, so a new started host is needed. Holding Fly then
        // scores 60.
        host = Started();
        host.Run("air");
        host.Run("hold Fly 1");
        Assert.Equal(60, host.park.skater.score);
    }

    [Fact]
    public void WithTheTricksUnlockTheAirButtonsTakeOverInTheAirAndTheGroundButtonsOnTheGround()
    {
        PlayerPrefs.SetInt("Tricks", 1);
        Host host = Started();
        // ManualHeel is pressed before take-off, so the asserts below show that going airborne
        // both hides it and releases its button state.
        GameObject.Find("ManualHeel").GetComponent<ButtonHandler>().SetDownState();
        host.Run("air");
        Assert.True(Shown("Fly"));
        Assert.False(Shown("ManualHeel"));
        Assert.False(CrossPlatformInputManager.GetButton("ManualHeel"));
        host.Run("ground");
        Assert.False(Shown("Fly"));
        Assert.True(Shown("ManualHeel"));
    }

    static GameObject Gated<T>(bool removeIfNotBought = false) where T : MonoBehaviour, new()
    {
        GameObject gameObject = Make(typeof(T).Name);
        // Only RemoveIfBought has the removeIfNotBought flag to set. The object is named after the
        // component type.
        if (gameObject.AddComponent<T>() is RemoveIfBought removeIfBought)
        {
            removeIfBought.removeIfNotBought = removeIfNotBought;
        }
        return gameObject;
    }

    [Fact]
    public void TheFreeVersionRemovesWhatNeedsTheFullVersionOrTheUnlock()
    {
        GameObject freeOnly = Gated<RemoveIfBought>(), fullOnly = Gated<RemoveIfBought>(true), unlockOnly = Gated<RemoveNotUnlocked>();
        GameObject notOnAndroid = Gated<XPRemoveIfAndroid>();
        Frames(0.1f);
        // On the default Linux platform with the free version, the free-only and Android-gated
        // objects stay. The full-version and unlock-only objects are removed.
        Assert.True(freeOnly && notOnAndroid);
        Assert.False(fullOnly || unlockOnly);
    }

    [Fact]
    public void TheFullVersionOrTheUnlockKeepsThemAndAndroidRemovesItsOwn()
    {
        XPSettings.isBoughtVersion = true;
        GameObject freeOnly = Gated<RemoveIfBought>(), fullOnly = Gated<RemoveIfBought>(true), unlockOnly = Gated<RemoveNotUnlocked>();
        Frames(0.1f);
        // With the bought version, both RemoveIfBought objects are removed, whatever their flag,
        // and the unlock-only object stays.
        Assert.False(freeOnly || fullOnly);
        Assert.True(unlockOnly);

        XPSettings.isBoughtVersion = false;
        // In the free version, the "Unlock" pref alone keeps the unlock-only object, and the
        // Android platform removes XPRemoveIfAndroid.
        PlayerPrefs.SetInt("Unlock", 1);
        Application.platform = RuntimePlatform.Android;
        unlockOnly = Gated<RemoveNotUnlocked>();
        GameObject notOnAndroid = Gated<XPRemoveIfAndroid>();
        Frames(0.1f);
        Assert.True(unlockOnly);
        Assert.False(notOnAndroid);
    }
}
