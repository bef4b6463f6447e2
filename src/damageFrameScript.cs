/*
 * Flashes a full-opacity overlay on showDamageFrame, then fades it by 0.04 alpha per frame (scaled
 * by timeScale, about 25 frames at normal speed). It pauses the fade when the player is not alive
 * and hides itself once transparent.
 */
using UnityEngine;

public class damageFrameScript : MonoBehaviour {
	public static damageFrameScript instance;
	
	private GUITexture gui;
	private Color color;
	
	void Start () {
		instance = this;
		gameObject.SetActive(false);
		gui = GetComponent<GUITexture>();
		color = gui.color;
	}
	
	public void showDamageFrame () {
		color.a = 1f;
		gui.color = color;
		gameObject.SetActive(true);
	}
	
	void Update () {
		if (color.a <= 0f) {
			gameObject.SetActive(false);
		} else if (Main.isAlive) {
			color.a -= 0.04f*Time.timeScale;
			gui.color = color;
		}
	}
}
