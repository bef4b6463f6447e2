/*
 * Each frame, keeps this marker over the toLock target by projecting the target through the aim
 * camera. The pixel result is divided by the screen size to get the 0–1 coordinates GUI elements
 * use.
 */
using UnityEngine;

public class enemyPointerScript : MonoBehaviour {
	public Transform toLock;

	void Start () {
	
	}
	
	public void updatePosition () {
		if (toLock) {
			Vector3 pos = Main.instance.aimCam.WorldToScreenPoint(toLock.position);
			pos.x = pos.x/Screen.width;
			pos.y = pos.y/Screen.height;
			// A fixed z keeps the marker at a constant draw depth.
			pos.z = -1f;
			transform.position = pos;
		}
	}
	
	// Update is called once per frame
	void Update () {
		updatePosition();
	}
}
