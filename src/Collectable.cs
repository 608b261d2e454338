/*
 * A hittable prop with its own sound and effect object. Five seconds after a hit, its
 * WaitAndDeactivate makes the box collider a trigger instead of disabling the object.
 */
using DarkTonic.MasterAudio;
using UnityEngine;
using System.Collections;

public class Collectable : HitAble
{

    public string hitSoundToPlay;
    Skater skater;
    public GameObject effect;

    // Use this for initialization
    void Start()
    {

    }

    public void PlaySound()
    {
        MasterAudio.PlaySound(hitSoundToPlay);
    }

    public IEnumerator WaitAndDeactivate()
    {
        effect.SetActive(true);

        // Set before the wait so that callers checking beenHit skip later contacts.
        beenHit = true;
        yield return new WaitForSeconds(5f);
        GetComponent<BoxCollider>().isTrigger = true;
    }


}
