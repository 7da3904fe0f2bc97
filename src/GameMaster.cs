using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs one round of the game scene: the countdown, handing the holes their dogs, fever, the score
/// and the end of the round.
/// </summary>
public class GameMaster : MonoBehaviour
{
	public GameObject[] dogs; //穴（DogControl, Animator, AudioSource, BoxCollider2D つき）
	public GameObject[] dogBgs; //うしろを歩く犬
	public GameObject canvus;
	public GameObject mainPanel; //ゲーム開始で隠すパネル
	public GameObject resultPanel;
	public Text countDownText;
	public Timer timer;
	public ShuffleController shuffleController;
	public FanfareManager fanfare;

	private int score;
	private bool isStartCountDown;
	private bool isStarted;
	private bool isFinished;
	private bool isFever;
	private float countDownTime = 3f;
	private float feverTime = 10f;
	// Love items in play this round; each loses one use when the round ends.
	private List<ShopItem> loveItems = new List<ShopItem> ();

	// Use this for initialization
	void Start ()
	{
		score = 0;
		isStartCountDown = false;
		isStarted = false;
		isFinished = false;
		countDownText.gameObject.SetActive (false);

		// The background dogs need their dog before their first Update.
		List<Dog> keepDogs = InventoryControl.GetKeepDogs ();
		foreach (GameObject bg in dogBgs) {
			bg.GetComponent<DogBgControl> ().SetDog (keepDogs [Random.Range (0, keepDogs.Count)]);
		}
	}

	/// <summary>
	/// roomId is a dog's id, or "random" for a random kept dog in each hole.
	/// </summary>
	public void GameStart (string roomId)
	{
		mainPanel.SetActive (false);
		StartCoroutine (GameStartCol (roomId));
	}

	private IEnumerator GameStartCol (string roomId)
	{
		isStartCountDown = true;

		//カウントダウン
		countDownText.gameObject.SetActive (true);
		for (int i = Mathf.RoundToInt (countDownTime); i > 0; i--) {
			countDownText.text = i.ToString ();
			yield return new WaitForSeconds (1f);
		}
		countDownText.gameObject.SetActive (false);

		//犬をセット
		List<Dog> keepDogs = InventoryControl.GetKeepDogs ();
		foreach (GameObject hole in dogs) {
			string id = roomId;
			if (roomId == "random") {
				id = keepDogs [Random.Range (0, keepDogs.Count)].id;
			}
			hole.GetComponent<DogControl> ().setDog (hole, id, GetLoveItem (id));
		}
		shuffleController.Shuffle (dogs);

		isStarted = true;
		timer.StartTimer ();

		if (isFever) {
			StartCoroutine (FeverCol ());
		}
	}

	/// <summary>
	/// The dog's LOVE_LEVEL item when one is placed with uses left, or when one from stock can be
	/// placed now; otherwise null.
	/// </summary>
	private ShopItem GetLoveItem (string dogId)
	{
		ShopItem item = System.Array.Find<ShopItem> (Const.shopItems, c => c.itemEffect == ShopItem.ITEM_EFFECT.LOVE_LEVEL && c.effectParam == dogId);
		if (item == null) {
			return null;
		}
		ShopItemAndCount own = InventoryControl.GetOwnShopItemIdsAndCount ().Find (c => c.itemId == item.id);
		bool inUse = own != null && own.useCount > 0;
		if (!inUse && !InventoryControl.ArrangeShopItem (item)) {
			return null;
		}
		if (!loveItems.Contains (item)) {
			loveItems.Add (item);
		}
		return item;
	}

	//フィーバー：最初の10秒は全員あがったまま
	private IEnumerator FeverCol ()
	{
		foreach (GameObject hole in dogs) {
			hole.GetComponent<DogControl> ().startFever ();
		}
		yield return new WaitForSeconds (feverTime);
		foreach (GameObject hole in dogs) {
			hole.GetComponent<DogControl> ().endFever ();
		}
	}

	/// <summary>
	/// Adds the points and saves one more tap for the dog.
	/// </summary>
	public void PlusScore (int point, string dogId)
	{
		score += point;

		DogTapCount dtc = InventoryControl.GetDogTapCount ();
		if (dtc == null) {
			dtc = new DogTapCount ();
		}
		DogAndTap dat = dtc.dogTaps.Find (c => c.dogId == dogId);
		if (dat == null) {
			dat = new DogAndTap (dogId, 0);
			dtc.dogTaps.Add (dat);
		}
		dat.tap++;
		PlayerPrefs.SetString (Const.prefDogTapCount, JsonUtility.ToJson (dtc));
	}

	/// <summary>
	/// Called by Timer when the time is up.
	/// </summary>
	public void Finish ()
	{
		isFinished = true;
		foreach (GameObject hole in dogs) {
			hole.GetComponent<DogControl> ().forceDown ();
		}

		PlayerPrefs.SetInt (Const.prefPlayCount, PlayerPrefs.GetInt (Const.prefPlayCount, 0) + 1);
		foreach (ShopItem item in loveItems) {
			InventoryControl.UpdateOwnShopItemUseCount (item);
		}

		resultPanel.SetActive (true);
		fanfare.PlayFanfare ();
	}

	public bool IsStartCountDown ()
	{
		return isStartCountDown;
	}

	public bool IsStarted ()
	{
		return isStarted;
	}

	public bool IsFinished ()
	{
		return isFinished;
	}

	public void setFever ()
	{
		isFever = true;
	}

	public void unsetFever ()
	{
		isFever = false;
	}

	public int GetScore ()
	{
		return score;
	}

	public GameObject[] GetDogBgs ()
	{
		return dogBgs;
	}

	public GameObject GetCanvus ()
	{
		return canvus;
	}
}
