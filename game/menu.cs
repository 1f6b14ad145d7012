/*
 * Runs the main menu with Unity's immediate-mode GUI, with music and sound on/off stored as
 * "True"/"False" strings in PlayerPrefs. Start normalizes both preferences and loads every texture
 * from Resources before OnGUI draws them. OnGUI's toggle buttons write the preferences, and Update
 * reads MusicOn each frame to enable or disable the audio on the object named "Apache" and the
 * five assigned objects. The static isQuit flag, flipped by Escape in Update, chooses whether
 * OnGUI draws the normal menu or the quit dialog.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]

public class menu : MonoBehaviour
{
	private bool isPause = false;
	private Texture2D mainMenuBtnBG;
	private Texture missionBtn;
	private Texture helpBtn;
	private Texture helpText;
	private Texture startBtn;
	private Texture instructionBG;
	private Texture backText;
	private Texture musicOnText;
	private Texture musicOffText;
	private Texture texShare;
	private Texture texApp;
	private Texture texSoundOn;
	private Texture texSoundOff;
	private Texture texTitle;
	private Texture texBG;
	private Texture texQuit;
	public GameObject apache1;
	public GameObject apache2;
	public GameObject apache3;
	public GameObject apache4;
	public GameObject apache5;
	[System.NonSerialized]
	public static bool isQuit = false;
	
	public GUISkin mySkin;
	public int playerHealth;
	private float SW;
	private float SH;
	
	/// <summary>
	/// Screen size is read once here, so every rect in OnGUI uses the size when the menu wakes.
	/// </summary>
	public virtual void Awake()
	{
		SW = Screen.width;
		SH = Screen.height;
		// A square with sides of 25.6% of screen height, anchored at the bottom-left corner; for a
		// 1000-pixel-high screen it is Rect(0, 744, 256, 256).
		rectTryMe = new Rect(0,Screen.height - Screen.height*0.256f,Screen.height*0.256f,Screen.height*0.256f);
	}
	
	public GameObject MenuAudio;
	
	public virtual void Start ()
	{
		// A missing key reads as an empty string, so only an exact "False" stays off and anything
		// else, including a first run, is rewritten as "True".
		if(PlayerPrefs.GetString("MusicOn")  == "False")
		{
			PlayerPrefs.SetString("MusicOn" , "False");
			PlayerPrefs.Save();
		}
		else
		{
			PlayerPrefs.SetString("MusicOn" , "True");
			PlayerPrefs.Save();	
		}
		if(PlayerPrefs.GetString("SoundOn")  == "False")
		{
			PlayerPrefs.SetString("SoundOn" , "False");
			PlayerPrefs.Save();
		}
		else
		{
			PlayerPrefs.SetString("SoundOn" , "True");
			PlayerPrefs.Save();	
		}
		LoadMyResources();
	}
	
	public virtual void Update ()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
			isQuit = !isQuit;
		
		// Runs every frame, so a toggle clicked in OnGUI reaches the audio sources on the next
		// Update.
		if(PlayerPrefs.GetString("MusicOn")  == "True")
		{
			GameObject.Find("Apache").audio.enabled = true;
			apache1.audio.enabled = true;
			apache2.audio.enabled = true;
			apache3.audio.enabled = true;
			apache4.audio.enabled = true;
			apache5.audio.enabled = true;
		}
		if(PlayerPrefs.GetString("MusicOn")  == "False")
		{
			GameObject.Find("Apache").audio.enabled = false;
			apache1.audio.enabled = false;
			apache2.audio.enabled = false;
			apache3.audio.enabled = false;
			apache4.audio.enabled = false;
			apache5.audio.enabled = false;
		}
	}
	
	private bool istexTryMe = true;
	private Rect rectTryMe;
	private Texture texTryMe;
	
	public virtual void OnGUI()
	{
		GUI.skin = mySkin;
	GUI.DrawTexture(new Rect(SH*0.45f,SH*0.02f ,SW*0.5f,SH*0.316f),texTitle);
	
	if(!isQuit)
	{
	if(PlayerPrefs.GetString("MusicOn") == "True")
	{
		// Each click stores the opposite value, and the next OnGUI pass reads it back and draws
		// the other texture in the same rect.
		if( GUI.Button (new Rect(SW - SH*0.38f,SH*0.7f,SH*0.45f,SH*0.496f), musicOnText , mySkin.customStyles[0]))
		{
			PlayerPrefs.SetString("MusicOn" , "False");
			PlayerPrefs.Save();
		}
	}
	else 
		if( GUI.Button (new Rect(SW - SH*0.38f,SH*0.7f,SH*0.45f,SH*0.496f), musicOffText , mySkin.customStyles[0]))
		{
			PlayerPrefs.SetString("MusicOn" , "True");
			PlayerPrefs.Save();
		}
	
		if(PlayerPrefs.GetString("SoundOn") == "True")
		{
			if( GUI.Button (new Rect(SH*0.21f,SH*0.7f,SH*0.45f,SH*0.496f), texSoundOn, mySkin.customStyles[0]))
			{
				PlayerPrefs.SetString("SoundOn" , "False");
				PlayerPrefs.Save();
			}
		}
		else 
			if( GUI.Button (new Rect(SH*0.21f,SH*0.7f,SH*0.45f,SH*0.496f), texSoundOff, mySkin.customStyles[0]))
			{
				PlayerPrefs.SetString("SoundOn" , "True");
				PlayerPrefs.Save();
			}
		
		if( GUI.Button (new Rect(SW*0.4f,SH*0.5f,SH*0.3f,SH*0.18f), missionBtn , mySkin.customStyles[0]))
		{
			StartCoroutine(Load());
			// The coroutine only starts the device's loading spinner; the scene at build index 1
			// is then loaded.
			Application.LoadLevel(1);
		}
	
	}
	else
	{
		GUI.DrawTexture(new Rect(SW*0.252f,SH*0.300f ,SW*0.45f,SH*0.36f), texQuit);
		// Both dialog buttons have no label and sit over the texQuit image, about 56% down the
		// screen; the left one quits the application and the right one closes the dialog.
		if (GUI.Button (new Rect(SW*0.272f,SH*0.282f + SH*0.28f,SH*0.145f,SH*0.065f),string.Empty))
			Application.Quit();
		if (GUI.Button (new Rect(SW*0.608f,SH*0.286f + SH*0.28f,SH*0.143f,SH*0.065f),string.Empty))
			isQuit = false;
	}
	}
	
	public virtual void LoadMyResources()
	{
		// Each texture is found by its name under a Resources folder, so renaming an asset
		// requires changing the string here.
		mainMenuBtnBG = (Texture2D)Resources.Load("buttonsBg" , typeof(Texture2D));
		missionBtn = (Texture)Resources.Load("start" , typeof(Texture));
		helpBtn = (Texture)Resources.Load("helpBtn" , typeof(Texture));
		
		helpText = (Texture)Resources.Load("HelpScreen" , typeof(Texture));
		instructionBG = (Texture)Resources.Load("instructionBG" , typeof(Texture));
		musicOnText = (Texture)Resources.Load("musicOn" , typeof(Texture));
		musicOffText = (Texture)Resources.Load("musicOff" , typeof(Texture));
		texShare = (Texture)Resources.Load("texShare" , typeof(Texture));
		texApp = (Texture)Resources.Load("texApp" , typeof(Texture));
		texSoundOn = (Texture)Resources.Load("texSoundOn" , typeof(Texture));
		texSoundOff = (Texture)Resources.Load("texSoundOff" , typeof(Texture));
		texTitle = (Texture)Resources.Load("texTitle" , typeof(Texture));
		texBG = (Texture)Resources.Load("texBG" , typeof(Texture));
		texQuit = (Texture)Resources.Load("texQuit" , typeof(Texture));
	}
	
	public virtual IEnumerator Load(){
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large );
		Handheld.StartActivityIndicator();// starts the spinning circle
		// Waiting zero seconds just lets the coroutine finish on a later frame.
		yield return new WaitForSeconds(0);
	}
	
}
