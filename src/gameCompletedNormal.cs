/*
 * Fills the result panel with the hit counts, mission time, accuracy and best record, then runs
 * the shared end-screen setup through base.init. The line order of resultText has to match the
 * labels laid out beside it.
 */
using UnityEngine;

public class gameCompletedNormal : gameCompleteScript {
	public GUIText resultText;
	public DynamicAds advert;
	
	void Start () {
	
	}
	
	public override void init () {
		string timeText = string.Empty;
		// The timer is truncated to whole seconds and zero-padded as mm:ss. For example, 125.7 s
		// becomes 2 minutes and 5 seconds, giving "02:05".
		int seconds = (int) Main.instance.missionTimer;
		int minutes = seconds/60;
		seconds %= 60;
		if (minutes < 10) {
			timeText = "0" + minutes + ":";
		} else {
			timeText = minutes + ":";
		}
		
		if (seconds < 10) {
			timeText = timeText + "0" + seconds;
		} else {
			timeText += seconds;	
		}
		
		if (advert != null) {
			advert.refreshAdvert();
		}
		int percent = 100;
		// Integer division truncates, so 7 hits from 9 shots give 77. With no shots fired,
		// accuracy shows as 100%.
		if (Main.instance.bulletFired > 0) {
			percent = 100*Main.instance.bulletHit/Main.instance.bulletFired;
		}
		
		resultText.text = string.Empty + Main.instance.headShot + "\n" + Main.instance.bodyShot + "\n" + 
				Main.instance.armShot + "\n" + Main.instance.legShot + "\n" + timeText + "\n" +
				percent + "%\n" + ((int) initScript.bestRecord) + " m";
		
		base.init();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
