using UnityEngine;

public class gameCompletedNormal : gameCompleteScript {
	public GUIText resultText;
	public DynamicAds advert;
	
	void Start () {
	
	}
	
	public override void init () {
		string temp = string.Empty;
		// Formats the mission time as mm:ss, e.g. 125 seconds gives 02:05.
		int timer = (int) Main.instance.missionTimer;
		int minsec = timer/60;
		timer %= 60;
		if (minsec < 10) {
			temp = "0" + minsec + ":";
		} else {
			temp = minsec + ":";
		}
		
		if (timer < 10) {
			temp = temp + "0" + timer;
		} else {
			temp += timer;	
		}
		
		if (advert != null) {
			advert.refreshAdvert();
		}
		// With no shots fired accuracy is reported as 100% rather than dividing by zero; integer
		// division rounds down.
		int percent = 100;
		if (Main.instance.bulletFired > 0) {
			percent = 100*Main.instance.bulletHit/Main.instance.bulletFired;
		}
		
		resultText.text = string.Empty + Main.instance.headShot + "\n" + Main.instance.bodyShot + "\n" + 
				Main.instance.armShot + "\n" + Main.instance.legShot + "\n" + temp + "\n" +
				percent + "%\n" + ((int) initScript.bestRecord) + " m";
		
		base.init();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
