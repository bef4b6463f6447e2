/*
 * Drives the main menu from Play.AtMenu, which starts at the title screen with the given saved
 * settings. Taps move between the title, weapon, gem and settings screens, and the results are
 * read back from Show, Printed and Saved and from static fields of the game scripts. Several tests
 * also start a level or call Restart to check that a choice carries into play or survives a new
 * launch.
 */
using UnityEngine;
using Xunit;

public class MenuTests {
	[Fact]
	public void LevelPickStartsTheGameAtThatLevel(){
		using(Play p = Play.AtMenu("maxLevel=5")){
			Assert.Contains("level: LEVEL 4", p.Do("tap play_normal", "show"));
			Assert.Contains("level: LEVEL 2", p.Do("tap wep_level_prev", "tap wep_level_prev", "show"));
			Assert.Contains("level: LEVEL 3", p.Do("tap wep_level_next", "show"));
			Assert.Contains("skip_button: SKIP", p.Do("tap wep_play_but", "wait 1", "show"));
			Assert.Equal(3, initScript.currentLevel);
		}
	}

	[Fact]
	public void LevelPickWrapsAroundWithItsLabels(){
		// With maxLevel=22 the top entry, index 21, is labelled RANDOM MISSIONS, one below is
		// LEVEL 20, and next from the top wraps to index 0, TUTORIAL.
		using(Play p = Play.AtMenu("maxLevel=22")){
			Assert.Contains("level: RANDOM MISSIONS", p.Do("tap play_normal", "show"));
			Assert.Contains("level: LEVEL 20", p.Do("tap wep_level_prev", "show"));
			Assert.Contains("level: TUTORIAL", p.Do("tap wep_level_next", "tap wep_level_next", "show"));
			Assert.Contains("level: RANDOM MISSIONS", p.Do("tap wep_level_prev", "show"));
		}
	}

	[Fact]
	public void ScreensOpenAndGoBack(){
		using(Play p = Play.AtMenu()){
			const string wep = "choose_weapons: CHOOSE WEAPONS", gems = "buy_gems: BUY GEMS", title = "play_normal: PLAY";
			Assert.Contains(wep, p.Do("tap play_normal", "show"));
			Assert.Contains(gems, p.Do("tap gem_back_but", "show"));
			Assert.Contains(wep, p.Do("tap prevScreen", "show"));
			Assert.Contains(title, p.Do("tap wep_back_but", "show"));
			Assert.Contains("settings_title: SETTINGS", p.Do("tap settings", "show"));
			string s = p.Do("tap settings", "show");
			Assert.DoesNotContain("settings_title", s);
			Assert.Contains(title, s);
			Assert.Contains(gems, p.Do("tap buy_gem", "show"));
			Assert.Contains(title, p.Do("tap prevScreen", "show"));
			MainMenuScript.instance.callFunction("free_gem_back_but");
			Assert.Contains(gems, p.Show());
		}
	}

	[Fact]
	public void ExitPromptCancelsToTheLastScreenAndQuits(){
		using(Play p = Play.AtMenu()){
			string s = p.Do("tap play_normal", "key Escape", "show");
			Assert.Contains("quit_prompt: QUIT THE GAME?", s);
			Assert.DoesNotContain("choose_weapons", s);
			Assert.DoesNotContain("[settings", s);
			Assert.Contains("House ads: advert refreshed", p.Printed);
			s = p.Do("tap cancel quit", "show");
			Assert.Contains("choose_weapons: CHOOSE WEAPONS", s);
			Assert.Contains("[settings", s);
			p.Do("tap wep_back_but", "tap exit game", "tap quit game");
			Assert.True(Engine.quit);
		}
	}

