/*
 * Runs a rating box. init shows it only while needRate is set, and otherwise closes it at once.
 * The star buttons set the rating and light that many stars. submit with a rating clears needRate,
 * opens the link for four or five stars, and closes the box. endRate hides the box and saves.
 */
using UnityEngine;

public class rateBoxHandler : MonoBehaviour {
	public static bool needRate = true;
	// Lit-star images, one a star.
	public GameObject[] stars;
	private int rating;
	
	public void init(){
		if(needRate){
			gameObject.SetActive(true);
			showStars(0);
		}else{
			Main.instance.touchBegan("rate_close");
		}
	}
	
	public void submitStar1(){ showStars(1); }
	public void submitStar2(){ showStars(2); }
	public void submitStar3(){ showStars(3); }
	public void submitStar4(){ showStars(4); }
	public void submitStar5(){ showStars(5); }
	
	public void submit(){
		if(rating == 0)return;
		needRate = false;
		if(rating >= 4)Application.OpenURL(initScript.TEXT_LINK);
		Main.instance.touchBegan("rate_close");
	}
	
	public void endRate(){
		gameObject.SetActive(false);
		initScript.saveData();
	}
	
	private void showStars(int n){
		rating = n;
		for(int i = 0; i < stars.Length; i++)stars[i].SetActive(i < n);
	}
}
