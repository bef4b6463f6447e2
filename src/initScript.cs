/*
 * Title-screen controller. It loads saved progress and settings from PlayerPrefs into static
 * fields that other scripts read, then shows the chosen language and starts the ads. Awake
 * publishes fonts and the instance before Start runs. saveData writes the same statics back.
 * purchase maps an item index to a gem-granting callback for the in-app purchase service. Update
 * watches the next button through touches on iPhone and Android and the mouse elsewhere, and loads
 * scene 1 on a release or a click.
 */
using UnityEngine;

public class initScript : MonoBehaviour {
	/// <summary>
	/// Achievement identifier constants, grouped by goal: tutorial, levels reached, kill streaks,
	/// hits by body part, dog tags collected and kill distance.
	/// </summary>
	public const string COMPLETE_TUTORIAL = "<achievement-id-complete-tutorial>";
	
	public const string COMPLETE_10_LEVEL = "<achievement-id-complete-10-level>";
	public const string COMPLETE_25_LEVEL = "<achievement-id-complete-25-level>";
	public const string COMPLETE_50_LEVEL = "<achievement-id-complete-50-level>";
	
	public const string KILL_STREAK_5 = "<achievement-id-kill-streak-5>";
	public const string KILL_STREAK_10 = "<achievement-id-kill-streak-10>";
	public const string KILL_STREAK_25 = "<achievement-id-kill-streak-25>";
	public const string KILL_HEAD_10 = "<achievement-id-kill-head-10>";
	public const string KILL_HEAD_100 = "<achievement-id-kill-head-100>";
	public const string KILL_BODY_10 = "<achievement-id-kill-body-10>";
	public const string KILL_BODY_100 = "<achievement-id-kill-body-100>";
	public const string KILL_LEG_10 = "<achievement-id-kill-leg-10>";
	public const string KILL_LEG_100 = "<achievement-id-kill-leg-100>";
	public const string KILL_ARM_10 = "<achievement-id-kill-arm-10>";
	public const string KILL_ARM_100 = "<achievement-id-kill-arm-100>";
	
	public const string COLLECT_100_DOGTAGS = "<achievement-id-collect-100-dogtags>";
	public const string COLLECT_500_DOGTAGS = "<achievement-id-collect-500-dogtags>";
	public const string COLLECT_1000_DOGTAGS = "<achievement-id-collect-1000-dogtags>";
	
	public const string KILL_50M = "<achievement-id-kill-50m>";
	public const string KILL_80M = "<achievement-id-kill-80m>";
	public const string KILL_100M = "<achievement-id-kill-100m>";
	
	public const string TEXT_LINK = "https://play.google.com/store/apps/details?id=com.example.sniper";
	
	 /// <summary>
	 /// Item indices used by purchase, both to index AVAppConstants.InAppPurchases and to choose
	 /// the gem callback; any other index gets the GOLD20 callback.
	 /// </summary>
	 public static int GOLD20 = 0;
	 public static int GOLD50 = 1;
	 public static int GOLD200 = 2;
	
	/// <summary>
	/// Loaded as true only when the stored flag equals 1.
	/// </summary>
	public static bool simpleMode = false;
	public static bool deluxeMode = false;
	
	public static initScript instance;
	
	public static int currentLevel;//current level
	/// <summary>
	/// loadData clamps maxLevel to at least 1, even when nothing has been saved yet.
	/// </summary>
	public static int maxLevel = 1; // max level the player reach
	
	public static float bestRecord = 0;
	
	/// <summary>
	/// The gem balance; loadData resets it to 5 when no save exists.
	/// </summary>
	public static int gem = 5;
	
	public static int activeLangID = 0;
	public static int score =0;
	
	public static int headShot  =0;
	public static int bodyShot  =0;
	public static int legShot  =0;
	public static int armShot  =0;
	
	
	public languangePack[] languanges;
	
	public textScaling langText;
	public textScaling nextText;

