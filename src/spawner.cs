/*
 * activate switches on all reinforcements once; later calls do nothing.
 */
using UnityEngine;

public class spawner : MonoBehaviour {
	public GameObject[] reinforcements;
	private bool activated;
	
	public void activate(){
		if(activated)return;
		activated = true;
		foreach(GameObject r in reinforcements)r.SetActive(true);
	}
}
