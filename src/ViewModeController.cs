/*
 * Plays the button's sound, then after 0.3 s switches which of the main-mode and view-mode panels
 * is active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ViewModeController : MonoBehaviour
{

	// Use this for initialization
	public GameObject mainModePanel;
	public GameObject viewModePanel;

	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

	//ビューモードに切り替える
	public void ChangeViewMode(AudioSource audioS)
	{
		audioS.PlayOneShot(audioS.clip);
		StartCoroutine(ChangeMode(false));
	}


	//通常ゲームモードに切り替える
	public void ChangeMainMode(AudioSource audioS)
	{
		audioS.PlayOneShot(audioS.clip);
		StartCoroutine(ChangeMode(true));
	}

	IEnumerator ChangeMode(bool changeMain)
	{
		// The wait uses scaled time, so with Time.timeScale at 0 the panels never switch.
		yield return new WaitForSeconds(0.3f);
		if(changeMain) {
			mainModePanel.SetActive(true);
			viewModePanel.SetActive(false);
		} else {
			mainModePanel.SetActive(false);
			viewModePanel.SetActive(true);
		}
	}

}
