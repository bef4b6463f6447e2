/*
 * Flies an enemy shot in a straight line toward a point three units behind the aim camera plus a
 * random offset. On arrival it rolls whether the shot hurts the player.
 */
using UnityEngine;

	
public class bulletEnemyScript : MonoBehaviour
{
	static int shootNum=0;
	Vector3 init;
	Vector3 target;
	float distance;
	float currentDistance;
	bool canDamage=true;
	// Use this for initialization
	void Start ()
	{
		init = transform.position;
		shootNum++;
		target = Main.instance.aimCam.transform.position - Main.instance.aimCam.transform.forward*3;
		
		Vector3 randomPos = new Vector3(Random.value, Random.value, Random.value);
		// Negating the whole vector puts every offset component in 0..1 or every one in -1..0
		// together.
		if(Random.value<0.5)
			randomPos*=-1;
		
		soundHandlerScript.instance.playSound3DbyID(transform.position, 6);
		
		target+=randomPos;
		// Progress advances by Time.timeScale per frame, so at normal speed the flight lasts 1.2
		// frames per unit of path length.
		distance = (init-target).magnitude*1.2f;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(currentDistance>=distance){
			if(canDamage){
				if(Main.instance.state == 2){
					// Hit chance falls with range: distance 110 gives (0.75-0.25) = 0.5 times
					// globalAccuracy, 660 gives 0.15, and 825 or more gives no chance.
					if(Random.value<(0.75f-Mathf.Max(0.25f, distance/1100f))*Main.instance.globalAccuracy){
						Main.instance.healthBar.addHealth(-5);
						soundHandlerScript.instance.playSound3DbyID(Main.instance.aimCam.transform.position, 1);
						damageFrameScript.instance.showDamageFrame();
						Main.shakeX = (Random.value-0.5f)*10f;
						Main.shakeY = (Random.value-0.5f)*10f;
					}
					else{
						if(Random.value<0.5f){
							soundHandlerScript.instance.playSound3DbyID(Main.instance.aimCam.transform.position, 4);
						}
						else{
							soundHandlerScript.instance.playSound3DbyID(Main.instance.aimCam.transform.position, 5);
						}
					}
				}
			}
			Destroy(gameObject);
		}
		else{
			currentDistance+=Time.timeScale;
			transform.position = Vector3.Lerp(
				init,
				target,
				currentDistance/distance
			);
			// Once the player dies mid-flight, the shot can no longer do damage.
			if(!Main.isAlive){
				canDamage = false;
			}
		}
	}
}
