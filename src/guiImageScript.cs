/*
 * Optionally rescales this GUITexture's inset once in Awake, before any Start runs.
 */
using UnityEngine;

public class guiImageScript : MonoBehaviour {
	public bool resize;
	
	void Awake () {
		if (resize) {
			GUITexture gui = GetComponent<GUITexture>();
			// Same 800×480 fit rule as the buttons, so resized images stay aligned with them.
			float scale = Mathf.Min(Screen.width/800f, Screen.height/480f);
			
			if (scale != 1f) {
				Rect rect = gui.pixelInset;
				rect.x *= scale;
				rect.y *= scale;
				rect.width *= scale;
				rect.height *= scale;
				gui.pixelInset = rect;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
