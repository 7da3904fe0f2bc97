using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class PortalButtonClick : MonoBehaviour
{
	public static bool isMoviePlay = false;

	public Image badgeimage;
	public Text badge;

	public SessionM sessionM;
	private bool movieReady = false;
	private bool isClick = false;
	private int badgeCount;

    public AdfurikunMovieInterstitialUtility adfi;

    // Use this for initialization
    void Start()
	{
        // The utility is looked up at start, which replaces any value set in the Inspector.
        adfi = FindObjectOfType<AdfurikunMovieInterstitialUtility>();
        adfi.setMovieInterstitialSrcObject(this.gameObject);

		//何も処理をしないコールバックを登録する
		var customCallback = new CustomCallback();
		sessionM.SetCallback(customCallback );
	}


	void Update()
	{

		//オブジェクトがアクティブでない場合は動作させない
		if (!this.gameObject.activeSelf) {
			return;
		}

		// The badge caps at "99+" and hides itself when the count is zero.
		badgeCount = SessionM.GetInstance().GetUnclaimedAchievementCount();
		if (badgeCount > 0)
		{
			if (badgeCount > 99)
			{
				badge.text = "99+";
			}
			else
			{
				badge.text = badgeCount.ToString();
			}

			badgeimage.enabled = true;
			badge.enabled = true;
		}
		else
		{
			badgeimage.enabled = false;
			badge.enabled = false;
		}

	}

	/// <summary>
	/// ボタンクリックイベント
	/// </summary>
	public void click()
	{
		// isClick blocks repeat taps until ShowRakuten, or a failed play, clears it.
		if (!this.isClick)
		{
			this.isClick = true;
			if (this.movieReady)
			{
				StartCoroutine(this.MoviePlay());
			}
            else
			{
                StartCoroutine(this.ShowInterstitial(2.0f));
            }
		}
	}

	/// <summary>
	/// ムービーの取得確認
	/// </summary>
	/// <param name="t"></param>
	/// <returns></returns>
	private IEnumerator ShowInterstitial(float t)
	{
		yield return new WaitForSeconds(t);
		Debug.Log("Movie Ready " + this.movieReady);
		if (this.movieReady)
		{
            StartCoroutine(this.MoviePlay());
		}
		else
		{
			// Polls every 2 s until a movie is ready, with no limit on the number of tries.
			StartCoroutine(this.ShowInterstitial(2.0f));
		}
	}

	/// <summary>
	/// ムービー広告表示
	/// </summary>
	/// <returns></returns>
	private IEnumerator MoviePlay() {

		yield return new WaitForSeconds(0.3f);
		// isMoviePlay is set before playback and cleared again in ShowRakuten or on an error.
		isMoviePlay = true; //ムービープレイ中は広告動かさない
		adfi.playMovieInterstitial();
	}

	/// <summary>
	/// アドフリ 動画インタースティシャルコールバック
	/// </summary>
	/// <param name="vars"></param>
	public void MovieInterstitialCallback(ArrayList vars)
	{
		// The callback array holds the status, the app ID and the network key, in that order.
		int result = (int)vars[0];
		string appID = (string)vars[1];
		string AdNetworkKey = (string)vars[2];

		AdfurikunMovieInterstitialUtility.ADF_MovieStatus movieResult = (AdfurikunMovieInterstitialUtility.ADF_MovieStatus)result;

		switch (movieResult)
		{
			//********************************************
			// ムービー広告
			//--------------------------------------------
			// ムービー取得済み
			case AdfurikunMovieInterstitialUtility.ADF_MovieStatus.GET_MOVIE:
				{
					this.movieReady = true;
				}
				break;
			// データなし
			case AdfurikunMovieInterstitialUtility.ADF_MovieStatus.NO_AD:
				{
				}
				break;
			// エラー
			case AdfurikunMovieInterstitialUtility.ADF_MovieStatus.ERROR:
				{
					// ムービー再生時は、ネットワークエラーはカウントされない
					// failedは失敗
					this.isClick = false;
					isMoviePlay = false;
				}
				break;
			// クローズ
			case AdfurikunMovieInterstitialUtility.ADF_MovieStatus.CLOSE:
				{
					// FINISH、CLOSEにかかわらず、失敗
					// close_ave、close_requireを付けないと、FINISHでもCLOSE
					this.ShowRakuten();
				}
				break;
			// 完走
			case AdfurikunMovieInterstitialUtility.ADF_MovieStatus.FINISH:
				{
					// FINISH、CLOSEにかかわらず、失敗
					// close_ave、close_requireを付けないと、FINISHでもCLOSE
					this.ShowRakuten();
				}
				break;
			//********************************************
			default:
				{
				}
				break;
		}
	}

	/// <summary>
	/// 楽天画面表示
	/// </summary>
	/// <returns></returns>
	private IEnumerator INTERNAL_ShowRakuten()
	{
		//広告までは最低0.5秒表示期間を確保（ゲーム終了と同時は微妙！）
		yield return new WaitForSeconds(0.5f);

        //リージョン変更はこちらでも行っておく
        SessionM.SetServiceRegion(ServiceRegion.Japan);

        //ポータルを開く
        SessionM.GetInstance().ShowPortal();
	}

	public void ShowRakuten()
	{

		// The portal opens only after a click, so ad callbacks without a tap do nothing.
		if(isClick) {
			isMoviePlay = false;

			Camera.main.GetComponent<GAManager>().GaRakutenLog(badgeCount);

			this.isClick = false;
			StartCoroutine(this.INTERNAL_ShowRakuten());
		}
    }

}
