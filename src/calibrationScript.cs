/*
 * Runs a tilt-calibration screen driven by the device accelerometer. After startCalibrate, Update
 * moves a guide marker with the raw tilt and counts up while the device is held steady and not
 * tipped past 0.8 on either axis. At 100 it calls confirmCalibrate, which stores the current
 * reading as joystickScript's zero point and calls init. init derives the clamp limits and scale
 * factors, and from then on Update shows the calibrated, normalized input around that zero. The
 * sensitivity and invert toggles write straight into joystickScript's static settings and refresh
 * their labels.
 */
using UnityEngine;

public class calibrationScript : MonoBehaviour {
	public GUITexture calibratePanel;
	public GUITexture calibrateGuide;
	public GUITexture calibrateResult;
	public GUITexture calibrateResultGuide;
	public GameObject confirmButton;
	public GameObject greenButton;
	public GameObject recalibrateButton;
	public GUIText instructionText;
	public GUIText invertText;
	public GUIText debugText;
	public GUIText sensitivityText;
	public Texture normalTexture;
	public Texture greenTexture;
	public GUITexture backTexture;

	/// <summary>
	/// Panel centre in screen space, the origin for every marker position below.
	/// </summary>
	Vector2 zeroPoint;
	Vector3 prevPos;
	
	bool startCalibrating = true;
	/// <summary>
	/// dx and dy scale raw acceleration (about -1..1) into a panel offset. dx2 and dy2 scale the
	/// already normalized result into a smaller offset around the stored zero marker.
	/// </summary>
	float dx = 0.17f;
	float dy = 0.33f;
	
	float dx2 = 0.0625f;
	float dy2 = 0.104f;
	
	float maxX;
	float maxY;
	float normalizeX;
	float normalizeY;
	
	/// <summary>
	/// Steadiness progress shown as a percentage; it climbs by 2 per steady frame, so 50 steady
	/// frames in a row confirm.
	/// </summary>
	int calibrateTimer;
	
	void Start () {
	}
	
	public void init () {
		Vector3 pos, resultPos, resultGuidePos;
		pos = calibratePanel.transform.position;
		zeroPoint.x = pos.x;
		zeroPoint.y = pos.y;
		
		// The limit is the distance from the zero point to the nearer end of the -1..1 range, so
		// input can swing equally both ways. For zero x = 0.3 it is min(0.7, 1.3) = 0.7 and
		// normalizeX = 1/0.7 ≈ 1.43. When reached from Update, the zero is within ±0.8, so each
		// limit is at least 0.2.
		joystickScript.limitX = maxX = Mathf.Min(Mathf.Abs(1 - joystickScript.zeroPoint.x),
				Mathf.Abs(1 + joystickScript.zeroPoint.x));
		joystickScript.limitY = maxY = Mathf.Min(Mathf.Abs(1 - joystickScript.zeroPoint.y),
				Mathf.Abs(1 + joystickScript.zeroPoint.y));
		joystickScript.normalizeX = normalizeX = 1/maxX;
		joystickScript.normalizeY = normalizeY = 1/maxY;
		
		instructionText.text = string.Empty;
		
		gameObject.SetActive(true);
		
		pos = calibrateGuide.transform.position;
		resultPos = calibrateResult.transform.position;
		resultGuidePos = calibrateResultGuide.transform.position;
		
		// The guide and both result markers are placed at the stored zero point, using the same
		// raw-tilt scale as the guide during calibration.
		pos.x = resultPos.x = resultGuidePos.x = zeroPoint.x + joystickScript.zeroPoint.x*dx;
		pos.y = resultPos.y = resultGuidePos.y = zeroPoint.y + joystickScript.zeroPoint.y*dy;
		calibrateGuide.transform.position = pos;
		calibrateResult.transform.position = resultPos;
		calibrateResultGuide.transform.position = resultGuidePos;
		
		confirmButton.SetActive(false);
		recalibrateButton.SetActive(true);
		greenButton.SetActive(true);
		
		calibrateTimer = 0;
		startCalibrating = false;
		
		instructionText.text = string.Empty;
		backTexture.texture = normalTexture;
		
		updateInvert();
		updateSensitivity();
	}
	
	/// <summary>
	/// Hides the result markers so only the live guide is shown while Update counts steady frames.
	/// </summary>
	public void startCalibrate () {
		startCalibrating = true;
		calibrateResult.gameObject.SetActive(false);
		calibrateResultGuide.gameObject.SetActive(false);
		greenButton.SetActive(false);
		recalibrateButton.SetActive(false);
	}
	
