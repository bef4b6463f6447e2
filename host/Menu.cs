/*
 * Builds the language screen (scene 0) and the main menu (scene 1). Build calls these with menu
 * set to true, so each Btn gets a menuButton. That button passes its object name to
 * initScript.scrollLanguange while an initScript exists, and to MainMenuScript.callFunction
 * otherwise. scene1 creates every menu screen as a root object, stores each in a MainMenuScript
 * field, and then hides all of them except the title screen. guide builds the centred markers for
 * the calibration screen.
 */
using UnityEngine;

// Scene 0 (language screen) and scene 1 (menu).
public static partial class Scenes {
	static void scene0(){
		// First, so its Start sets the language before the labels start.
		initScript init = Go("init").AddComponent<initScript>();
		// Both packs are loaded here, so the arrows can switch between them on this screen.
		init.languanges = packs();
		init.fontDefault = new Font{name = "font_default"};
		init.fontThai = new Font{name = "font_thai"};
		init.langText = TS("choose_language", null, 120);
		init.flag = Tex("flag", null, 360, 210, 80, 50);
		// Id 0 gives this label a textScaling whose text is written by code.
		init.currentLanguange = TS("language", null, 0);
		Btn("arrow_left", null);
		Btn("arrow_right", null);
		Rect r = slot("next");
		// next is a plain texture placed in the slot a button named next would get, with no
		// menuButton of its own; its label is a child.
		init.nextBut = Tex("next", null, r.x, r.y, r.width, r.height);
		init.nextText = TS("next", init.nextBut.gameObject, 121);
	}

	static void scene1(){
		MainMenuScript m = Go("menu").AddComponent<MainMenuScript>();
		// lang clamps initScript.activeLangID into the pack range, so an out-of-range value falls
		// back to the first or last pack.
		m.defaultLang = lang(packs());
		m.bgm = Audio("bgm");
		m.buttonSound = Audio("button_sound");
		m.joyStickTexture = Art("joystick");
		m.AccelerometerTexture = Art("accelerometer");
		m.gemNum = L("gems", null);
		m.settingButton = Btn("settings", null, 127);
		m.gemButton = Btn("buy_gem", null, 131);

		GameObject s = m.titleScreen = Go("titleScreen");
		Btn("play_normal", s, 122);
		// Id 0 makes Btn create a code-written label, and that label becomes the menuButton's
		// titleText.
		m.simplifierPlayText = Btn("play_simple", s, 0).GetComponent<menuButton>().titleText;
		m.simplifierPriceText = L("simple_price", s);
		m.deluxePlayText = Btn("play_deluxe", s, 0).GetComponent<menuButton>().titleText;
		m.deluxePriceText = L("deluxe_price", s);
		// These three buttons have no label, because their id is -1.
		foreach(string b in new[]{"game badge", "achievement", "send text"})Btn(b, s);
		Btn("exit game", s, 129);

		s = m.weaponScreen = Go("weaponScreen");
		TS("choose_weapons", s, 133);
		Btn("wep_level_prev", s);
		m.levelText = L("level", s);
		Btn("wep_level_next", s);
		Btn("wep_play_but", s, 122);
		Btn("wep_back_but", s);
		m.normalAssaultPriceText = Btn("wep_normal_assault", s, 0).GetComponent<menuButton>().titleText;
		m.superAssaultPriceText = Btn("wep_super_assault", s, 0).GetComponent<menuButton>().titleText;
		m.superSniperPriceText = Btn("wep_super_sniper", s, 0).GetComponent<menuButton>().titleText;
		// gem_back_but shows the same text id, 131, as the buy_gem button.
		Btn("gem_back_but", s, 131);

		s = m.gemScreen = Go("gemScreen");
		TS("buy_gems", s, 131);
		foreach(string b in new[]{"20 gems", "50 gems", "200 gems"})Btn(b, s);
		Btn("free gems", s, 132);
		Btn("prevScreen", s);

		s = m.freeGemScreen = Go("freeGemScreen");
		TS("free_gems", s, 132);
		Btn("free_gem_back_but", s);

		s = m.controlScreen = Go("controlScreen");
		TS("control_mode", s, 125);
		Btn("control swipe", s, 1);
		Btn("control tilt", s, 2);

		s = m.settingPanel = Go("settingPanel");
		TS("settings_title", s, 127);
		TS("music", s, 123);
		// Since id 20 is at least 0, Btn gave the button a child label with a textScaling, which
		// is what this lookup finds.
		m.musicText = Btn("music_button", s, 20).GetComponentInChildren<textScaling>();
		TS("sound", s, 124);
		m.sfxText = Btn("sound_button", s, 20).GetComponentInChildren<textScaling>();
		TS("control_label", s, 125);
		GameObject c = Btn("control", s, 1);
		m.joystickText = c.GetComponentInChildren<textScaling>();
		m.joyStickButTexture = c.guiTexture;
		m.calibrateButton = Btn("calibrate_button", s, 126);
		// swipeText holds the menuButton itself, not its label.
		m.swipeText = Btn("swipe_set", s, 0).GetComponent<menuButton>();
		Btn("prevScreen", s);

		calibrationScript k = m.calibrateScreen = Go("calibrateScreen").AddComponent<calibrationScript>();
		s = k.gameObject;
		// The panel is stored as both calibratePanel and backTexture; guide doubles the
		// half-sizes, so the panel is 200x120.
		k.calibratePanel = k.backTexture = guide("calibrate_panel", s, 100, 60);
		k.calibrateGuide = guide("calibrate_guide", s, 8, 8);
		k.calibrateResult = guide("calibrate_result", s, 30, 18);
		k.calibrateResultGuide = guide("calibrate_result_guide", s, 4, 4);
		k.normalTexture = Art("calibrate_normal");
		k.greenTexture = Art("calibrate_green");
		TS("hold_still", s, 154);
		k.instructionText = L("instruction", s);
		k.debugText = L("debug", s);
		Btn("calibrate_main", s, 126);
		k.recalibrateButton = Btn("recalibrate_button", s, 126);
		k.greenButton = Btn("green set button", s, 155);
		k.confirmButton = Btn("confirm_calibrate", s, 156);
		k.invertText = Btn("invert_button", s, 0).GetComponent<menuButton>().titleText;
		TS("sensitivity", s, 157);
		k.sensitivityText = Btn("sensitivity_button", s, 0).GetComponent<menuButton>().titleText;
		Btn("prevScreen", s);

		s = m.exitPrompt = Go("exitPrompt");
		TS("quit_prompt", s, 128);
		Btn("cancel quit", s, 130);
		Btn("quit game", s, 129);
		// s is the exit prompt from here on; it is also the s in the hide list below.
		m.advert = Btn("advert", s).AddComponent<DynamicAds>();

		// m.texts is a copy of the labels collected so far, so every labelled element has to be
		// built before this line to be included.
		m.texts = labels.ToArray();
		foreach(GameObject o in new[]{m.weaponScreen, m.gemScreen, m.freeGemScreen, m.controlScreen, m.settingPanel, s, k.gameObject})
			o.SetActive(false);
	}

	// A calibration marker: moved by its position in screen fractions, centred there.
	static GUITexture guide(string name, GameObject parent, float hw, float hh){
		// The inset of -hw,-hh with size 2hw by 2hh centres the marker on its position. For
		// example, calibrate_panel becomes 200x120 around the screen centre.
		GUITexture t = Tex(name, parent, -hw, -hh, hw*2, hh*2);
		t.transform.position = new Vector3(0.5f, 0.5f, 0);
		return t;
	}
}
