/*
 * Loads the scene numbered sceneNo after a click sound. Going to scene 0 also shows an
 * interstitial through an AdfurikunUtility and restarts the home music, when those objects are
 * found. timeScale is set to 1 before LoadCol starts so its 0.3 s wait runs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class LoadScene : MonoBehaviour {

	public int sceneNo;

	// Use this for initialization
	void Start () {
	
	}

	public void Load(){
		if (sceneNo == 0) {
			AdfurikunUtility adfurikunUtility = FindObjectOfType<AdfurikunUtility> ();
			if (adfurikunUtility) {
				adfurikunUtility.showIntersAd (this.gameObject, 0);
			}
			BGMController bgmCtrler = FindObjectOfType<BGMController> ();
			if (bgmCtrler) {
				bgmCtrler.startHomeMusic ();

			}
			
		}
		GetComponent<AudioSource>().PlayOneShot(GetComponent<AudioSource> ().clip);
		Time.timeScale = 1f;
		StartCoroutine (LoadCol ());
	}

	IEnumerator LoadCol(){
		yield return new WaitForSeconds (0.3f);
		SceneManager.LoadScene (sceneNo);

	}
	// Update is called once per frame
	void Update () {
	
	}
}
