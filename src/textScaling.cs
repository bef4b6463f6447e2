/*
 * Sets the GUIText from the active language pack by defaultID. It uses the Thai font when swapping
 * is allowed and the pack asks for it, and the default font otherwise; Start skips all this while
 * no pack is active.
 */
using UnityEngine;

public class textScaling : MonoBehaviour {
	public static Font fontDefault, fontThai;
	public static bool swapAble;
	
	public int defaultID;//0: the code sets the text
	
	void Start () {
		if(languangePack._active != null)
			updateText();
	}
	
	public void updateText(){
		if(defaultID != 0)
			guiText.text = languangePack._active.getText(defaultID);
		updateFont();
	}
	
	public void updateFont(){
		if(swapAble && languangePack._active.thaiFont)
			guiText.font = fontThai;
		else
			guiText.font = fontDefault;
	}
}
