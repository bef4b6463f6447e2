// Stand-in for the Google Play Games sign-in plug-in: nobody is signed in and sign-in is refused.
using UnityEngine;

public class AVGooglePlayInterface {
	public static AVGooglePlayInterface Instance = new AVGooglePlayInterface();

	public static bool IsSignedIn(){
		return false;
	}
	public void SignIn(Interaction onSignedIn){
		Debug.Log("Play Games: sign-in refused");
	}
	public static void ShowAchievements(){
		Debug.Log("Play Games: achievements need sign-in");
	}
}
