using UnityEngine;

/// <summary>
/// The sniper rifle: Shoot fires along the view, and a hit on an "Enemy" counts a kill and removes it;
/// Zoom toggles the scope.
/// </summary>
public class GunHanddle : MonoBehaviour {
	public Camera sniperCamera;
	public AudioClip fireSound;
	public float range = 1000;
	public float normalView = 60;
	public float zoomView = 20;
	bool zoomed;

	public void Shoot () {
		Global.isBulletFired = true;
		Global.totalBulletShot++;
		audio.PlayOneShot (fireSound);
		RaycastHit hit;
		if (Physics.Raycast (transform.position, transform.forward, out hit, range) && hit.collider.gameObject.tag == "Enemy") {
			Global.totalKill++;
			Destroy (hit.collider.gameObject);
		}
	}

	public void Zoom () {
		zoomed = !zoomed;
		sniperCamera.fieldOfView = zoomed ? zoomView : normalView;
	}
}
