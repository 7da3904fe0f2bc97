/*
 * Labels the room button with either the random room or the chosen dog's name. When pressed, it
 * consumes any pending fever, then starts the game in GameMaster with that room id after a short
 * delay.
 */
using System.Collections;
using System;
using UnityEngine;
using UnityEngine.UI;

public class StartGame : MonoBehaviour {

	private bool selectable = false;
	private string roomId = "random";


	public void setRoomId(string id) {
		roomId = id;
	}

	void Start() {
		if (roomId == "random") {
			GetComponentInChildren<Text>().text = "ランダムべや";
		} else {
            // setRoomId must run before Start for the label to change. A non-random id must match
            // a dog's id in Const.dogs.
            GetComponentInChildren<Text>().text = Array.Find(Const.dogs , c=>c.id == roomId).name + "べや";
		}
	}

	public void GameStart() {
		GetComponent<AudioSource>().PlayOneShot(GetComponent<AudioSource>().clip);
		// WaitForSeconds uses scaled time, so without this reset a time scale of 0 would keep
		// GameStartCol from ever starting the game.
		Time.timeScale = 1;

		//フィーバー。ゲームスタートしたら必ず消費
		var feverControl = FindObjectOfType<FeverControl>();
		// A FeverControl must exist in the scene.
		if(feverControl.setFever) {
			feverControl.UsedFever();
		}

		StartCoroutine(GameStartCol());
	}

	private IEnumerator GameStartCol() {

		yield return new WaitForSeconds(0.3f);

		FindObjectOfType<GameMaster>().GameStart(roomId);
	}
}
