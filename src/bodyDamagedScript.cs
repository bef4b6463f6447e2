using UnityEngine;

public class bodyDamagedScript : MonoBehaviour
{
	public Animator anim;
	public int deadState;
	// Use this for initialization
	void Start ()
	{
		// The dead state is sent to the animator once, at spawn.
		anim.SetInteger("deadState", deadState);
	}
	
	/// <summary>
	/// Called at the end of the death animation; the body stays for 2 more seconds.
	/// </summary>
	public void endDeadAnim(){
		Destroy(gameObject,2f);
	}
	// Update is called once per frame
	void Update ()
	{
		
	}
}
