using UnityEngine;

public class waypoint : MonoBehaviour {
	// Frames a human waits here.
	public float waitTick = 100;
}
