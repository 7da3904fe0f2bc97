// Stand-in for the Adfurikun ad SDK: interstitials and banners print; movie ads are ready at once
// and play through at once (a movie interstitial fails when a test says), reporting to the game by
// SendMessage.
using System.Collections;
using UnityEngine;

public class AdfurikunUtility : MonoBehaviour {

	public void showIntersAd (GameObject src, int index) {
		Debug.Log ("Adfurikun: interstitial " + index + " shown");
	}

	public void hideBannerAd (int index) {
		Debug.Log ("Adfurikun: banner " + index + " hidden");
	}

	public void showBannerAd (int index) {
		Debug.Log ("Adfurikun: banner " + index + " shown");
	}
}

public class AdfurikunMovieInterstitialUtility : MonoBehaviour {

	public enum ADF_MovieStatus { GET_MOVIE, START, FINISH, CLOSE, NO_AD, ERROR }

	public string appId = "example-app";
	public string key = "example-key";

	// Set by a test: plays report an error instead of a viewing.
	public static bool fail;

	private GameObject srcObject;

	// A movie is ready as soon as the game asks.
	public void setMovieInterstitialSrcObject (GameObject o) {
		srcObject = o;
		Send (ADF_MovieStatus.GET_MOVIE);
	}

	public void playMovieInterstitial () {
		Debug.Log ("Adfurikun: movie interstitial played");
		if (fail) {
			Send (ADF_MovieStatus.ERROR);
			return;
		}
		Send (ADF_MovieStatus.START);
		Send (ADF_MovieStatus.FINISH);
		Send (ADF_MovieStatus.CLOSE);
	}

	private void Send (ADF_MovieStatus status) {
		if (srcObject) {
			srcObject.SendMessage ("MovieInterstitialCallback", new ArrayList { (int)status, appId, key });
		}
	}
}

public class AdfurikunMovieRewardUtility : MonoBehaviour {

	public enum ADF_MovieStatus { ADF_MOVIE_READY, ADF_MOVIE_START, ADF_MOVIE_FINISH, ADF_MOVIE_OPEN, ADF_MOVIE_CLOSE }

	public string appId = "example-app";
	public string key = "example-key";

	private GameObject srcObject;

	// A movie is ready as soon as the game asks.
	public void setMovieRewardSrcObject (GameObject o) {
		srcObject = o;
		Send (ADF_MovieStatus.ADF_MOVIE_READY);
	}

	public void playMovieReward () {
		Debug.Log ("Adfurikun: movie reward played");
		Send (ADF_MovieStatus.ADF_MOVIE_START);
		Send (ADF_MovieStatus.ADF_MOVIE_FINISH);
		Send (ADF_MovieStatus.ADF_MOVIE_CLOSE);
	}

	private void Send (ADF_MovieStatus status) {
		if (srcObject) {
			srcObject.SendMessage ("MovieRewardCallback", new ArrayList { (int)status, appId, key });
		}
	}
}
