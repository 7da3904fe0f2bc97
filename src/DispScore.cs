/*
 * Shows the end-of-game result once. When the parent panel first becomes active, Update reads the
 * score from GameMaster, adds it to the saved money total, and compares it with the saved best
 * score and stores it if higher. It then starts a coroutine that counts the displayed total up
 * from its old value. The isDisp latch stops all of this from running again on later frames.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DispScore : MonoBehaviour
{
	private bool isDisp;
	private GameMaster gameMaster;
	public Text Score;
	public Text BestScore;
	public Text TotalScore;
	private int point;
	private int totalScore;
	public ParticleSystem highParticle;
	public GameObject highTxt;

	// Use this for initialization
	void Awake ()
	{
	}

	void Start ()
	{
		isDisp = false;
		gameMaster = GameObject.Find ("GameMaster").GetComponent<GameMaster> ();
		highTxt.SetActive (false);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (transform.parent.gameObject.activeSelf && !isDisp) {
			point = gameMaster.GetScore ();
			int bestScore = PlayerPrefs.GetInt (Const.prefHightScoreKey, 0);
			totalScore = PlayerPrefs.GetInt (Const.prefPossesionMoney);
			PlayerPrefs.SetInt (Const.prefPossesionMoney, totalScore + point);
			if (point > bestScore) {
				bestScore = point;
				highTxt.SetActive (true);
				highParticle.Play ();
			}
			Score.text = point.ToString ();
			BestScore.text = bestScore.ToString ();

			Camera.main.GetComponent<GAManager> ().GaEventLog (point);
			RecordScore (point);
			TotalScore.text = "-";

			isDisp = true;

			ScoreEffect ();
		}
	}

	public void ScoreEffect ()
	{
		StartCoroutine (TotalScoreEffect (point, totalScore));
	}

	private void RecordScore (int point)
	{
		int best = PlayerPrefs.GetInt (Const.prefHightScoreKey, 0);
		if (best < point && point > 0) {
			PlayerPrefs.SetInt (Const.prefHightScoreKey, point);
		}
	}

	IEnumerator TotalScoreEffect (int point, int preTotalScore)
	{
		bool loopEnd = false;
		// incPoint is a fortieth of the score, rounded up, so the count finishes in about 40 ticks
		// of 0.05 s. For 100, 33 steps of 3 leave 1, and the clamp below adds that as a 34th step.
		// A score of 0 runs one tick that adds nothing.
		int incPoint = Mathf.CeilToInt (point / 40f);

		do {
			yield return new WaitForSeconds (0.05f);

			if (point - incPoint < 0) {
				incPoint = point;
			}

			preTotalScore += incPoint;

			point -= incPoint;
			TotalScore.text = preTotalScore.ToString ();

			if (point <= 0) {
				loopEnd = true;
			}

		} while(!loopEnd);
	}
}
