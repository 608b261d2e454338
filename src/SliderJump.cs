/*
 * Carries the skater along a rail when something enters this trigger at an allowed angle, and adds
 * grind score while anything stays inside. The slide always moves the SkaterController's
 * rigidbody, not the collider that entered. Because the sliding flag is static, it blocks all
 * SliderJump instances until five seconds after a slide ends.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class SliderJump : MonoBehaviour {
    static bool canSlide;
    static bool sliding = false;
    ParticleEmitter p;
    Rigidbody r;
    public float upForce = 3000;
    public Transform toPoint;
    public float ignoreAngleMin;
    public bool biggerThan;
    Skater skater;
    // Use this for initialization
    void Start () {
        skater = GameObject.Find("SkaterController").GetComponent<Skater>();
        r = skater.GetComponent<Rigidbody>();
    }

    void OnTriggerStay(Collider other)
    {


        if (!skater.tricksString.Contains("Grind"))
        {
            skater.tricksString +=" * Grind * ";
        }
        // Adds 3 points on every physics step of contact; the trick text gains its Grind tag only
        // once.
        skater.score += 3;
    }

    void OnTriggerEnter(Collider other)
    {
        Vector3 dir = other.transform.position - transform.position;
        // Angle between this object's forward and the direction to the entering object: 0 if it is
        // straight ahead, 180 if straight behind. biggerThan chooses which side of ignoreAngleMin
        // is accepted.
        float angle = Vector3.Angle(dir, transform.forward);

        if (!sliding)
        {
            if (biggerThan)
            {
                if (angle > ignoreAngleMin)
                {
                    StartCoroutine("DoSlide");
                }
            }
            else
            {
                if (angle < ignoreAngleMin)
                {
                    StartCoroutine("DoSlide");
                }
            }
        }
    }

    IEnumerator DoSlide()
    {
        sliding = true;
        // Kinematic, so gravity and collisions do not fight the tween.
        r.isKinematic = true;

        Vector3 midPoint = (transform.position + toPoint.position)/2;

        if (UnityEngine.Random.value > .5f)
        {
            r.DOMove(midPoint, 1.3f);
        }
        else
        {
            r.DOMove(toPoint.position, 1.3f);
        }


        // Waits just past the 1.3-second tween before physics resumes with a forward push of 50.
        yield return new WaitForSeconds(1.35f);

        r.isKinematic = false;
        r.AddRelativeForce(Vector3.forward * 50);

        yield return new WaitForSeconds(5);

        sliding = false;
    }
}
