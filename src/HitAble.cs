/*
 * Base for hittable props with a name, a point value and a hit flag. WaitAndDeactivate flags the
 * hit, then disables the object five seconds later.
 */
using DarkTonic.MasterAudio;
using UnityEngine;
using System.Collections;

public class HitAble : MonoBehaviour
{
    public string nameOfProp;
    public int points;
    public bool beenHit;

    public IEnumerator WaitAndDeactivate()
    {
        beenHit = true;
        yield return new WaitForSeconds(5f);
        this.gameObject.SetActive(false);
    }

    public void PlaySound()
    {
        MasterAudio.PlaySound("Hitable");
    }
}
