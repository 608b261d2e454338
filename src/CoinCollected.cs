/*
 * Spins a coin each frame. On its first trigger contact it adds 200 to the skater's score and
 * plays a sound, then hides the mesh while a collection effect shows for half a second.
 */
using UnityEngine;
using System.Collections;
using DarkTonic.MasterAudio;



public class CoinCollected : MonoBehaviour {


	public GameObject effect;
	bool hasCollectedThisCoin;
	NewSkater skater;
	Transform thisTransform;
	MeshRenderer thisMesh;

	public Vector3 rotation = new Vector3(0, 80, 0);

	// Use this for initialization
	void Awake () {
		skater = GameObject.Find("SkaterNew").GetComponent<NewSkater>();
	 	thisTransform = transform;
		thisMesh = GetComponent<MeshRenderer>();

	}

	// Update is called once per frame
	void Update () {
		thisTransform.Rotate(rotation * Time.deltaTime);
	
	}

	void OnTriggerEnter()
	{
		// The flag stops later contacts from scoring again.
		if(!hasCollectedThisCoin)
		{
			skater.score += 200;
			hasCollectedThisCoin = true;
			StartCoroutine(DoCollection());
			MasterAudio.PlaySoundAndForget("Points");
		
		}
	}


	IEnumerator DoCollection()
	{
		thisMesh.enabled = false;
		effect.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		
		effect.SetActive(false);
		// Disabling the component stops the spin in Update.
		enabled = false;
	}
}
