/*
 * Takes screenshots with some objects briefly shown or hidden. Start records the notIncluded
 * objects that are active and the forceIncluded objects that are inactive. When a capture is
 * requested, LateUpdate flips these objects and takes the shot. The next frame's Update flips them
 * back.
 */
using UnityEngine;
using System.Collections.Generic;
public class ScreenShooter : MonoBehaviour
{
	List<GameObject> toggleList = new List<GameObject>();
	public bool pauseEditor;
	bool recoverState;
	public GameObject[] notIncluded;
	public GameObject[] forceIncluded;
	
	void Start(){
		for(int i=0; i<notIncluded.Length;i++){
			if(notIncluded[i].activeSelf){
				toggleList.Add(notIncluded[i]);
			}
		}
		for(int i=0; i<forceIncluded.Length;i++){
			if(!forceIncluded[i].activeSelf){
				toggleList.Add(forceIncluded[i]);
			}
		}
		
	}
	bool doCapture;
	public void capture(){
		doCapture = true;
	}
	void LateUpdate() {
	    if (doCapture) {
	        doCapture = false;
	        recoverState = true;
	        for(int i=0; i<toggleList.Count;i++){
	        	// Flipping rather than setting assumes the objects still have the states recorded
	        	// in Start.
	        	toggleList[i].SetActive(!toggleList[i].activeSelf);
	        }
			string filename = "screen_shoot_"+Random.value+".jpg";
      
        		Application.CaptureScreenshot (filename);
			
	    }
	}
	void Update(){
		if(recoverState){
			for(int i=0; i<toggleList.Count;i++){
	        	toggleList[i].SetActive(!toggleList[i].activeSelf);
	        }
			recoverState = false;
		}
	}
}
