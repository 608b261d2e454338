/*
 * Sets the skate loop's volume to 0.3 while the character is grounded and moving faster than 0.1,
 * and to 0 otherwise. Playback itself is never started or stopped here.
 */
using UnityEngine;

public class SkateSounds : MonoBehaviour
{

    public AudioSource skateLoop;
    public ECM.Components.CharacterMovement skaterController;

    void Start()
    {
        // Overwrites any inspector value with the component on this object.
        skaterController = GetComponent<ECM.Components.CharacterMovement>();
    }

    public void Update()
    {
        if (skaterController.isGrounded)
        {
            if (skaterController.velocity.magnitude > 0.1f)
            {
                skateLoop.volume = 0.3f;
            }
            else
            {
                skateLoop.volume = 0;
            }
        }
        else
        {
            skateLoop.volume = 0;
        }
    }
}
