/*
 * Tests that drive the game through Play with tap, key, tilt and wait commands, then check the
 * screen dump from Show, the printed output, the saved PlayerPrefs text and static game fields
 * such as initScript.currentLevel. Each test owns a Play in a using block. Disposing it deletes
 * the prefs file and fails the test if a script exception reached stderr. The static fields
 * outlive a single Play, and tests run one at a time.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class ProgressTests {
	// From the menu into the level the weapon screen offers, up to aiming.
	static readonly string[] play = {"tap play_normal", "tap wep_play_but", "wait 300"};
	// Level 2 (from maxLevel 4): both missions, then next level.
	static readonly string[] level2 = {"tap play_normal", "tap wep_level_prev", "tap wep_play_but", "wait 300", "key U", "wait 450", "tap skip level", "wait 250", "tap next level"};

	[Fact]
	public void MissionsEndTheLevelWithTheCompleteScreenAndSaveIt(){
		using(Play p = Play.AtMenu("maxLevel=5")){
			p.Do(play);
			p.Do("key U", "wait 1");
			Assert.True(Time.timeScale < 1);
			p.Do("wait 450");
			Assert.Contains("[fire_button", p.Show());
			// With maxLevel=5 and no saved currentLevel, the level played is 4, one below
			// maxLevel. The second mission's aiming view is back after wait 450, but the level has
			// not advanced yet.
			Assert.Equal(4, initScript.currentLevel);
			p.Do("tap skip level", "wait 250");
			Assert.Contains("complete: MISSION COMPLETE", p.Show());
			Assert.Contains("result: 1\n0\n0\n0\n00:02\n100%\n33 m", p.Show());
			// Only the skip at the end of the last mission advances currentLevel to 5. It also
			// saves maxLevel as 6.
			Assert.Equal(5, initScript.currentLevel);
			Assert.Contains("maxLevel=6", p.Saved);
			p.Do("tap next level", "wait 300");
			Assert.Contains("[fire_button", p.Show());
		}
	}

	[Fact]
	public void MaxLevelStaysOneAheadOfTheLevelAndIsSaved(){
		using(Play p = Play.AtMenu("maxLevel=5")){
			p.Do("tap play_normal", "tap wep_level_next", "tap wep_level_next", "tap wep_play_but", "wait 300", "key U", "wait 250");
			Assert.Equal(2, initScript.currentLevel);
			// Finishing a lower level leaves the saved maxLevel at 5 instead of raising it.
			Assert.Contains("maxLevel=5", p.Saved);
		}
		using(Play p = Play.AtMenu("currentLevel=21\nmaxLevel=22")){
			p.Do(play);
			p.Do("key U", "wait 250");
			// Completing saved level 21 needs only key U. It lifts maxLevel from 22 to 23.
			Assert.Contains("maxLevel=23", p.Saved);
		}
	}

	[Fact]
	public void RandomMissionsReachTheLastMissionOfThePool(){
		using(Play p = Play.AtMenu("currentLevel=21\nmaxLevel=22")){
			p.Do(play);
			// Collects the aim camera position at the start of each of six levels, 21 through 26,
			// each finished with key U.
			string spots = "";
			for(int i = 0; i < 6; i++){
				spots += Main.instance.aimCam.transform.position;
				p.Do("key U", "wait 250", "tap next level", "wait 300");
			}
			Assert.Contains("(100.0, 6.0, 70.0)", spots);
			// Six completions from level 21 give 21 + 6 = 27.
			Assert.Equal(27, initScript.currentLevel);
		}
	}

	[Fact]
	public void TutorialStepsLeadToTheFullInterfaceAndLevelOne(){
		// An empty prefs file means a first-time player, so the tutorial runs instead of the menu.
		using(Play p = new Play()){
			p.Do("tap next", "wait 300");
			Assert.DoesNotContain("[fire_button", p.Show());
			p.Do("tap radar");
			Assert.Contains("zoom_hint: TAP ZOOM TO LOOK THROUGH THE SCOPE", p.Show());
			p.Do("tap zoom_button");
			Assert.Contains("zoom_again_hint: TAP ZOOM AGAIN TO ZOOM FURTHER", p.Show());
			p.Do("tap zoom_button");
			Assert.Contains("swap_hint: TAP SWAP TO CHANGE WEAPON", p.Show());
			p.Do("tap swap_weapon");
			Assert.Contains("swap_again_hint: TAP SWAP AGAIN", p.Show());
			p.Do("tap swap_weapon");
			Assert.Contains("[fire_button", p.Show());
			Assert.Contains("zoom_button: ZOOM 2X", p.Show());
			// After the second swap every hint is gone and the full interface is showing.
			Assert.DoesNotContain("_hint", p.Show());
			p.Do("key U", "wait 250", "tap watchVideoTutorial", "wait 70", "tap next level");
			Assert.Equal(1, initScript.currentLevel);
			Assert.Contains("maxLevel=2", p.Saved);
		}
	}

	[Fact]
	public void PauseResumesAndQuitOrBackKeyReturnToTheMenu(){
		using(Play p = Play.AtMenu("maxLevel=2")){
			p.Do(play);
			p.Do("tap pause_button");
			Assert.Contains("paused: PAUSED", p.Show());
			// A fire tap while paused must not spend ammo, so the count is still 5/5 after
			// resuming.
			p.Do("tap fire_button", "tap pause_button", "wait 5");
			Assert.DoesNotContain("PAUSED", p.Show());
			Assert.Contains("reload_button: AMMO: 5/5", p.Show());
			p.Do("tap pause_button", "tap quit_game", "wait 1");
			Assert.Contains("play_normal: PLAY", p.Show());
			p.Do(play);
			// The Escape key works like quit and returns to the menu.
			p.Do("key Escape", "wait 1");
			Assert.Contains("play_normal: PLAY", p.Show());
		}
	}

	[Fact]
	public void RateBoxAfterLevelThreeOpensTheStoreForFourStars(){
		using(Play p = Play.AtMenu("maxLevel=4\nshow rate box=1")){
			p.Do(level2);
			Assert.Contains("rate_us: RATE US", p.Show());
			// Tapping five stars and then four leaves exactly four lit. Submitting with four stars
			// opens the store link.
			p.Do("tap 5star_base", "tap 4star_base");
			Assert.Contains("[star4", p.Show());
			Assert.DoesNotContain("[star5", p.Show());
			p.Do("tap rate_submit");
			Assert.Contains("OpenURL: " + initScript.TEXT_LINK, p.Printed);
			Assert.DoesNotContain("RATE US", p.Show());
			p.Do("wait 300");
			Assert.Contains("[fire_button", p.Show());
		}
	}

	[Fact]
	public void RateBoxIsNotShownAgainOnceRated(){
		using(Play p = Play.AtMenu("maxLevel=4\nshow rate box=1")){
			p.Do(level2);
			p.Do("tap rate_close", "key Escape", "wait 1");
			p.Do(level2);
			// Submitting with no star chosen keeps the box open.
			p.Do("tap rate_submit");
			Assert.Contains("rate_us: RATE US", p.Show());
			// Three stars closes the box without opening the store. Restarting then proves the box
			// stays hidden and the cutscene takes its place.
			p.Do("tap 3star_base", "tap rate_submit");
			Assert.DoesNotContain("RATE US", p.Show());
			Assert.DoesNotContain("OpenURL", p.Printed);
			p.Restart();
			p.Do("tap next");
			p.Do(level2);
			Assert.DoesNotContain("RATE US", p.Show());
			Assert.Contains("[cutscene", p.Show());
		}
	}

	[Fact]
	public void CompleteScreenUpgradesSharesAndTakesAScreenshot(){
		// Clears old screenshots so Assert.Single sees only the one this test makes.
		foreach(string f in Directory.GetFiles(".", "screen_shoot_*.jpg"))File.Delete(f);
		using(Play p = Play.AtMenu("maxLevel=2")){
			p.Do(play);
			p.Do("key U", "wait 250", "tap screenshot");
			string[] files = Directory.GetFiles(".", "screen_shoot_*.jpg");
			// The screenshot file holds the screen dump. It must have the watermark and lack the
			// buttons, while the live screen shows the reverse.
			string shot = File.ReadAllText(Assert.Single(files));
			File.Delete(files[0]);
			Assert.Contains("complete: MISSION COMPLETE", shot);
			Assert.Contains("[watermark", shot);
			foreach(string hidden in new[]{"next level", "upgradeButton", "shareButton", "[screenshot"})Assert.DoesNotContain(hidden, shot);
			Assert.Contains("[screenshot", p.Show());
			Assert.DoesNotContain("watermark", p.Show());
			p.Do("tap shareButton");
			Assert.Contains("Share: Come and play this sniper game with me!\nhttps://", p.Printed);
			p.Do("tap upgradeButton");
			Assert.Contains("modes: MODES", p.Show());
			Assert.DoesNotContain("MISSION COMPLETE", p.Show());
			p.Do("tap weapon", "wait 1");
			Assert.Contains("choose_weapons: CHOOSE WEAPONS", p.Show());
		}
	}

	[Fact]
	public void ProgressPurchasesAndSettingsSurviveARestart(){
		using(Play p = Play.AtMenu("gem=100\nmaxLevel=2\njoystickMode=1")){
			p.Do("tap play_simple", "tap wep_super_sniper", "tap wep_play_but", "wait 300", "key U", "wait 250");
			p.Do("tap upgradeButton", "tap modes", "wait 1", "tap settings", "tap control", "tap calibrate_button");
			p.Do("tilt 0.3 0.2 -0.9", "tap calibrate_main", "wait 60", "tap invert_button", "tap prevScreen", "tap play_normal", "tap wep_play_but", "wait 1");
			int score = initScript.score;
			p.Restart();
			p.Do("tap next", "tap play_normal");
			// Buying the super sniper leaves 100 − 60 = 40 gems, and this must persist after the
			// restart.
			Assert.Contains("gems: 40", p.Show());
			Assert.Contains("level: LEVEL 2", p.Show());
			Assert.Contains("wep_super_sniper: OWNED", p.Show());
			Assert.True(score > 0);
			Assert.Equal(score, initScript.score);
			Assert.True(initScript.simpleMode);
			p.Do("tap settings");
			Assert.Contains("control: TILT", p.Show());
			// Calibrating under tilt (0.3, 0.2, −0.9) stores 0.3 as the zero point's x. The invert
			// tap turns the saved invertY=1 into −1.
			Assert.Equal(0.3f, joystickScript.zeroPoint.x);
			Assert.Equal(-1, joystickScript.invertY);
		}
	}
}
