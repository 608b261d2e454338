/*
 * Detects grinding by casting a 0.5-unit ray down from this peg each frame while the skater's
 * speed is at least 2. On each frame the ray hits a Slider-tagged collider, it starts grind mode:
 * animation, effect, camera, trick text, points and sound. The first hit on anything else
 * afterwards reverses this once. Frames with no hit, or at low speed, leave the state as it is.
 */
using DarkTonic.MasterAudio;
using UnityEngine;

public class RayCastPeg : MonoBehaviour
{

    Skater skater;

    public CameraPositions camPos;

    bool wasGrinding;

    public GameObject grindEffect;
    // Use this for initialization
    void Start()
    {
        skater = GameObject.Find("SkaterController").GetComponent<Skater>();
    }

    void Update()
    {
        // Half the unit up vector, so the debug line matches the 0.5 cast distance.
        Debug.DrawRay(transform.position, -transform.up / 2, Color.green);

        if (skater.playerSpeed < 2)
        {
            return;
        }
        RaycastHit hit;
        if (Physics.Raycast(transform.position, -transform.up, out hit, 0.5f))
        {
            if (hit.collider.CompareTag("Slider"))
            {
                skater.BalanceMode();
                skater.skaterAnimation.SetAnimByString("Grind", true);
                grindEffect.SetActive(true);
                wasGrinding = true;
                camPos.SetGrindPosition();

                skater.tricksString = "Royal!";
                // Added on every frame, so at 60 fps one second on a rail is worth 180 points.
                skater.score += 3;

                DarkTonic.MasterAudio.MasterAudio.PlaySound("Grind");
            }
            else
            {
                // wasGrinding makes the exit calls run only once per grind.
                if (wasGrinding)
                {
                    skater.BalanceMode();
                    skater.skaterAnimation.SetAnimByString("Grind", false);
                    grindEffect.SetActive(false);
                    wasGrinding = false;
                    camPos.SetHomePosition();
                }
            }
        }
    }
}
