/*
 * Three seconds after start, plays the first entry of Clip on audioSource, looping until stopped.
 */
using UnityEngine;

public class SoundControlerMenu : MonoBehaviour {

    public AudioClip[] Clip;
    public AudioSource audioSource;

    void Start() {
        Invoke("SoundPlay",3.0f);
    }
    void SoundPlay()
    {
        audioSource.clip = Clip[0];
        audioSource.playOnAwake = true;
        audioSource.loop = true;
        audioSource.Play();
    }

	// Update is called once per frame
	void Update () {
	}
}
