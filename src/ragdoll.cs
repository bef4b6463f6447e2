/*
 * Replaces a human with a ragdoll. init copies each of the human's bone poses onto the matching
 * ragdoll bone, takes over the human's mesh and texture, and then pushes the part that was hit
 * away from the aim camera.
 */
using UnityEngine;

public class ragdoll : MonoBehaviour {
	public GameObject mainRoot,leftHip,leftLeg,leftShoulder,leftArm,rightHip,rightLeg,rightShoulder,rightArm,spine,head;
	public SkinnedMeshRenderer skin;
	public float force = 15;
	
	public void init(string bodyPart, humanScript human){
		// Parents before children, so a child's pose is not moved again by its parent.
		GameObject[] bones = {mainRoot,spine,head,leftHip,leftLeg,rightHip,rightLeg,leftShoulder,leftArm,rightShoulder,rightArm};
		GameObject[] pose = {human.mainRoot,human.spine,human.head,human.leftHip,human.leftLeg,human.rightHip,human.rightLeg,
			human.leftShoulder,human.leftArm,human.rightShoulder,human.rightArm};
		for(int i = 0; i < bones.Length; i++){
			bones[i].transform.position = pose[i].transform.position;
			bones[i].transform.rotation = pose[i].transform.rotation;
		}
		skin.sharedMesh = human.GetComponent<SkinnedMeshRenderer>().sharedMesh;
		skin.material.mainTexture = human.renderer.material.mainTexture;
		
		// GetComponentsInChildren includes this object itself. If no part has the name, the root
		// gets the push; if several do, the last one found wins.
		GameObject hit = mainRoot;
		foreach(Transform t in GetComponentsInChildren<Transform>()){
			if(t.name == bodyPart)hit = t.gameObject;
		}
		// The speed is force along the line from the camera to the bone, so with force 15 the part
		// flies off at 15 units a second; a part without a Rigidbody gets no push.
		if(hit.rigidbody)hit.rigidbody.velocity = (hit.transform.position - Main.instance.aimCam.transform.position).normalized*force;
	}
}