	void updateSensitivity () {
		if (joystickScript.sensitivity == 1f) {
			sensitivityText.text = languangePack._active.getText(95);
		} else if (joystickScript.sensitivity == 0.5f) {
			sensitivityText.text = languangePack._active.getText(96);
		} else {
			sensitivityText.text = languangePack._active.getText(94);
		}
	}
	
	/// <summary>
	/// Cycles the sensitivity 0.5 → 1 → 2 → 0.5. Any value other than 1 or 0.5 is treated as the
	/// top step.
	/// </summary>
	public void toggleSensitivity () {
		if (joystickScript.sensitivity == 1f) {
			joystickScript.sensitivity = 2f;
		} else if (joystickScript.sensitivity == 0.5f) {
			joystickScript.sensitivity = 1f;
		} else {
			joystickScript.sensitivity = 0.5f;
		}
		updateSensitivity();
	}
	
	public void toggleInvert () {
		// invertY is kept at ±1, so multiplying by -1 flips it. Only -1 shows ON.
		joystickScript.invertY *= -1;
		updateInvert();
	}
	
	void updateInvert () {
		if (joystickScript.invertY == -1f) {
			invertText.text = languangePack._active.getText(90) + ": ON";
		} else {
			invertText.text = languangePack._active.getText(90) + ": OFF";
		}
	}
	
	/// <summary>
	/// The new zero is read before init, so the limits it computes come from the new zero point.
	/// </summary>
	public void confirmCalibrate () {
		Vector3 acc = Input.acceleration;
		
		joystickScript.zeroPoint.x = acc.x;
		joystickScript.zeroPoint.y = acc.y;
		init();
		greenButton.SetActive(false);
		confirmButton.SetActive(false);
		recalibrateButton.SetActive(true);
		
		backTexture.texture = greenTexture;
		instructionText.text = languangePack._active.getText(91);
	}
	
	void Update () {
		Vector3 acc = Input.acceleration;
		debugText.text = acc.ToString();
		
		if (startCalibrating) {
			Vector3 pos = calibrateGuide.transform.position;
			
			// A strong tilt on either axis shows a direction-specific message and restarts the
			// count, so calibration can only finish near level.
			if (Mathf.Abs(acc.x) > 0.8f || Mathf.Abs(acc.y) > 0.8f) {
				if (acc.x > 0.8f) {
					instructionText.text = languangePack._active.getText(86);
				} else if (acc.x < -0.8f) {
					instructionText.text = languangePack._active.getText(87);
				} else if (acc.y < -0.8f) {
					instructionText.text = languangePack._active.getText(88);
				} else if (acc.y > 0.8f) {
					instructionText.text = languangePack._active.getText(89);
				}
				calibrateTimer = 0;
			} else if ((acc - prevPos).magnitude < 0.05f) {
				calibrateTimer += 2;
				instructionText.text = languangePack._active.getText(72) + "... " + calibrateTimer + "%";
			} else {
				calibrateTimer = 0;
			}
			
			pos.x = zeroPoint.x +acc.x*dx;
			pos.y = zeroPoint.y +acc.y*dy;
			calibrateGuide.transform.position = pos;
			
			// An exact comparison works because the timer only moves in steps of 2 from 0.
			if (calibrateTimer == 100) {
				confirmCalibrate();
			}
		} else {
			Vector3 pos = calibrateResultGuide.transform.position;
			// The offset from the zero is clamped to the limit and scaled to -1..1. With zero x =
			// 0.3 and acc.x = 0.65, the offset 0.35 gives 0.35 × 1.43 = 0.5, so the marker sits
			// 0.5 × dx2 right of the zero marker.
			acc.x = Mathf.Clamp(acc.x-joystickScript.zeroPoint.x, -maxX, maxX)*normalizeX;
			acc.y = Mathf.Clamp(acc.y-joystickScript.zeroPoint.y, -maxY, maxY)*normalizeY*joystickScript.invertY;
			
			pos.x = zeroPoint.x + joystickScript.zeroPoint.x*dx + acc.x*dx2;
			pos.y = zeroPoint.y + joystickScript.zeroPoint.y*dy + acc.y*dy2;
			calibrateResultGuide.transform.position = pos;
		}
		// In the calibrated branch this stores the normalized value, not the raw reading.
		prevPos = acc;
	}
}
