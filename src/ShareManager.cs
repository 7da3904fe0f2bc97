/*
 * Shares a screenshot with a short message. The share buttons and the banner ad are hidden, and a
 * screenshot is captured. The hidden elements are restored after the frame ends. After a
 * one-second wait, it logs an analytics event if the tracker was found, then passes the message
 * and the image path to the social share call.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ShareManager : MonoBehaviour {
	private GoogleAnalyticsV3 googleAnalytics;
	public Image[] shareButtonImage;
	public Text[] shareButtonText;
    // Use this for initialization
    void Start() {
		// Expects a child named "GAv3" under the main camera. If that child has no
		// GoogleAnalyticsV3 component, the field stays null and logging is skipped.
		googleAnalytics = Camera.main.gameObject.transform.FindChild("GAv3").GetComponent<GoogleAnalyticsV3>();
	}

	private string imagePath {
		get {
			return Application.persistentDataPath + "/image.png";
		}
	}

	public void PushShare() {
		GetComponent<AudioSource>().PlayOneShot(GetComponent<AudioSource>().clip);
		FindObjectOfType<AdfurikunUtility>().hideBannerAd(0);

		// The buttons are hidden before the capture so they do not appear in the shared image.
		foreach (Image sbImage in shareButtonImage) {
			sbImage.enabled = false;
		}
		foreach (Text sbText in shareButtonText) {
			sbText.enabled = false;
		}
		StartCoroutine(Share());

	}

	private IEnumerator Share(){
		// The screenshot is written at the end of the frame, so the UI is restored only after
		// WaitForEndOfFrame. A bare file name like this lands in persistentDataPath on mobile,
		// which is where imagePath points.
		Application.CaptureScreenshot("image.png");
		yield return new WaitForEndOfFrame();

		FindObjectOfType<AdfurikunUtility>().showBannerAd(0);
		foreach (Image sbImage in shareButtonImage) {
			sbImage.enabled = true;
		}
		foreach (Text sbText in shareButtonText) {
			sbText.enabled = true;
		}

        #region message

        string message = string.Empty;

		// Japanese system language gets the Japanese text, and every other language gets the
		// English line. Both get the same hashtags.
		if (Application.systemLanguage == SystemLanguage.Japanese) {
			message = "とっても可愛い!!\n犬に癒されるアプリ！\n\nいぬなで";
		} else {
			message = "InuNade is so cute !";
		}

		message += "\n#犬 #ゲーム\n\n";

        #endregion message
        // This runs after the buttons are already restored, so the wait only delays the logging
        // and the share call.
        yield return new WaitForSeconds(1.0f);

		if (googleAnalytics != null) {
			googleAnalytics.LogEvent("Share" , Application.systemLanguage.ToString(),"PlayCount:" + PlayerPrefs.GetInt(Const.prefPlayCount , 0).ToString() , 1);
		}

		// The image path must match the file name given to CaptureScreenshot above.
		SocialConnector.Share(message , "http://app.example/application/inunade.html?referrer=utm_source%3DShare", imagePath);

	}
}
