/*
 * Drives the main menu: a single string-keyed dispatcher, callFunction, receives every button
 * action. It switches screens, toggles settings, spends gems on modes and weapons, and starts the
 * game. Static fields keep state across scene loads: firstTime skips the menu on the first visit,
 * levelStart holds the chosen level, and forceShop with weaponShop picks which shop opens on
 * return. Awake builds screens and texts before Start sets banner visibility and settings labels.
 * prevScreen is what a cancelled exit prompt returns to, while backTo is where the "prevScreen"
 * action goes.
 */
using UnityEngine;

public class MainMenuScript : MonoBehaviour
{
	/// <summary>
	/// Read once in Awake, which then clears it; weaponShop chooses the weapon screen over the
	/// title screen.
	/// </summary>
	public static bool forceShop;
	public static bool weaponShop;
	/// <summary>
	/// True only until the first Awake, which then loads the game scene straight away; being
	/// static, it stays false on later loads of this scene.
	/// </summary>
	public static bool firstTime=true;
	/// <summary>
	/// Level index copied into initScript.currentLevel when play starts; the level arrows wrap it
	/// within 0 to maxLevel-1.
	/// </summary>
	public static int levelStart;
	public GameObject exitPrompt;
	public GameObject titleScreen;
	public GameObject weaponScreen;
	public GameObject gemScreen;
	public GameObject freeGemScreen;
	public GameObject controlScreen;
	public GameObject settingButton;
	public GameObject gemButton;
	public calibrationScript calibrateScreen;
	public GameObject calibrateButton;
	public textScaling[] texts;
	public static MainMenuScript instance;
	public languangePack defaultLang;
	public textScaling joystickText;
	public GUITexture joyStickButTexture;
	public Texture joyStickTexture;
	public Texture AccelerometerTexture;
	public textScaling musicText;
	public textScaling sfxText;
	public GUIText levelText;
	public GUIText gemNum;
	public GUIText superSniperPriceText;
	public GUIText normalAssaultPriceText;
	public GUIText superAssaultPriceText;
	public GUIText simplifierPriceText;
	public GUIText deluxePriceText;
	public GUIText simplifierPlayText;
	public GUIText deluxePlayText;
	public menuButton swipeText;
	public GameObject settingPanel;
	public DynamicAds advert;
	
	public AudioSource bgm;
	public AudioSource buttonSound;
	
	/// <summary>
	/// Target of the "prevScreen" action; only the title and weapon screens are ever stored here.
	/// </summary>
	GameObject backTo;
	/// <summary>
	/// Screen reopened by "cancel quit" after the exit prompt has hidden everything.
	/// </summary>
	GameObject prevScreen;
	bool skipMenu;
	
	void Awake(){
		instance = this;
		// Runs before the firstTime branch so the control label and calibrate button match the
		// input mode even when the scene is left at once.
		callFunction("update option screen");
		if(firstTime){
			// Loads the game with levelStart at whatever it holds; skipMenu then makes Start hide
			// the banner and skip the label setup.
			callFunction("wep_play_but");
			firstTime = false;
			skipMenu = true;
		}
		else{
			// Preselects the highest unlocked level, so with maxLevel 5, levelStart becomes 4.
			levelStart = initScript.maxLevel-1;
			if(languangePack._active==null)
				languangePack._active = defaultLang;
			
			updateLevelText();
			
			gemNum.text = initScript.gem.ToString();
			// hideAll leaves controlScreen alone, so it is switched off separately.
			hideAll();
			controlScreen.SetActive(false);
			titleScreen.SetActive(true);
			backTo = titleScreen;
			prevScreen = titleScreen;
			if(soundHandlerScript.Music){
				bgm.Play();
			}
			
			updateSwipeSensitivity();
			
			updateWeaponPrices();
			
			if(forceShop){
				if(weaponShop){
					initScript.sendAnalytics("weapon shop");
					callFunction("play_normal");
				}
				else{
					callFunction("wep_back_but");
					initScript.sendAnalytics("mode shop");
				}
				forceShop = false;
			}
			else{
				initScript.sendAnalytics("mode shop");
			}
		}
		
	}
	
	private void updatePrices(){
		Debug.Log("price updated "+AVAppConstants.InAppPurchases[0].Price+","+AVAppConstants.InAppPurchases[1].Price+","+AVAppConstants.InAppPurchases[2].Price);
	}
	
