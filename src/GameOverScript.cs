/*
 * Runs the game-over countdown: startCount shows the panel and its revive buttons, Update counts
 * countTime down to zero and then hides the revive buttons.
 */
using UnityEngine;

public class GameOverScript : MonoBehaviour {
	public GUIText countText;
	public GameObject[] reviveButtons;
	public float countTime = 10;
	private float timer;
	
	public void startCount(){
		gameObject.SetActive(true);
		timer = countTime;
		showCount();
		foreach(GameObject b in reviveButtons)b.SetActive(true);
	}
	
	public void watchVideo(){
		AVAndroidInterface.AdColony.showVideoNoDialog();
		Main.instance.touchBegan("restore health");
	}
	
	void Update(){
		if(timer <= 0)return;
		timer -= Time.deltaTime;
		showCount();
		if(timer <= 0){
			foreach(GameObject b in reviveButtons)b.SetActive(false);
		}
	}
	
	private void showCount(){
		// Rounding up shows 9.2 seconds as 10, and the Max keeps the display at 0 once the timer
		// drops below zero.
		countText.text = Mathf.CeilToInt(Mathf.Max(timer, 0)).ToString();
	}
}
