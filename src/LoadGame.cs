using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class LoadGame : MonoBehaviour {

	public int sceneNo;

	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// The saved money key marks a player who has played before; only they see an interstitial
	/// here.
	/// </summary>
	public void Load(){
		if (PlayerPrefs.HasKey (Const.prefPossesionMoney)) {
			AdfurikunUtility adfurikunUtility = FindObjectOfType<AdfurikunUtility> ();
			if (adfurikunUtility) {
				adfurikunUtility.showIntersAd (this.gameObject, 0);
			}
		}
		GetComponent<AudioSource>().PlayOneShot(GetComponent<AudioSource> ().clip);
		StartCoroutine (LoadCol ());
	}

	/// <summary>
	/// The short wait lets the click sound play before the scene unloads. timeScale is reset
	/// before it, since WaitForSeconds stalls while a paused scene keeps it at 0.
	/// </summary>
	IEnumerator LoadCol(){
		Time.timeScale = 1f;
		yield return new WaitForSeconds (0.3f);
		SceneManager.LoadScene (sceneNo);
	}
	// Update is called once per frame
	void Update () {
	
	}
}
