/*
 * Builds the gameplay scene, scene 3. It creates the sound, input, terrain and camera objects,
 * fills the Main component with weapon, bullet, ragdoll, effect and level prefabs, and then lays
 * out the in-game GUI panels. Each panel's parts are handed to the script that drives that panel.
 * Prefabs hang under the inactive prefabs object that Build creates before calling scene3, so they
 * stay out of play until copied. Build sets menu to false for this scene, so each Btn made here
 * gets a guiButtonScript instead of a menuButton.
 */
using UnityEngine;

// Scene 3: the game.
public static partial class Scenes {
	static void scene3(){
		soundHandlerScript snd = Go("sound").AddComponent<soundHandlerScript>();
		snd.clips = new AudioClip[7];
		// The loop fills all seven slots with sfx0 to sfx6, so the loop bound has to match the
		// array size.
		for(int i = 0; i < 7; i++)snd.clips[i] = Clip("sfx" + i);
		snd.beep = Clip("beep");
		snd.spendSound = Clip("spend");
		snd.buySound = Clip("buy");
		// Unlike the bare clips above, transition is an AudioSource created as a child of the
		// sound object.
		snd.transition = Audio("transition", snd.gameObject);
		Go("joystick").AddComponent<joystickScript>();
		GameObject ground = Go("Terrain");
		ground.AddComponent<Terrain>();
		BoxCollider gb = ground.AddComponent<BoxCollider>();
		// The box is 2 high and centred at y -1, so its top face lies at y 0, the height at which
		// human places every person.
		gb.size = new Vector3(4000, 2, 4000);
		gb.center = new Vector3(0, -1, 0);

		GameObject world = Go("world");
		Main m = Go("main", world).AddComponent<Main>();
		m.defaultLang = lang(packs());
		m.ambienceSound = Audio("ambience");
		GameObject cam = Go("aimCam", null, 50, 40, -100);
		// The camera looks from (50,40,-100) along (0,-40,100); one step along that direction
		// reaches y 0 at (50,0,0).
		cam.transform.rotation = Quaternion.LookRotation(new Vector3(0, -40, 100));
		m.aimCam = cam.AddComponent<Camera>();
		// On the camera's axis, so the fire point is too: a shot goes where the view centre is.
		m.gunHolder = Go("gunHolder", cam, 0, 0, 0.5f);
		// gunAim sits on the same camera axis as gunHolder, but nearer, at 0.3 instead of 0.5.
		m.gunAim = Go("gunAim", cam, 0, 0, 0.3f);
		GameObject bc = Go("bulletCam", world);
		m.bulletCam = bc.AddComponent<bulletCamScript>();
		m.bulletCam.cam = bc.AddComponent<Camera>();
		// The bullet camera starts inactive, so at first only aimCam and the sky camera exist as
		// live cameras.
		bc.SetActive(false);
		SkySphereCamera sky = Go("sky").AddComponent<SkySphereCamera>();
		sky.MasterCamera = m.aimCam;
		// The sky object follows aimCam as its master and renders through its own child camera.
		sky.SlaveCamera = Go("skyCam", sky.gameObject).AddComponent<Camera>();

		// Each tuple, traced through gun: sniper has a clip of 5, fireRate 20, reloadTime 120,
		// damage 12, is not automatic, is a sniper, has aimType 0 and zoom levels {60,30,15}.
		// super_sniper adds a fourth zoom level, 7. The assault rifles and the handgun each get a
		// single zoom value.
		m.weapons = new[]{
			gun("sniper", 5, 20, 120, 12, false, true, 0, 60, 30, 15),
			gun("super_sniper", 8, 15, 100, 20, false, true, 0, 60, 30, 15, 7),
			gun("normal_assault", 30, 5, 90, 5, true, false, 0, 60, 40),
			gun("super_assault", 40, 4, 80, 7, true, false, 1, 60, 35),
			gun("handgun", 12, 10, 60, 4, false, false, 2, 60, 45)};
		GameObject b = Go("bullet", prefabs);
		b.tag = "bullet";
		// The bullet's Rigidbody ignores gravity, so a shot keeps the direction it is given.
		b.AddComponent<Rigidbody>().useGravity = false;
		m.bullet = b.AddComponent<bulletScript>();
		m.bullet.hit = b.AddComponent<SphereCollider>();
		m.bullet.hit.radius = 0.1f;
		m.bullet.obj = Go("obj", b);
		m.bullet.effect = Go("effect", prefabs).AddComponent<ParticleSystem>();
		m.shell = Go("shell", prefabs);
		// With a null parent the muzzle is a root object at the origin, not a child of prefabs
		// like the other templates.
		m.muzzle = muzzle(null, Vector3.zero);
		m.ragDoll = Go("ragdoll", prefabs).AddComponent<ragdoll>();
		m.ragDoll.skin = m.ragDoll.gameObject.AddComponent<SkinnedMeshRenderer>();
		// bones makes each bone a tagged Rigidbody with colliders scaled by 0.8. It stores each
		// bone by reflection, so ragdoll needs public fields named mainRoot, spine, head and the
		// rest of the table.
		bones(m.ragDoll, true);
		m.ragDollGun = Go("dropped_gun", prefabs);
		m.ragDollGun.AddComponent<Rigidbody>();
		m.ragDollGun.AddComponent<BoxCollider>().size = new Vector3(0.1f, 0.2f, 0.8f);
		// The state numbers 1 to 3 become each body's deadState.
		m.noHead = body("noHead", 1);
		m.noLeftLeg = body("noLeftLeg", 2);
		m.noRightArm = body("noRightArm", 3);
		m.airstriker = Go("airstrike", prefabs).AddComponent<Airstrike>();
		m.Missile = Go("missile", prefabs).AddComponent<missile>();
		m.explosion = Go("explosion", prefabs);
		m.explosion.AddComponent<ParticleSystem>();
		// The -12,-12 inset centres the 24x24 pointer on its own position.
		m.enemyPointer = Tex("pointer", prefabs, -12, -12, 24, 24).gameObject.AddComponent<enemyPointerScript>();
		m.civilian1 = Art("civilian1"); m.civilian2 = Art("civilian2"); m.civilian3 = Art("civilian3");
		m.civilian4 = Art("civilian4"); m.civilian5 = Art("civilian5"); m.civilian6 = Art("civilian6");
		m.soldier = Art("soldier");
		m.politician = Art("politician");
		m.cutSceneFrame = Art("cutSceneFrame");
		m.bulletZoom = Art("bulletZoom");
		m.weaponMesh = new Mesh{name = "weaponMesh"};
		m.noWeaponMesh = new Mesh{name = "noWeaponMesh"};
		// levels fills main.missions and levelTutorial, and sets level1 to level20 by reflection,
		// so Main must declare fields with exactly those names.
		levels(m);

		// The game interface.
		GameObject gi = m.gameInterface = Go("gameInterface");
		GameObject fire = Btn("fire_button", gi);
		m.zoomButton = Btn("zoom_button", gi);
		// With id -1 this label gets no textScaling and starts empty, so the game code has to
		// write it.
		m.zoomTxt = L("zoom_button", m.zoomButton);
		GameObject reload = Btn("reload_button", gi);
		m.ammoTxt = L("reload_button", reload);
		// Both fields refer to the same button object.
		m.swapWeaponBut = m.switchButton = Btn("swap_weapon", gi);
		// Scale 1 at the slot's centre, so the blips (its children, placed around its position) stay finite.
		Rect r = slot("radar");
		// With scale 1 on an 800x480 screen, the scale widens the rect by 800 and shifts it by
		// -400. An inset of width r.width-800 starting at 400-r.width/2 cancels that, leaving a
		// rect r.width wide centred on the position. A tap on radar therefore lands at position
		// times screen size, which is the slot's centre.
		GUITexture rt = Tex("radar", gi, 400 - r.width/2, 240 - r.height/2, r.width - 800, r.height - 480);
		rt.transform.localScale = Vector3.one;
		rt.transform.position = new Vector3((r.x + r.width/2)/800, (r.y + r.height/2)/480, 0);
		// The radar is made with Tex, not Btn, so it is given its button script here.
		rt.gameObject.AddComponent<guiButtonScript>();
		m.radar = rt.gameObject.AddComponent<radarScript>();
		m.radar.blip = Tex("blip", prefabs, -3, -3, 6, 6);
		m.radar.enemyBlip = Art("enemy_blip");
		m.radar.otherBlip = Art("other_blip");
		GameObject air = Btn("airstrike_button", gi);
		GameObject pause = Btn("pause_button", gi);
		// The skip level button is created inline with text id 159; its only reference is in this
		// hide list.
		m.gameInterfaceToHide = new[]{fire, m.zoomButton, reload, m.swapWeaponBut, rt.gameObject, air, pause, Btn("skip level", gi, 159)};
		m.gemTxt = L("gems", gi);
		m.healthBar = Tex("health_bar", gi, 300, 130, 200, 10).gameObject.AddComponent<healthBarScript>();
		// The healthBar field points at the component's own 200x10 texture at (300,130).
		m.healthBar.healthBar = m.healthBar.guiTexture;
		m.scoreCounter = Go("score", gi).AddComponent<scoreCountScript>();
		m.scoreCounter.scoreText = L("score", m.scoreCounter.gameObject);
		m.scoreCounter.infoText = L("kill_info", m.scoreCounter.gameObject);

		m.radarTutorial = TS("radar_hint", null, 148).gameObject;
		m.zoom1Tutorial = TS("zoom_hint", null, 149).gameObject;
		m.zoom2Tutorial = TS("zoom_again_hint", null, 150).gameObject;
		m.switch1Tutorial = TS("swap_hint", null, 151).gameObject;
		m.switch2Tutorial = TS("swap_again_hint", null, 152).gameObject;
		m.cutSceneInterface = Tex("cutscene", null, 0, 0, 800, 480).gameObject;
		Btn("skip_button", m.cutSceneInterface, 147);
		// The 480x480 scope starts at x 160, so it is centred on x 400 of the 800-wide screen.
		m.sniperAimer = Tex("sniper_scope", null, 160, 0, 480, 480).gameObject;
		// Each of these 80x80 sights starts at (360,200), which centres it at (400,240).
		m.ironSight = Tex("iron_sight", null, 360, 200, 80, 80).gameObject;
		m.holographic = Tex("holographic", null, 360, 200, 80, 80).gameObject;
		m.handgunAimer = Tex("handgun_sight", null, 360, 200, 80, 80).gameObject;
		assaultAimerScript aa = Go("assault_aimer").AddComponent<assaultAimerScript>();
		// The vertical ticks are 2x12 and the horizontal ticks 12x2, and each inset centres its
		// tick on that tick's own position.
		aa.top = Tex("aim_top", aa.gameObject, -1, -6, 2, 12).gameObject;
		aa.bottom = Tex("aim_bottom", aa.gameObject, -1, -6, 2, 12).gameObject;
		aa.left = Tex("aim_left", aa.gameObject, -6, -1, 12, 2).gameObject;
		aa.right = Tex("aim_right", aa.gameObject, -6, -1, 12, 2).gameObject;
		m.assaultAimer = aa.gameObject;
		m.assaultAimer.SetActive(false);
		// The damage frame is full-screen and is not stored in Main; its own script is its only
		// link.
		Tex("damage_frame", null, 0, 0, 800, 480).gameObject.AddComponent<damageFrameScript>();

		GameObject p = m.gamePausePanel = Go("pausePanel");
		TS("paused", p, 140);
		// The name stays pause_button, but the slot is taken under the key resume. That gives it a
		// slot of its own instead of reusing the in-game pause button's rect.
		Btn("pause_button", p, 162, "resume");
		// quit_game uses the same slot key here and on the game-over panel, so both buttons get
		// the same rect.
		Btn("quit_game", p, 136);

		GameOverScript go = m.gameOverInterface = Go("gameOver").AddComponent<GameOverScript>();
		p = go.gameObject;
		TS("game_over", p, 134);
		go.countText = L("count", p);
		// GameOverScript shows and hides these two buttons as a pair.
		go.reviveButtons = new[]{Btn("spend dogtag", p, 137), Btn("watch video", p, 138)};
		Btn("restart level", p, 135);
		Btn("quit_game", p, 136);
		Btn("20 gems", p);

		GameObject up = Go("upgradeScreen");
		Btn("modes", up, 160);
		Btn("weapon", up, 161);
		// One upgrade screen, hidden at the start, is shared by both completion panels.
		up.SetActive(false);
		gameCompletedNormal cn = Go("completeNormal").AddComponent<gameCompletedNormal>();
		m.completeNormal = cn;
		p = cn.gameObject;
		cn.upgradeScreen = up;
		TS("complete", p, 139);
		TS("stats", p, 153);
		cn.resultText = L("result", p);
		cn.advert = Tex("advert", p, 300, 150, 200, 60).gameObject.AddComponent<DynamicAds>();
		GameObject next = Btn("next level", p, 144);
		// gameCompleteScript.init moves these two by localPosition; their insets keep them mid-screen.
		m.upgradeBut = Btn("upgradeButton", p, 146);
		m.shareBut = Btn("shareButton", p, 145);
		foreach(GameObject o in new[]{m.upgradeBut, m.shareBut}){
			// The -38 offset centres each 76-wide inset on its position, with the button's bottom
			// edge 60 pixels above that position.
			o.guiTexture.pixelInset = new Rect(-38, 60, 76, 36);
			o.transform.localPosition = new Vector3(0.23f, o == m.shareBut ? 0.2f : 0.34f, 0);
		}
		GameObject shot = Btn("screenshot", p);
		p.SetActive(false);
		ScreenShooter ss = m.screenShot = Go("screenShooter").AddComponent<ScreenShooter>();
		// The completion panel's four buttons are listed as notIncluded. The root-level watermark,
		// which starts inactive, is the only forceIncluded object.
		ss.notIncluded = new[]{next, m.upgradeBut, m.shareBut, shot};
		ss.forceIncluded = new[]{Tex("watermark", null, 600, 130, 190, 30).gameObject};
		ss.forceIncluded[0].SetActive(false);

		gameCompletedTutorial ct = m.completeTutorial = Go("completeTutorial").AddComponent<gameCompletedTutorial>();
		p = ct.gameObject;
		ct.upgradeScreen = up;
		TS("complete", p, 139);
		ct.badge = Tex("badge", p, 350, 200, 100, 100).gameObject;
		ct.videoText = TS("video_text", p, 158).gameObject;
		ct.nextLevel = Btn("next level", p, 144);
		ct.notWatch = Btn("show badge", p);
		ct.watch = Btn("watchVideoTutorial", p);
		p.SetActive(false);

		rateBoxHandler rb = m.rateBox = Go("rateBox").AddComponent<rateBoxHandler>();
		p = rb.gameObject;
		TS("rate_us", p, 141);
		rb.stars = new GameObject[5];
		for(int i = 0; i < 5; i++){
			// Index i holds star i+1. The stars are 50 wide at x 250, 310 and so on up to 490, all
			// at y 220.
			rb.stars[i] = Tex("star" + (i+1), p, 250 + i*60, 220, 50, 50).gameObject;
			// Each star base button, 1star_base to 5star_base, gets its own slot because each has
			// a distinct key.
			Btn((i+1) + "star_base", p);
		}
		Btn("rate_submit", p, 142);
		Btn("rate_close", p, 143);
	}

