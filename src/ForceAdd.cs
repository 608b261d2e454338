/*
 * On start, pushes the rigidbody forward once and spins it about its right axis.
 */
using UnityEngine;

public class ForceAdd : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GetComponent<Rigidbody>().AddForce(transform.forward*10, ForceMode.Impulse);
        GetComponent<Rigidbody>().AddTorque(transform.right*10, ForceMode.Impulse);
	
	}
}
