/*
 * When the nose trigger enters, freezes the rigidbody on F1 for 1.35 seconds and shows a grind
 * label. It then releases the body with a small backward push, and a five-second cooldown follows.
 */
using UnityEngine;
using System.Collections;
using DarkTonic.MasterAudio;
using UnityEngine.UI;

public class Grind : MonoBehaviour {

	
	bool sliding = false;
	public float upForce = 3000;
	bool canSlide;
	ParticleEmitter p;
	Rigidbody r;
	public Transform toPoint;
	public float ignoreAngleMin;
	
	public bool biggerThan;
	public Text stuntText;
	
	void Awake () {
	
	}
	
	void Start () {
		
		r = GameObject.Find("F1").GetComponent<Rigidbody>();
		
		
	}
	
	void OnTriggerEnter(Collider other)
	{
		
		if(other.name == "NoseTrigger" && sliding == false){
		

			
			StartCoroutine("DoRock");
		
		
		}
			
			
			
		
	}
	IEnumerator DoRock()
	{
		print("Rock");
		// sliding stays true until the coroutine ends, so nose contacts during the grind and the
		// cooldown are ignored.
		sliding = true;
		r.isKinematic = true;
		stuntText.text = "Grind";
		yield return new WaitForSeconds(1.35f);
		stuntText.text = string.Empty;
		r.isKinematic = false;
		
		r.AddRelativeForce(Vector3.back*100);
		yield return new WaitForSeconds(5);
		sliding = false;
	}
}
