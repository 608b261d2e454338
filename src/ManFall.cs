using UnityEngine;

/// <summary>
/// Only logs what enters its trigger.
/// </summary>
public class ManFall : MonoBehaviour {

	// Use this for initialization
	Transform thisTransform;
	
	void Awake () {
	
		thisTransform = transform;
		
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other)
	{
		print("Fall over" + other.name);
	}
}