	private void updateLevelText(){
		// Level 0 and levels above 20 get fixed labels instead of a number; for levelStart 7 the
		// label is text 52 followed by "7".
		if(levelStart==0){
			levelText.text = languangePack._active.getText(118);
		}
		else if(levelStart>20){
			levelText.text = languangePack._active.random;
		}
		else{
			levelText.text = languangePack._active.getText(52)+levelStart;
		}
	}
	void Start() {
		if(skipMenu){
			AVAdMobManager.Instance.HideBanner();
		}else{
			AVAdMobManager.Instance.ShowBanner();
			// Repeats the control label logic of "update option screen" and adds the music and
			// sound labels and the music volume, all taken from saved settings.
			if(joystickScript.isJoystick){
				joystickText.defaultID = 1;
				joyStickButTexture.texture = joyStickTexture;
				calibrateButton.SetActive(false);
			}else{
				joystickText.defaultID = 2;
				joyStickButTexture.texture = AccelerometerTexture;
				calibrateButton.SetActive(true);
			}
			
			if(soundHandlerScript.Music){
				musicText.defaultID = 20;
				// Music is muted through volume; both sound labels use text 20 for on and 21 for
				// off.
				bgm.volume = 1;
			}else{
				musicText.defaultID = 21;
				bgm.volume = 0;
			}
			
			if(soundHandlerScript.Sfx){
				sfxText.defaultID = 20;
			}else{
				sfxText.defaultID = 21;
			}
			sfxText.updateText();
			musicText.updateText();
			
			joystickText.updateText();
		}
	}
	
	/// <summary>
	/// Each label switches between an owned text and a price text according to ownership; the
	/// simple and deluxe modes also switch their play button label.
	/// </summary>
	void updateWeaponPrices(){
		if(gunScript.haveSuperSniper){
			superSniperPriceText.text = languangePack._active.getText(42);
		}else{
			superSniperPriceText.text = languangePack._active.getText(41);
		}
		
		if(gunScript.haveNormalAssault){
			normalAssaultPriceText.text = languangePack._active.getText(46);
		}else{
			normalAssaultPriceText.text = languangePack._active.getText(45);
		}
		
		if(gunScript.haveSuperAssault){
			superAssaultPriceText.text = languangePack._active.getText(50);
		}else{
			superAssaultPriceText.text = languangePack._active.getText(49);
		}
		
		if(initScript.simpleMode){
			simplifierPlayText.text = languangePack._active.getText(31);
			simplifierPriceText.text = languangePack._active.getText(104);
		}else{
			simplifierPlayText.text = languangePack._active.getText(32);
			simplifierPriceText.text = languangePack._active.getText(26);
		}
		
		if(initScript.deluxeMode){
			deluxePlayText.text = languangePack._active.getText(31);
			deluxePriceText.text = languangePack._active.getText(105);
		}else{
			deluxePlayText.text = languangePack._active.getText(32);
			deluxePriceText.text = languangePack._active.getText(27);
		}
	}
	
