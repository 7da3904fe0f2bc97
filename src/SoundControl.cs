/*
 * Toggles background music between on and off in the "Setting:BGM" preference. It swaps this
 * button's sprites and label to match and tells the BGMController.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundControl : MonoBehaviour {
	public Text txt;
	public Image img;
	public Sprite redButtonOn;
	public Sprite redButtonOff;
	public Sprite blueButtonOn;
	public Sprite blueButtonOff;

	// Use this for initialization
	void Start () {
		// A missing key reads as 0, so the button shows the off state until the setting exists.
		if (PlayerPrefs.GetFloat ("Setting:BGM") == 0f) {
			txt.text = "音あり";
			GetComponent<Image> ().sprite = redButtonOff;
			img.sprite = redButtonOn;
		} else {
			txt.text = "音なし";
			GetComponent<Image> ().sprite = blueButtonOff;
			img.sprite = blueButtonOn;
		}
	}

	// Update is called once per frame
	void Update () {
		
	}

	public void Sound(){

		// Only a stored value of exactly 1 counts as on. Any other value, such as 0.5, is switched
		// to 1.
		if (PlayerPrefs.GetFloat ("Setting:BGM") == 1f) {
			PlayerPrefs.SetFloat ("Setting:BGM", 0f);
			txt.text = "音あり";
			GetComponent<Image> ().sprite = redButtonOff;
			img.sprite = redButtonOn;
			FindObjectOfType<BGMController> ().SoundOff ();
		} else {
			PlayerPrefs.SetFloat ("Setting:BGM", 1f);
			txt.text = "音なし";
			GetComponent<Image> ().sprite = blueButtonOff;
			img.sprite = blueButtonOn;
			FindObjectOfType<BGMController> ().SoundOn ();
		}
	}
}
