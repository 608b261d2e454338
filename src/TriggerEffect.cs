/*
 * Starts the linked PropPlane's effect when an object named FootTrigger enters; PropPlane ignores
 * repeat calls.
 */
using System;
using UnityEngine;
using System.Collections;

public class TriggerEffect : MonoBehaviour
{

    public PropPlane prop;

    // Use this for initialization
    void Start()
    {

    }

    IEnumerator OnTriggerEnter(Collider other)
    {
        if (other.name.Equals("FootTrigger"))
        {
            prop.PlayEffect();
        }

        yield return new WaitForSeconds(0.1f);
    }
}
