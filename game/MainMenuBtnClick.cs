/*
 * Relays button names to MainMenu.ButtonClicked, finding the MainMenu object by name once at
 * Start.
 */
using UnityEngine;

public class MainMenuBtnClick : MonoBehaviour {
	private MainMenu mainMenu;
	// Use this for initialization
	void Start () {
		mainMenu = GameObject.Find ("MainMenu(Clone)").GetComponent<MainMenu> ();
	}
	
	public void BtnClicked(string btnName){
		mainMenu.ButtonClicked (btnName);
	}
}
