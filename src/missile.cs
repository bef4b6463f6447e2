using UnityEngine;

public class missile : MonoBehaviour {
	public Transform target;
	public float speed = 80;
	public float blastRadius = 6;
	private Vector3 point;
	private missionScript mission;
	
	void Start(){
		// The point is kept, so the target may die or move on the way.
		point = target.position;
		transform.LookAt(point);
		mission = Main.instance.activeMission;
	}
	
	void Update(){
		float step = speed*Time.deltaTime;
		if((point - transform.position).magnitude > step){
			transform.position += (point - transform.position).normalized*step;
			return;
		}
		transform.position = point;
		Destroy(gameObject);
		Destroy(Instantiate(Main.instance.explosion, point, Quaternion.identity), 2);
		if(mission != Main.instance.activeMission)return;
		foreach(humanScript h in mission.GetComponentsInChildren<humanScript>()){
			// Killing the last enemy switches the active mission: the rest of the old one is left alone.
			if(mission == Main.instance.activeMission && h.isAlive() && (h.transform.position - point).magnitude <= blastRadius){
				h.doDamage("airstrike", point, null);
			}
		}
	}
}
