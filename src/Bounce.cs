/*
 * A hittable prop that plays a MasterAudio sound chosen per instance.
 */
using DarkTonic.MasterAudio;
using UnityEngine;

public class Bounce : HitAble
{
    public string hitSoundToPlay;

    public void PlaySound()
    {
        MasterAudio.PlaySound(this.hitSoundToPlay);
    }
}
