/*
 * Drives one pop-up dog in a tapping game. After a random hidden wait it rises (UpStart) and stays
 * up for UpTime seconds before going down. A tap landing on its collider calls Hit, which scores
 * through GameMaster and shows a floating point text and a particle at the tap. setDog supplies
 * the dog object with its sound, animator and collider, and sets score and speed from the dog's
 * saved taps. In fever the dog never times out, every tap scores, and DownEnd replays Ready
 * instead of hiding.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DogControl : MonoBehaviour
{
	private BoxCollider2D bc;
	private float timer = 0f;
	private bool timerOn;
	private Animator anim;
	private float UpTime;
	private GameMaster gm;
	private bool death;
	private float hideTimer;
	private bool isHide;
	private float nextUptime;
	private AudioSource audios;
	private AudioClip nowClip;
	private AudioClip okClip;
	public AudioClip ngClip;

	private float defaultUpTime = 2f;
	private int score = 1;
	private int hp = 1;
	private float speed = 1f;
	public GameObject hitEffectObj;
	private ParticleSystem hitEffect;
	public GameObject pointTextObj;
	private Animator pAnim;
	private Text pText;
	private bool isStart;
	private float UpSpeed;
	private int nowMogura;
	private bool isFever;
	private GameObject dog;
	private string dogId;
	private ShopItem shopItem;

	// Use this for initialization
	void Start ()
	{
		isStart = false;
		GameObject pg = Instantiate (pointTextObj);
		pAnim = pg.transform.GetComponentInChildren<Animator> ();
		pText = pg.transform.GetComponentInChildren<Text> ();
		pg.transform.SetParent (GameObject.Find ("Canvas").transform, false);
		pAnim.gameObject.SetActive (false);
	
		hitEffect = Instantiate (hitEffectObj).GetComponent<ParticleSystem> ();
		death = false;

		gm = GameObject.Find ("GameMaster").GetComponent<GameMaster> ();

		timer = 0f;
		timerOn = false;
		isHide = true;
		hideTimer = 0f;

		SetNextUpTime ();

		//ここから初期値
		initialize ();
	}

	public void setDog (GameObject d, string id, ShopItem si)
	{
		shopItem = si;
		dogId = id;
		dog = d;
		audios = dog.GetComponent<AudioSource> ();
		anim = dog.GetComponent<Animator> ();
		bc = dog.GetComponent<BoxCollider2D> ();
		okClip = audios.clip;
		// The collider stays off while the dog is hidden, so taps cannot land until UpStart
		// enables it.
		bc.enabled = false;

		// A dog with no saved taps still gets its love item's level.
		int tap = 0;
		DogTapCount dtc = InventoryControl.GetDogTapCount ();
		if (dtc != null) {
			DogAndTap dat = dtc.dogTaps.Find (c => c.dogId == id);
			if (dat != null) {
				tap = dat.tap;
			}
		}
		CalcScore (tap);
	}

	/// <summary>
	/// level is 0, or one plus the index of the last of the first five AttachedMeterTable entries
	/// that tap strictly exceeds. A LOVE_LEVEL item for this dog can raise it but never lower it.
	/// Rewards then stack: level 1 gives score 2, level 2 speed 2, level 3 score 3, level 4 speed 3
	/// and level 5 score 5, so level 4 yields score 3 at speed 3.
	/// </summary>
	private void CalcScore (int tap)
	{
		int level = 0;
		if (tap > Const.AttachedMeterTable [0]) {
			level = 1;
		}
		if (tap > Const.AttachedMeterTable [1]) {
			level = 2;
		}
		if (tap > Const.AttachedMeterTable [2]) {
			level = 3;
		}
		if (tap > Const.AttachedMeterTable [3]) {
			level = 4;
		}
		if (tap > Const.AttachedMeterTable [4]) {
			level = 5;
		}

		if (shopItem != null) {
			switch (shopItem.itemEffect) {
			case ShopItem.ITEM_EFFECT.LOVE_LEVEL:
				if (dogId == shopItem.effectParam && level < Mathf.FloorToInt (shopItem.effectValue)) {
					level = Mathf.FloorToInt (shopItem.effectValue);
				}
				break;
			}
		}

		if (level >= 1) {
			score = 2;
		}
		if (level >= 2) {
			speed = 2f;
		}
		if (level >= 3) {
			score = 3;
		}
		if (level >= 4) {
			speed = 3f;
		}
		if (level >= 5) {
			score = 5;
		}
	}

	private void SetNextUpTime ()
	{
		// Speed shortens the hidden wait: 1 to 5 s at speed 1, or about 0.33 to 1.67 s at speed 3.
		nextUptime = UnityEngine.Random.Range (1f, 5f) / speed;
	}

	/// <summary>
	/// Runs once when play begins. It converts the dog's world position to a screen point, then
	/// into the local space of the point text's RectTransform parent, so the text appears over this
	/// dog.
	/// </summary>
	private void GameStart ()
	{
		Vector2 screenPos = RectTransformUtility.WorldToScreenPoint (Camera.main, this.transform.position);
		Vector2 vector = Vector2.zero;

		RectTransformUtility.ScreenPointToLocalPointInRectangle (
			pAnim.GetComponent<RectTransform> ().parent as RectTransform, 
			screenPos,
			Camera.main,
			out vector);
		pAnim.transform.parent.GetComponent<RectTransform> ().localPosition = vector;
	}

	// Update is called once per frame
	void Update ()
	{
		// Any time scale other than 1 freezes this dog's timers and input.
		if (Time.timeScale != 1f) {
			return;
		}

		if (!gm.IsStarted () || gm.IsFinished ()) {
			return;
		}
		if (!isStart) {
			isStart = true;
			GameStart ();
		}

		if (timerOn) {
			timer += Time.deltaTime;

			// In fever the up timer still runs but never sends the dog down.
			if (!isFever && timer >= UpTime) {
				anim.Play ("Down");
				DownDog ();
			}
		}

		if (isHide) {
			hideTimer += Time.deltaTime;

			if (hideTimer >= nextUptime) {
				UpStart ();
			}
		}

		// In the Windows editor a mouse click stands in for a touch. Elsewhere each touch that
		// began this frame is tested, so several fingers can hit in one frame.
		if (Application.platform == RuntimePlatform.WindowsEditor) {
			if (Input.GetMouseButtonDown (0)) {
				Vector3 touch = Camera.main.ScreenToWorldPoint (Input.mousePosition);

				Collider2D c2d = Physics2D.OverlapPoint (touch);
				if (c2d) {
					if (c2d.gameObject == dog) {
						Hit (touch);
					}
				}
			}
		} else {
			if (Input.touchCount > 0) {
				foreach (Touch t in Input.touches) {
					if (t.phase == TouchPhase.Began) {
						Vector3 touch = Camera.main.ScreenToWorldPoint (t.position);

						Collider2D c2d = Physics2D.OverlapPoint (touch);
						if (c2d) {
							if (c2d.gameObject == dog) {
								Hit (touch);
							}
						}
					}
				}
			}		
		}
	}

	/// <summary>
	/// Outside fever hp starts at 1, so the first tap kills, scores and sends the dog down. The
	/// death flag then ignores further taps until initialize runs. In fever death is never set, so
	/// every tap scores while hp only goes negative. The larger particle size marks a kill.
	/// </summary>
	public void Hit (Vector3 touchPos)
	{		
		if (!death) {
			hp--;
		} else {
			return;
		}

		if (!isFever && hp <= 0) {
			death = true;
			hitEffect.startSize = 2.5f;
		} else {
			hitEffect.startSize = 0.8f;
		}

		if (death) {
			gm.PlusScore (score, dogId);
			anim.Play ("Action");
			DownDog ();
			pAnim.gameObject.SetActive (true);
			string plus = "+";
			// A negative score already carries its minus sign, so the plus is dropped.
			if (score < 0) {
				plus = string.Empty;
			}
			pText.text = plus + score.ToString ();
			pAnim.Play ("PointText");
			//非表示コルーチン実行
			StartCoroutine (HidePoint ());
		} else if (isFever) {
			gm.PlusScore (score, dogId);
			anim.Play ("Action");
			if (!pAnim.gameObject.activeSelf) {
				pAnim.gameObject.SetActive (true);
			}
			string plus = "+";
			if (score < 0) {
				plus = string.Empty;
			}
			pText.text = plus + score.ToString ();
			pAnim.Play ("PointText");
			//非表示コルーチン実行
			StartCoroutine (HidePoint ());
		}

		audios.PlayOneShot (nowClip);
		hitEffect.transform.position = touchPos;
		hitEffect.Play ();
	}

	private IEnumerator HidePoint ()
	{
		yield return new WaitForSeconds (0.5f);
		pAnim.gameObject.SetActive (false);
	}

	/// <summary>
	/// Runs for each rise: one hit point, the OK sound and the default 2 s up time.
	/// </summary>
	public void initialize ()
	{
		death = false;
		hp = 1;
		nowClip = okClip;
		UpSpeed = 1f;
		UpTime = defaultUpTime;
	}

	private void UpStart ()
	{
		isHide = false;
		hideTimer = 0f;

		//あがってる間の初期
		initialize ();

		anim.Play ("Ready");
		bc.enabled = true;

		UpDog ();
	}

	public void DownEnd ()
	{
		if (isFever) {
			anim.Play ("Ready");
		} else {
			isHide = true;
			SetNextUpTime ();
			bc.enabled = false;
			anim.Play ("Default");
		}
	}

	public void UpDog ()
	{
		timerOn = true;
	}

	public void DownDog ()
	{
		timerOn = false;
		timer = 0f;
	}

	public void forceDown ()
	{
		anim.Play ("Down");
		timerOn = false;
		timer = 0f;
	}

	public void startFever ()
	{
		isFever = true;
		UpStart ();
	}

	public void endFever ()
	{
		isFever = false;
	}
}
