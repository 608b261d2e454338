/*
 * Spins this transform about its local X axis at 40 degrees per second per unit of the Skater's
 * playerSpeed. Forwards spins positive and backwards negative.
 */
using UnityEngine;

public class SpinWheels : MonoBehaviour {

    public enum SpinDirection { forwards, backwards };
    public SpinDirection spinDirection;

    public enum SpinAxis { horizontalWheel, verticalWheel, fan }
    public SpinAxis spinAxis;

    Transform myTansform;

    public Skater carScript;

    public float offestTireAngle = 180f;

    float spinDir = -1f;



    // Use this for initialization
    void Start () {

        myTansform = transform;

        if (spinDirection == SpinDirection.forwards) spinDir = 1f;

	}
	
	// Update is called once per frame
	void Update ()
    {
        // A playerSpeed of 5 turns the wheel 200 degrees per second; a speed of 0 stops it.
        myTansform.Rotate(Vector3.right * Time.deltaTime * 40f* carScript.playerSpeed * spinDir);
	}
}