	public GUITexture nextBut;
	public GUITexture flag;

	public textScaling currentLanguange;

	public Font fontDefault;
	public Font fontThai;
	
	
	/// <summary>
	/// Pressed and idle looks for the next button; Update restores the idle look at the start of
	/// each touch frame.
	/// </summary>
	private Vector3 normalScale = new Vector3(0,0,1);
	private Vector3 overScale = new Vector3(-0.01f,-0.01f,1);
	private Color colorSelect = new Color(0.3f,0.4f,0.6f);
	private Color colorDefault;
	
	// Use this for initialization
	void Start () {
		nextBut.transform.localScale = normalScale;
		// The inspector color is captured before any press changes it.
		colorDefault = nextBut.color;
		
		// Must run before updateLanguange, because it supplies activeLangID.
		loadData();

		//adjust matrix
		float widthMulti = Screen.width/ 800f;
		float heightMulti = Screen.height/ 450f;
		
		GUI.matrix = Matrix4x4.TRS(new Vector3( 0, 0, 0), Quaternion.identity, new Vector3( widthMulti, heightMulti, 1));
		// The stored language index must be within the languanges array.
		updateLanguange(languanges[activeLangID]);

		Debug.Log("deluxe: " + deluxeMode);

		AVAdMobManager.Instance.CreateAdMobInterstitials();
		AVAdMobManager.Instance.ShowBanner();

		sendAnalytics("languange");
		
		AVHouseAdManager.Manager.GetXMLFromServer(true);
	}
	
	void Awake()
	{
		// Runs before any Start, so text scripts find the fonts and the instance already set.
		textScaling.fontDefault = fontDefault;
		textScaling.fontThai = fontThai;
		textScaling.swapAble = true;
		instance = this;
	}
	
	
	
	
	//Money counter
	static void gold20Bought(){
		Debug.Log("gem +20");
		gem += 20;
		updateGemDisplay();
	}
	
	static void gold50Bought(){
		Debug.Log("gem +60");
		gem += 60;
		updateGemDisplay();
	}
	
	static void gold200Bought(){
		Debug.Log("gem +300");
		gem += 300;
		updateGemDisplay();
	}
	
	/// <summary>
	/// Updates the gem text on the in-game screen and the main menu; either may be absent.
	/// </summary>
	static void updateGemDisplay()
	{
		if(Main.instance!=null){
			Main.instance.gemTxt.text = gem.ToString();
		}
		if(MainMenuScript.instance != null)
			MainMenuScript.instance.gemNum.text = gem.ToString();
	}
	
	public static void sendAnalytics(string page)
	{

	}

