/*
 * Drives the main menu UI: OnEnable restores the stored sound and control choices, resets time
 * scale and requests interstitial and banner ads, then ButtonClicked and AnimEvent switch panels
 * by string name. Sound and control settings persist through SecurePlayerPrefs under MusicOn and
 * ControlStatus, while isAudioPaused mirrors MusicOn and Update pushes it into AudioListener every
 * frame. Play hands control to ManuManger.gamePlayActive and destroys this menu instance. Play and
 * quit each go through a persisted counter that picks which ad class's interstitial to try first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour {
	
	// Button Manage
	public GameObject firstMenu;
	public GameObject weaponMenu;
	public GameObject settingsMenu;
	public Animator settingsAnim;
	public Animator weaponDetailAnim;
	public Animator weaponPriceAnim;

	public Animator SettingAnim;
	public Animator PricePanel;
	public Animator gunPurchasePanel;
	public Animator GunSelection;
	private levelHandler gameplaymanger;

	// Audio Manage
	public AudioClip[] btnClickSound;
	private AudioSource source;
	
	// Panels....
	public GameObject cridetMenu;
	
	private bool isSettingMenu = false;
	private bool isGunMenu = false;

	// Help Panel
	public GameObject helpPanel;

	// Leaderboard
	public Text leaderboard;
	
	// Start App Ads Class
	public StartAppAds startAppAds;

	// Quite
	public GameObject quiteMenu;
	
	// Settings
	public Text txtSoundStatus;
	public Text txtControllStatus;
	
	//pause audio
	private bool isAudioPaused = false;
	
	ManuManger manuManger;
	GameObject mainMenu;
	
	void OnEnable(){
		
		// MusicOn defaults to "True", so with nothing stored the menu starts with sound on, and
		// the label and listener are set to match.
		if (SecurePlayerPrefs.GetString("MusicOn", "True", Global.PASSWORD) == "True"){
			isAudioPaused = false;
			AudioListener.pause = false;
			txtSoundStatus.text = "ON";
		} else {
			isAudioPaused = true;
			AudioListener.pause = true;
			txtSoundStatus.text = "OFF";
		}
		
		// Any stored value other than "SteeringWheel" shows as TILT, including the lowercase
		// "tilt" that the toggle writes.
		if (SecurePlayerPrefs.GetString("ControlStatus", "SteeringWheel", Global.PASSWORD) == "SteeringWheel"){
			txtControllStatus.text = "Steering Wheel";
		} else {
			txtControllStatus.text = "TILT";
		}
		
		// Start Audio Source 
		source = gameObject.GetComponent<AudioSource>();
		
		Global.ismainMenu = true;
		startAppAds.loadAd();
		GoogleMobileAdsScript.RequestInterstitial();
		GoogleMobileAdsScript.RequestBanner();
		
		// Set Screen Sleep 
		Screen.sleepTimeout = SleepTimeout.SystemSetting;

		// Undoes any pause or slow motion left over from gameplay; fixedDeltaTime is scaled with
		// it (0.02 at a scale of 1), so physics keeps the same step per game second.
		Time.timeScale = 1f;
		Time.fixedDeltaTime = 0.02F * Time.timeScale;

	}
	
	public void ButtonClicked(string btnName){
		switch(btnName){
		case "btnPlay":
			// ManuManger instantiated this menu from a prefab, so its object carries the "(Clone)"
			// suffix searched for below; Destroy is deferred to the end of the frame, so the
			// remaining lines of this case still run.
			manuManger = GameObject.Find("ManuManger").GetComponent<ManuManger>();
			Global.ismainMenu = false;
			manuManger.gamePlayActive();
			mainMenu = GameObject.Find("MainMenu(Clone)");
			GameObject.Destroy(mainMenu);
			ShowIntertitialOnStart();
			// Set Screen Sleep 
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
			isGunMenu = true;
			source.PlayOneShot(btnClickSound[0]); 
			weaponMenu.SetActive(true);
			settingsMenu.SetActive(false);
			firstMenu.SetActive(false);
			break;
		case "btnSettings":
			isSettingMenu = true;
			settingsMenu.SetActive(true);
			source.PlayOneShot(btnClickSound[0]); 
			settingsMenu.SetActive(true);
			weaponMenu.SetActive(false);
			firstMenu.SetActive(false);
			break;
		case "btnCloseSetting":
			source.PlayOneShot(btnClickSound[0]); 
			settingsMenu.SetActive(false);
			weaponMenu.SetActive(false);
			firstMenu.SetActive(true);
			break;
		case "btnGoToMainMenu":
			source.PlayOneShot(btnClickSound[0]); 
			 weaponMenu.SetActive(false);
			firstMenu.SetActive(true);
			break;
		case "Cridet":
			source.PlayOneShot(btnClickSound[0]); 
			settingsMenu.SetActive(false);
			cridetMenu.SetActive(true);
			break;
		case "BackSetting":
			source.PlayOneShot(btnClickSound[0]);
			settingsMenu.SetActive(true);
			settingsAnim.SetBool ("Setting", true);
			cridetMenu.SetActive(false);
			break;
		case "btnMoreGame":
			source.PlayOneShot(btnClickSound[0]);
			Application.OpenURL(Global.MoreappsLink);
			break;
		case "btnleaderBoard":
			
			break;
		case "btnBackToMenu":
			source.PlayOneShot(btnClickSound[0]); 
			// The coroutine turns on the handheld activity indicator before the level load or quit
			// goes ahead.
			StartCoroutine(Load());
			Application.LoadLevel("Menu");
			break;
		case "btnSoundOn":
			SecurePlayerPrefs.SetString("MusicOn", "True", Global.PASSWORD);
			PlayerPrefs.Save(); 
			isAudioPaused = false;
			AudioListener.pause = false;
			break;
		case "btnSoundOf":
			SecurePlayerPrefs.SetString("MusicOn", "False", Global.PASSWORD);
			PlayerPrefs.Save(); 
			isAudioPaused = true;
			AudioListener.pause = true;
			break;
		case "btnToggleSound":
			// Flips MusicOn and keeps the label, field and listener in step; PlayerPrefs.Save
			// writes the change to storage at once.
			if (SecurePlayerPrefs.GetString("MusicOn", "True", Global.PASSWORD) == "True"){
				SecurePlayerPrefs.SetString("MusicOn", "False", Global.PASSWORD);
				PlayerPrefs.Save(); 
				txtSoundStatus.text = "OFF";
				isAudioPaused = true;
				AudioListener.pause = true;
			} else {
				SecurePlayerPrefs.SetString("MusicOn", "True", Global.PASSWORD);
				PlayerPrefs.Save(); 
				txtSoundStatus.text = "ON";
				isAudioPaused = false;
				AudioListener.pause = false;
			}
		break;
		case "btnToggleControl":
			if (SecurePlayerPrefs.GetString("ControlStatus", "SteeringWheel", Global.PASSWORD) == "SteeringWheel"){
				SecurePlayerPrefs.SetString("ControlStatus", "tilt", Global.PASSWORD);
				PlayerPrefs.Save(); 
				txtControllStatus.text = "TILT";
			} else {
				SecurePlayerPrefs.SetString("ControlStatus", "SteeringWheel", Global.PASSWORD);
				PlayerPrefs.Save(); 
				txtControllStatus.text = "Steering Wheel";
			}
		break;
		case "BtnHelp":
			firstMenu.SetActive(false);
			helpPanel.SetActive(true);
			break;
		case "BtnHelpBack":
			firstMenu.SetActive(true);
			helpPanel.SetActive(false);
			break;

		case "rateUs":
			Application.OpenURL(Global.MarkeetLink);
			break;
		case ("deer_link"):
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.otherapp");
			break;
		case ("btnQuit"):
			QuiteDialog();
			break;
		case ("btnYesQuite"):
			source.PlayOneShot(btnClickSound[0]);
			StartCoroutine(Load());
			Application.Quit();
		break;
		case ("btnNoQuite"):
			source.PlayOneShot(btnClickSound[0]);
			quiteMenu.SetActive(false);
			firstMenu.SetActive(true);
			break;
		case ("btnMoreQuite"):
			source.PlayOneShot(btnClickSound[0]);
			Application.OpenURL(Global.MoreappsLink);
			firstMenu.SetActive(true);
			break;
		}
	}
	
	/// <summary>
	/// Shared by the Quit button and the Escape key: it tries an end interstitial, then leaves only
	/// the quit panel visible.
	/// </summary>
	void QuiteDialog(){
		// show intertitial when quite
		ShowIntertitialOnEnd();
		
		source.PlayOneShot(btnClickSound[0]);
		firstMenu.SetActive(false);
		quiteMenu.SetActive(true);
		settingsMenu.SetActive(false);
		weaponMenu.SetActive(false);
	}
	
	
	/// <summary>
	/// Called from animation events by name; most cases clear the animator bool that started a
	/// clip, and Upgardebtn sets upgarde to start the upgrade clip.
	/// </summary>
	public void AnimEvent(string eventName){
		switch (eventName){
		case ("animStopGunDetail"):
			source.PlayOneShot(btnClickSound[1]); 	
			weaponDetailAnim.SetBool ("playAnimation", false);
			weaponPriceAnim.SetBool ("playAnimation", false);
			break;
		case ("animCloseSetting"):
			source.PlayOneShot(btnClickSound[1]); 
			SettingAnim.SetBool ("Setting", false);
			break;
		case ("animDeactivSettingMenu"):
			firstMenu.SetActive(true);
			settingsMenu.SetActive(false);
			break;
		case ("Pricepannel"):
			PricePanel.SetBool("Return", false);
			gunPurchasePanel.SetBool("Return" , false);
			break;
		case ("StopSelectedGunAnim"):
			GunSelection.SetBool ("SlectedGun", false);
			break;
		case ("StopUpgardeanim"):
			GunSelection.SetBool ("upgarde", false);
			break;
		case ("Upgardebtn"):
			GunSelection.SetBool ("upgarde", true);
			break;
		}
	}
	
	void Update () {
		// Re-applied every frame, so the listener keeps following isAudioPaused.
		AudioListener.pause = isAudioPaused;
		
		// Escape, the Android back key, closes the quit panel when it is open and opens it
		// otherwise.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			if (quiteMenu.activeSelf) {
				firstMenu.SetActive(true);
				quiteMenu.SetActive(false);
				settingsMenu.SetActive(false);
				weaponMenu.SetActive(false);
			} else {
				QuiteDialog();
			}
		}
		
	}
	
	void ShowIntertitialOnStart(){
		// Both counters are saved as strings and read back as ints, with defaults 1 and 2. Traced
		// from the defaults: call one sees 1, fails both 1 % 3 == 0 and 1 == 2, and only saves 2.
		// Call two sees 2 and tries an ad, and after that calls 3, 6 and 9 try again while 4, 5, 7
		// and 8 only count up. A try that finds no ad loaded leaves the counter unchanged, so the
		// next play tries again.
		int intertitialShowns = SecurePlayerPrefs.GetInt("menuIntertitialShown", "1", Global.PASSWORD);
		int intertitialAdType = SecurePlayerPrefs.GetInt("menuIntertitialOnStartShown", "2", Global.PASSWORD);
			if (intertitialShowns % 3 == 0 || intertitialShowns == 2){ // every 3th time
			// An even type tries GoogleMobileAdsScript first and an odd type tries StartAppAds
			// first. The type only advances when the first choice shows, so a fallback keeps the
			// same order for the next time.
			if (intertitialAdType % 2 == 0){ // every 2nd time;..
				if (GoogleMobileAdsScript.interstitial.IsLoaded()) {
					GoogleMobileAdsScript.ShowInterstitial();
					intertitialShowns++;
					intertitialAdType++;
				} else if (startAppAds.isAdLoaded()){
					// StartAppAds is reloaded right after showing so that another ad is ready for
					// the next attempt.
					startAppAds.showAd();
					startAppAds.loadAd();
					intertitialShowns++;
				}
			} else {
				if (startAppAds.isAdLoaded()){
					startAppAds.showAd();
					startAppAds.loadAd();
					intertitialShowns++;
					intertitialAdType++;
				} else if (GoogleMobileAdsScript.interstitial.IsLoaded()) {
					GoogleMobileAdsScript.ShowInterstitial();
					intertitialShowns++;
				}
			}
			SecurePlayerPrefs.SetString("menuIntertitialOnStartShown", "" + intertitialAdType, Global.PASSWORD);
		} else {
			intertitialShowns++;
		}
		SecurePlayerPrefs.SetString("menuIntertitialShown", "" + intertitialShowns, Global.PASSWORD);
		PlayerPrefs.Save();
	}
	
	void ShowIntertitialOnEnd(){
	
		// Unlike the start counter there is no frequency gate here: every quit dialog tries an ad,
		// and the first choice alternates by the same even/odd rule as ShowIntertitialOnStart.
		int intertitialAdType = SecurePlayerPrefs.GetInt("menuIntertitialOnEndShown", "2", Global.PASSWORD);
		if (intertitialAdType % 2 == 0){ // every 2nd time;..
			if (GoogleMobileAdsScript.interstitial.IsLoaded()) {
				GoogleMobileAdsScript.ShowInterstitial();
				intertitialAdType++;
			} else if (startAppAds.isAdLoaded()){
				startAppAds.showAd();
				startAppAds.loadAd();
			}
		} else {
			if (startAppAds.isAdLoaded()){
				startAppAds.showAd();
				startAppAds.loadAd();
				intertitialAdType++;
			} else if (GoogleMobileAdsScript.interstitial.IsLoaded()) {
				GoogleMobileAdsScript.ShowInterstitial();
			}
			
		}
		
		SecurePlayerPrefs.SetString("menuIntertitialOnEndShown", "" + intertitialAdType, Global.PASSWORD);
		PlayerPrefs.Save();
	}
	
	IEnumerator Load(){
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator ();
		
		// Waiting zero seconds lets the coroutine finish on a later frame.
		yield return new WaitForSeconds(0);
	}
}
