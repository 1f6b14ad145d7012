using UnityEngine;

/// <summary>
/// Shows its objects when asked, e.g. when the intro is skipped.
/// </summary>
public class ObjectShow : MonoBehaviour {
	public GameObject[] objects;

	public void ShowObject () {
		foreach (GameObject obj in objects)
			obj.SetActive (true);
	}
}