	/// <summary>
	/// Missing PlayerPrefs keys read as 0, so an empty save gives false flags and zero stats.
	/// joystickDefault is written as 1 by saveData, so it marks that a save exists. Only then are
	/// the joystick and rate-box settings read. Otherwise gems reset to 5 and the menu is flagged
	/// as first time.
	/// </summary>
	public static void loadData()
	{
		int simpleInt 		= PlayerPrefs.GetInt("simpleMode");
		int deluxeInt 		= PlayerPrefs.GetInt("deluxeMode");
		int superSniperInt 	= PlayerPrefs.GetInt("superSniper");
		int normalAssaultInt= PlayerPrefs.GetInt("normalAssault");
		int superAssaultInt = PlayerPrefs.GetInt("superAssault");
		
		simpleMode 				= simpleInt == 1;
		deluxeMode 				= deluxeInt == 1;
		gunScript.haveSuperSniper 	= superSniperInt == 1;
		gunScript.haveNormalAssault = normalAssaultInt == 1;
		gunScript.haveSuperAssault 	= superAssaultInt == 1;
		//save
		maxLevel 		= Mathf.Max (1,PlayerPrefs.GetInt("maxLevel")); 	
		currentLevel 	= PlayerPrefs.GetInt("currentLevel");
		bestRecord 		= PlayerPrefs.GetFloat("bestRecord");
		activeLangID 	= PlayerPrefs.GetInt("activeLangID");
		
		gem 		= PlayerPrefs.GetInt("gem");
		score 		= PlayerPrefs.GetInt("score");
		headShot 	= PlayerPrefs.GetInt("headShot");
		bodyShot 	= PlayerPrefs.GetInt("bodyShot");
		armShot 	= PlayerPrefs.GetInt("armShot");
		legShot 	= PlayerPrefs.GetInt("legShot");
		
		int joystickDefault = PlayerPrefs.GetInt("joystickDefault");
		if(joystickDefault == 1){
			
			joystickScript.zeroPoint.x 		= PlayerPrefs.GetFloat("joystickZeroX");
			joystickScript.zeroPoint.y 		= PlayerPrefs.GetFloat("joystickZeroY");
			joystickScript.limitX 			= PlayerPrefs.GetFloat("limitX");
			joystickScript.limitY 			= PlayerPrefs.GetFloat("limitY");
			joystickScript.normalizeX 		= PlayerPrefs.GetFloat("normalizeX");
			joystickScript.normalizeY 		= PlayerPrefs.GetFloat("normalizeY");
			
			joystickScript.invertY 			= PlayerPrefs.GetInt("invertY");
			joystickScript.sensitivity 		= PlayerPrefs.GetFloat("sensitivity");
			
			joystickScript.isJoystick 		= PlayerPrefs.GetInt("joystickMode") == 1;
			joystickScript.swipeSensitivity 		= PlayerPrefs.GetFloat("swipe_sensitivity");
			MainMenuScript.firstTime = false;
			
			
			int showRate =  PlayerPrefs.GetInt("show rate box");
			rateBoxHandler.needRate = showRate==1;
		}else{
			gem = 5;
			MainMenuScript.firstTime = true;
		}
		
	}
	
	/// <summary>
	/// Mode and weapon flags are written only when true, so a stored 1 is never cleared here. Every
	/// other value is overwritten, and the joystickDefault marker lets the next loadData read the
	/// joystick settings.
	/// </summary>
	public static void saveData(){
		
		if(simpleMode){
			PlayerPrefs.SetInt("simpleMode", 1);
		}
		
		if(deluxeMode){
			PlayerPrefs.SetInt("deluxeMode", 1);
		}
		
		if(gunScript.haveSuperSniper ){
			PlayerPrefs.SetInt("superSniper", 1);
		}
		
		if(gunScript.haveNormalAssault ){
			PlayerPrefs.SetInt("normalAssault", 1);
		}
		
		if(gunScript.haveSuperAssault ){
			PlayerPrefs.SetInt("superAssault", 1);
		}
		
		
		if(joystickScript.isJoystick){
			PlayerPrefs.SetInt("joystickMode", 1);
		}else{
			PlayerPrefs.SetInt("joystickMode",0);
		}
		
		if(rateBoxHandler.needRate){
			PlayerPrefs.SetInt("show rate box", 1);
		}else{
			PlayerPrefs.SetInt("show rate box", 0);
		}
		
		PlayerPrefs.SetInt("activeLangID",activeLangID);
		
		PlayerPrefs.SetInt("maxLevel",maxLevel);
		PlayerPrefs.SetInt("currentLevel",currentLevel);
		PlayerPrefs.SetFloat("bestRecord",bestRecord);
		PlayerPrefs.SetInt("gem",gem);
			
		PlayerPrefs.SetInt("joystickDefault",1);
		
		PlayerPrefs.SetInt("score",score );
		PlayerPrefs.SetInt("headShot",headShot );
		PlayerPrefs.SetInt("bodyShot",bodyShot );
		PlayerPrefs.SetInt("armShot",armShot );
		PlayerPrefs.SetInt("legShot",legShot );
			
		PlayerPrefs.SetFloat("joystickZeroX", joystickScript.zeroPoint.x);
		PlayerPrefs.SetFloat("joystickZeroY", joystickScript.zeroPoint.y);
		PlayerPrefs.SetFloat("limitX", joystickScript.limitX);
		PlayerPrefs.SetFloat("limitY", joystickScript.limitY);
		PlayerPrefs.SetFloat("normalizeX", joystickScript.normalizeX);
		PlayerPrefs.SetFloat("normalizeY", joystickScript.normalizeY);
		
		PlayerPrefs.SetInt("invertY", joystickScript.invertY);
		PlayerPrefs.SetFloat("sensitivity", joystickScript.sensitivity);
		PlayerPrefs.SetFloat("swipe_sensitivity", joystickScript.swipeSensitivity);
		
		// Flushes the values to storage immediately.
		PlayerPrefs.Save();
		
	}
	
