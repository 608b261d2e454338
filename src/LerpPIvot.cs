/*
 * Slides this object along local x according to the skater's x velocity. Above 1 unit per second
 * it moves toward leftPos, below -1 toward rightPos, and otherwise back toward 0.
 */
using UnityEngine;

public class LerpPIvot : MonoBehaviour
{
	public Rigidbody rb;
	public float leftPos;
	public float rightPos;
	
	   // Use this for initialization
    void Start ()
    {
        rb = GameObject.Find("SkaterNew").GetComponent<Rigidbody>();
    }
    
    // Update is called once per frame
    void Update ()
    {
    
		float lerpValue = 0;
		
		if(rb.velocity.x > 1)
		{
			lerpValue = Mathf.Lerp(transform.localPosition.x,leftPos, Time.deltaTime *.5f);
			transform.localPosition = new Vector3(lerpValue,transform.localPosition.y,transform.localPosition.z);

		}
		else if(rb.velocity.x < -1)
		{
			lerpValue = Mathf.Lerp(transform.localPosition.x,rightPos, Time.deltaTime *.5f);
			transform.localPosition = new Vector3(lerpValue,transform.localPosition.y,transform.localPosition.z);
		}
		else
		{
			// A rate of 3 against 0.5 makes the return to centre six times quicker.
			lerpValue = Mathf.Lerp(transform.localPosition.x,0, Time.deltaTime *3);
			transform.localPosition = new Vector3(lerpValue,transform.localPosition.y,transform.localPosition.z);
			
		}
    }
}
