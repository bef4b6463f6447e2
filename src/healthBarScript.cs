/*
 * Tracks player health and animates a bar whose width follows the shown value. maxHealth is static
 * and set per game mode in Start. setHealth and addHealth restart an animation from the currently
 * shown value to the new health, and reaching zero through addHealth starts game over.
 */
using UnityEngine;

public class healthBarScript : MonoBehaviour {
	
	public static float maxHealth = 100;
	float health = 15;
	public GUITexture healthBar;
	
	Rect healthBarRect;
	/// <summary>
	/// countTimer starts above the 1.1 cutoff, so the bar stays still until health changes.
	/// </summary>
	float maxHealthWidth, initHealth, displayHealth = 100, countTimer = 10f;
	void Start () {
		if (initScript.deluxeMode) {
			maxHealth = 100f;
		} else if (initScript.simpleMode) {
			maxHealth = 50f;
		} else {
			maxHealth = 15f;
		}
		
		initHealth = health = displayHealth = maxHealth;
		healthBarRect = healthBar.pixelInset;
		maxHealthWidth = healthBarRect.width;
	}
	
	public void setHealth (float target) {
		initHealth = displayHealth;
		health = target;
		countTimer = 0;
	}
	
	public void addHealth (float num) {
		initHealth = displayHealth;
		// Health stays within 0..maxHealth. Any change also resets Main's globalAccuracy.
		health = Mathf.Clamp(health+num, 0, maxHealth);
		Main.instance.globalAccuracy = 0;
		if (health == 0) {
			Main.instance.initGameOver();
		}
		countTimer = 0;
	}

	void Update () {
		// The two increments advance countTimer by 0.15 per frame. Lerp clamps t at 1, so the bar
		// reaches the target within about 7 frames and stops updating after the 8th.
		if (countTimer <= 1.1f) {
			countTimer += 0.05f;
			displayHealth = Mathf.Lerp(initHealth, health, countTimer);
			// Width is proportional to the shown health. Half of maxHealth gives half the width
			// read from the inset in Start.
			healthBarRect.width = displayHealth*maxHealthWidth/maxHealth;
			healthBar.pixelInset = healthBarRect;
			countTimer += 0.1f;
		}
	}
}
