/*
 * Launches the SkaterNew rigidbody upward when an object named FootTrigger enters. hasJumped then
 * blocks further launches from this trigger for three seconds.
 */
using System;
using UnityEngine;
using System.Collections;

public class TriggerJump : MonoBehaviour
{

    public bool hasJumped;

    Rigidbody skaterRB;

    CameraFOV fov;

    // Use this for initialization
    void Start()
    {
        skaterRB = GameObject.Find("SkaterNew").GetComponent<Rigidbody>();
        fov = Camera.main.GetComponent<CameraFOV>();
    }

    IEnumerator OnTriggerEnter(Collider other)
    {
        if (other.name.Equals("FootTrigger") && !hasJumped)
        {



            // Clearing velocity first makes every launch start from rest, whatever the incoming
            // motion.
            skaterRB.velocity = Vector3.zero;
            skaterRB.AddForce(Vector3.up * 600);
            hasJumped = true;

            yield return new WaitForSeconds(3);

            hasJumped = false;
        }

        yield return new WaitForSeconds(0.1f);
    }
}
