// Stand-in for the GoogleMobileAds Unity plugin: banner and interstitial ads that only print.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api {

	public enum AdPosition { Top, Bottom }

	public class AdSize {
		public static readonly AdSize SmartBanner = new AdSize ("SmartBanner");
		public static readonly AdSize Banner = new AdSize ("Banner");

		private readonly string name;

		private AdSize (string name) {
			this.name = name;
		}

		public override string ToString () {
			return name;
		}
	}

	public class AdRequest {
		public class Builder {
			public AdRequest Build () {
				return new AdRequest ();
			}
		}
	}

	public class BannerView {
		private readonly string adUnitId;
		private readonly AdSize size;
		private readonly AdPosition position;

		public BannerView (string adUnitId, AdSize size, AdPosition position) {
			this.adUnitId = adUnitId;
			this.size = size;
			this.position = position;
		}

		// A loaded banner is on screen at once.
		public void LoadAd (AdRequest request) {
			Debug.Log ("GoogleMobileAds: banner loaded (" + size + ", " + position + ")");
		}

		public void Show () {
			Debug.Log ("GoogleMobileAds: banner shown");
		}

		public void Hide () {
			Debug.Log ("GoogleMobileAds: banner hidden");
		}

		public void Destroy () {
			Debug.Log ("GoogleMobileAds: banner destroyed");
		}
	}

	public class InterstitialAd {
		public event EventHandler<EventArgs> OnAdClosed;

		private readonly string adUnitId;
		private bool loaded;

		public InterstitialAd (string adUnitId) {
			this.adUnitId = adUnitId;
		}

		public void LoadAd (AdRequest request) {
			Debug.Log ("GoogleMobileAds: interstitial loaded");
			loaded = true;
		}

		public bool IsLoaded () {
			return loaded;
		}

		// The ad is closed as soon as it is shown.
		public void Show () {
			Debug.Log ("GoogleMobileAds: interstitial shown");
			loaded = false;
			if (OnAdClosed != null) {
				OnAdClosed (this, EventArgs.Empty);
			}
		}

		public void Destroy () {
			loaded = false;
		}
	}
}
