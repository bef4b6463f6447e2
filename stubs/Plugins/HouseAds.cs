// Stand-in for the house-ad plug-in: there is no ad server, so the banner has no advert to show.
using UnityEngine;

public class AVHouseAdManager {
	public static AVHouseAdManager Manager = new AVHouseAdManager();

	public void GetXMLFromServer(bool refresh){
		Debug.Log("House ads: no server");
	}
}

public class DynamicAds : MonoBehaviour {
	public void refreshAdvert(){
		Debug.Log("House ads: advert refreshed");
	}
	public void OnMouseDown(){
		Debug.Log("House ads: advert opened");
	}
}
