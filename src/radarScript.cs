/*
 * Keeps one blip per registered human. register clones the blip template under this object and
 * keeps the clone at the same index as its human in a parallel list. Update drops both entries
 * once the human is gone or dead, and places the rest by their offset from the aim camera.
 */
using System.Collections.Generic;
using UnityEngine;

public class radarScript : MonoBehaviour {
	public GUITexture blip;
	public Texture enemyBlip, otherBlip;
	public float range = 100;
	public float size = 0.1f;
	private List<humanScript> humans = new List<humanScript>();
	private List<GUITexture> blips = new List<GUITexture>();
	
	public void register(humanScript human){
		GUITexture b = (GUITexture)Instantiate(blip);
		b.gameObject.name = "blip";
		b.transform.parent = transform;
		b.texture = human.AI == 0 ? enemyBlip : otherBlip;
		humans.Add(human);
		blips.Add(b);
		Update();
	}
	
	void Update(){
		Transform cam = Main.instance.aimCam.transform;
		// Walks backwards so RemoveAt does not shift entries still to be visited.
		for(int i = humans.Count-1; i >= 0; i--){
			if(humans[i] == null || !humans[i].isAlive()){
				Destroy(blips[i].gameObject);
				humans.RemoveAt(i);
				blips.RemoveAt(i);
				continue;
			}
			// Seen from above with the camera's heading pointing up.
			Vector3 rel = Quaternion.Euler(0, -cam.rotation.eulerAngles.y, 0)*(humans[i].transform.position - cam.position);
			// With range 100 and size 0.1, a human 50 units straight ahead lands 0.05 above the
			// radar's centre; anyone past range is pinned to the rim at 0.1.
			Vector3 pos = new Vector3(rel.x, rel.z, 0)/range*size;
			if(pos.magnitude > size)pos = pos.normalized*size;
			blips[i].transform.position = transform.position + pos;
		}
	}
}
