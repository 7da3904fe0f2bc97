/*
 * Runs the game countdown in hundredths of a second once StartTimer is called, and shows the time
 * left as the fill amount of this object's Image. When time reaches 0, it calls GameMaster.Finish
 * and stops.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{
	public float limitTime;  //ゲームの時間
	private float time;
	private bool isFinished; //ゲームが終了に向かっているかのフラグ
	private int preScore;
	private GameMaster gameMaster; //ゲームの終了時間チェック
	private RectTransform rct;
	private bool startTimer = false;
	private Image barImage;

    private float plusTime = 10;

    private int plusNormaScore = 35;

    void Awake()
	{
		//制限時間を登録
		limitTime = 30;
	}

	void Start () {
		rct = GetComponent<RectTransform>();
		barImage = GetComponent<Image>();
		startTimer = false;
		gameMaster = GameObject.Find ("GameMaster").GetComponent<GameMaster> ();
		// Awake has already set limitTime to 30, replacing any value set in the Inspector, so the
		// countdown starts at 3000.
		time = limitTime * 100;
		isFinished = false;
		preScore = 0;
	}

	void Update () {

		if (startTimer) {
			if (!isFinished) {						//ゲームが終了していない
				if (time > 0)							//ゲーム終了時間を満たしていない
					time = time - (Time.deltaTime * 100);
				else {									//ゲームが終了
					time = 0;							//タイムがマイナスにならないよう調整
					// isFinished ensures Finish is called only once, and Update does nothing after
					// that.
					gameMaster.Finish ();				//ゲーム終了の関数を呼ぶ
					isFinished = true; 					//フラグを折る
				}
				// The fill is the fraction of time left. For example, after 15 s time is 1500, so
				// the fill is 0.5.
				barImage.fillAmount = time / (limitTime * 100);
				
			} else return;//ゲームが終了している
		}

	}

	public void StartTimer(){
		startTimer = true; 
	}

	/// <summary>
	/// 残り時間を返すメソッド
	/// </summary>
	public float GetTime() {
		return time;
	}

    /// <summary>
    /// The argument is in hundredths of a second, so 100 adds one second. Time can go above the
    /// starting value, which pushes the fill past 1.
    /// </summary>
    public void PlusTime(float plusTime) {
        time += plusTime;
    }
}
