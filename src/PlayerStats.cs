/*
 * Sets the player's move speed, jump height and look from the bike chosen in XPSettings, then
 * eases the live speed every frame. Awake writes defaults, and SetUpStats then overwrites them and
 * swaps the clothes and boot materials for each of the three known bikes. The resulting controller
 * speed is saved as startSpeed. Update pulls the speed toward startSpeed while the NewSkater can
 * be controlled, and toward zero otherwise.
 */
using UnityEngine;

public class PlayerStats : MonoBehaviour
{

    ECM.Controllers.BaseCharacterController charController;
    ECM.Components.CharacterMovement charMovement;
    NewSkater skater;

    public float speed;
    public float baseJumpHeight;
    public float maxMoveSpeed;

    public SkinnedMeshRenderer clothesMesh;
    public MeshRenderer rightBoot;
    public MeshRenderer leftBoot;

    public Material bootOneMaterial;
    public Material bootTwoMaterial;
    public Material bootThreeMaterial;

    public Material skinOneMaterial;
    public Material skinTwoMaterial;
    public Material skinThreeMaterial;

    /// <summary>
    /// The per-bike target speed that Update returns to.
    /// </summary>
    float startSpeed;

    void Awake()
    {
        print(XPSettings.currentBike);
        charController = GetComponent<ECM.Controllers.BaseCharacterController>();
        charMovement = GetComponent<ECM.Components.CharacterMovement>();
        // These defaults of 9, 1.5 and 9 survive only when the bike name matches no case below,
        // which also leaves the current materials in place.
        charController.speed = 9;
        charController.baseJumpHeight = 1.5f;
        charMovement.maxMoveSpeed = 9;
        SetUpStats();

        // Fetched after SetUpStats; only Update reads it.
        skater = GetComponent<NewSkater>();
    }

    void SetUpStats()
    {
        switch (XPSettings.currentBike)
        {
            case "Elemental":
                charController.speed = 5;
                charController.baseJumpHeight = 1.5f;
                charMovement.maxMoveSpeed = 5;
                clothesMesh.material = skinOneMaterial;
                rightBoot.material = bootOneMaterial;
                leftBoot.material = bootOneMaterial;
                break;
            case "UVX":
                charController.speed = 6;
                charController.baseJumpHeight = 1.7f;
                charMovement.maxMoveSpeed = 6;
                clothesMesh.material = skinTwoMaterial;
                rightBoot.material = bootTwoMaterial;
                leftBoot.material = bootTwoMaterial;
                break;
            case "WhyHi":
                charController.speed = 7;
                charController.baseJumpHeight = 1.9f;
                charMovement.maxMoveSpeed = 7;
                clothesMesh.material = skinThreeMaterial;
                rightBoot.material = bootThreeMaterial;
                leftBoot.material = bootThreeMaterial;
                break;
            default:
                break;
        }
        // Captured after the switch, so Update restores the per-bike speed (for example 7 for
        // WhyHi) and not the default 9.
        startSpeed = charController.speed;
    }

    void Update()
    {
        if (skater.canControl)
        {
            // Closes Time.deltaTime*3 of the gap each frame. At 60 fps that is 5%, so easing from
            // 0 toward 7 gives 0.35 on the first frame.
            charController.speed = Mathf.Lerp(charController.speed, startSpeed, Time.deltaTime*3);
        }
        else
        {
            // Slows to a stop at the same rate instead of cutting speed at once.
            charController.speed = Mathf.Lerp(charController.speed, 0, Time.deltaTime * 3);
        }

    }

}
