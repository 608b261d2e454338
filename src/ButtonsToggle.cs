/*
 * Shows or hides one UI button each frame, based on whether the skater is grounded. Ground buttons
 * appear on the ground, and air buttons appear in the air only once tricks are unlocked. Before
 * hiding a button it calls SetUpState on the ButtonHandler on the same object. It switches the
 * Button and its Image together, so a hidden control also stops responding.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class ButtonsToggle : MonoBehaviour
{

    ECM.Components.CharacterMovement skater;
    public bool airButton;
    ButtonHandler bh;

    Button button;
    Image buttonImage;

    bool isTrickedUnlocked;
    public ButtonsToggle()
    {
    }

    private void Start()
    {
        // Requires a scene object named SkaterNew that has a CharacterMovement component.
        skater = GameObject.Find("SkaterNew").GetComponent<ECM.Components.CharacterMovement>();
        bh = GetComponent<ButtonHandler>();

        button = GetComponent<Button>();
        buttonImage = GetComponent<Image>();

        if (PlayerPrefs.GetInt("Tricks") == 1)
        {
            isTrickedUnlocked = true;
        }
        else
        {
            button.enabled = false;
            buttonImage.enabled = false;
        }
    }

    private void Update()
    {
        if (skater.isGrounded)
        {
            
            if (airButton)
            {
                bh.SetUpState();
                button.enabled = false;
                buttonImage.enabled = false;
            }
            else
            {
                button.enabled = true;
                buttonImage.enabled = true;
            }
        }
        else //Skater in air
        {
            // With tricks locked, airborne frames change nothing, so the buttons keep whatever
            // state the last grounded frame gave them.
            if (!isTrickedUnlocked)
            {
                return;
            }
            if (!airButton)
            {
                bh.SetUpState();
                button.enabled = false;
                buttonImage.enabled = false;
            }
            else
            {
                buttonImage.enabled = true;
                button.enabled = true;
            }
        }
    }

}
