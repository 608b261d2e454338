/*
 * After the first PlayEffect call, enables the sfx object, plays the engine audio and spins this
 * transform about its local Y axis.
 */
using UnityEngine;

public class PropPlane : MonoBehaviour {

    public GameObject sfx;
    public AudioSource engine;
    Animator anim;
    Transform thisTransform;

    bool canPlay;

	// Use this for initialization
	void Awake () {
        thisTransform = transform;
	}
	
	// Update is called once per frame
	void Update () {
        if (canPlay)
        {
            // Ten degrees per frame, not scaled by time, so the spin rate follows the frame rate.
            thisTransform.Rotate(0, 10, 0);
        }
	}

    public void PlayEffect()
    {
        if (!canPlay)
        {
            canPlay = true;
            sfx.SetActive(true);
            engine.Play();
        }
    }
}