	/// <summary>
	/// A negative num spends gems; every negative call in this class checks the balance first.
	/// </summary>
	private void addGem(int num){
		initScript.gem+=num;
		gemNum.text = initScript.gem.ToString();
	}
	/// <summary>
	/// Leaves controlScreen, settingButton and gemButton untouched; callers set those themselves.
	/// </summary>
	private void hideAll(){
		exitPrompt.SetActive(false);
		settingPanel.SetActive(false);
		gemScreen.SetActive(false);
		calibrateScreen.gameObject.SetActive(false);
		freeGemScreen.SetActive(false);
		titleScreen.SetActive(false);
		weaponScreen.SetActive(false);
	}
	
	
	
	
	/// <summary>
	/// Every menu button routes here by name, and a name that matches no case does nothing. Several
	/// cases call back into this method to reuse another action.
	/// </summary>
	public void callFunction(string callFrom) {
		switch(callFrom){
		
		case "control swipe":
			// Swipe mode goes straight to the title screen, while tilt mode opens calibration
			// first.
			joystickScript.isJoystick = true;
			controlScreen.SetActive(false);
			settingButton.SetActive(true);
			gemButton.SetActive(true);
			titleScreen.SetActive(true);
			prevScreen = titleScreen;
			callFunction("update option screen");
			break;
		case "control tilt":
			joystickScript.isJoystick = false;
			controlScreen.SetActive(false);
			settingButton.SetActive(true);
			gemButton.SetActive(true);
			calibrateScreen.init();
			// prevScreen points at calibration so a cancelled exit prompt returns there.
			prevScreen = calibrateScreen.gameObject;
			callFunction("update option screen");
			break;
		// The swipe sensitivity button is shown only in swipe mode.
		case "update option screen":
			if(joystickScript.isJoystick){
				joystickText.defaultID = 1;
				joyStickButTexture.texture = joyStickTexture;
				calibrateButton.SetActive(false);
				swipeText.gameObject.SetActive(true);
			}else{
				joystickText.defaultID = 2;
				joyStickButTexture.texture = AccelerometerTexture;
				calibrateButton.SetActive(true);
				swipeText.gameObject.SetActive(false);
			}
			joystickText.updateText();
			break;
		case "control":
			joystickScript.isJoystick = !joystickScript.isJoystick;
			callFunction("update option screen");
			break;
		case "wep_play_but":
			
			// Set before the scene load so the chosen level is in place when the game scene
			// starts.
			initScript.currentLevel = levelStart;
			Application.LoadLevel (3);
			break;
			
		case "calibrate_button":
			initScript.sendAnalytics("calibrate screen");
			hideAll();
			calibrateScreen.gameObject.SetActive(true);
			prevScreen = calibrateScreen.gameObject;
			calibrateScreen.init();
			break;
		case "free gems":
			// Grants 10 gems as soon as a video is shown; when none is available the button does
			// nothing.
			if(AVAndroidInterface.AdColony.adAvailable()){
					AVAndroidInterface.AdColony.showVideoNoDialog();
					addGem(10);
				}
			break;
		case "prevScreen":
			hideAll();
			// Returns to backTo, which is the title or weapon screen, and not to prevScreen.
			backTo.SetActive(true);
			prevScreen = backTo;
			break;
		// All three names open the gem store.
		case "free_gem_back_but":
		case "gem_back_but":
		case "buy_gem":
			hideAll();
			initScript.sendAnalytics("buy gem screen");
			calibrateScreen.gameObject.SetActive(false);
			gemScreen.SetActive(true);
			prevScreen = gemScreen;
			break;
			
			
		case "play_simple":
			// Costs 30 gems once; after that, simpleMode stays set and later presses go straight
			// to the weapon screen. Without enough gems the gem store opens instead.
			if(initScript.simpleMode){
				callFunction("play_normal");
			}
			else if(initScript.gem>=30){
				addGem(-30);
				initScript.simpleMode = true;
				updateWeaponPrices();
				initScript.saveData();
				callFunction("play_normal");
			}
			else{
				callFunction("buy_gem");
			}
			break;
			
		case "play_deluxe":
			if(initScript.deluxeMode){
				callFunction("play_normal");
			}
			else if(initScript.gem>=200){
				addGem(-200);
				initScript.maxLevel = Mathf.Max(20, initScript.maxLevel);
				initScript.simpleMode = true;
				initScript.deluxeMode = true;
				gunScript.haveSuperSniper = true;
				gunScript.haveNormalAssault = true;
				gunScript.haveSuperAssault = true;
				initScript.saveData();
				updateWeaponPrices();
				callFunction("play_normal");
			}
			else{
				callFunction("buy_gem");
			}
			break;
			
		case "play_normal":
			// Makes the weapon screen the return target for "prevScreen".
			hideAll();
			prevScreen = weaponScreen;
			weaponScreen.SetActive(true);
			backTo = weaponScreen;
			break;
		case "wep_back_but":
			hideAll();
			prevScreen = titleScreen;
			backTo = titleScreen;
			titleScreen.SetActive(true);
			break;
		case "sensitivity_button":
			calibrateScreen.toggleSensitivity();
			break;
		case "calibrate_main":
		case "recalibrate_button":
		case "green set button":
			calibrateScreen.startCalibrate();
			break;
		case "confirm_calibrate":
			calibrateScreen.confirmCalibrate();
			break;
		case "invert_button":
			calibrateScreen.toggleInvert();
			break;
		
		case "settings":
			// The settings button toggles: a second press leaves through the "prevScreen" action.
			if(settingPanel.activeSelf){
				callFunction("prevScreen");
			}else{
				initScript.sendAnalytics("options screen");
				calibrateScreen.gameObject.SetActive(false);
				hideAll();
				settingPanel.SetActive(true);
				prevScreen = settingPanel;
			}
			
			break;
		
		
		case "music_button":
			soundHandlerScript.Music = !soundHandlerScript.Music;
			if(soundHandlerScript.Music){
				musicText.defaultID = 20;
				bgm.volume = 1;
				// Play is needed when music started off, because Awake starts bgm only when music
				// is on.
				if(!bgm.isPlaying){
					bgm.Play();
				}
			}else{
				musicText.defaultID = 21;
				bgm.volume = 0;
			}
			musicText.updateText();
			break;
		case "sound_button":
			soundHandlerScript.Sfx = !soundHandlerScript.Sfx;
			if(soundHandlerScript.Sfx){
				sfxText.defaultID = 20;
			}else{
				sfxText.defaultID = 21;
			}
			sfxText.updateText();
			break;
		case "wep_level_next":
			// Wraps forward: with maxLevel 5, level 4 goes to 0.
			levelStart++;
			if(levelStart==initScript.maxLevel){
				levelStart=0;
			}
			updateLevelText();
			break;
		case "wep_level_prev":
			levelStart--;
			// Wraps backward: level 0 goes to maxLevel-1.
			if(levelStart<0){
				levelStart= initScript.maxLevel-1;
			}
			updateLevelText();
			break;
		
		case "wep_normal_assault":
			// An owned weapon ignores the press; the three weapons cost 20, 50 and 30 gems.
			if(!gunScript.haveNormalAssault){
				if(initScript.gem>=20){
					gunScript.haveNormalAssault = true;
					addGem(-20);
					updateWeaponPrices();
					initScript.saveData();
				}else{
					callFunction("buy_gem");
				}
			}
			break;
		case "wep_super_assault":
			if(!gunScript.haveSuperAssault){
				if(initScript.gem>=50){
					gunScript.haveSuperAssault = true;
					addGem(-50);
					updateWeaponPrices();
					initScript.saveData();
				}else{
					callFunction("buy_gem");
				}
			}
			break;
		case "wep_super_sniper":
			if(!gunScript.haveSuperSniper){
				if(initScript.gem>=30){
					gunScript.haveSuperSniper = true;
					addGem(-30);
					updateWeaponPrices();
					initScript.saveData();
				}else{
					callFunction("buy_gem");
				}
			}
			break;
		case "20 gems":
			// Saves right after the purchase request; the gem total is not changed here.
			initScript.purchase(initScript.GOLD20);
			initScript.saveData();
			break;
		case "50 gems":
			initScript.purchase(initScript.GOLD50);
			initScript.saveData();
			break;
		case "200 gems":
			initScript.purchase(initScript.GOLD200);
			initScript.saveData();
			break;
		

		case "cancel quit":
			// Restores the buttons the exit prompt hid and reopens the screen that was showing.
			hideAll();
			gemButton.SetActive(true);
			settingButton.SetActive(true);
			prevScreen.SetActive(true);
			break;
		case "exit game":
			// Escape in Update also lands here, so the back key opens this prompt rather than
			// quitting.
			hideAll();
			settingButton.SetActive(false);
			gemButton.SetActive(false);
			exitPrompt.SetActive(true);
			advert.refreshAdvert();
			break;
		case "quit game":
			Application.Quit();
			break;
			
		case "game badge":
			AVInAppUnity.Instance.RestorePurchases();
			if(!AVGooglePlayInterface.IsSignedIn()){
				AVGooglePlayInterface.Instance.SignIn(null);
			}
			break;
		case "achievement":
			AVGooglePlayInterface.ShowAchievements();
			break;
		case "advert":
			advert.OnMouseDown();
			break;
			
		case "send text":
			Debug.Log("send text");
			AVAndroidInterface.sendTextMessage(languangePack._active.shareText+"\nhttps://play.google.com/store/apps/details?id=com.evratro.sniper3d2015");
			
			break;
		case "swipe_set":
			// Cycles 1, 2, 0 and back to 1; any other stored value restarts at 1.
			if(joystickScript.swipeSensitivity == 1){
				joystickScript.swipeSensitivity = 2;
			}
			else if(joystickScript.swipeSensitivity == 2){
				joystickScript.swipeSensitivity = 0;
			}else{
				joystickScript.swipeSensitivity = 1;
			}
			updateSwipeSensitivity();
			break;
		}
	}
	
	void updateSwipeSensitivity(){
		// A value of 1 shows the high label, 2 the low label, and anything else the normal label.
		if(joystickScript.swipeSensitivity == 1){
			swipeText.titleText.guiText.text = languangePack._active.sensitivityHigh;
		}
		else if(joystickScript.swipeSensitivity == 2){
			swipeText.titleText.guiText.text = languangePack._active.sensitivityLow;
		}else{
			swipeText.titleText.guiText.text = languangePack._active.sensitivityNormal;
		}
	}
    
    public void videoAdFinished(string result){
		// The result arrives as a string, so only the exact text "true" grants the 10 gems.
		if(result=="true"){
			addGem(10);
		}
		Debug.Log("video ad finish "+result);
	}
	
	public void videoAdStarted(string result){
		Debug.Log("video ad started "+result);
	}
	
    
	void Update () {
		
    	if (Input.GetKeyUp(KeyCode.Escape)){
			callFunction("exit game");
    	}
    	
    	
	}
	

}