	public void updateLanguange(languangePack lang){
		//change text.
		languangePack._active = lang;
		
		langText.updateFont();
		nextText.updateFont();
		
		langText.updateText();
		nextText.updateText();
		
		flag.texture = lang.flag;

		currentLanguange.updateFont();
		currentLanguange.guiText.text = lang.langPack;
	}
	
	/// <summary>
	/// "arrow_left" steps back and wraps to the last entry; any other id steps forward with
	/// wraparound. With 3 languages, left from 0 gives 2 and right from 2 gives 0.
	/// </summary>
	public void scrollLanguange(string id){
		if(id == "arrow_left"){
			activeLangID --;
			if(activeLangID<0){
				activeLangID = languanges.Length-1;
			}
		}else{
			activeLangID = (activeLangID+1)%languanges.Length;
		}
		
		updateLanguange(languanges[activeLangID]);
	}
	
	/// <summary>
	/// gold20Bought is the default callback, and only GOLD50 and GOLD200 replace it. A failure just
	/// logs the item id.
	/// </summary>
	public static void purchase(int itemID){
		InAppBoughtFunction bought = gold20Bought;
		if(itemID == GOLD50){
			bought = gold50Bought;
		}else if(itemID == GOLD200){
			bought = gold200Bought;
		}
		AVInAppUnity.Instance.Purchase(AVAppConstants.InAppPurchases[itemID], bought, purchaseFailed);
	}
	
	static void purchaseFailed(AVInAppID item){
		Debug.Log("purchase failed: " + item.id);
	}

	
	void Update () {
		switch (Application.platform)
		{
		case RuntimePlatform.IPhonePlayer:
		case RuntimePlatform.Android:
			
			// Touches are scanned from the last index down, and the button shows the pressed look
			// while any touch is over it.
			int maxTouch = Input.touchCount;
			nextBut.transform.localScale = normalScale;
			nextBut.color = colorDefault;
			
			if(maxTouch > 0){
				while(maxTouch>0){
					maxTouch--;
					Touch touch = Input.GetTouch(maxTouch);
					
					if(nextBut.HitTest(touch.position)){
						nextBut.transform.localScale = overScale;
						nextBut.color = colorSelect;
						switch(touch.phase){
							// Releasing a touch over the button loads scene 1 and shows an
							// interstitial. Setting maxTouch to 0 ends the scan.
							case TouchPhase.Ended:
								Application.LoadLevel(1);
								AVAdMobManager.Instance.ShowAbMobIntersitial();
								
								// stop find
								maxTouch = 0;
							break;
						}
					}else{

					}
				}
			}
			
		break;
		default:
			// On other platforms a left-button press, not a release, over the button loads scene
			// 1.
			if(nextBut.HitTest(Input.mousePosition))
			{
				if(Input.GetMouseButtonDown(0))
				{
					Debug.Log("confirm");
					AVAdMobManager.Instance.ShowAbMobIntersitial();
					Application.LoadLevel(1);
				}
			}
			
		break;
		}
	}
}