	static gunScript gun(string name, int clip, int rate, int reload, int damage, bool auto, bool sniper, int aim, params float[] zoom){
		// Each gun is a prefab under prefabs. Its sound clips are named after the gun, for example
		// sniper_fire and sniper_reload_start.
		gunScript g = Go(name, prefabs).AddComponent<gunScript>();
		g.clip = clip;
		g.fireRate = rate;
		g.reloadTime = reload;
		g.damage = damage;
		g.isAuto = auto;
		g.isSniper = sniper;
		g.aimType = aim;
		g.zoomMode = zoom;
		// The firePoint is one unit in front of the gun; the shellPoint is offset 0.1 to the side
		// and 0.4 forward.
		g.firePoint = Go("firePoint", g.gameObject, 0, 0, 1);
		g.shellPoint = Go("shellPoint", g.gameObject, 0.1f, 0, 0.4f);
		g.fireSound = Clip(name + "_fire");
		g.startReloadSound = Clip(name + "_reload_start");
		g.endReloadSound = Clip(name + "_reload_end");
		g.zoomSound = Clip(name + "_zoom");
		return g;
	}

	static muzzleScript muzzle(GameObject parent, Vector3 pos){
		muzzleScript s = Go("muzzle", parent, pos).AddComponent<muzzleScript>();
		// The flash child becomes the muzzle's graphic.
		s.graphic = Go("flash", s.gameObject);
		return s;
	}

	// A dead body playing its death clip, which ends by sending endDeadAnim.
	static GameObject body(string name, int state){
		GameObject g = Go(name, prefabs);
		bodyDamagedScript d = g.AddComponent<bodyDamagedScript>();
		d.deadState = state;
		// The Animator is also the one the clip event below is attached to.
		d.anim = g.AddComponent<Animator>();
		d.anim.AddClipEvent("deadState", "endDeadAnim", 60, false);
		return g;
	}
}
