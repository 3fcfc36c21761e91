// Stand-in for the Appodeal ad SDK, an ad service that is not rebuilt here: it shows nothing, logs
// each request, and a rewarded video completes at once.
using UnityEngine;

public interface IRewardedVideoAdListener {
	void onRewardedVideoFinished(double amount,string name);
}

public static class Appodeal {
	public const int INTERSTITIAL=3;
	public const int BANNER_BOTTOM=8;
	public const int REWARDED_VIDEO=128;
	static IRewardedVideoAdListener rewarded_listener;

	public static void setRewardedVideoCallbacks(IRewardedVideoAdListener listener){
		rewarded_listener=listener;
	}

	public static bool show(int adTypes){
		Debug.Log("Appodeal: show "+kind(adTypes));
		if(adTypes==REWARDED_VIDEO && rewarded_listener!=null){
			rewarded_listener.onRewardedVideoFinished(1,"reward");
		}
		return true;
	}

	public static void hide(int adTypes){
		Debug.Log("Appodeal: hide "+kind(adTypes));
	}

	static string kind(int adTypes){
		return adTypes==INTERSTITIAL?"interstitial":adTypes==REWARDED_VIDEO?"rewarded video":"banner";
	}
}
