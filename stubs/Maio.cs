// Stand-in for the maio SDK (Maio), a rewarded video ad service that can't be had here: after Start an
// ad can always be shown, and showing one prints a line and raises the events of an ad watched to its end.
using System;

public static class Maio {
	const string ZONE_ID = "zone";
	static bool canShow;

	public static event Action OnInitialized;
	public static event Action<string, bool> OnChangedCanShow;
	public static event Action<string> OnStartAd;
	public static event Action<string, int, bool, string> OnFinishedAd;
	public static event Action<string> OnClickedAd;
	public static event Action<string> OnClosedAd;
	public static event Action<string, string> OnFailed;

	public static void Start(string mediaId){
		canShow = true;
		OnInitialized?.Invoke();
		OnChangedCanShow?.Invoke(ZONE_ID, true);
	}

	public static bool CanShow(){
		return canShow;
	}

	public static void Show(){
		Console.WriteLine("Maio: a rewarded ad is shown");
		OnStartAd?.Invoke(ZONE_ID);
		OnFinishedAd?.Invoke(ZONE_ID, 0, false, "");
		OnClosedAd?.Invoke(ZONE_ID);
	}
}
