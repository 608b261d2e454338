/*
 * Copies the trick text and score of the NewSkater on the same object into UI text each frame,
 * wiping that trick text on a fixed three-second cycle. It also flips the balance slider and shows
 * two-second secondary messages.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DarkTonic.MasterAudio;

public class UIHelper : MonoBehaviour
{
	public UnityEngine.UI.Text info;
	public UnityEngine.UI.Text infoToo;
	public UnityEngine.UI.Text score;
	public UnityEngine.UI.Button resetPlayerButton;

	NewSkater skater;
	public bool showingInfoToo;

	float infoRate = 3.0f;
	float nextInfoRate;

	public GameObject balanceSlider;
	public Slider slider;

	void Awake()
    {
		skater = GetComponent<NewSkater>();

		info   = GameObject.Find("Info").GetComponent<UnityEngine.UI.Text>();
		infoToo   = GameObject.Find("InfoToo").GetComponent<UnityEngine.UI.Text>();
		score  = GameObject.Find("Score New").GetComponent<UnityEngine.UI.Text>();
    }

	void Update()
	{
		// nextInfoRate starts at zero, so the first frame clears at once; later clears fall three
		// seconds apart, however recently the text was set.
		if( Time.time > nextInfoRate )
		{
			skater.tricksString = string.Empty;
			nextInfoRate = Time.time + infoRate;
		}

		info.text     = skater.tricksString;
		score.text    = "Score : " + skater.score;
	}

	public void BalanceSliderMode()
	{
		if (balanceSlider.activeSelf)
		{
			balanceSlider.SetActive (false);
		} 
		else
		{
			balanceSlider.SetActive (true);
		}
	}

	public IEnumerator ShowInfoToo( string theText )
	{
		// Callers check this flag first, so a new message is skipped, not queued.
		showingInfoToo = true;
		MasterAudio.PlaySound( "Points" );
		infoToo.text = theText;
		yield return new WaitForSeconds( 2.0f );
		infoToo.text = string.Empty;
		showingInfoToo = false;
	}
}
