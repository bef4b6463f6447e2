/*
 * Turns touch or tilt into the turn speeds on Main each frame. In swipe mode each frame's pointer
 * movement is scaled into speed, and a new hold begins at zero. In tilt mode the acceleration,
 * less the calibrated zero point and clamped, is scaled into speed.
 */
using UnityEngine;

public class joystickScript : MonoBehaviour {
	public static bool haveInit, isJoystick = true;
	// 0 normal, 1 high, 2 low
	public static float swipeSensitivity = 0;
	public static Vector2 zeroPoint;
	public static float limitX = 1, limitY = 1, normalizeX = 1, normalizeY = 1;
	public static int invertY = 1;
	public static float sensitivity = 1;
	public float swipeSpeed = 0.1f, tiltSpeed = 2;
	private Vector3 anchor;
	
	void Update(){
		if(isJoystick){
			// Unity also reports the first touch as the mouse.
			if(!Input.GetMouseButton(0) && Input.touchCount == 0){
				Main.addHoriSpeed = Main.addVertSpeed = 0;
				haveInit = false;
				return;
			}
			Vector3 pos = Input.mousePosition;
			if(haveInit){
				// Sensitivity 1 doubles the swipe speed and 2 halves it; for example, a 10-pixel
				// move gives 10 × 0.1 × 2 = 2.
				float factor = swipeSensitivity == 1 ? 2 : swipeSensitivity == 2 ? 0.5f : 1;
				Main.addHoriSpeed = (pos.x - anchor.x)*swipeSpeed*factor;
				Main.addVertSpeed = -(pos.y - anchor.y)*swipeSpeed*factor*invertY;
			}else{
				Main.addHoriSpeed = Main.addVertSpeed = 0;
				haveInit = true;
			}
			anchor = pos;
		}else{
			// As calibrationScript's result guide reads the tilt.
			Vector3 acc = Input.acceleration;
			// Clamping before normalizing caps the tilt, so the speed can never go past limit ×
			// normalize × tiltSpeed × sensitivity.
			float x = Mathf.Clamp(acc.x - zeroPoint.x, -limitX, limitX)*normalizeX;
			float y = Mathf.Clamp(acc.y - zeroPoint.y, -limitY, limitY)*normalizeY*invertY;
			Main.addHoriSpeed = x*tiltSpeed*sensitivity;
			Main.addVertSpeed = -y*tiltSpeed*sensitivity;
		}
	}
}
