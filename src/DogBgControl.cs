/*
 * Moves a decorative dog picture around the background. SetDog caches the Image, ShuffleController
 * and GameMaster, then picks a first sprite and position. Update repeats the sprite swap and
 * reshuffle after a random wait of 5 to 30 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class DogBgControl : MonoBehaviour
{
	private Dog dog;
	private float timer;
	private float changeTime;
	private Image img;
	private ShuffleController sc;
	private GameMaster gm;

	// Use this for initialization
	void Start ()
	{
	
	}

	private void ChangeTime ()
	{
		changeTime = UnityEngine.Random.Range (5f, 30f);
	}

	private void ChangeSprite ()
	{
		// The integer Range excludes its upper bound, so this loads one of frames 01 to 07, e.g.
		// DogSprite/<id>/ani_<id>03.
		img.sprite = Resources.Load<Sprite> ("DogSprite/" + dog.id + "/ani_" + dog.id + UnityEngine.Random.Range (1, 8).ToString ("00"));
	}

	private void ChangePos ()
	{
		sc.ShuffleImage (gm.GetDogBgs (), this.gameObject, gm.GetCanvus ());
	}

	// Update is called once per frame
	void Update ()
	{
		timer += Time.deltaTime;

		if (timer >= changeTime) {
			//画像変更処理
			ChangeSprite ();
			//ここから変更時間を抽選しタイマー初期化
			ChangeTime ();
			//位置変更
			ChangePos ();

			timer = 0;
		}
	}

	public void SetDog (Dog d)
	{
		img = GetComponent<Image> ();
		sc = FindObjectOfType<ShuffleController>();
		gm = FindObjectOfType<GameMaster>();

		dog = d;
		ChangeTime ();
		ChangeSprite ();

		ChangePos ();
	}
}
