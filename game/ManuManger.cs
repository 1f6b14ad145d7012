/*
 * Sets up the start of the scene: resets time scale and the Global pause, game-over and success
 * flags. When Global.restartLevel is set it goes straight into gameplay; otherwise it spawns the
 * MainMenu prefab at genmenu, and MainMenu's Play button later calls gamePlayActive.
 */
using UnityEngine;

public class ManuManger : MonoBehaviour {
	public GameObject MainMenu ;
	public GameObject levelHandler ;
	public levelHandler levelhandlerScript ;
	public GameObject gamePlay ;
	public Transform genmenu ;
	
	
	void Awake () {
		Time.timeScale = 1f;
		Time.fixedDeltaTime = 0.02F * Time.timeScale;
		
		Global.isPause = false;
        Global.isGameOver = false;
        Global.isSuccess = false;
		// The flag is cleared, so a restart skips the menu only once.
		if (Global.restartLevel){
			Global.restartLevel = false;
			Global.ismainMenu = false;
			levelhandlerScript.enabled = true;
			gamePlay.SetActive(true);
		} else {
			Global.ismainMenu = true;
        	Instantiate(MainMenu, genmenu.transform.position, Quaternion.identity);
		}
		
	}
	
	/// <summary>
	/// Leaves the menu for gameplay: Global.ismainMenu stays false, as MainMenu's play case set it.
	/// </summary>
	public void gamePlayActive(){
		Global.ismainMenu = false;
		levelhandlerScript.enabled = true;
		levelHandler.SetActive(true);
		
		gamePlay.SetActive(true);
		
	}
}
