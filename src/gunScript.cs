using UnityEngine;

public class gunScript : MonoBehaviour {
	/// <summary>
	/// Values for aimType.
	/// </summary>
	public const int IRON_SIGHT = 0, HOLOGRAPHIC = 1, GUN_SIGHT = 2;
	public static bool haveSuperSniper = true, haveSuperAssault = true, haveNormalAssault;
	
	// One field of view per zoom step; reloadTime and fireRate count frames.
	public float[] zoomMode;
	public int clip = 30;
	public int reloadTime = 90;
	public int fireRate = 3;
	public bool isAuto = true;
	public bool isSniper = true;
	public GameObject firePoint;
	public GameObject shellPoint;
	public float shakeX = 5;
	public float shakeY = 5;
	public int damage = 5;
	public int aimType;
	
	public AudioClip fireSound;
	public AudioClip startReloadSound;
	public AudioClip endReloadSound;
	public AudioClip zoomSound;
	
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
