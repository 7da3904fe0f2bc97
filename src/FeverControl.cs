/*
 * Tracks fever points toward a 1000-point threshold, saved in PlayerPrefs. Points come from a
 * first-play tutorial grant and from reward videos worth 800 each. Update fills the timer bar, and
 * once the threshold is reached SetFever turns fever on in GameMaster; after that, UnSetFever lets
 * the player toggle it off and on. Video playback goes through the ad utility, whose status
 * messages arrive in MovieRewardCallback and either set the ready flag or grant the bonus. Awake
 * also decides which one-time tutorial to show.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FeverControl : MonoBehaviour
{
	private int idleNeedScore = 1000;
	private bool canFever;
	private int idleScore;
	public Text feverBonusText;
	public Image feverTimerBar;
	public Text IdleText;
	public GameObject feverMovie;
	public GameObject feverPanel;
	private int movieBonus = 800;
	private AdfurikunMovieRewardUtility amr;
	public Text SetFeverText;
	public Text UnSetFeverText;
	public GameObject UnSetFeverButton;
	public Image UnSetFeverButtonsChildrenImage;
	public Sprite onSprite;
	public Sprite onSpriteInChildren;
	public Sprite offSprite;
	public Sprite offSpriteInChildren;
	public GameObject FeverOffBar;
	public GameObject feverTutorial;
	public GameObject decoTutorial;
	public bool setFever;
	private bool movieReady;
	private BGMController bgm;

	void Awake ()
	{
		GameObject go = GameObject.Find ("BGMManager");
		if (go) {
			bgm = go.GetComponent<BGMController> ();
		}
		// On the first counted play the fever tutorial shows, and 1.5 s later a full 1000 points
		// are added, so fever is available at once. Otherwise the decoration tutorial appears once
		// for players who own items, and the prefs key marks it as seen.
		if (PlayerPrefs.GetInt (Const.prefPlayCount, 0) == 1) {
			StartCoroutine (DispTutorial (feverTutorial));
			decoTutorial.SetActive (false);
			StartCoroutine (TutorialPlusScore ());
		} else {
			feverTutorial.SetActive (false);
			if (InventoryControl.GetOwnItems ().Count > 0 && !PlayerPrefs.HasKey (Const.prefTurorial + "Deco")) {
				StartCoroutine (DispTutorial (decoTutorial));
				PlayerPrefs.SetInt (Const.prefTurorial + "Deco", 1);
			} else {
				decoTutorial.SetActive (false);
			}
		}
	}

	private IEnumerator DispTutorial (GameObject tutorial)
	{
		yield return new WaitForSeconds (0.3f);
		tutorial.SetActive (true);
	}

	private IEnumerator TutorialPlusScore ()
	{
		yield return new WaitForSeconds (1.5f);
		PlusIdleScore (idleNeedScore);
	}

	// Use this for initialization
	void Start ()
	{
		// The offer text embeds movieBonus, so changing 800 also changes the amount shown.
		feverBonusText.text = "いっしょにテレビ\nみてくれたら\nフィーバーポイントを\n" + movieBonus.ToString () + "てんあげる！";

		setFever = false;

		idleScore = PlayerPrefs.GetInt (Const.prefFeverScore, 0);
		feverPanel.SetActive (false);

		SetFeverText.gameObject.SetActive (false);

		// In the editor amr stays null; the editor branch of PlayMovie grants the bonus without
		// using it.
		if (Application.platform != RuntimePlatform.WindowsEditor) {
			amr = FindObjectOfType<AdfurikunMovieRewardUtility> ();
			amr.setMovieRewardSrcObject (this.gameObject);
		}
		
		if (idleScore >= idleNeedScore) {
			SetFever ();
		} else {
			IdleText.enabled = true;
			canFever = false;
			feverMovie.SetActive (true);
			FindObjectOfType<GameMaster> ().unsetFever ();
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Runs only until fever is reached. For example, 400 points fills the bar to 0.4, and each
		// frame below the threshold tells GameMaster that fever is off.
		if (!canFever) {
			float fillAmount = idleScore / (float)idleNeedScore;

			if (fillAmount >= 1f) {
				fillAmount = 1f;
			}

			feverTimerBar.fillAmount = fillAmount;

			if (idleScore >= idleNeedScore) {
				SetFever ();
			} else {
				IdleText.text = "フィーバーポイント " + idleScore.ToString () + "/" + idleNeedScore.ToString ();
				FindObjectOfType<GameMaster> ().unsetFever ();
			}
		}

		// Any click or tap closes whichever tutorial is showing.
		if (feverTutorial.activeSelf && Input.GetMouseButtonDown (0)) {
			feverTutorial.SetActive (false);
		}
		if (decoTutorial.activeSelf && Input.GetMouseButtonDown (0)) {
			decoTutorial.SetActive (false);
		}
	}

	public void DispFeverPanel ()
	{
		feverPanel.SetActive (true);
	}

	/// <summary>
	/// On a device with no video ready yet, Interval_ShowMovie checks again every 2 seconds until
	/// MovieRewardCallback has set the ready flag.
	/// </summary>
	public void PlayMovie ()
	{
		feverPanel.SetActive (false);
		feverMovie.GetComponent<AudioSource> ().PlayOneShot (feverMovie.GetComponent<AudioSource> ().clip);
		if (Application.platform == RuntimePlatform.WindowsEditor) {
			PlusIdleScore (movieBonus);
		} else {
			if (movieReady) {
				StartCoroutine (MoviePlay ());
			} else {
				StartCoroutine (Interval_ShowMovie (2.0f));
			}
		}
	}

	private IEnumerator Interval_ShowMovie (float t)
	{
		yield return new WaitForSeconds (t);

		if (movieReady) {
			StartCoroutine (MoviePlay ());
		} else {
			StartCoroutine (Interval_ShowMovie (2.0f));
		}
	}

	private IEnumerator MoviePlay ()
	{
		// The music is stopped before the ad, and PlusIdleScore starts it again when the reward is
		// granted; a scene without a BGMManager has no music to stop.
		if (bgm) {
			bgm.stopMusic ();
		}
		yield return new WaitForSeconds (0.3f);
		MainController.insteOK = false;
		amr.playMovieReward ();
	}

	private void PlusIdleScore (int point)
	{
		// bgm is only set when a BGMManager object exists.
		if (bgm) {
			bgm.playMusic ();
		}
		// The total is saved on each grant, so points carry over to later sessions.
		idleScore += point;
		PlayerPrefs.SetInt (Const.prefFeverScore, idleScore);
	}

	/// <summary>
	/// Resets only the in-memory count; the saved count stays until UsedFever deletes it.
	/// </summary>
	private void SetFever ()
	{
		IdleText.enabled = false;
		idleScore = 0;

		feverTimerBar.fillAmount = 1f;
		canFever = true;
		feverMovie.SetActive (false);

		SetFeverText.gameObject.SetActive (true);
		SetFeverText.enabled = true;
		UnSetFeverText.enabled = false;
		FeverOffBar.SetActive (false);
		FindObjectOfType<GameMaster> ().setFever ();
		setFever = true;
	}

	/// <summary>
	/// Toggles fever for the player. Each call flips setFever, the GameMaster state, the two
	/// labels, the off bar and the button sprites.
	/// </summary>
	public void UnSetFever ()
	{
		if (setFever) {
			SetFeverText.enabled = false;
			UnSetFeverText.enabled = true;
			FindObjectOfType<GameMaster> ().unsetFever ();
			setFever = false;
			UnSetFeverButton.GetComponent<Image> ().sprite = onSprite;
			UnSetFeverButtonsChildrenImage.sprite = onSpriteInChildren;
			FeverOffBar.SetActive (true);
		} else {
			SetFeverText.enabled = true;
			UnSetFeverText.enabled = false;
			FindObjectOfType<GameMaster> ().setFever ();
			setFever = true;
			UnSetFeverButton.GetComponent<Image> ().sprite = offSprite;
			UnSetFeverButtonsChildrenImage.sprite = offSpriteInChildren;
			FeverOffBar.SetActive (false);
		}
	}

	/// <summary>
	/// vars holds the status as an int, followed by the media and spot id strings; any status not
	/// listed returns without effect.
	/// </summary>
	private void MovieRewardCallback (System.Collections.ArrayList vars)
	{
		int actType = (int)vars [0];
		string mediaId = (string)vars [1];
		string spotId = (string)vars [2];
		
		AdfurikunMovieRewardUtility.ADF_MovieStatus msg = (AdfurikunMovieRewardUtility.ADF_MovieStatus)actType;
		switch (msg) {
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.ADF_MOVIE_READY:
			movieReady = true;
			break;
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.ADF_MOVIE_START:
			break;
		// Only a finished viewing grants the bonus.
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.ADF_MOVIE_FINISH:
			PlusIdleScore (movieBonus);
			break;
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.ADF_MOVIE_OPEN:
			FindObjectOfType<GoogleMobileAdManager> ().ShowBanner ();
			break;
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.ADF_MOVIE_CLOSE:
			FindObjectOfType<GoogleMobileAdManager> ().ShowBanner ();
			break;
		default:
			return;
		}
	}

	public void UsedFever ()
	{		
		if (PlayerPrefs.HasKey (Const.prefFeverScore)) {
			PlayerPrefs.DeleteKey (Const.prefFeverScore);
		}
	}

	public void Close ()
	{
		feverPanel.SetActive (false);
	}
}
