/*
 * Runs a player bullet from firing to cleanup. Start sets its velocity and enables slow motion for
 * a zoomed sniper shot. Enemy triggers and collisions slow time and steer Main.instance.bulletCam.
 * The first impact spawns a hit effect and detaches the bullet camera, and Update removes the
 * bullet when life runs out.
 */
using UnityEngine;

public class bulletScript : MonoBehaviour
{
	bool canDestroy=true;
	bool canSwitchCam = true;
	/// <summary>
	/// Counted down by Time.timeScale each frame, so 150 lasts 150 frames at normal speed and 750
	/// at the 0.2 slow-motion scale; an impact cuts it to 30.
	/// </summary>
	float life=150;
	public ParticleSystem effect;
	public SphereCollider hit;
	const int HUMAN = 0;
	const int METAL = 1;
	const int GROUND = 2;
	bool canSlowmo;
	bool kill;
	bool doRotate;
	public GameObject obj;
	Vector3 rotSpeed;
	
	
	void Start(){
		Vector3 force = transform.forward*45;
		if(Main.instance.activeWeapon.isAuto){
			force+=new Vector3(Random.value-0.5f, Random.value-0.5f, Random.value-0.5f);
		}
		// Zoomed shots change further: sniper bullets spin, fly twice as fast and get a 0.2 hit
		// radius, while other weapons get extra scatter.
		if(Main.instance.zoom>0){
			//if current weapon is sniper
			canSlowmo = Main.instance.activeWeapon.isSniper;
			if(canSlowmo){
				doRotate = true;
				rotSpeed = new Vector3(0,0,-3-Random.value*40);
				force*=2;
				hit.radius = 0.2f;
			}
			else{
				force+=new Vector3(Random.value-0.5f, Random.value-0.5f, Random.value-0.5f);
			}
		}
		Main.instance.bulletFired++;
		rigidbody.velocity = force;
	}
	public void killTarget(){
		kill = true;
	}
	void OnTriggerStay(Collider col) {
		
	}
	
	void OnTriggerEnter(Collider col) {
		// Entering an enemy's trigger zone before impact starts slow motion at 0.2 and alerts that
		// human; leaving the zone restores speed 0.6.
		if(canSlowmo && canSwitchCam && Main.isAlive){
			switch(col.gameObject.tag){
			case "enemy":
				Time.timeScale = 0.2f;
				soundHandlerScript.instance.playSound3DbyID(transform.position, 5);
				Main.instance.updateGameSpeed(Time.timeScale);
				humanScript h = col.gameObject.GetComponent<humanScript>();
				if(h)h.setAlert(true);
			break;
			}
		}
	}
	void OnTriggerExit(Collider col) {
		if(canSlowmo && Main.isAlive && canSwitchCam){
			switch(col.gameObject.tag){
			case "enemy":
				Debug.Log("end slow");
				Main.instance.updateGameSpeed(0.6f);
			break;
			}
		}
	}
	
	void OnCollisionStay(Collision col) {
		
	}
	
	void OnCollisionEnter(Collision col) {
		switch(col.gameObject.tag){
		case "enemy":
			if(Main.isAlive && canSlowmo){
				// Stops the trigger callbacks from changing speed again and fixes the camera's
				// gaze on the contact point.
				canSwitchCam = false;
				Time.timeScale = 0.2f;
				Main.instance.updateGameSpeed(Time.timeScale);
				Main.instance.bulletCam.targetLook = null;
				Main.instance.bulletCam.lookPos = col.contacts[0].point;
			}
			destroy(HUMAN);
		break;
		case "metal":
			soundHandlerScript.instance.playSound3DbyID(transform.position, 3);
			destroy(METAL);
		break;
		case "ragdoll":
			soundHandlerScript.instance.playSound3DbyID(transform.position, 1);
			destroy(HUMAN);
		break;
		default:
			if(col.gameObject.name == "Terrain")
				soundHandlerScript.instance.playSound3DbyID(transform.position, 4);
			else
				soundHandlerScript.instance.playSound3DbyID(transform.position, 3);
			destroy(GROUND);
		break;
		}
	}
	void OnCollisionExit(Collision col) {
		
	}
	
	void destroy(int hitType){
		// canDestroy lets only the first impact spawn an effect or move the camera.
		if(canDestroy){
			ParticleSystem newP = (ParticleSystem)Instantiate(effect, transform.position, Quaternion.Inverse(transform.rotation));
			if(hitType==HUMAN){
				newP.startColor = Color.red;
				// Human hits place the hover point 4 units back and other hits 3 units back, each
				// one unit up.
				Main.instance.bulletCam.targetPos = transform.position - transform.forward*4 + Vector3.up;
			}else{
				Main.instance.bulletCam.targetPos = transform.position - transform.forward*3 + Vector3.up;
			}
			
			resetParent();
			GameObject.Destroy(newP.gameObject,0.5f);
			life = 30;
			canDestroy = false;
		}
	}
	
	void resetParent(){
		canSwitchCam = false;
		// Undoes camera state only while the bullet camera is still attached to this bullet;
		// clearing targetFollow switches bulletCam into its hover mode.
		if(Main.instance.bulletCam.transform.parent == gameObject.transform){
			//remove camera zoom
			Main.instance.bulletCam.cam.fieldOfView = 60;
			
			
			//reset camera
			Main.instance.cutSceneInterface.guiTexture.texture = Main.instance.cutSceneFrame;
			Main.instance.bulletCam.targetFollow=null;
			Main.instance.bulletCam.transform.parent = Main.instance.mainParent;
		}
	}
	
	void Update(){
		if(life<=0){
			resetParent();
			// A bullet that expires without killTarget having been called resets the kill streak.
			if(!kill){
				scoreCountScript.killStreak = 0;
			}
			
			Destroy(gameObject);
		}else{
			life-=Time.timeScale;
			
			if(doRotate){
				obj.transform.Rotate(rotSpeed*Time.timeScale);
			}
		}
	}
}
