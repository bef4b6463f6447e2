/*
 * Base for end-of-level screens. init arranges the share and upgrade buttons and swaps the in-game
 * and cutscene interfaces for this screen. getNextLevel shows an interstitial ad and closes both
 * this screen and the upgrade screen.
 */
using UnityEngine;

public class gameCompleteScript : MonoBehaviour {
	public GameObject upgradeScreen;
	
	private static Vector3 topPos = new Vector3(0.23f, 0.34f, 21);
	private static Vector3 bottomPos = new Vector3(0.23f, 0.2f, 21);
	
	void Start () {
	
	}
	
	public virtual void init () {
		if (!Main.instance.airstrikePressed && !initScript.deluxeMode) {
		}
		
		// On level 20 the share button takes the upper slot. On every other level the upgrade
		// button does.
		if (initScript.currentLevel == 20) {
			Main.instance.shareBut.transform.localPosition = topPos;
			Main.instance.upgradeBut.transform.localPosition = bottomPos;
		} else {
			Main.instance.shareBut.transform.localPosition = bottomPos;
			Main.instance.upgradeBut.transform.localPosition = topPos;
		}
		
		gameObject.SetActive(true);
		Main.instance.gameInterface.SetActive(false);
		Main.instance.cutSceneInterface.SetActive(false);
	}
	
	/// <summary>
	/// Subclasses override this and init, calling the base to keep the shared screen switching.
	/// </summary>
	public virtual void getNextLevel () {
		AVAdMobManager.Instance.ShowAbMobIntersitial();
		
		upgradeScreen.SetActive(false);
		gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
