/*
 * Flashes a graphic: showMuzzle turns it on and sets the frame count, and Update hides it after
 * showFrames frames; each new shot restarts the count.
 */
using UnityEngine;

public class muzzleScript : MonoBehaviour {
	public GameObject graphic;
	public int showFrames = 3;
	private int frames;
	
	void Start(){
		graphic.SetActive(false);
	}
	
	public void showMuzzle(){
		showMuzzleGraphic();
	}
	
	public void showMuzzleGraphic(){
		graphic.SetActive(true);
		frames = showFrames;
	}
	
	void Update(){
		if(frames > 0 && --frames == 0)graphic.SetActive(false);
	}
}
