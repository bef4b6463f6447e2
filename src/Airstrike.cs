/*
 * Flies straight ahead and is destroyed after life seconds. Once launchTime runs out, it sends one
 * missile toward each living enemy (AI 0) in the active mission; the launched flag makes this
 * happen only once.
 */
using UnityEngine;

public class Airstrike : MonoBehaviour {
	public float speed = 60;
	public float launchTime = 1;
	public float life = 5;
	private bool launched;
	
	void Start(){
		Destroy(gameObject, life);
	}
	
	void Update(){
		transform.position += transform.forward*speed*Time.deltaTime;
		launchTime -= Time.deltaTime;
		if(launched || launchTime > 0)return;
		launched = true;
		foreach(humanScript h in Main.instance.activeMission.GetComponentsInChildren<humanScript>()){
			if(h.AI == 0 && h.isAlive()){
				missile m = (missile)Instantiate(Main.instance.Missile, transform.position, transform.rotation);
				m.target = h.transform;
			}
		}
	}
}
