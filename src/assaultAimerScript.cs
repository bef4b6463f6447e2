/*
 * Places four crosshair pieces at 0.02 plus spread from the centre, then shrinks spread by 10%
 * each frame, so a spread of 0.1 becomes 0.09.
 */
using UnityEngine;

public class assaultAimerScript : MonoBehaviour
{
	public GameObject top;
	public GameObject bottom;
	public GameObject left;
	public GameObject right;
	
	public static float spread = 0;
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		float space =0.02f+spread;
		top.transform.localPosition = new Vector3(0, space, 2);
		bottom.transform.localPosition = new Vector3(0, -space, 2);
		left.transform.localPosition = new Vector3(-space, 0, 2);
		right.transform.localPosition = new Vector3(space, 0, 2);
		spread *= 0.9f;
	}
}
