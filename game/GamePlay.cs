/*
 * Runs one level's flow on top of shared Global flags. Awake resets those flags and reads saved
 * progress. Update toggles pause on Escape and watches for the kill target or the game-over flag,
 * and whichever comes first opens a success or failure menu two seconds later. Menus are prefabs
 * swapped under parentObject through currnetMenu, and buttons and animation events come back
 * through ButtonClicked and AnimEvent. Progress, counters and ad rotation are saved through
 * SecurePlayerPrefs, and most exits reload the current scene so that Awake starts the next
 * attempt.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class GamePlay : MonoBehaviour
{
	int selectedLevel=1;
	public GameObject gamepause, gameOver, gameSucess, gameOn,bloodScreen;
	public Transform parentObject;
	public Animator rewardAnim, objectiveAnim, rateus;
	private GameObject currnetMenu, bloodPanel;
	public Animator pauseClose;
	public GameObject player;
	public GameObject menuCam,MainMenu;
	/// <summary>
	/// Latch set by whichever outcome Update sees first; only Awake clears it, so neither outcome
	/// runs twice in one scene.
	/// </summary>
	bool isRun1stTime = false;
	Text headShot, lungsShot, bodyShot, total;
	public Text totalDallor;
	public levelHandler gamePlayManeger;
	GameObject enemy;
	public AudioClip deathsound;
	[SerializeField]
	public AudioClip[] btnClickSound;
	public GameObject dirWheel, speedPadal, breakPadal;
	public StartAppAds startAppAds;

	public Timer timer;
	public Texture texTutorial;
	bool showTutorial;
	AudioSource source;
	int coins;
	GameObject rateusPanel;
	/// <summary>
	/// Game overs since the share prompt was last declined, saved across reloads; AnimEvent opens
	/// the share panel when it reaches 2.
	/// </summary>
	int gameOverTurn;

	Rect rectFullScreen;
	GUIStyle guiEmpytStyle;
	RateBtnController rateBtnController;
	public AudioClip[] failerSound;
	bool isFire;
	bool isRunfirst;
	Text gameOverText;
	
	void Awake ()
	{
		// Global fields are static and survive scene reloads, so each load restores normal time
		// and clears pause, outcome and score state.
		Time.timeScale = 1;
		// The physics step follows timeScale throughout this class: 0.02 s at scale 1 and 0 when
		// paused.
		Time.fixedDeltaTime = 0.02f * Time.timeScale; 

		print(selectedLevel);
		isRun1stTime = false;
		Global.isPause = false;
		Global.isGameOver = false;
		Global.isSuccess = false;
		Global.isBulletFired = false;
		Global.totalBulletShot = 0;
		Global.score = 0;
		Global.totalKill = 0;
		gameOverTurn =SecurePlayerPrefs.GetInt ("gameOverTurn", "0", Global.PASSWORD);	
		source =gameObject.GetComponent <AudioSource>();
		selectedLevel = SecurePlayerPrefs.GetInt ("selectedLevel", "1", Global.PASSWORD) ;
		showTutorial = false;
		// With showTutorial false here, play starts at once; the OnGUI tutorial path runs only
		// while showTutorial is true.
		Global.isGameStarted = !showTutorial;
		rectFullScreen = new Rect (0, 0, Screen.width, Screen.height);
		guiEmpytStyle = new GUIStyle ();
	
	}
		
	void Update ()
	{
		// Escape toggles pause only during active play and is ignored once the level is won, lost
		// or the main menu is up.
		if (Input.GetKeyDown (KeyCode.Escape) && !Global.isSuccess && !Global.isGameOver && !Global.ismainMenu) {		
			Global.isPause = ! Global.isPause;
			if (Global.isPause) {
				AudioListener.pause = true;
				
				PauseMenu ();
			} else {
				ResumeMenu ();
			}
		}

		// Puts normal speed back on every unpaused frame.
		if (!Global.isPause) {
			Time.timeScale = 1;
			Time.fixedDeltaTime=0.02f* Time.timeScale; 
		}
		
		//Find the current menu that only find once.
		if (currnetMenu == null) {
			currnetMenu = GameObject.Find ("GameOn(Clone)");
		}
		
		//Check Kill 
		if (Global.totalKill >= Global.targetKill && !isRun1stTime) {
			Global.isSuccess = true;
			isRun1stTime = true;
			
			GameSucesss ();
		}
		
		//check GameOver
		if (Global.isGameOver && !isRun1stTime) {
			isRun1stTime = true;
			// Saved at once so the count survives the reload that follows the failure menu.
			gameOverTurn = gameOverTurn+1;
			SecurePlayerPrefs.SetString ("gameOverTurn", ""+gameOverTurn+"", Global.PASSWORD) ;		
			PlayerPrefs.Save () ;
			GameOver ();
		}
		
	}
	
	
	void OnGUI ()
	{
		print ("OnGUI");
		if (showTutorial && !Global.ismainMenu) {
			
			// Draws the tutorial over everything under an invisible full-screen button. One tap
			// dismisses it, starts play and raises the saved start count; with the default of 1,
			// the first tap stores 2.
			GUI.depth = -6;
			GUI.DrawTexture (rectFullScreen, (texTutorial));
			if (GUI.Button (rectFullScreen,string.Empty, guiEmpytStyle)) {
				showTutorial = false;
				Global.isGameStarted = true;
				SecurePlayerPrefs.SetString ("numOfGameStarted", ""+(SecurePlayerPrefs.GetInt ("numOfGameStarted", "1", Global.PASSWORD)+1)+"", Global.PASSWORD) ;		
				PlayerPrefs.Save ();
			}
			return;
		}
	}
	
	int totalshot; 
	
	
	public Text headShotReward,bodyShotReward,lungShotReward;
	int totalmissionDallor;
	public GameObject MovingCam;

	void PauseMenu ()
	{
		
		Global.isPause = true;
		AudioListener.pause = true;
		ShowAdInstertetial ();
		player = GameObject.FindWithTag ("Player");
		
		// Replaces the current menu; SetParent with false keeps the prefab's local UI layout under
		// the parent.
		Destroy (currnetMenu);
		currnetMenu = Instantiate (gamepause) as GameObject;
		currnetMenu.transform.SetParent (parentObject.transform, false);
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
		// Scale 0 freezes physics and pending Invoke calls until ResumeMenu or a button sets it
		// back to 1.
		Time.timeScale = 0;
		Time.fixedDeltaTime=0.02f* Time.timeScale; 
	}
	
	void ResumeMenu ()
	{
		Time.timeScale = 1;
		Time.fixedDeltaTime=0.02f* Time.timeScale; 
		
		player = GameObject.FindWithTag ("Player");
		
		// Audio resumes only when the saved MusicOn value is "True".
		if (SecurePlayerPrefs.GetString ("MusicOn", "True", Global.PASSWORD) == "True")
			AudioListener.pause = false;
		else
			AudioListener.pause = true;
		
		Destroy (currnetMenu);
		currnetMenu = Instantiate (gameOn) as GameObject;
		currnetMenu.transform.SetParent (parentObject.transform, false);
		// Keeps the screen awake during play; the menus hand this back to the system setting.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Global.isPause = false;
		Time.timeScale = 1;
		Time.fixedDeltaTime=0.02f* Time.timeScale; 
	}
	
	void GameOverMenu ()
	{
		
		
		// Runs two seconds after GameOver and swaps the player's clip from failerSound[0] to
		// failerSound[1].
		Time.timeScale = 1;
		Time.fixedDeltaTime=0.02f* Time.timeScale; 
		
		source.PlayOneShot (btnClickSound [0]);
		
		ShowAdInstertetial ();
		player = GameObject.FindGameObjectWithTag ("Player");
		
		
		AudioSource audioSource = player.GetComponent<AudioSource> ();
		
		audioSource.clip = failerSound [1];
		audioSource.Play ();
		
		
		
		
		Destroy (currnetMenu);
		currnetMenu = Instantiate (gameOver) as GameObject;
		currnetMenu.transform.SetParent (parentObject.transform, false);
		

		// Looked up after Instantiate because the tagged text lives inside the new prefab.
		gameOverText = GameObject.FindWithTag ("gameOverText").GetComponent<Text> ();
		
		
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
	}
	
	void DestroyEnemy ()
	{
		GameObject[] copyenemy = GameObject.FindGameObjectsWithTag ("Enemy");
		foreach (GameObject ai in copyenemy) {
			Destroy (ai);
		}
	}
	
	void GameSucessManu ()
	{
		
		
		Time.timeScale = 1;
		Time.fixedDeltaTime=0.02f* Time.timeScale; 
		
		source.PlayOneShot (btnClickSound [0]);
		
		
		
		int unlockedLevel = SecurePlayerPrefs.GetInt ("unlockLevel", "1", Global.PASSWORD);
		// Unlocks the next level only when the won level is the newest unlocked one, so replaying
		// an older level leaves unlockLevel alone. For example, selectedLevel 2 with unlockLevel 2
		// stores unlockLevel 3 and selectedGunIndex 2. The gun index is written only for levels 1
		// to 3.
		if (selectedLevel == unlockedLevel) {
			
			SecurePlayerPrefs.SetString ("unlockLevel", ""+(selectedLevel+1)+"", Global.PASSWORD) ;
			
			if (selectedLevel +1 <= 4)
				SecurePlayerPrefs.SetString ("selectedGunIndex", selectedLevel+"", Global.PASSWORD) ;
		}
		
		// Always advances the saved selection, so the scene reload after this menu starts the
		// following level.
		SecurePlayerPrefs.SetString ("selectedLevel", ""+ (selectedLevel+1) + "", Global.PASSWORD) ;
		PlayerPrefs.Save();
		
		
		player = GameObject.FindGameObjectWithTag ("Player");
		
		Instantiate (MovingCam, player.transform.position, Quaternion.identity);
		Destroy (player);
		
		Destroy (currnetMenu);
		currnetMenu = Instantiate (gameSucess) as GameObject;
		currnetMenu.transform.SetParent (parentObject.transform, false);
		
		// These paths rely on the clone name, so they must be resolved after Instantiate.
		GameObject rateusPanel=GameObject.Find ("GameSucces(Clone)/SuccessRateUsDIalog");
		GameObject nextBtnHolder=GameObject.Find ("GameSucces(Clone)/ButtonPannel");
		
		// From level 2 on, the rate dialog replaces the next buttons until the player taps rate,
		// which stores gamePlayRateUs as true.
		if (selectedLevel >= 2 && SecurePlayerPrefs.GetString ("gamePlayRateUs", "false", Global.PASSWORD) == "false") {
			rateusPanel.SetActive (true);
			nextBtnHolder.SetActive (false);
		} else {
			rateusPanel.SetActive (false);
			nextBtnHolder.SetActive (true);
		}
		
		
		
		if (Global.useTimer) {
			timer = GameObject.FindWithTag ("Player").GetComponent<Timer> ();
			timer.audioSource.Stop ();
		}
		
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
	}
	
	
	
	/// <summary>
	/// Takes button names from GamePlayMenuBtnClick; a name that matches no case does nothing.
	/// </summary>
	public void ButtonClicked (string btnName)
	{
		switch (btnName) {
		case "btnContinue":        
			source.PlayOneShot (btnClickSound [0]);
			rewardAnim = GameObject.Find ("GameOver(Clone)/Reward").GetComponent<Animator> ();
			rewardAnim.SetBool ("gameOver", false);
			objectiveAnim = GameObject.Find ("GameOver(Clone)/Objective").GetComponent<Animator> ();
			objectiveAnim.SetBool ("close", false);
			// Load only starts the Android activity spinner; LoadLevel then reloads the scene and
			// Awake resets the state.
			StartCoroutine (Load ());
			
			Application.LoadLevel (Application.loadedLevel);
			break;
		case "btnPause":
			source.PlayOneShot (btnClickSound [0]);
			
			AudioListener.pause = true;
			PauseMenu ();
			
			break;
		case "btnResume":
			source.PlayOneShot (btnClickSound [0]);
			
			ResumeMenu ();
			break;
		case "btnNext":
			Time.timeScale = 1;
			Time.fixedDeltaTime=0.02f* Time.timeScale; 
			source.PlayOneShot (btnClickSound [0]);
			Global.restartLevel = true;
			StartCoroutine (Load ());
			// The reload comes 0.3 s later through LoadScene. Invoke runs on scaled time, so
			// timeScale is set to 1 first; after a pause it would otherwise never fire.
			Invoke ("LoadScene", 0.3f);
			break;
		case "btnGamOverRestart":
			source.PlayOneShot (btnClickSound [0]);
			StartCoroutine (Load ());
			Application.LoadLevel (Application.loadedLevel);
			Destroy (currnetMenu);
			break;
		case "btnRestart":
			Time.timeScale = 1;
			Time.fixedDeltaTime=0.02f* Time.timeScale; 
			AudioListener.pause = SecurePlayerPrefs.GetString ("MusicOn", "True", Global.PASSWORD) != "True";
			source.PlayOneShot (btnClickSound [0]);
			Global.restartLevel = true;
			StartCoroutine (Load ());
			Invoke ("LoadScene", 0.3f);
			break;
			
		case "btnbcMenu":
			Time.timeScale = 1;
			Time.fixedDeltaTime=0.02f* Time.timeScale; 
			source.PlayOneShot (btnClickSound [0]);
			
			Global.isPause = false;
			Global.isGameOver = false;
			Global.isSuccess = false;


			StartCoroutine (Load ());
			Application.LoadLevel (Application.loadedLevel);
			break;
			
		case "btnRateus":
			SecurePlayerPrefs.SetString ("gamePlayRateUs", "true", Global.PASSWORD) ;
			PlayerPrefs.Save () ;
			
			GameObject rateDialog= GameObject.Find ("GameSucces(Clone)/SuccessRateUsDIalog");
			// The RateBtnController on the success panel restores the next-level buttons before
			// the dialog hides and the store link opens.
			rateBtnController = GameObject.Find ("GameSucces(Clone)").GetComponent<RateBtnController> ();
			rateBtnController.nextBtnController ();
			rateDialog.SetActive (false);
			
			Application.OpenURL (Global.MarkeetLink);
			break;
			
		case "btnNotNowRate":
			
			
			GameObject notNowDialog= GameObject.Find ("GameSucces(Clone)/SuccessRateUsDIalog");
			rateBtnController = GameObject.Find ("GameSucces(Clone)").GetComponent<RateBtnController> ();
			rateBtnController.nextBtnController ();
			notNowDialog.SetActive (false);
			
			
			break;
			
		case "btnNotNowShare":
			
			rateus = GameObject.Find ("GameOver(Clone)/Share").GetComponent<Animator> ();
			rateus.SetBool ("Rateus", false);
			// Declining resets the count, so the prompt returns only after two more failures.
			gameOverTurn = 0;
			SecurePlayerPrefs.SetString ("gameOverTurn", ""+gameOverTurn+"", Global.PASSWORD) ;		
			PlayerPrefs.Save () ;
			break;
		case "btnShare":
			rateus = GameObject.Find ("GameOver(Clone)/Share").GetComponent<Animator> ();
			rateus.SetBool ("Rateus", false);
			// Tapping share adds 500 to the saved coin total, which defaults to 0.
			SecurePlayerPrefs.SetString ("totalCoins", "" + (SecurePlayerPrefs.GetInt ("totalCoins", "0", Global.PASSWORD) + 500) + "", Global.PASSWORD);
			PlayerPrefs.Save ();
			
			
			// Builds an Android ACTION_SEND intent with a plain-text subject and body and starts
			// it from Unity's current activity; these calls need the Android player.
			AndroidJavaClass intentClass = new AndroidJavaClass ("android.content.Intent");
			AndroidJavaObject intentObject = new AndroidJavaObject ("android.content.Intent");
			intentObject.Call<AndroidJavaObject> ("setAction", intentClass.GetStatic<string> ("ACTION_SEND"));
			intentObject.Call<AndroidJavaObject> ("setType", "text/plain");
			intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string> ("EXTRA_SUBJECT"), Global.shareSubj);
			intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string> ("EXTRA_TEXT"), Global.shareText);
			AndroidJavaClass unity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject> ("currentActivity");
			currentActivity.Call ("startActivity", intentObject);
			
			break;
		}
	}
	
	
	
	void LoadScene ()
	{
		Application.LoadLevel (Application.loadedLevel);
	}
	
	
	public  void AnimEvent (string eventName)
	{
		
		switch (eventName) {
		case "ClosePause":
			Destroy (currnetMenu);
			currnetMenu = Instantiate (gameOn) as GameObject;
			currnetMenu.transform.SetParent (parentObject.transform, false);
			break;
		case "GameOverClose":
			// On the second counted failure, the share panel opens instead of a reload and its
			// buttons take over.
			if (gameOverTurn == 2) {
				rateus = GameObject.Find ("GameOver(Clone)/Share").GetComponent<Animator> ();
				rateus.SetBool ("Rateus", true);
			} else {
				
				StartCoroutine (Load ());
				Application.LoadLevel (Application.loadedLevel);
				Destroy (currnetMenu);	
				
				
				
			}
			
			break;
		case "GameSuccessClose":
			// After levels 9 and 19 play returns to the Menu scene; otherwise the reload picks up
			// the already advanced selectedLevel.
			if (selectedLevel == 9 || selectedLevel == 19) {
				StartCoroutine (Load ());
				Application.LoadLevel ("Menu");
			} else {
				source.PlayOneShot (btnClickSound [0]);
				StartCoroutine (Load ());
				Application.LoadLevel (Application.loadedLevel);
				Destroy (currnetMenu);
			}
			break;
		case "RatusClose":
			source.PlayOneShot (btnClickSound [0]);
			StartCoroutine (Load ());
			Application.LoadLevel (Application.loadedLevel);
			Destroy (currnetMenu);
			
			break;
			
		}
		
	}
	
	
	
	
	public  void GameOver ()
	{
		player = GameObject.FindGameObjectWithTag ("Player");
		
		
		AudioSource audioSource = player.GetComponent<AudioSource> ();
		
		audioSource.clip = failerSound [0];
		audioSource.Play ();
		
		// Delays the failure menu by 2 s while the first failure clip plays.
		Invoke ("GameOverMenu", 2f);
	}
	
	void GameSucesss ()
	{
		Invoke ("GameSucessManu", 2f);
	}
	
	void ShowAdInstertetial ()
	{
		// An ad is tried on the first call and whenever the counter is a multiple of 3, and other
		// calls just increment it. For example, 1 shows an ad and becomes 2, 2 becomes 3, and 3 is
		// tried again. If no network has an ad loaded the counter stays, so the next call retries.
		int totalintershown = SecurePlayerPrefs.GetInt ("totalIntertitialShown", "1", Global.PASSWORD);
		if (totalintershown == 1 || totalintershown % 3 == 0) {
			// The parity of this value picks the network tried first: even tries StartApp and odd
			// tries Google Mobile Ads. It advances only when the preferred network shows, so the
			// default 2 shows StartApp and the next turn prefers Google.
			int inter = SecurePlayerPrefs.GetInt ("totalIntertitials", "2", Global.PASSWORD);
			if (inter % 2 == 0) {
				if (startAppAds.isAdLoaded()) {
					totalintershown++;
					inter++;
					startAppAds.showAd ();
					startAppAds.loadAd ();
				}else if( GoogleMobileAdsScript.interstitial.IsLoaded ()) {
					totalintershown++;
					GoogleMobileAdsScript.ShowInterstitial ();
				}
			} else {
				if( GoogleMobileAdsScript.interstitial.IsLoaded ()){
					totalintershown++;
					inter++;
					GoogleMobileAdsScript.ShowInterstitial ();
				}
				else if (startAppAds.isAdLoaded ()) {
					totalintershown++;
					startAppAds.showAd ();
					startAppAds.loadAd ();
				}
			}
			
			SecurePlayerPrefs.SetString ("totalIntertitials", inter + "", Global.PASSWORD);
		} else {
			totalintershown++;
		}
		SecurePlayerPrefs.SetString ("totalIntertitialShown", totalintershown + "", Global.PASSWORD);
		PlayerPrefs.Save ();
		
		
	}
	IEnumerator Load ()
	{
		Handheld.SetActivityIndicatorStyle (AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator ();

		// Yields once and ends, leaving the spinner running into the scene load.
		yield return new WaitForSeconds (0f);
	}
	
}
