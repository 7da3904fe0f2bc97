/*
 * Plays a fanfare and, 0.3 seconds later, a cheer on the same AudioSource; PlayOneShot lets both
 * sound together.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FanfareManager : MonoBehaviour
{
	public AudioClip fanfareClip;
	public AudioClip cheerClip;

	private AudioSource audioS;

	// Use this for initialization
	void Start ()
	{
		audioS = GetComponent<AudioSource> ();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void PlayFanfare ()
	{
		audioS.PlayOneShot (fanfareClip);
		StartCoroutine (PlayCheer ());
	}

	private IEnumerator PlayCheer ()
	{
		yield return new WaitForSeconds (0.3f);
		audioS.PlayOneShot (cheerClip);
	}
}
