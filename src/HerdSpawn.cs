/*
 * At startup, places herds on the scene's tagged spawn points, choosing a random herd prefab for
 * each and never using a spawn point twice.
 */
using UnityEngine;
using System.Collections.Generic;

public class HerdSpawn : MonoBehaviour {

	public List<GameObject> SpawnPointsReduced;
	
	public List<GameObject> herds;
	public GameObject[] spawnPoints;
	
	// Use this for initialization
	void Awake () {
	
		spawnPoints = GameObject.FindGameObjectsWithTag("HerdSP");
		
		foreach(GameObject sp in spawnPoints)
		{
			SpawnPointsReduced.Add(sp);
		}
		
		// The upper bound is excluded, so with 4 spawn points, 1 to 3 herds are spawned.
		int randomMax = Random.Range(1, spawnPoints.Length);
		
		
		for(int i = 0; i < randomMax; i++)
		{
			int randomIndex = Random.Range(0,SpawnPointsReduced.Count);
			GameObject spawn = SpawnPointsReduced[randomIndex];
			Instantiate(herds[Random.Range(0,herds.Count)],spawn.transform.position, spawn.transform.rotation);
			
			SpawnPointsReduced.RemoveAt(randomIndex);
			
		}
	}
	
	
	
	
	
	
	// Update is called once per frame
	void Update () {
	
	}
}
