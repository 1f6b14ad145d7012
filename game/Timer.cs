using UnityEngine;

/// <summary>
/// The player car's countdown: while Global.useTimer is set and play runs, targetTime counts down with
/// its sound playing, and at 0 the game is over.
/// </summary>
public class Timer : MonoBehaviour {
	public float targetTime = 120;
	public AudioSource audioSource;

	void Update () {
		if (!Global.useTimer || Global.isPause || Global.isGameOver || Global.isSuccess)
			return;
		if (!audioSource.isPlaying)
			audioSource.Play ();
		targetTime -= Time.deltaTime;
		if (targetTime <= 0) {
			targetTime = 0;
			audioSource.Stop ();
			Global.isGameOver = true;
		}
	}
}
