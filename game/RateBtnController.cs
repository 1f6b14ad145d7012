using UnityEngine;

/// <summary>
/// On the success screen: brings back the Next buttons that GamePlay hid behind the rating dialog.
/// </summary>
public class RateBtnController : MonoBehaviour {
	public GameObject ButtonPannel;

	public void nextBtnController () {
		ButtonPannel.SetActive (true);
	}
}
