/*
 * Draws the game's start screen with Unity's immediate-mode GUI: a title page, then a menu with a
 * level picker, a sound toggle, a help image and a quit dialog, and from there loads the chosen
 * level's scene. Awake reads the saved music and unlock state through SecurePlayerPrefs, computes
 * every button rectangle once from the screen size, and starts loading ads. OnGUI then redraws
 * every frame, and a set of boolean flags decides which panel is visible. Update only toggles the
 * quit dialog on Escape. Interstitials are shown through delayed Invoke calls, and persisted
 * counters decide when to show one and which of two providers to try first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelMenu : MonoBehaviour {
	public Texture2D startBG;
	public Texture2D TitleImg;
	public Texture2D musicOnText;
	public Texture2D musicoffText;
	public Texture2D txtQuit;
	/// <summary>
	/// Screen size in pixels, read again in Awake; all rectangles below are fractions of these
	/// values.
	/// </summary>
	private float SW = Screen.width;
	private float SH = Screen.height;
	public float localSpeed = 5;
	public Texture bg;
	
	//levels variables
	private int unlockedLevels = 1;
	/// <summary>
	/// Filled in the Inspector; list order gives level numbers, so index 0 is level 1.
	/// </summary>
	public List<Levels> levels;
	
	public Texture2D LevelLocked;
	
	//skin varibales
	public GUISkin skins;
	public Texture2D SettingBg;
	public Texture2D helpImg;

	public AudioClip buttonClick;
	public AudioSource bgMusic;
	public string ExitText;

	/// <summary>
	/// Button sizes as fractions of screen width and height; only the play sizes are used, for the
	/// start and locked rectangles.
	/// </summary>
	public float playBtnWidth = 0.14f;
	public float playBtnHeight = 0.26f;
	public float levelBtnWidth = 0.14f;
	public float levelBtnHeight = 0.26f;
	public float backBtnWidth = 0.26f;
	public float backBtnHeight = 0.26f;
	
	/// <summary>
	/// Panel flags read by OnGUI and ManueLevel; the first true one in their check order wins, so
	/// several can be set at once without conflict.
	/// </summary>
	private bool ismanuLevel;
	private bool isQuite;
	private bool isMusicOn;
	private bool soundSetting;
	private bool helpMenu;
	/// <summary>
	/// Guards the quit-dialog interstitial so that it is scheduled once per opening of the dialog,
	/// not once per GUI pass.
	/// </summary>
	private bool isAdmobIntersialIsShowingOnEnd;
	private Rect bglevel;
	private Rect rectFullScreen;
	private Rect rectTitle;
	private Rect rectPlay;
	private Rect rectMissionName;
	private Rect rectLevels;
	private Rect rectStartMission;
	private Rect rectLevelLocked;
	private Rect rectBackBtn;
	private Rect rectQuitText;
	private Rect rectExitText;
	private Rect rectExitYes;
	private Rect rectExitNo;
	private Rect rectShareApp;
	private Rect rectRate;
	private Rect rectSoundSettingsBg;
	private Rect rectMusicOnOff;
	private Rect rectSoundClose;
	private Rect rectQuit;
	private Rect rectMission;
	private Rect rectSettingBtn;
	private Rect rectMoreApps;
	private Rect rectRateUs;
	private Rect rectInfo;
	
	private Levels level;
	private bool isMission;
	private int MissionIndex;
	/// <summary>
	/// Shared row offset for the mission list, reset to 0 at the first row of each pass.
	/// </summary>
	private float y = 0.05f;
	
	public float missionBgleft = 0.2f;
	public float missionBgTop = 0.2f;
	public float missionBgW = 0.2f;
	public float missionBgHeight = 0.2f;

	public StartAppAds startAppAds;
	
	void Awake(){
		SW = Screen.width;
		SH = Screen.height;
		
		//sound play/pause
		isMusicOn = SecurePlayerPrefs.GetString("MusicOn", "True",Global.PASSWORD) == "True" ? true : false ;
		// Pausing AudioListener mutes all audio globally, not just bgMusic, so the stored setting
		// also silences click sounds.
		if(isMusicOn){
			AudioListener.pause = false;
			bgMusic.Play();
		}
		else{
			AudioListener.pause = true;
		}
		
		rectFullScreen = new Rect(0,0,Screen.width,Screen.height);
		
		rectTitle = new Rect(SW * 0.02f, SH * 0.30f, SW * 0.5f, SH * 0.47f);
		rectPlay = new Rect(SW * 0.79f,20+SH * 0.72f, SW * 0.18f, SH * 0.09f);
		rectMissionName = new Rect(SW * 0.08f,20+SH * y, SW * 0.25f, SH * 0.1f);
		rectLevels = new Rect(SW * 0.64f, SH * 0.4f, SW * 0.3f, SH * 0.42f);
		// Centres the start button inside rectLevels; with SW=1000, rectLevels spans x 640 to 940,
		// centre 790, button width 140, so x=720.
		rectStartMission = new Rect(SW * 0.64f + SW * 0.3f / 2 - SW * playBtnWidth / 2,
		                            SH * 0.4f + SH * 0.42f / 2 - SH * playBtnHeight / 2,
		                            SW * playBtnWidth,
		                            SH * playBtnHeight);
		
		// Same rectangle as the start button, so the lock image appears exactly where the start
		// button would be.
		rectLevelLocked = new Rect(SW * 0.64f + SW * 0.3f / 2 - SW * playBtnWidth / 2,
                            SH * 0.4f + SH * 0.42f / 2 - SH * playBtnHeight / 2,
		                            SW * playBtnWidth,
		                            SH * playBtnHeight);
		rectBackBtn = new Rect(SW * 0.36f,20 + SH * 0.72f, SW * 0.25f, SH * 0.1f);
		
		rectQuitText = new Rect(SW/2 - SW * 0.3f/2,10f,SW*0.6f,SH*0.7f);
		rectExitText = new Rect(SW/2 - SW * 0.3f/2 + SW * 0.4f/2,70f,SW*0.2f,SW*0.3f);
		rectExitYes = new Rect(SW*0.44f, SH*0.3f, SW*0.15f,SH*0.17f);
		rectExitNo = new Rect(SW*0.76f, SH*0.3f, SW*0.15f,SH*0.17f);
		rectShareApp = new Rect(SW /2 - SW * 0.3f/2 + SW*0.17f/2,10f + SH*0.7f - SH*0.23f, SW*0.2f, SH* 0.15f);
		rectRate = new Rect(SW /2 - SW * 0.3f/2 + SW*0.6f - SW*0.25f,10f + SH*0.7f - SH*0.23f, SW*0.2f, SH* 0.15f);
		rectSoundSettingsBg = new Rect(SW/2 - SW * 0.3f/2,10f,SW*0.6f,SH*.7f);
		rectMusicOnOff = new Rect(SW/2 - SW * 0.3f/2 + SW*0.6f/2-SW*.15f/2, 10f + SH*0.6f /2 - SH*0.2f/2, SW*0.15f, SH*0.30f);
		rectSoundClose = new Rect(SW/2 - SW * 0.3f/2 + SW*0.6f-SW*0.1f, 30, SW*0.09f,SH*0.11f);
		rectMission = new Rect(SW * 0.06f,20, SW * 0.25f, SH * 0.1f);
		rectMoreApps = new Rect(SW * 0.06f,20+SH * 0.12f, SW * 0.25f, SH * 0.1f);
		rectRateUs = new Rect(SW * 0.06f,20+SH * 0.24f, SW * 0.25f, SH * 0.1f);
		rectSettingBtn = new Rect(SW * 0.06f,20+SH * 0.36f, SW * 0.25f, SH * 0.1f);
		rectInfo = new Rect(SW * 0.06f,20+SH * 0.48f, SW * 0.25f, SH * 0.1f);
		rectQuit = new Rect(SW * 0.06f,20+SH * 0.6f, SW * 0.25f, SH * 0.1f);

		// Both ad providers begin loading here so an interstitial may be ready when the Play or
		// Quit delays fire.
		startAppAds.loadAd ();
		GoogleMobileAdsScript.RequestInterstitial();
		GoogleMobileAdsScript.RequestBanner ();

		//if levels already unlocked load them if not only unlock 1st level
		unlockedLevels = SecurePlayerPrefs.GetInt("unlockLevel","1",Global.PASSWORD);
		// A stored value of 1 or less is rewritten as "1", so the first level is always playable.
		if(unlockedLevels <=1){
			SecurePlayerPrefs.SetString("unlockLevel","1",Global.PASSWORD);
			PlayerPrefs.Save();
			unlockedLevels = 1;
		}
		
		// Clamped so the preselected index stays inside the levels list even if the saved count
		// grows past it.
		if(unlockedLevels > levels.Count){
			unlockedLevels = levels.Count;
		}
		
		// Preselects the highest unlocked level; unlockedLevels=3 gives MissionIndex 2.
		MissionIndex = unlockedLevels - 1;
		
		// Restores normal screen sleep on the menu; it is set to NeverSleep just before a level
		// scene loads.
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
	}

	void Update () {
		
		if(Input.GetKeyDown(KeyCode.Escape)){
			// Escape works only on the top menu list or the quit dialog; clearing the ad flag lets
			// a reopened dialog schedule its interstitial again.
			if(!helpMenu && !soundSetting && !isMission && ismanuLevel){
				isAdmobIntersialIsShowingOnEnd = false;
				isQuite = !isQuite;
			}
			
		}
	}

	void OnGUI(){
		
		if(helpMenu){
			GUI.DrawTexture(rectFullScreen,helpImg);
			// A transparent full-screen button over the help image closes it on a tap anywhere.
			if(GUI.Button(rectFullScreen,string.Empty,skins.customStyles[0])){
				if(isMusicOn){
					GetComponent<AudioSource>().PlayOneShot(buttonClick,1);
				}
				helpMenu = false;
			}
		}
		else{
			
			GUI.DrawTexture(rectFullScreen,startBG);
			if(ismanuLevel)
			{
				ManueLevel();
			}
			else
			{
				
				GUI.DrawTexture(rectTitle,TitleImg);
				if(GUI.Button(rectPlay,"Play",skins.customStyles[26])){
					if(isMusicOn){
						GetComponent<AudioSource>().PlayOneShot(buttonClick,1);
					}
					// Invoke calls the method by name after a random 1 to 2 second delay, so the
					// menu switches first and the ad appears afterwards.
					Invoke("ShowIntertitialOnStart",Random.Range(1f,2f));
					ismanuLevel = true;
				}
			}
		}
	}

	void MissionNameList(){
		
		GUI.DrawTexture(rectFullScreen,bg);
		
		for (int i = 0; i < levels.Count; i++) {
			
			// OnGUI runs several times per frame, so the offset restarts here or the rows would
			// drift further down on every pass.
			if(i == 0){
				y = 0;
			}
			// Each row sits 0.12 screen heights below the last; with SH=720 the third row is at
			// 20+0.24*720 = 192.8.
			rectMissionName.y = 20+SH * y;
			// The selected row uses style 29 to stand out; both branches set MissionIndex, so the
			// two styles act the same when clicked.
			if(i == MissionIndex){
				if(GUI.Button(rectMissionName,levels[i].MIssionName,skins.customStyles[29])){
					if(isMusicOn){
						GetComponent<AudioSource>().PlayOneShot(buttonClick,1);
					}
					MissionIndex = i;
				}
			}else
			if(GUI.Button(rectMissionName,levels[i].MIssionName,skins.customStyles[26])){
				if(isMusicOn){
					GetComponent<AudioSource>().PlayOneShot(buttonClick,1);
				}
				MissionIndex = i;
				
			}
			y += 0.12f;
			
		}
		
		GUI.DrawTexture(rectLevels,levels[MissionIndex].levelBackground);
		
		// Level numbers are one-based, so unlockedLevels=3 makes indices 0 to 2 startable and
		// shows the lock image for the rest.
		if(unlockedLevels >= MissionIndex + 1)
		{
			if(GUI.Button(rectStartMission,"",skins.customStyles[9])){
				if(isMusicOn){
					GetComponent<AudioSource>().PlayOneShot(buttonClick,1);
				}
				if(levels[MissionIndex].showLoadProgress){
					
					StartCoroutine(Load());
				}
				
				// The level number is stored before the scene loads so the level scene can read
				// which one was picked.
				SetSelectedLevel(MissionIndex + 1);
				Screen.sleepTimeout = SleepTimeout.NeverSleep;
				Application.LoadLevel(levels[MissionIndex].sceneNameToLoad);
				
			}
		}else{
			GUI.DrawTexture(rectLevelLocked,LevelLocked);
		}
		
		if(GUI.Button(rectBackBtn,"BACK",skins.customStyles[26]))
		{
			if(isMusicOn){
				GetComponent<AudioSource>().PlayOneShot(buttonClick,1);
			}
			
			isMission = false;
		}
	}
	
	private void SetSelectedLevel(int level) {
		// The number is stored as a string and read back elsewhere with GetInt, as Awake does with
		// unlockLevel.
		SecurePlayerPrefs.SetString("selectedLevel",level+string.Empty,Global.PASSWORD);
		PlayerPrefs.Save();
	}
	
	void ManueLevel () {
		// Applies the custom skin to every GUI call that follows in this pass, including the
		// mission list.
		GUI.skin = skins;
		
		GUI.DrawTexture(rectFullScreen,bg);
		
		if(isMission){
			MissionNameList();
		}
		else if(isQuite){
			// Schedules the quit interstitial once, 0.5 to 1 second after the dialog first draws.
			if(!isAdmobIntersialIsShowingOnEnd){
				isAdmobIntersialIsShowingOnEnd = true;
				Invoke("ShowIntertitialOnEnd",Random.Range(.5f,1f));
			}
			GUI.DrawTexture(rectQuitText,txtQuit);
			GUI.Label(rectExitText,ExitText,skins.customStyles[23]);
			if(GUI.Button(rectExitYes,"Yes",skins.customStyles[27])){
				if(isMusicOn){
					GetComponent<AudioSource>().PlayOneShot(buttonClick,.1f);
				}
				StartCoroutine(Load());
				Application.Quit();
			}
			if(GUI.Button(rectExitNo,"No",skins.customStyles[27])){
				if(isMusicOn){
					GetComponent<AudioSource>().PlayOneShot(buttonClick,.1f);
				}
				isQuite = false;
				isAdmobIntersialIsShowingOnEnd = false;
			}
			if (GUI.Button (rectShareApp, "SHARE APP",skins.customStyles[25])) {
					// Builds an Android ACTION_SEND intent of type text/plain carrying the share
					// subject and text, then starts it from Unity's current activity through the
					// Java bridge.
					AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
					AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
					intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
					intentObject.Call<AndroidJavaObject>("setType", "text/plain");
					intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), Global.shareSubj);
					intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), Global.shareText);
					
					AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
					
					AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
					currentActivity.Call("startActivity", intentObject);
				
			}
			if(GUI.Button(rectRate,"RATE APP",skins.customStyles[25])){
				Application.OpenURL(Global.MarkeetLink);
			}
			
			// Cleared on every pass while the quit dialog shows, so closing the dialog returns to
			// the main list rather than the sound panel.
			soundSetting = false;
			
			
		}
		else if(soundSetting){
			
			GUI.DrawTexture(rectSoundSettingsBg,SettingBg);
			if(isMusicOn){
				if(GUI.Button(rectMusicOnOff,musicOnText,skins.customStyles[0])){
					// Turning music off pauses the whole listener; bgMusic is not stopped, so
					// turning it back on resumes the track.
					AudioListener.pause = true;
					SecurePlayerPrefs.SetString("MusicOn","False",Global.PASSWORD);
					PlayerPrefs.Save();
					isMusicOn = false;
				}
			}else{
				if(GUI.Button(rectMusicOnOff,musicoffText,skins.customStyles[0])){
					AudioListener.pause = false;
					GetComponent<AudioSource>().PlayOneShot(buttonClick,.1f);
					if(!bgMusic.isPlaying){
						bgMusic.Play();
					}
					// Writes "True" or "False", the exact strings Awake compares against.
					SecurePlayerPrefs.SetString("MusicOn","True",Global.PASSWORD);
					PlayerPrefs.Save();
					isMusicOn = true;
				}
			}
			if(GUI.Button(rectSoundClose,"Close",skins.customStyles[22])){
				soundSetting = false;
			}
			
		}
		else
		{
			// The main button list; each click sets one flag, and the matching panel replaces this
			// list from the next pass.
			if(GUI.Button(rectMission,"MISSION",skins.customStyles[26])){
				if(isMusicOn){
					GetComponent<AudioSource>().PlayOneShot(buttonClick,1);
				}
				isMission = true;
			}
			if(GUI.Button(rectMoreApps,"MORE APPS",skins.customStyles[26])){
				if(isMusicOn){
					GetComponent<AudioSource>().PlayOneShot(buttonClick,1);
				}
				Application.OpenURL(Global.MoreappsLink);
			}
			if(GUI.Button(rectRateUs,"RATE US",skins.customStyles[26])){
				if(isMusicOn){
					GetComponent<AudioSource>().PlayOneShot(buttonClick,1);
				}
				Application.OpenURL(Global.MarkeetLink);
			}
			if(GUI.Button(rectSettingBtn,"SOUND",skins.customStyles[26])){
				if(isMusicOn){
					GetComponent<AudioSource>().PlayOneShot(buttonClick,1);
				}
				soundSetting = true;
			}
			if(GUI.Button(rectInfo,"HELP",skins.customStyles[26])){
				if(isMusicOn){
					GetComponent<AudioSource>().PlayOneShot(buttonClick,1);
				}
				helpMenu = true;
			}
			if(GUI.Button(rectQuit,"QUIT",skins.customStyles[26])){
				if(isMusicOn){
					GetComponent<AudioSource>().PlayOneShot(buttonClick,1);
				}
				// The ad flag is reset so the newly opened dialog schedules its interstitial.
				isQuite = true;
				isAdmobIntersialIsShowingOnEnd = false;
			}
			
		}
	}
	
	void ShowIntertitialOnStart(){
		// The counter starts at 1 and grows only when an ad shows or a turn is skipped: 1 is
		// skipped and becomes 2, then 2, 3 and every multiple of 3 try to show one; if no ad is
		// loaded the value stays put.
		int showInterInMenu = SecurePlayerPrefs.GetInt("menuIntertitialShown","1",Global.PASSWORD);
		if(showInterInMenu % 3 == 0 || showInterInMenu == 2){
			
			int intertitialAdType = SecurePlayerPrefs.GetInt("menuIntertitialOnStartShown","1",Global.PASSWORD);
			
			// Even values try GoogleMobileAdsScript first, odd values try startAppAds first; the
			// value grows only when an ad was shown, so the providers alternate.
			if(intertitialAdType % 2 == 0){
				if(GoogleMobileAdsScript.interstitial.IsLoaded()){
					GoogleMobileAdsScript.ShowInterstitial();
					showInterInMenu++;
					intertitialAdType++;
				}else if(startAppAds.isAdLoaded()){
					startAppAds.showAd();
					// A new startAppAds ad is requested right after showing, so the next turn has
					// one ready.
					startAppAds.loadAd();
					showInterInMenu++;
					intertitialAdType++;
				}
			}else{
				
				if(startAppAds.isAdLoaded()){
					startAppAds.showAd();
					startAppAds.loadAd();
					showInterInMenu++;
					intertitialAdType++;
				}else 
					if(GoogleMobileAdsScript.interstitial.IsLoaded()){
					GoogleMobileAdsScript.ShowInterstitial();
					showInterInMenu++;
					intertitialAdType++;
				}
			}
			// Written only on turns that tried to show an ad; the shared PlayerPrefs.Save below
			// commits both keys.
			SecurePlayerPrefs.SetString("menuIntertitialOnStartShown",intertitialAdType+string.Empty,Global.PASSWORD);
		}else{
			showInterInMenu++;
		}
		
		SecurePlayerPrefs.SetString("menuIntertitialShown",showInterInMenu+string.Empty,Global.PASSWORD);
		PlayerPrefs.Save();
	}
	
	void ShowIntertitialOnEnd(){
		int showInterOnQuite = SecurePlayerPrefs.GetInt("menuIntertitialOnEndShown","1",Global.PASSWORD);
		
		// Odd values, including the default 1, try GoogleMobileAdsScript first and even values try
		// startAppAds first; the counter grows only when an ad was actually shown.
		if(showInterOnQuite % 2 == 0){
			if(startAppAds.isAdLoaded()){
				startAppAds.showAd();
				startAppAds.loadAd();
				showInterOnQuite++;
			}else 
				if(GoogleMobileAdsScript.interstitial.IsLoaded()){
				GoogleMobileAdsScript.ShowInterstitial();
				showInterOnQuite++;
			}
		}else{
			if(GoogleMobileAdsScript.interstitial.IsLoaded()){
				GoogleMobileAdsScript.ShowInterstitial();
				showInterOnQuite++;
			}else if(startAppAds.isAdLoaded()){
				startAppAds.showAd();
				startAppAds.loadAd();
				showInterOnQuite++;
			}
		}
		SecurePlayerPrefs.SetString("menuIntertitialOnEndShown",showInterOnQuite + string.Empty, Global.PASSWORD);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Shows the large platform activity indicator, then yields one zero-second wait.
	/// </summary>
	IEnumerator Load(){
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator();
		yield return new WaitForSeconds(0);
	}

	/// <summary>
	/// Serializable so the levels list can be edited in the Inspector; showLoadProgress decides
	/// whether the activity indicator starts before the scene loads.
	/// </summary>
	[System.Serializable]
	public class Levels {
		public string sceneNameToLoad;
		public Texture2D levelBackground;
		public Texture2D MissionBG;
		public string MIssionName;
		public bool showLoadProgress = true;
	}
}
