using UnityEngine;

/// <summary>
/// Empty behaviour with no effect.
/// </summary>
public class ScreenDragScript : MonoBehaviour
{
	
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

}
