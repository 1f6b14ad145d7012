/*
 * Forwards menu button clicks and animation events to the GamePlay component on the object named
 * GamePlay, found at Start.
 */
using UnityEngine;

public class GamePlayMenuBtnClick : MonoBehaviour {

    GamePlay gamePlay;
	// Use this for initialization
	void Start () {

        gamePlay = GameObject.Find("GamePlay").GetComponent<GamePlay>();
	
	}
	
	public void BtnClicked(string btnName)
	{
		gamePlay.ButtonClicked(btnName);
	}

    public void AnEvent(string eventName)
    {
		gamePlay.AnimEvent(eventName);
    }
}
