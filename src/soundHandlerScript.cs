/*
 * Plays sound effects. Awake stores this object in the static instance for global use. Every play
 * method ends in playSound3D, which plays only while Sfx is on. The transition source starts only
 * with Sfx on, but stops either way.
 */
using UnityEngine;

public class soundHandlerScript : MonoBehaviour {
	public static soundHandlerScript instance;
	public static bool Music = true, Sfx = true;
	public AudioClip beep, spendSound, buySound;
	// By id: sfx.switchWeapon, body hit, kill, metal, ground or miss, whizz, enemy shot.
	public AudioClip[] clips;
	public AudioSource transition;
	
	void Awake(){
		instance = this;
	}
	
	public void playSound2D(AudioClip clip){
		playSound3D(transform.position, clip);
	}
	
	public void playSound3D(Vector3 pos, AudioClip clip){
		if(Sfx)AudioSource.PlayClipAtPoint(clip, pos);
	}
	
	public void playSound3DbyID(Vector3 pos, int id){
		playSound3D(pos, clips[id]);
	}
	
	public void initTransition(){
		if(Sfx)transition.Play();
	}
	
	public void endTransition(){
		transition.Stop();
	}
}
