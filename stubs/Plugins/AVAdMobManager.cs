// Stand-in for the AdMob banner and interstitial plug-in: no ads here, each call prints a line.
using UnityEngine;

public class AVAdMobManager {
	public static AVAdMobManager Instance = new AVAdMobManager();

	public void ShowBanner(){
		Debug.Log("AdMob: banner shown");
	}
	public void HideBanner(){
		Debug.Log("AdMob: banner hidden");
	}
	public void CreateAdMobInterstitials(){
		Debug.Log("AdMob: interstitials created");
	}
	public void ShowAbMobIntersitial(){
		Debug.Log("AdMob: interstitial shown");
	}
}
