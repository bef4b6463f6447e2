using UnityEngine;

public class blinkingGui : MonoBehaviour
{
	public Texture[] frames;
	public float delay;
	GUITexture gui;
	float timer;
	int frameNum;
	// Use this for initialization
	void Start ()
	{
		gui = GetComponent<GUITexture>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// frames must not be empty.
		if(timer>delay){
			frameNum = (frameNum+1)%(frames.Length);
			gui.texture = frames[frameNum];
			timer=0;
		}else{
			timer+=Time.deltaTime;
		}
	}
}
