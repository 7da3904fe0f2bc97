using UnityEngine;

/// <summary>
/// Plays the music. The first one made stays across scenes; a scene that brings its own copy
/// destroys the copy so the music never restarts on a scene change.
/// </summary>
public class BGMController : MonoBehaviour {

	public AudioClip homeClip;
	private static BGMController instance;
	private AudioSource audioS;

	void Awake () {
		// A destroyed instance reads as false, so a fresh start takes over.
		if (instance && instance != this) {
			Destroy (gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad (gameObject);
		audioS = GetComponent<AudioSource> ();
	}

	void Start () {
		if (instance != this) {
			return;
		}
		startHomeMusic ();
	}

	public void SoundOn (){
		AudioListener.volume = 1f;
	}

	public void SoundOff (){
		AudioListener.volume = 0f;
	}

	public void stopMusic (){
		audioS.Stop ();
	}

	public void playMusic (){
		audioS.Play ();
	}

	//ホームの曲を最初から流す
	public void startHomeMusic (){
		audioS.Stop ();
		audioS.clip = homeClip;
		audioS.Play ();
	}
}
