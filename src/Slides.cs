/*
 * Prints the name of everything this rigidbody keeps touching, and pushes it forward with a force
 * of 200 when it first hits a SpeedUp-tagged object.
 */
using UnityEngine;

public class Slides : MonoBehaviour {

    Rigidbody rigid;
    bool doingTrick;
	// Use this for initialization
	void Awake () {
        rigid = GetComponent<Rigidbody>();
	}

	void Start () {

	
	}
	void Update () 
    {
	}

    void OnCollisionStay(Collision collision)
    {
        print(collision.gameObject.name);
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("SpeedUp"))
        {
            rigid.AddForce(transform.forward*200);    
        }
    }
}
