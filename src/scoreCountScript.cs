/*
 * Shows the score and a short-lived info line. add refreshes the score, writes the line and shows
 * it for infoTime seconds, and raises bestRecord after a positive score from farther away.
 */
using UnityEngine;

public class scoreCountScript : MonoBehaviour {
	public static int killStreak;
	public GUIText scoreText, infoText;
	public float infoTime = 2;
	private float infoTimer;
	
	void Start(){
		scoreText.text = initScript.score.ToString();
		if(infoTimer <= 0)infoText.gameObject.SetActive(false);
	}
	
	public void add(int num, float dist, bool moving, string info){
		scoreText.text = initScript.score.ToString();
		// For example, info "KILL", num 50, dist 123.7 and moving give "KILL +50 123 m MOVING". A
		// negative dist leaves out the distance.
		string line = info+" "+num.ToString("+0;-0");
		if(dist >= 0)line += " "+(int)dist+" m";
		if(moving)line += " MOVING";
		infoText.text = line;
		infoText.gameObject.SetActive(true);
		infoTimer = infoTime;
		if(num > 0 && dist > initScript.bestRecord)initScript.bestRecord = dist;
	}
	
	void Update(){
		if(infoTimer > 0 && (infoTimer -= Time.deltaTime) <= 0)infoText.gameObject.SetActive(false);
	}
}
