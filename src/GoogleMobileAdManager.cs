/*
 * Keeps one ad manager alive across scenes and drives a Google Mobile Ads banner and interstitial.
 * Awake copies the interstitial ids, then requests the interstitial and the banner, and a new
 * interstitial is loaded as soon as one is closed. Banner and interstitial are static, so every
 * scene reaches the same instances.
 */
using UnityEngine;
using System;
using GoogleMobileAds.Api;

public class GoogleMobileAdManager : MonoBehaviour
{
	public static BannerView bannerView = null;
	public static InterstitialAd interstitial;
	private static bool isInstance;
	private static bool isHide;
	private bool isDisplayInterstitial = false;

	public string BannerAndroidAdId = string.Empty;
	public string BannerIosAdId = string.Empty;
	public string BannerOtherAdId = string.Empty;

	public string InterstitialAndroidAdId = string.Empty;
	public string InterstitialIosAdId = string.Empty;
	public string InterstitialOtherAdId = string.Empty;

	public string ConfigInterstitialAndroidAdId = string.Empty;
	public string ConfigInterstitialIosAdId = string.Empty;
	public string ConfigInterstitialOtherAdId = string.Empty;

	public string BannerAdPosition = "Top";
	public string BannerSize = "SmartBanner";

	void Awake()
	{
		// The static isInstance flag lets only the first manager survive scene loads; a later copy
		// destroys itself and returns before requesting ads, so no second banner is created.
		if (!isInstance) {
			DontDestroyOnLoad(gameObject);
			isInstance = true;
		} else {
			Destroy (this.gameObject);
			return;
		}

		// setInterstitialAdId must run first, because RequestInterstitial reads the Config ids it
		// fills.
		this.setInterstitialAdId ();
		this.RequestInterstitial();
		this.RequestBanner();
	}

	/*
     * インタースティシャルの広告情報を設定する
     */
	private void setInterstitialAdId()
	{
		ConfigInterstitialAndroidAdId = InterstitialAndroidAdId;
		ConfigInterstitialIosAdId = InterstitialIosAdId;
		ConfigInterstitialOtherAdId = InterstitialOtherAdId;
	}

	/*
     * 
     * バナーの初期化
     */
	private void RequestBanner()
	{
		// An empty id skips creating the banner. Any position other than Bottom gives Top, and any
		// size other than Banner gives SmartBanner.
		string adUnitId = BannerAndroidAdId;

		if (adUnitId != string.Empty)
		{
			AdPosition position = AdPosition.Top;
			if (BannerAdPosition == "Bottom")
			{
				position = AdPosition.Bottom;
			}

			AdSize size = AdSize.SmartBanner;
			if(BannerSize == "Banner")
			{
				size = AdSize.Banner;
			}

			bannerView = new BannerView(adUnitId, size, position);
			bannerView.LoadAd(this.createAdRequest());

			isHide = false;
		}
	}

	/*
     * 
     * 指定したIDでインタースティシャルの初期化を行う
     */
	private void RequestInterstitial()
	{	
		string adUnitId = ConfigInterstitialAndroidAdId;

		// The previous interstitial is destroyed before any replacement, even when the id is empty
		// and no new one is made.
		if (interstitial != null) {
			interstitial.Destroy ();
		}

		if (adUnitId != string.Empty)
		{
			// Initialize an InterstitialAd.
			interstitial = new InterstitialAd(adUnitId);

			// Register for ad events.
			interstitial.OnAdClosed += this.HandleInterstitialClosed;

			// Load an interstitial ad.
			interstitial.LoadAd(this.createAdRequest());
		}
	}

	/*
     * インタースティシャルを閉じた時の処理
     */
	private void HandleInterstitialClosed(object sender, System.EventArgs e)
	{
		isDisplayInterstitial = false;

		this.RequestInterstitial();
	}

	/*
     * リクエストを作成する
     */
	private AdRequest createAdRequest()
	{	
		return new AdRequest.Builder().Build();
	}

	public void ShowInterstitial()
	{
		// Shows only when an ad has finished loading; otherwise it only logs and leaves the
		// loading ad in place.
		if (interstitial == null) {
			return;
		}

		// Show the interstitial ad when it's done loading. 
		if (interstitial.IsLoaded())
		{
			this.isDisplayInterstitial = true;

			MainController.insteOK = false;
			interstitial.Show();
		}
		else
		{
			print("Interstitial is not ready yet.");
		}
	}

	public void DestroyBanner()
	{
		if (bannerView != null) {
			bannerView.Destroy ();
			bannerView = null;
		}
	}

	public void HideBanner()
	{
		// isHide keeps Hide and Show from repeating: each acts only when the banner exists and is
		// in the other state.
		if (bannerView != null && !isHide) {
			bannerView.Hide ();
			isHide = true;
		}
	}

	public void ShowBanner()
	{
		if (bannerView != null && isHide) {
			bannerView.Show ();
			isHide = false;
		}
	}
}
