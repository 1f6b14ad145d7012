/*
 * Relays animation event names to the MainMenu component, which is located once at Start.
 */
using UnityEngine;

public class MainMenuAnimController : MonoBehaviour {

	private MainMenu mainMenu;
	// Use this for initialization
	void Start () {
		mainMenu = GameObject.Find ("MainMenu(Clone)").GetComponent<MainMenu> ();
	}
	
	public void AnimEvent(string eventName){
		mainMenu.AnimEvent (eventName);
	}
}
