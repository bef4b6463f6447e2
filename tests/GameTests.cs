/*
 * Plays the sniper game end to end through a Play session. Each test passes saved settings as
 * newline-separated key=value lines and walks from the language screen into a level with Enter. It
 * then feeds taps, drags, tilts, holds and waits to Do. Results are read from the screen text that
 * Show returns, from what the game printed or saved, and from fields of Main.instance, its active
 * mission and static fields of other scripts. Many checks count exact screen lines with Count,
 * such as one "[blip 6x6]" per radar blip.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests {
	// A returning swipe player; maxLevel=2 plays level 1 (one enemy who shoots at once, a hostage),
	// maxLevel=3 level 2 (two calm enemies and a civilian, then the spawner mission).
	const string R = "joystickDefault=1\njoystickMode=1\ninvertY=1\n", L1 = R + "maxLevel=2", L2 = R + "maxLevel=3";
	/// <summary>
	/// Taps next on the language screen, then PLAY on the title menu, then the weapon screen's play
	/// button, which starts the level's intro.
	/// </summary>
	static readonly string[] Enter = {"tap next", "tap play_normal", "tap wep_play_but"};
	static Main M { get { return Main.instance; } }
	/// <summary>
	/// Only whole-line matches count, so "[blip 6x6]" appearing twice in "a\n[blip 6x6]\n[blip
	/// 6x6]" gives 2, while a line that merely contains it gives nothing.
	/// </summary>
	static int Count(string show, string line){ return show.Split('\n').Count(l => l == line); }

	[Fact]
	public void IntroFliesToTheSniperSpotTurnsThenAimsAndSkipJumpsThere(){
		using(Play p = new Play(L1)){
			p.Do(Enter);
			Transform spot = M.activeMission.sniperPosition.transform, cam = M.aimCam.transform;
			Vector3 at = spot.position;
			float far = (cam.position - at).magnitude;
			p.Do("wait 100");
			Assert.Contains("[skip_button 76x36]", p.Show());
			Assert.InRange((cam.position - at).magnitude, 1, far - 10);
			Assert.InRange(Vector3.Dot(cam.forward, spot.forward), -1, 0.95f);
			p.Do("wait 70");
			Assert.Equal(1, M.state);
			Assert.InRange((cam.position - at).magnitude, 0, 1);
			p.Do("wait 40");
			Assert.Equal(2, M.state);
			Assert.Equal(at, cam.position);
			Assert.InRange(Vector3.Dot(cam.forward, spot.forward), 0.999f, 1);
			Assert.Contains("[fire_button 76x36]", p.Show());
			Assert.DoesNotContain("skip_button", p.Show());
			p.Restart();
			p.Do(Enter);
			p.Do("tap skip_button");
			Assert.Equal(2, M.state);
			Assert.Equal(at, M.aimCam.transform.position);
			Assert.Contains("[fire_button 76x36]", p.Show());
		}
	}

	[Fact]
	public void SwipeAndTiltTurnTheViewWithinTheLimits(){
		using(Play p = new Play(L2)){
			p.Do(Enter);
			p.Do("tap skip_button", "drag 100 -50");
			Assert.Equal(10, M.aimSHiftHori, 3);
			Assert.Equal(5, M.aimSHiftVert, 3);
			Assert.InRange(M.aimCam.transform.rotation.eulerAngles.y, 9.5f, 10.5f);
			p.Do("drag 1000 -1000");
			Assert.Equal(40, M.aimSHiftHori);
			Assert.Equal(20, M.aimSHiftVert);
			p.Do("drag -2000 2000");
			Assert.Equal(-40, M.aimSHiftHori);
			Assert.Equal(-40, M.aimSHiftVert);
		}
		using(Play p = new Play(L2.Replace("joystickMode=1", "joystickMode=0") + "\nlimitX=0.25\nlimitY=0.25\nnormalizeX=1\nnormalizeY=1\nsensitivity=1")){
			p.Do(Enter);
			p.Do("tap skip_button", "tilt 0.9 -0.9 0", "wait 10");
			Assert.Equal(5, M.aimSHiftHori, 3);
			Assert.Equal(5, M.aimSHiftVert, 3);
			p.Do("wait 100");
			Assert.Equal(40, M.aimSHiftHori);
			Assert.Equal(20, M.aimSHiftVert);
		}
	}

	[Fact]
	public void FireCountsDownKillsTheEnemyAndReloads(){
		using(Play p = new Play(L2)){
			p.Do(Enter);
			p.Do("tap skip_button", "wait 20", "tap fire_button");
			Assert.Contains("reload_button: AMMO: 4/5", p.Show());
			p.Do("wait 70");
			string s = p.Show();
			Assert.Contains("score: 1\nkill_info: head +1 33 m", s);
			Assert.Equal(2, Count(s, "[blip 6x6]"));
			Assert.Equal(1, M.headShot);
			Transform[] left = M.activeMission.GetComponentsInChildren<Transform>();
			Assert.Contains(left, t => t.name == "ragdoll" || t.name == "noHead");
			Assert.Contains(left, t => t.name == "dropped_gun");
			p.Do("tap reload_button");
			Assert.Contains("reload_button: RELOADING...", p.Show());
			p.Do("wait 120");
			Assert.Contains("reload_button: AMMO: 5/5", p.Show());
			for(int i = 0; i < 5; i++)p.Do("wait 20", "tap fire_button");
			Assert.Contains("reload_button: RELOADING...", p.Show());
			p.Do("wait 120");
			Assert.Contains("reload_button: AMMO: 5/5", p.Show());
		}
	}

	[Fact]
	public void ShootingTheHostageCostsAPoint(){
		using(Play p = new Play(L1)){
			p.Do(Enter);
			// 25.3 degrees right, 1.8 up: the hostage's chest.
			p.Do("tap skip_button", "drag 253 18", "wait 13", "tap fire_button", "wait 80");
			// Killing the hostage takes the score to -1 and leaves the mission's hostage count at
			// 0.
			Assert.Contains("score: -1\nkill_info: HOSTAGE KILLED -1 46 m", p.Show());
			Assert.Equal(0, M.activeMission.hostageNum);
		}
	}

	[Fact]
	public void ScopedSniperShotFollowsTheBulletInSlowMotionThenAimsAgain(){
		using(Play p = new Play(L2)){
			p.Do(Enter);
			p.Do("tap skip_button", "tap zoom_button");
			string s = p.Show();
			Assert.Contains("zoom_button: ZOOM 4X", s);
			Assert.Contains("[sniper_scope 480x480]", s);
			Assert.DoesNotContain("swap_weapon", s);
			p.Do("wait 20", "tap fire_button");
			Assert.Equal("[cutscene 800x480]\n[skip_button 76x36]\nskip_button: SKIP\n", p.Show());
			Assert.True(M.bulletCam.gameObject.activeSelf);
			Assert.InRange(Time.timeScale, 0.1f, 0.7f);
			p.Do("wait 100");
			s = p.Show();
			Assert.Contains("reload_button: AMMO: 4/5", s);
			Assert.Contains("score: 1", s);
			Assert.False(M.bulletCam.gameObject.activeSelf);
			Assert.InRange(Time.timeScale, 0.9f, 1);
			p.Do("tap zoom_button", "tap zoom_button");
			Assert.Contains("zoom_button: ZOOM 2X", p.Show());
			Assert.Contains("[swap_weapon 76x36]", p.Show());
		}
	}

	[Fact]
	public void ZoomLabelsFollowEachWeaponsZoomLevels(){
		using(Play p = new Play(L2 + "\nsuperSniper=1\nnormalAssault=1\nsuperAssault=1")){
			p.Do(Enter);
			p.Do("tap skip_button");
			string labels = "";
			for(int w = 0; w < 5; w++){
				labels += M.zoomTxt.text;
				for(int z = M.activeWeapon.zoomMode.Length; z > 0; z--){
					p.Do("tap zoom_button");
					labels += "," + M.zoomTxt.text;
				}
				labels += "|";
				p.Do("tap swap_weapon");
			}
			Assert.Equal("ZOOM 2X,ZOOM 4X,ZOOM 8X,MAX ZOOM,ZOOM 2X|NO ZOOM,MAX ZOOM,NO ZOOM|NO ZOOM,MAX ZOOM,NO ZOOM|"
				+ "ZOOM 2X,ZOOM 4X,MAX ZOOM,ZOOM 2X|NO ZOOM,MAX ZOOM,NO ZOOM|", labels);
		}
	}

	[Fact]
	public void SwappingWeaponsKeepsEachClip(){
		using(Play p = new Play(L2 + "\nnormalAssault=1")){
			p.Do(Enter);
			p.Do("tap skip_button", "wait 20", "tap fire_button", "tap swap_weapon");
			Assert.Contains("reload_button: AMMO: 12/12", p.Show());
			p.Do("wait 10", "tap fire_button", "tap swap_weapon");
			Assert.Contains("reload_button: AMMO: 30/30", p.Show());
			p.Do("wait 5", "hold fire_button", "wait 20", "release");
			Assert.Contains("reload_button: AMMO: 26/30", p.Show());
			p.Do("tap swap_weapon");
			Assert.Contains("reload_button: AMMO: 4/5", p.Show());
			p.Do("tap swap_weapon");
			Assert.Contains("reload_button: AMMO: 11/12", p.Show());
			p.Do("tap swap_weapon");
			Assert.Contains("reload_button: AMMO: 26/30", p.Show());
		}
	}

	[Fact]
	public void RadarShowsABlipPerLivingHumanAndSpotsEnemiesForTenSeconds(){
		using(Play p = new Play(L2)){
			p.Do(Enter);
			p.Do("tap skip_button");
			Assert.Equal(3, Count(p.Show(), "[blip 6x6]"));
			Assert.Equal(0, Count(p.Show(), "[pointer 24x24]"));
			p.Do("tap radar");
			Assert.Equal(2, Count(p.Show(), "[pointer 24x24]"));
			p.Do("wait 20", "tap fire_button", "wait 70");
			Assert.Equal(2, Count(p.Show(), "[blip 6x6]"));
			Assert.Equal(1, Count(p.Show(), "[pointer 24x24]"));
			p.Do("wait 520");
			Assert.Equal(0, Count(p.Show(), "[pointer 24x24]"));
			Assert.Equal(2, Count(p.Show(), "[blip 6x6]"));
		}
	}

	[Fact]
	public void AirstrikeKillsTheEnemiesAndAVideoGrantsTheNext(){
		using(Play p = new Play(L2)){
			p.Do(Enter);
			p.Do("tap skip_button", "tap airstrike_button", "wait 240");
			Assert.Equal(2, initScript.score);
			Assert.Equal(3, M.state);
			Assert.DoesNotContain("AdColony", p.Printed);
			p.Do("tap skip_button", "tap skip_button", "tap airstrike_button", "wait 240");
			Assert.Contains("AdColony: video shown", p.Printed);
			Assert.Equal(6, initScript.score); // two more enemies and a hostage saved (+2)
			Assert.Equal(3, M.state);
		}
	}

	static void Die(Play p){
		// The cap of 100 ten-wait steps keeps the loop finite; if the player is still alive after
		// 1000 waits, the caller's next asserts fail instead of hanging.
		for(int i = 0; i < 100 && Main.isAlive; i++)p.Do("wait 10");
	}

	[Fact]
	public void EnemiesShootBackAndAnAlertedEnemyRunsToCover(){
		using(Play p = new Play(L1)){
			p.Do(Enter);
			p.Do("tap skip_button");
			// Polls one wait at a time, up to 200, until the first hit flashes the damage frame.
			for(int i = 0; i < 200 && !p.Show().Contains("[damage_frame"); i++)p.Do("wait 1");
			// the bar slides from full to what is left
			p.Do("wait 3");
			Assert.InRange(M.healthBar.healthBar.pixelInset.width, 134, 199);
			p.Do("wait 10");
			// One hit takes the bar from 200 to 133 pixels wide, and the further 240 waits of fire
			// end the game and remove the fire button.
			Assert.Contains("[health_bar 133x10]", p.Show());
			p.Do("wait 240");
			Assert.False(Main.isAlive);
			Assert.Contains("game_over: GAME OVER", p.Show());
			Assert.DoesNotContain("fire_button", p.Show());
		}
		using(Play p = new Play(L2)){
			p.Do(Enter);
			// An unaimed handgun shot alerts the first enemy, which must then be standing within 1
			// unit of one of its hide points.
			p.Do("tap skip_button", "tap swap_weapon", "wait 10", "tap fire_button", "wait 330");
			humanScript enemy = M.activeMission.GetComponentsInChildren<humanScript>()[0];
			Assert.True(enemy.alert);
			Assert.Contains(enemy.hidePoint, w => (w.transform.position - enemy.transform.position).magnitude < 1);
		}
		using(Play p = new Play(L2)){
			// A handgun hit on the spawner mission's hostage calls in the reinforcement, the mission's last enemy.
			p.Do(Enter);
			p.Do("tap skip_button", "tap airstrike_button", "wait 240", "tap skip_button", "tap skip_button", "wait 100");
			Assert.Equal(3, Count(p.Show(), "[blip 6x6]"));
			p.Do("tap swap_weapon", "drag 300 -8", "wait 13", "tap fire_button", "wait 60");
			Assert.Equal(4, Count(p.Show(), "[blip 6x6]"));
			// AI == 0 is what the test uses to pick the enemies. Killing all but the first keeps
			// state 2 and killing the last gives state 3, so the mission only ends once every
			// enemy, reinforcement included, is down.
			humanScript[] enemies = M.activeMission.GetComponentsInChildren<humanScript>().Where(h => h.AI == 0).ToArray();
			foreach(humanScript h in enemies.Skip(1))h.doDamage("airstrike", h.transform.position, null);
			Assert.Equal(2, M.state);
			enemies[0].doDamage("airstrike", enemies[0].transform.position, null);
			Assert.Equal(3, M.state);
		}
	}

	[Fact]
	public void SimpleAndDeluxeModesTakeAHitFromMoreHealth(){
		foreach(string mode in new[]{"simpleMode=1|[health_bar 180x10]", "deluxeMode=1|[health_bar 190x10]"})
			using(Play p = new Play(L1 + "\n" + mode.Split('|')[0])){
				p.Do(Enter);
				p.Do("tap skip_button", "wait 135");
				Assert.Contains(mode.Split('|')[1], p.Show());
			}
	}

	[Fact]
	public void GameOverRevivesByVideoRestartsTheLevelOrQuitsToTheMenu(){
		using(Play p = new Play(L1)){
			p.Do(Enter);
			p.Do("tap skip_button");
			Die(p);
			Assert.Contains("count: 10", p.Show());
			p.Do("tap watch video", "wait 10");
			Assert.Contains("AdColony: video shown", p.Printed);
			Assert.True(Main.isAlive);
			Assert.Contains("[health_bar 200x10]", p.Show());
			Assert.Contains("[fire_button 76x36]", p.Show());
			Die(p);
			p.Do("tap restart level");
			Assert.Equal(0, M.state);
			Assert.Contains("[skip_button 76x36]", p.Show());
			p.Do("tap skip_button", "wait 10");
			Assert.Contains("[health_bar 200x10]", p.Show());
			Die(p);
			p.Do("tap quit_game");
			Assert.Contains("[play_normal 76x36]", p.Show());
		}
	}

	[Fact]
	public void GameOverCountdownTakesTheReviveButtonsAwayAtZero(){
		using(Play p = new Play(L1)){
			p.Do(Enter);
			p.Do("tap skip_button");
			Die(p);
			Assert.Contains("count: 10\n[spend dogtag 76x36]", p.Show());
			Assert.Contains("[watch video 76x36]", p.Show());
			p.Do("wait 300");
			Assert.Contains("count: 5", p.Show());
			p.Do("wait 300");
			string s = p.Show();
			Assert.Contains("count: 0\n[restart level 76x36]", s);
			Assert.DoesNotContain("spend dogtag", s);
			Assert.DoesNotContain("watch video", s);
			Assert.Contains("[quit_game 76x36]", s);
		}
	}

	[Fact]
	public void SpendDogtagRevivesForOneGemAndNotWithoutOne(){
		using(Play p = new Play(L1 + "\ngem=1")){
			p.Do(Enter);
			p.Do("tap skip_button");
			Die(p);
			p.Do("tap spend dogtag");
			Assert.True(Main.isAlive);
			Assert.Contains("gems: 0", p.Show());
			Assert.Contains("[fire_button 76x36]", p.Show());
			Assert.Contains("gem=0", p.Saved);
			Die(p);
			p.Do("tap spend dogtag");
			Assert.False(Main.isAlive);
			Assert.Contains("game_over: GAME OVER", p.Show());
			Assert.Equal(0, initScript.gem);
		}
	}

	[Fact]
	public void CiviliansWearAllSixSkinsAndAnAlertedEnemyMayHeadToItsSecondHidePointFirst(){
		bool skin6 = false, second = false;
		// Tries up to 20 seeds and stops once both outcomes have appeared; the seed is set after
		// Enter and before the level's play starts.
		for(int seed = 0; seed < 20 && !(skin6 && second); seed++)
			using(Play p = new Play(L2)){
				p.Do(Enter);
				UnityEngine.Random.seed = seed;
				p.Do("tap skip_button", "tap swap_weapon", "wait 10", "tap fire_button", "wait 250");
				humanScript[] h = M.activeMission.GetComponentsInChildren<humanScript>();
				skin6 |= h[2].renderer.material.mainTexture == M.civilian6;
				second |= h[0].transform.position.x > 0.5f; // hidePoint[1] is at x=2, [0] at x=-4
			}
		Assert.True(skin6);
		Assert.True(second);
	}
}
