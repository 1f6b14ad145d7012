using UnityEngine;

/// <summary>
/// The shooter's view: Aim turns it, Move moves it, and Holdbreath sets how far the aim sways.
/// </summary>
public class FPSController : MonoBehaviour {
	public float moveSpeed = 3;
	float yaw, pitch, sway;

	void Start () {
		yaw = transform.eulerAngles.y;
		pitch = transform.eulerAngles.x > 180 ? transform.eulerAngles.x - 360 : transform.eulerAngles.x;
	}

	public void Aim (Vector2 delta) {
		yaw += delta.x;
		pitch = Mathf.Clamp (pitch + delta.y, -80, 80);
		transform.rotation = Quaternion.Euler (pitch + Mathf.Sin (Time.time) * sway, yaw + Mathf.Cos (Time.time * 0.5f) * sway, 0);
	}

	public void Move (Vector3 direction) {
		transform.position += transform.rotation * direction * (moveSpeed * Time.deltaTime);
	}

	public void Holdbreath (float amount) {
		sway = amount;
	}
}
