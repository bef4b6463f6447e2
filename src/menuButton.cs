using UnityEngine;

/// <summary>
/// Fires press once per tap on its texture. On phones this uses touches that begin over it;
/// elsewhere it uses a mouse click. press plays the button sound if sound effects are on, then
/// dispatches the object's name.
/// </summary>
public class menuButton : MonoBehaviour {
	public GUIText titleText;
	
	bool alreadyDown;
	
	void Update () {
		switch (Application.platform) {
			case RuntimePlatform.Android:
			case RuntimePlatform.IPhonePlayer:
				bool over = false;
				for(int i = 0; i < Input.touchCount; i++){
					Touch touch = Input.GetTouch(i);
					if(guiTexture.HitTest(touch.position)){
						over = true;
						// once per hold
						if(touch.phase == TouchPhase.Began && !alreadyDown){
							alreadyDown = true;
							press();
						}
					}
				}
				// The latch resets only once no touch is over the button, so a held finger cannot
				// press it again.
				if(!over)
					alreadyDown = false;
				break;
			default:
				if(guiTexture.HitTest(Input.mousePosition) && Input.GetMouseButtonDown(0))
					press();
				break;
		}
	}
	
	void press(){
		if(soundHandlerScript.Sfx && MainMenuScript.instance != null)
			MainMenuScript.instance.buttonSound.Play();
		// the language screen has the arrows
		if(initScript.instance != null)
			initScript.instance.scrollLanguange(gameObject.name);
		else
			MainMenuScript.instance.callFunction(gameObject.name);
	}
}
