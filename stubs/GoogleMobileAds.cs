// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api), an ad service that can't be had here:
// an interstitial loads at once, and showing it prints a line and closes it at once.
using System;

namespace GoogleMobileAds.Api {
	public class AdRequest {
		public class Builder {
			public AdRequest Build(){
				return new AdRequest();
			}
		}
	}

	public class InterstitialAd {
		readonly string adUnitId;
		bool loaded;
		public event EventHandler<EventArgs> OnAdClosed;

		public InterstitialAd(string adUnitId){
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request){
			loaded = true;
		}

		public bool IsLoaded(){
			return loaded;
		}

		public void Show(){
			Console.WriteLine("InterstitialAd: an interstitial ad is shown (" + adUnitId + ")");
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}

		public void Destroy(){
			loaded = false;
		}
	}
}
