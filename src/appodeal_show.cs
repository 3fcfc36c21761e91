using UnityEngine;

/// <summary>
/// Turns the flags that game_controller raises into calls of the ad SDK, each frame, and clears
/// them. show_appo raised in the menu shows the rewarded video of car 4, which unlocks the car when
/// watched to its end; raised after a run it shows an interstitial.
/// </summary>
public class appodeal_show : MonoBehaviour, IRewardedVideoAdListener {
	public static bool show_banner=false;
	public static bool hide_banner=false;
	public static bool show_appo=false;

	void Start(){
		Appodeal.setRewardedVideoCallbacks(this);
	}

	void Update(){
		if(show_banner){
			show_banner=false;
			Appodeal.show(Appodeal.BANNER_BOTTOM);
		}
		if(hide_banner){
			hide_banner=false;
			Appodeal.hide(Appodeal.BANNER_BOTTOM);
		}
		if(show_appo){
			show_appo=false;
			if(ApplicationModel.level==0){
				Appodeal.show(Appodeal.REWARDED_VIDEO);
			}else{
				Appodeal.show(Appodeal.INTERSTITIAL);
			}
		}
	}

	public void onRewardedVideoFinished(double amount,string name){
		PlayerPrefs.SetInt("car4",1);
	}
}
