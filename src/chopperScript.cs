/*
 * Spins a chopper's blade every frame and bobs it up and down around its starting position,
 * playing its sound if effects are on; a chopper that isn't moving gets one fixed blade turn.
 */
using UnityEngine;

public class chopperScript : MonoBehaviour {
	public AudioSource sound;
	public GameObject blade;
	public bool isMoving=true;
	float shift;
	Vector3 pos;
	// Use this for initialization
	void Start () {
		if (isMoving) {
			// The bob is measured from this saved position, so the height stays within 0.3 units
			// of it.
			pos = transform.position;
		if(soundHandlerScript.Sfx)
			sound.Play();
		} else blade.transform.Rotate(Vector3.forward * 40);
	}
	
	// Update is called once per frame
	void Update () {
		if (isMoving) {
			blade.transform.Rotate(Vector3.forward * 40 * Time.timeScale);
			Vector3 chopPos = pos;
			chopPos.y = chopPos.y + Mathf.Sin(shift) * 0.3f;
			transform.position = chopPos;
			// Scaled by timeScale, so a timeScale of zero freezes both the bob and the blade.
			shift += 0.02f * Time.timeScale;
		}
	}
}