	[Fact]
	public void ControlChoiceAndSwipeSensitivitySurviveARestart(){
		using(Play p = Play.AtMenu()){
			string s = p.Do("tap settings", "show");
			Assert.Contains("control: TILT", s);
			Assert.Contains("[calibrate_button", s);
			Assert.DoesNotContain("[swipe_set", s);
			s = p.Do("tap control", "tap swipe_set", "tap swipe_set", "show");
			Assert.Contains("control: SWIPE", s);
			Assert.DoesNotContain("[calibrate_button", s);
			Assert.Contains("swipe_set: LOW", s);
			p.Do("tap prevScreen", "tap play_normal", "tap wep_play_but");
			p.Restart();
			s = p.Do("tap next", "tap settings", "show");
			Assert.Contains("control: SWIPE", s);
			Assert.Contains("swipe_set: LOW", s);
			MainMenuScript.instance.callFunction("control tilt");
			Assert.False(joystickScript.isJoystick);
			Assert.Contains("hold_still:", p.Show());
			MainMenuScript.instance.callFunction("control swipe");
			Assert.True(joystickScript.isJoystick);
		}
	}

	[Fact]
	public void CalibrationCountsToTheNewZeroAndSavesIt(){
		using(Play p = Play.AtMenu()){
			// The first tilt reading sets the new zero at 0.5. A y of 0.81 is refused as too
			// steep, while 0.79 counts 2% per wait, so 50 waits reach CALIBRATED. The limit of 0.5
			// gives normalizeX 2, i.e. 1 / 0.5.
			p.Do("tap settings", "tap calibrate_button", "tilt 0.5 0.79 0", "tap calibrate_main", "wait 10");
			Assert.Contains("instruction: TOO STEEP! RAISE THE TOP EDGE", p.Do("tilt 0.5 0.81 0", "wait 1", "show"));
			Assert.Contains("instruction: CALIBRATING... 2%", p.Do("tilt 0.5 0.79 0", "wait 1", "show"));
			Assert.Contains("instruction: CALIBRATED", p.Do("wait 49", "show"));
			Assert.Equal(0.5f, joystickScript.limitX, 4);
			Assert.Equal(2f, joystickScript.normalizeX, 4);
			p.Do("tap invert_button", "tap sensitivity_button", "tap prevScreen", "tap play_normal", "tap wep_play_but");
			foreach(string k in new[]{"joystickZeroX=0.5", "limitX=0.5", "normalizeX=2", "invertY=-1", "sensitivity=2"})
				Assert.Contains(k + "\n", p.Saved);
		}
	}

	[Fact]
	public void SettingsToggleLabelsCycleBack(){
		using(Play p = Play.AtMenu()){
			p.Do("tap settings", "tap calibrate_button");
			foreach(string l in new[]{"ON", "OFF"})Assert.Contains("invert_button: INVERT: " + l, p.Do("tap invert_button", "show"));
			foreach(string l in new[]{"HIGH", "LOW", "NORMAL"})Assert.Contains("sensitivity_button: " + l, p.Do("tap sensitivity_button", "show"));
			p.Do("tap prevScreen", "tap settings");
			Assert.Contains("control: SWIPE", p.Do("tap control", "show"));
			foreach(string l in new[]{"HIGH", "LOW", "NORMAL"})Assert.Contains("swipe_set: " + l, p.Do("tap swipe_set", "show"));
			string s = p.Do("tap control", "show");
			Assert.Contains("control: TILT", s);
			Assert.Contains("[calibrate_button", s);
		}
	}

	[Fact]
	public void MusicAndSoundSwitchOnAndOff(){
		using(Play p = Play.AtMenu()){
			string s = p.Do("tap settings", "tap music_button", "tap sound_button", "show");
			Assert.Contains("music_button: OFF", s);
			Assert.Contains("sound_button: OFF", s);
			Assert.Equal(0, MainMenuScript.instance.bgm.volume);
			Assert.False(soundHandlerScript.Music || soundHandlerScript.Sfx);
			s = p.Do("tap music_button", "tap sound_button", "show");
			Assert.Contains("music_button: ON", s);
			Assert.Contains("sound_button: ON", s);
			Assert.Equal(1, MainMenuScript.instance.bgm.volume);
			Assert.True(soundHandlerScript.Music && soundHandlerScript.Sfx);
		}
	}

