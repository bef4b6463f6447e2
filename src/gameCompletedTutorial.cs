/*
 * Tutorial end screen that hides the next-level button until the player watches a video ad. After
 * the ad starts, Update waits about one second of frame time and then calls showBadge, which
 * reveals the next-level button and hides the video choices.
 */
using UnityEngine;

public class gameCompletedTutorial : gameCompleteScript {
	public GameObject badge;
	public GameObject nextLevel;
	public GameObject notWatch;
	public GameObject watch;
	public GameObject videoText;
	
	bool canShowBadge;
	
	float timer = -1;
	void Start () {
	
	}
	
	public override void init () {
		nextLevel.SetActive(false);
		notWatch.SetActive(true);
		watch.SetActive(true);
		videoText.SetActive(true);
		base.init();
	}
	
	public override void getNextLevel () {
		base.getNextLevel();
	}
	
	public void watchVideo () {
		// Nothing changes unless an ad is ready, so the watch and skip buttons stay available.
		if (AVAndroidInterface.AdColony.adAvailable()) {
			GoogleAnalytics.Instance.LogEvent("Advert", "View video ad from tutorial", string.Empty, 0);
			notWatch.SetActive(false);
			watch.SetActive(false);
			// The countdown starts together with the ad; canShowBadge makes Update run it once.
			timer = 1f;
			canShowBadge = true;
			AVAndroidInterface.AdColony.showVideoNoDialog();
		}
	}
	
	public void showBadge () {
		videoText.SetActive(false);
		nextLevel.SetActive(true);
		notWatch.SetActive(false);
		watch.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		if (canShowBadge) {
			if (timer < 0) {
				showBadge();
				canShowBadge = false;
			} else {
				timer -= Time.deltaTime;	
			}
		}
	}
}
