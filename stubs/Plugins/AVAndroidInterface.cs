// Stand-in for the Android bridge plug-in: the share sheet prints the text, and AdColony's video
// is always available and "plays" by printing a line.
using UnityEngine;

public class AVAndroidInterface {
	public static void sendTextMessage(string text){
		Debug.Log("Share: " + text);
	}

	public static class AdColony {
		public static bool adAvailable(){
			return true;
		}
		public static void showVideoNoDialog(){
			Debug.Log("AdColony: video shown");
		}
	}
}
