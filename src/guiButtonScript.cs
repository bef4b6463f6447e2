/*
 * Turns a GUITexture into a button that reports presses and releases to Main by this object's
 * name. On touch devices it follows the first touch over the button and sends touchBegan once per
 * hold. A press is only accepted after tapDelay frames have passed since the last contact, and
 * touchEnd is sent when the touch ends or leaves the button. Other platforms use the left mouse
 * button over the button.
 */
using UnityEngine;

public class guiButtonScript : MonoBehaviour {
	Main main;
	
	public int tapDelay;
	int delay;
	
	bool alreadyDown;
	
	GUITexture gui;
	public bool doScale = true;
	
	void Start () {
		main = Main.instance;
		gui = GetComponent<GUITexture>();	
		if (doScale) {
			// Scales the inset against an 800×480 layout, keeping the aspect. A 1280×720 screen
			// gives min(1.6, 1.5) = 1.5.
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
		// Counts frames since the button was last touched; the Began/Moved case resets it to
		// tapDelay.
		delay--;
		switch (Application.platform) {
			case RuntimePlatform.Android:
			case RuntimePlatform.IPhonePlayer:
				int touchIndex = Input.touchCount;
				bool delayed = false;
				
				if (touchIndex > 0) {
					// Touches are scanned from the last one down, and the first touch over the
					// button stops the scan.
					while (touchIndex > 0) {
						touchIndex --;
						Touch touch = Input.GetTouch(touchIndex);
						
						if (gui.HitTest(touch.position)) {
							touchIndex = 0;
							switch (touch.phase) {
								case TouchPhase.Began:
								case TouchPhase.Moved: 									
									// Moved counts as a press too, so sliding onto the button
									// triggers it. alreadyDown keeps a held touch from firing
									// again.
									if (delay<= 0 && !alreadyDown) {
										main.touchBegan(transform.name);
									}
									
									delayed = true;
									alreadyDown = true;
									
									delay = tapDelay;
									
									touchIndex = 0;
									break;
									
								case TouchPhase.Canceled:
								case TouchPhase.Ended:
									alreadyDown = false;
									main.touchEnd(transform.name);
									break;	
						
							}
						}
						
					}
					// If a touch exists but none is over the button this frame, a held press is
					// released: the finger slid off.
					if (delay > 0 && !delayed) {
						if (alreadyDown) {
							main.touchEnd(transform.name);
							alreadyDown = false;
						}
					}
				} else {
					// With no touches at all, any held press is released.
					if (alreadyDown) {
						main.touchEnd(transform.name);
						alreadyDown = false;
					}
				}
				break;
			
			default:
				// The mouse path sends press and release only while the cursor is over the button,
				// with no delay.
				if (gui.HitTest(Input.mousePosition)) {
					if (Input.GetMouseButtonDown(0)) {
						main.touchBegan(transform.name);
					} else if (Input.GetMouseButtonUp(0)) {
						main.touchEnd(transform.name);
					}
				}
			break;
		}
	}
}
