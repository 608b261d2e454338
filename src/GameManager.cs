/*
 * Keeps the session state in static flags and drives the game's phases. Start freezes time;
 * StartGame resumes it, shows the HUD and enables control; pause and game over slow time nearly to
 * a stop; the menu and reload paths both go through the loader scene. Awake sets the static
 * Instance that other scripts use, so the manager that awoke last is the one reached.
 */
using UnityEngine;
using System.Collections;
using DarkTonic.MasterAudio;


/// <summary>
/// Game manager.
/// Handles the pause, help and game over states and more
/// </summary>
public class GameManager : MonoBehaviour
{

		public static GameManager Instance;
		public GameObject Player;

		public static bool hasGameStarted = false;
		public static bool hasGameEnded = false;


		public delegate void BellRang ();

		public static event BellRang OnBellRang;

		public bool quickStart;
		public bool noSound;
		public bool canControl;



		public static bool unlimitedTime = false;
		public static bool isPaused = false;
		public static int timesVidCalled = 0;





		public static string prefHighScoreName = "score";
		public static int maxNumberOfExplosionsOnScreenAtOnce = 10;


		public int collectedMoney;
		bool helpOn = false;




	void Awake ()
	{
		canControl = false;
		hasGameStarted = false;
		hasGameEnded = false;
			Instance = this;
			Player = GameObject.Find ("SkaterNew");
	}



	public void ReloadGame ()
	{
		XPSettings.CurrentLevelToLoad = Application.loadedLevelName;
		Application.LoadLevel ("Loader");
	}

		void Start ()
		{

				if (noSound) {
					AudioListener.volume = 0;
				}

				// Time stays frozen until StartGame runs, unless quickStart starts it right away.
				Time.timeScale = 0;
			
				MasterAudio.StartPlaylist ("Music");
			Application.targetFrameRate = 30;
			
				if (quickStart) {
						StartGame ();
				}
		}

	public void LoadStore ()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.dorralio.goatpro");
	}

		public void StartGame ()
		{
				StartCoroutine (iStartGame ());
		}

	void EndAds ()
	{
		XPBannerAds.Instance.RequestAdmobInter ();
		XPBannerAds.Instance.AdmobShowBannerAd (false);
	}

		IEnumerator iStartGame ()
		{
				Time.timeScale = 1;
				XPBannerAds.Instance.RequestAdmobInter ();
			if (UIManager.Instance != null) {
			
				UIManager.Instance.ShowHud ();
			}
				// Waits 0.1 seconds of scaled time before marking the game started and enabling
				// control.
				yield return new WaitForSeconds (0.1f);
			
				hasGameStarted = true;
		
		
				// The help panel shows only on the first start; the stored flag keeps it off
				// afterwards.
				if (PlayerPrefs.GetInt ("Help") == 0) {
						ToggleHelp ();
						PlayerPrefs.SetInt ("Help", 1);
				}
		
		
				canControl = true;
		
		}
	
		public void PauseGame ()
		{
				isPaused = true;
				Debug.Log ("Game Paused");
				// While paused, time runs at a millionth of normal speed.
				Time.timeScale = 0.000001f;

				UIManager.Instance.ShowPause ();
		}

		public void UnPauseGame ()
		{
		// Unpausing before the first start also starts the game, which sets the time scale to 1 as
		// well.
		if(!hasGameStarted)
		{
			StartGame();
		}
		isPaused = false;
				Time.timeScale = 1;
		
				UIManager.Instance.ShowHud ();
		}

		public void GameOver ()
		{ 
		
				if (PlayerPrefs.GetInt ("Unlock") != 1) {
						
						XPBannerAds.Instance.RunInter (true);
						
				}
		
				// The final score is read from the player's skater component.
				UIManager.Instance.ShowGameOver (Player.GetComponent<NewSkater> ().score);
				hasGameStarted = false;
		
				Time.timeScale = 0.000001f;
		}

		public void ToggleHelp ()
		{
				if (helpOn) {
						UIManager.Instance.DoHelp (false);
						helpOn = false;
				} else {
						UIManager.Instance.DoHelp (true);
						helpOn = true;
				}
		}


		public void CollectCoinsAndAddCash ()
		{
	// Each call adds 30 in the bought or unlocked version and 10 otherwise.
	if (XPSettings.isBoughtVersion || PlayerPrefs.GetInt ("Unlock") == 1)
		{
		
				collectedMoney += 30;
		
		}
		else
		{
		
				collectedMoney += 10;
		
		}
		}


		public void QuitMac ()
		{
			
				Application.Quit ();
		}

		public void QuitMenu ()
		{
				Time.timeScale = 1;
				XPSettings.CurrentLevelToLoad = "MenuChooseBike";
				Application.LoadLevel ("Loader");
		}


		public int GetBestScore ()
		{
				// Returns 0 when no best score has been stored yet.
				if (PlayerPrefs.HasKey (prefHighScoreName)) {
						return PlayerPrefs.GetInt (prefHighScoreName);
				} else {
						return 0;
				}
		}

}
