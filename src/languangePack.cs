using UnityEngine;

public class languangePack : MonoBehaviour {
	public static languangePack _active;
	
	public string langPack;//the languange's own name
	public string random, shareText;
	public string sensitivityHigh, sensitivityLow, sensitivityNormal;
	public string hostageSaved, hostageKilled, civilianKilled;
	public Texture flag;
	public bool thaiFont;//takes textScaling.fontThai
	public string[] texts;//by text id
	
	public string getText(int id){
		// The id indexes texts directly; textScaling keeps 0 for code-set text.
		return texts[id];
	}
}
