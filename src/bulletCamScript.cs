/*
 * Moves a camera for bullet shots. While targetFollow is set, it pulls back and drops with a sine
 * wobble. Once targetFollow is cleared, it hovers at targetPos and resumes the game after a
 * countdown. It always looks at targetLook or lookPos and stays 0.3 above the terrain.
 */
using UnityEngine;

public class bulletCamScript : MonoBehaviour
{
	public GameObject targetLook;
	public GameObject targetFollow;
	public Vector3 lookPos;
	public Vector3 targetPos;
	public Camera cam;
	bool followBullet;
	public Vector3 shift=new Vector3();
	public Vector3 shiftResult = new Vector3();
	int activeTimer;
	
	void Start ()
	{
	
	}
	
	float dist, distTop;
	public void init(){
		dist  = 0.05f;
		distTop = 1.1f;
		transform.localPosition = Vector3.back*dist+Vector3.up*(distTop+0.03f)+shiftResult;
		Main.instance.updateGameSpeed(0.6f);
	}
	void LateUpdate(){
		
		
		shiftResult.x = Mathf.Sin(shift.x)*0.075f;
		shiftResult.y = Mathf.Sin(shift.y)*0.005f;
		shiftResult.z = Mathf.Sin(shift.z)*0.02f;
		
		if(targetFollow==null){
			
			// activeTimer counts down only while Main.state is 2, so the 30-frame hover pauses in
			// other states.
			if(activeTimer<=0){
				Main.instance.resumeGame();
			}else{
				if(Main.instance.state==2){
					activeTimer--;
				}
				shift.x+=0.01f;
				shift.y+=0.005f;
				shift.z+=0.006f;
				transform.position = targetPos+shiftResult;
			}
		}
		else{
			shift.x+=0.055f+(Random.value-0.5f)/100f;
			if(dist==0.5f){
				shift.y = Random.value;
			}
			shift.z+=0.14f+Random.value*0.1f;
			// Pull-back grows by 0.05 per frame up to 0.5, reached nine frames after init's 0.05,
			// while distTop shrinks by 8% each frame.
			dist = Mathf.Min(dist+0.05f, 0.5f);
			transform.localPosition = Vector3.back*dist+Vector3.up*(distTop+0.03f)+shiftResult;
			activeTimer = 30;
			distTop*=0.92f;
		}
		
		if(targetLook==null){
			transform.LookAt(lookPos);
		}
		else{
			transform.LookAt(targetLook.transform.position);
		}
		Vector3 pos = transform.position;
		pos.y = Mathf.Max(pos.y, Terrain.activeTerrain.SampleHeight(pos)+0.3f);
		transform.position = pos;
	}
}
