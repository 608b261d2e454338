/*
 * Counts a label down once per second from 60 to 0, then calls GameOver. A saved "Time" value of 1
 * skips the clock entirely.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CountDown : MonoBehaviour {

	
	Text timeLabel;
	
	public static int time;
	
	
	
	IEnumerator Start () {
		
		if(PlayerPrefs.GetInt("Time") == 1)
			yield break;
			
		if(Debug.isDebugBuild)
		{
			time = 60;
		}else{
			time = 60;
		}
		
		
		timeLabel = GetComponent<Text>();
		
		
		while(time > -1)
		{
			timeLabel.text = "Time : " + time;
			time--;
			yield return new WaitForSeconds(1.0f);
		}
	
		GameManager.Instance.GameOver();
	}

	public void StartClock()
	{
	}

}