	[Fact]
	public void ModesUnlockOnceForGems(){
		using(Play p = Play.AtMenu("gem=230")){
			string s = p.Do("tap play_simple", "show");
			Assert.Contains("choose_weapons: CHOOSE WEAPONS", s);
			Assert.Contains("gems: 200", s);
			s = p.Do("tap wep_back_but", "tap play_deluxe", "tap wep_back_but", "show");
			Assert.Contains("gems: 0", s);
			Assert.Contains("simple_price: OWNED", s);
			Assert.Contains("deluxe_price: OWNED", s);
			Assert.Contains("choose_weapons", p.Do("tap play_simple", "show"));
			Assert.Contains("choose_weapons", p.Do("tap wep_back_but", "tap play_deluxe", "show"));
			foreach(string k in new[]{"simpleMode=1", "deluxeMode=1", "maxLevel=20", "superAssault=1", "gem=0"})
				Assert.Contains(k + "\n", p.Saved);
		}
	}

	[Fact]
	public void WeaponsForGemsJoinTheNextGame(){
		using(Play p = Play.AtMenu("gem=100\nmaxLevel=5")){
			Assert.Contains("wep_normal_assault: OWNED", p.Do("tap play_normal", "tap wep_normal_assault", "show"));
			Assert.Contains("gems: 80", p.Do("tap wep_normal_assault", "show"));
			string s = p.Do("tap wep_super_sniper", "show");
			Assert.Contains("wep_super_sniper: OWNED", s);
			Assert.Contains("wep_super_assault: 50 GEMS", s);
			Assert.Contains("gems: 50", s);
			Assert.Contains("AMMO: 8/8", p.Do("tap wep_play_but", "tap skip_button", "wait 30", "show"));
			Assert.Contains("AMMO: 30/30", p.Do("tap swap_weapon", "tap swap_weapon", "wait 5", "show"));
			Assert.Contains("AMMO: 8/8", p.Do("tap swap_weapon", "tap swap_weapon", "wait 5", "show"));
		}
	}

	[Fact]
	public void TooFewGemsOpenTheGemScreen(){
		using(Play p = Play.AtMenu("gem=19")){
			foreach(string b in new[]{"play_simple", "play_deluxe", "wep_normal_assault", "wep_super_assault", "wep_super_sniper"}){
				if(b == "wep_normal_assault")p.Do("tap play_normal");
				Assert.Contains("buy_gems: BUY GEMS", p.Do("tap " + b, "show"));
				p.Do("tap prevScreen");
			}
			Assert.Contains("gems: 19", p.Show());
			Assert.False(initScript.simpleMode || initScript.deluxeMode || gunScript.haveNormalAssault || gunScript.haveSuperAssault || gunScript.haveSuperSniper);
		}
	}

	[Fact]
	public void GemShopGoesToBillingAndAddsPaidGems(){
		using(Play p = Play.AtMenu("joystickMode=1\ngem=10\nmaxLevel=5")){
			Assert.Contains("gems: 10", p.Do("tap buy_gem", "tap 20 gems", "show"));
			Assert.Contains("Billing: purchase gems_20 not paid", p.Printed);
			AVInAppUnity.Instance.answerPaid(true);
			Assert.Contains("gems: 30", p.Do("tap 20 gems", "show"));
			Assert.Contains("gems: 90", p.Do("tap 50 gems", "show"));
			Assert.Contains("gems: 390", p.Do("tap 200 gems", "show"));
			Assert.Contains("gem=390\n", p.Saved);
			p.Do("tap prevScreen", "tap play_normal", "tap wep_play_but", "tap skip_button", "wait 30", "drag 300 0", "tap fire_button", "wait 500");
			p.Do("tap 20 gems");
			Assert.Equal("410", Main.instance.gemTxt.text);
		}
	}

	[Fact]
	public void FreeGemsShowAVideoAndAddTen(){
		using(Play p = Play.AtMenu("gem=10")){
			Assert.Contains("gems: 20", p.Do("tap buy_gem", "tap free gems", "show"));
			Assert.Contains("AdColony: video shown", p.Printed);
		}
	}

	[Fact]
	public void ServicesReachTheirStandIns(){
		using(Play p = Play.AtMenu()){
			p.Do("tap game badge", "tap achievement", "tap send text", "tap exit game", "tap advert");
			foreach(string l in new[]{"Billing: restore purchases", "Play Games: sign-in refused", "Play Games: achievements need sign-in",
					"Share: Come and play this sniper game with me!\nhttps://play.google.com/store/apps/details?id=", "House ads: advert opened"})
				Assert.Contains(l, p.Printed);
		}
	}
}
