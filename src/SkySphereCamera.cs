/*
 * Turns a second camera to match the main camera's rotation each frame, copying rotation only, and
 * exposes the running instance through the static m_Camera once Start has run.
 */
using UnityEngine;

public class SkySphereCamera : MonoBehaviour
{
	public Camera MasterCamera;
	public Camera SlaveCamera;

	public static SkySphereCamera m_Camera;
	private Transform m_MasterCameraTransform;
	private Transform m_SlaveCameraTransform;
	
	public Material GothamMat;
	public Material GorillaMat;
	public Material WayneMat;
	
	public ParticleSystem rain;

	public bool InGame = false;

	void Start()
	{
		m_MasterCameraTransform = MasterCamera.transform;
		m_SlaveCameraTransform = SlaveCamera.transform;
		
		m_Camera = this;
	}
	
	void Update()
	{
		m_SlaveCameraTransform.rotation = m_MasterCameraTransform.rotation;
	}
	
	public static void SetArea(){
	}

}
