using UnityEngine;

public class missionScript : MonoBehaviour {
	public GameObject sniperPosition;
	// Counted by humanScript as its humans start and die.
	public int enemyNum, enemyNumMax, hostageNum, hostageNumMax, civilianNum, civilianNumMax;
}
