/*
 * Runs one play session of a sniper level. It picks the mission list for the current level and
 * moves the camera through a state machine: fly toward the sniper spot, turn into place, aim and
 * fire, then fly away after a win. Every UI button press goes through touchBegan and touchEnd.
 * Weapons come from an inventory built in Awake, and each slot keeps its own remaining clip.
 * getNextMission links one mission to the next: it advances or retries, saves, and spawns the next
 * mission prefab. Update then steps missionTransitionTimer each frame to move from state to state,
 * and initMission hands control to aiming.
 */
using UnityEngine;
public class Main:MonoBehaviour{
	public GameObject radarTutorial,zoom1Tutorial,zoom2Tutorial,switch1Tutorial,switch2Tutorial,zoomButton,switchButton;
	public rateBoxHandler rateBox;

	public enemyPointerScript enemyPointer;
	public AudioSource ambienceSound;
	public languangePack defaultLang;
	public muzzleScript muzzle;
	public GUIText ammoTxt,zoomTxt,gemTxt;
	public GameObject[] gameInterfaceToHide;
	public GameObject gamePausePanel,swapWeaponBut;
	/// <summary>
	/// Remaining rounds per inventory slot, indexed like inventory. switchWeaponHandler stores the
	/// live clip here and updateWeapon reads it back, so switching never refills a gun.
	/// </summary>
	private int[] clips;
	public gunScript[] weapons;
	private gunScript[] inventory;
	public Camera aimCam;
	public bulletCamScript bulletCam;
	/// <summary>
	/// Set in Awake, so it points at the most recently woken Main.
	/// </summary>
	public static Main instance;
	public ragdoll ragDoll;
	public GameObject ragDollGun;
	public Texture civilian1,civilian2,civilian3,civilian4,civilian5,civilian6,soldier,politician;
	public Mesh weaponMesh,noWeaponMesh;
	public GameObject noHead,noLeftLeg,noRightArm;
	/// <summary>
	/// missions is the random pool used once getMissions returns null for the current level. The
	/// levelN arrays are the fixed, ordered mission lists.
	/// </summary>
	public missionScript[] missions,levelTutorial,level1,level2,level3,level4,level5,level6,level7,level8,level9,level10,level11,level12,level13,level14,level15,level16,level17,level18,level19,level20;
	private missionScript[] activeLevel;
	public missionScript activeMission;
	private int currentMission;
	public bulletScript bullet;
	public GameObject handgunAimer,holographic,ironSight,shell,gunAim,gunHolder,assaultAimer,sniperAimer,cutSceneInterface,gameInterface;
	public Airstrike airstriker;
	public missile Missile;
	public GameObject explosion;
	public GameOverScript gameOverInterface;
	public gameCompleteScript completeNormal;
	public gameCompletedTutorial completeTutorial;
	public ScreenShooter screenShot;
	/// <summary>
	/// aimSpeedAlter scales aim input per zoom step. targetTimeSpeed is the value Update eases
	/// Time.timeScale toward each frame.
	/// </summary>
	private float aimSpeedAlter=1,targetTimeSpeed=1;
	private gameCompleteScript activeCompleted;
	/// <summary>
	/// Frame counter: counts up in states 0 and 1 and down in state 3.
	/// </summary>
	private int missionTransitionTimer;
	private Vector3 prevPos,centerAim;
	private Quaternion prevRot;
	public int state;//0 from away - cutscene;1 from outside - cutscean; 2 aiming; 3 away - cutscene;-99 end of the game
	public gunScript activeWeapon;
	private bool isFire;
	private int aimType;
	/// <summary>
	/// Player aim offset in degrees from centerAim. Update clamps vertical to -40..20 and
	/// horizontal to -40..40.
	/// </summary>
	public float aimSHiftHori=0,aimSHiftVert=0;
	private bool haveAirStrike=true;
	/// <summary>
	/// Static per-frame aim deltas, added to the aim offsets in state 2 after scaling by
	/// aimSpeedAlter.
	/// </summary>
	public static float addHoriSpeed,addVertSpeed;
	private float moveSinX,moveSinY,moveSinZ,shakeXMax,shakeYMax;
	/// <summary>
	/// Recoil kick set on each shot. Update multiplies it by -0.5 every frame, so a kick of 4
	/// decays as 4, -2, 1, -0.5 and jitters back and forth as it fades.
	/// </summary>
	public static float shakeX,shakeY;
	private int gunSelected;
	private bool isAuto,isSniper;
	/// <summary>
	/// fireRate counts frames until the next shot may fire. reloadTimer counts frames left in a
	/// reload, where 0 means not reloading.
	/// </summary>
	private int fireRateMax,fireRate,reloadTimer,reloadTimerMax,clip,clipMax;
	public int zoom;
	public scoreCountScript scoreCounter;
	public healthBarScript healthBar;
	public radarScript radar;
	public Texture bulletZoom;
	public Texture cutSceneFrame;
	private float restoreHealthSound=0;
	public static bool isAlive=true;
	private bool canSlowmo=false;
	private float zoomTarget;
	private Vector3 spawnPos;
	private Quaternion spawnRot;
	/// <summary>
	/// Seconds the spotter stays active. A radar press beeps only when this has run out.
	/// </summary>
	public float guideTimer=10;
	private bool isPaused,tutorialMode;
	public float missionTimer;
	private missionScript nextMission;
	public static float MeterMulti=1.1f;
	//statistic
	public int headShot,bodyShot,armShot,legShot,bulletHit,bulletFired,bestCombo;

	public Transform mainParent;
	/// <summary>
	/// Per-mission counters. initMission zeroes them and getNextMission passes them to updateLog.
	/// </summary>
	private int skipPressed,videoWatched,goldbarSpend,death,spotterUsed;
	private float totalTime;
	private bool zoom2Mode,switch2Mode;

	public GameObject shareBut,upgradeBut;
	public bool airstrikePressed;
	public float globalAccuracy;

	private void Awake(){
		instance=this;
		updateLog("=================================");
		isAlive=true;
		// With 0 the gem check always passes and nothing is subtracted. The call only refreshes
		// gemTxt and saves, and skips the sounds because num is 0.
		spendGem(0);
		activeLevel=getMissions(initScript.currentLevel);
		spawnPos=aimCam.transform.position;
		spawnRot=aimCam.transform.rotation;
		// The language pack is resolved before updateWeapon, because updateAmmoText reads
		// defaultLang.
		if(languangePack._active==null){
			languangePack._active=defaultLang;
		}else{
			defaultLang=languangePack._active;
		}
		// The inventory must exist before updateWeapon indexes inventory[gunSelected].
		updateInventory();
		hideTutorials();
		Application.targetFrameRate=60;
		cutSceneInterface.SetActive(true);
		gameInterface.SetActive(false);
		rateBox.gameObject.SetActive(false);
		// No weapon exists yet at this point. With activeMission still null, getNextMission skips
		// resumeGame and resetZoom, which both need activeWeapon and activeMission.
		getNextMission(false);
		gameOverInterface.gameObject.SetActive(false);
		gamePausePanel.SetActive(false);
		updateWeapon();
		reloadTimer=0;
		// updateWeapon loaded clip from the slot's stored value. Here the starting weapon is set
		// to a full clip instead.
		clip=clipMax;
		updateAmmoText();
		prevPos=aimCam.transform.position;
		initScript.sendAnalytics("gamescreen");
	}
	private void Start(){
		mainParent=transform.parent;
		AVAdMobManager.Instance.HideBanner();
	}
	/// <summary>
	/// Builds the slot list in a fixed order: weapons[4], weapons[2] if owned, weapons[0],
	/// weapons[3] if owned, weapons[1] if owned. With only the normal assault owned there are 3
	/// slots holding [4,2,0], and gunSelected starts at 2, which is weapons[0].
	/// </summary>
	private void updateInventory(){
		int totalWeapon=2;
		if(gunScript.haveNormalAssault)totalWeapon++;
		if(gunScript.haveSuperSniper)totalWeapon++;
		if(gunScript.haveSuperAssault)totalWeapon++;
		clips=new int[totalWeapon];
		inventory=new gunScript[totalWeapon];
		int index=0;

		inventory[index]=weapons[4];
		clips[index]=weapons[4].clip;
		index++;
		if(gunScript.haveNormalAssault){
			inventory[index]=weapons[2];
			clips[index]=weapons[2].clip;
			index++;
		}
		inventory[index]=weapons[0];
		clips[index]=weapons[0].clip;index++;
		if(gunScript.haveSuperAssault){
			inventory[index]=weapons[3];
			clips[index]=weapons[3].clip;
			index++;
		}
		if(gunScript.haveSuperSniper){
			inventory[index]=weapons[1];
			clips[index]=weapons[1].clip;
			index++;
		}
		
		// Play starts on the last slot built.
		gunSelected=inventory.Length-1;
		if(inventory.Length==1)swapWeaponBut.SetActive(false);
	}
	private void updateLog(string inputString){
	}
	/// <summary>
	/// Returns null for any level outside 0–20. getNextMission reads null as a switch to the random
	/// missions pool.
	/// </summary>
	private missionScript[] getMissions(int lvl){
		switch(lvl){
		case 0:return levelTutorial;
		case 1:return level1;
		case 2:return level2;
		case 3:return level3;
		case 4:return level4;
		case 5:return level5;
		case 6:return level6;
		case 7:return level7;
		case 8:return level8;
		case 9:return level9;
		case 10:return level10;
		case 11:return level11;
		case 12:return level12;
		case 13:return level13;
		case 14:return level14;
		case 15:return level15;
		case 16:return level16;
		case 17:return level17;
		case 18:return level18;
		case 19:return level19;
		case 20:return level20;
		}
		return null;
	}
	private void hideTutorials(){
		radarTutorial.SetActive(false);
		zoom1Tutorial.SetActive(false);
		zoom2Tutorial.SetActive(false);
		switch1Tutorial.SetActive(false);
		switch2Tutorial.SetActive(false);
	}
	private void hideInterfaces(bool isShow){
		for(int a=0;a<gameInterfaceToHide.Length;a++){
			gameInterfaceToHide[a].SetActive(isShow);
		}
	}
	/// <summary>
	/// Truncates to whole seconds and pads each field to two digits. The hour field appears only
	/// when non-zero: 3725 gives "01:02:05", while 75 gives "01:15".
	/// </summary>
	private string formatTime(float tick){
		int ticks=(int)tick;
		int min=ticks/60;
		int hour=min/60;
		min=min%60;
		ticks=ticks%60;

		string timeString=string.Empty;
		if(hour>0){
			if(hour<10){
				timeString="0"+hour+":";
			}else{
				timeString=hour+":";
			}
		}

		if(min<10){
			timeString+="0"+min;
		}else{
			timeString+=""+min;
		}

		if(ticks<10){
			timeString+=":0"+ticks;
		}else{
			timeString+=":"+ticks;
		}

		return timeString;
	}
	/// <summary>
	/// With isWin it advances to the next mission or level, saves, and starts the state-3 exit
	/// cutscene. Otherwise it re-arms the same mission and starts the state-0 approach from
	/// spawnPos. In both cases a fresh copy of nextMission is spawned at the end.
	/// </summary>
	public void getNextMission(bool isWin){
		guideTimer=0;
		gameInterface.SetActive(false);
		cutSceneInterface.guiTexture.texture=cutSceneFrame;
		activeCompleted=null;
		if(activeMission!=null){
			updateLog("Mission Time: "+formatTime(missionTimer));
			updateLog("Total Time: "+formatTime(totalTime));
			updateLog("Head shot: "+headShot);
			updateLog("body shot: "+bodyShot);
			updateLog("arm shot: "+armShot);
			updateLog("leg shot: "+legShot);
			updateLog("Spotter used: "+spotterUsed);
			updateLog("skip pressed: "+skipPressed);
			updateLog("Death: "+death);
			updateLog("Death, Video watched: "+videoWatched);
			updateLog("Death, goldbar spend: "+goldbarSpend);
			updateLog("=================================");
		}
		
		// Ensures one call raises currentLevel at most once between the fixed-list and random-pool
		// paths below.
		bool leveling=true;
		if(isWin){
			if(activeLevel==null){
				activeCompleted=completeNormal;
			}else{
				currentMission++;
				// The last mission of a fixed list finishes the level. The completion screen is
				// chosen, the level rises, and the mission index resets.
				if(currentMission==activeLevel.Length){
					activeCompleted=completeNormal;//mission complete
					switch(initScript.currentLevel){
					case 0:
						unlockAchievement("ACHIEVEMENT_ID_PLACEHOLDER_1");
						activeCompleted=completeTutorial;
						break;
					case 10:
						unlockAchievement("ACHIEVEMENT_ID_PLACEHOLDER_2");
						break;
					// getMissions has no case above 20, so levels 25 and 50 are reached only after
					// the game has switched to the random missions pool, which unlocks them below.
					case 25:
						unlockAchievement("ACHIEVEMENT_ID_PLACEHOLDER_3");
						break;
					case 50:
						unlockAchievement("ACHIEVEMENT_ID_PLACEHOLDER_4");
						break;
					}
					if(activeLevel!=null&&leveling){
						initScript.currentLevel++;
						initScript.maxLevel=Mathf.Max(initScript.maxLevel,initScript.currentLevel+1);
						leveling=false;
					}
					// May return null past level 20, which sends the code below into the random
					// pool.
					activeLevel=getMissions(initScript.currentLevel);
					currentMission=0;
				}
				if(activeLevel!=null)nextMission=activeLevel[currentMission];
			}
			if(activeLevel==null){
				bool selectMission=true;
				while(selectMission){
					// The loop needs at least one pool spot more than 3 units from the current
					// sniper spot, or it never ends.
					int spotindex=Random.Range(0,missions.Length);
					missionScript pool=missions[spotindex];
					float distance=(activeMission.sniperPosition.transform.position-pool.sniperPosition.transform.position).magnitude;
					if(distance>3){
						currentMission=spotindex;
						// Each win drawn from the pool counts as a level-up, unless the fixed-list
						// branch already raised the level in this call.
						if(leveling){
							if(initScript.currentLevel==25)unlockAchievement("ACHIEVEMENT_ID_PLACEHOLDER_3");
							if(initScript.currentLevel==50)unlockAchievement("ACHIEVEMENT_ID_PLACEHOLDER_4");
							initScript.currentLevel++;
							initScript.maxLevel=Mathf.Max(initScript.maxLevel,initScript.currentLevel+1);
							leveling=false;
						}
						selectMission=false;
					}
				}
				nextMission=missions[currentMission];
				// In pool play, a mission that took 90 seconds or more also shows the completion
				// screen and raises the level again.
				if(missionTimer>=90){//more than 1 minute 30 second
					initScript.currentLevel++;
					initScript.maxLevel=Mathf.Max(initScript.maxLevel,initScript.currentLevel+1);
					activeCompleted=completeNormal;
				}
			}
			soundHandlerScript.instance.initTransition();
			state=3;
			// The finished mission's sniper spot becomes the spawn point, so a later retry flies
			// in from here.
			spawnPos=activeMission.sniperPosition.transform.position;
			spawnRot=activeMission.sniperPosition.transform.rotation;
			// Update counts this down in state 3 and acts when it reaches 60 and 0.
			missionTransitionTimer=200;
		}else{
			//retry
			if(nextMission==null){
				if(activeLevel==null){
					nextMission=missions[Random.Range(0,missions.Length)];
				}else{
					nextMission=activeLevel[currentMission];
				}
			}
			// prevPos is where the state-0 fly-in starts its position lerp.
			aimCam.transform.position=prevPos=spawnPos;
			aimCam.transform.rotation=spawnRot;
			missionTransitionTimer=0;
			state=0;
		}
		//remove older mission
		if(activeMission!=null){
			if(isWin){
				// A won mission lingers 1.5 seconds so the slow-motion outro still shows it. On
				// retry the normal view is restored first, then the mission is removed at once.
				Destroy(activeMission.gameObject,1.5f);
			}else{
				resumeGame();
				resetZoom();
				Destroy(activeMission.gameObject);
			}
		}
		isFire=false;
		if(isWin){
			// canSlowmo must be set before updateGameSpeed, which ignores calls while it is false.
			// This gives a 0.1 slow-motion target during the outro.
			canSlowmo=true;
			Time.timeScale=0.1f;
			updateGameSpeed(Time.timeScale);

			initScript.saveData();
			Debug.Log("save "+initScript.maxLevel);
		}

		cutSceneInterface.SetActive(true);
		activeMission=(missionScript)Instantiate(nextMission);
		// The copy is spawned with its sniperPosition object hidden. Its transform is still read
		// as the camera's target spot.
		activeMission.sniperPosition.SetActive(false);
	}
	/// <summary>
	/// Replaces the held gun with the selected slot. The gun is spawned 4 units below the holder,
	/// and Update lerps it up into view. If the slot's stored clip is empty, a reload starts at
	/// once.
	/// </summary>
	private void updateWeapon(){
		if(activeWeapon!=null)Destroy(activeWeapon.gameObject);
		activeWeapon=(gunScript)Instantiate(inventory[gunSelected],gunHolder.transform.position-gunHolder.transform.up*4,gunHolder.transform.rotation);
		isAuto=activeWeapon.isAuto;
		fireRate=fireRateMax=activeWeapon.fireRate;
		reloadTimerMax=activeWeapon.reloadTime;
		clipMax=activeWeapon.clip;
		shakeXMax=activeWeapon.shakeX;
		shakeYMax=activeWeapon.shakeY;
		isSniper=activeWeapon.isSniper;
		aimType=activeWeapon.aimType;
		sniperAimer.SetActive(false);
		if(state==2)assaultAimer.SetActive(!isSniper);
		resetZoom();
		clip=clips[gunSelected];
		reloadTimer=0;
		if(clip==0){
			reloadingHandler();
		}else{
			updateAmmoText();
		}
		// Parented to the aim camera so the gun follows camera rotation.
		activeWeapon.transform.parent=aimCam.transform;
	}
	/// <summary>
	/// Starts a reload only when none is running and the clip is not full. The refill itself
	/// happens when Update counts reloadTimer back to 0.
	/// </summary>
	private void reloadingHandler(){
		if(reloadTimer==0){
			if(clip<clipMax){
				resetZoom();
				reloadTimer=reloadTimerMax;
				ammoTxt.text=defaultLang.getText(5);
			}
		}
	}
	private void updateAmmoText(){
		ammoTxt.text=defaultLang.getText(3)+": "+clip+"/"+clipMax;
	}
	/// <summary>
	/// Leaves the bullet camera. The HUD returns only while the mission has enemies left; otherwise
	/// the cutscene frame stays.
	/// </summary>
	public void resumeGame(){
		aimCam.gameObject.SetActive(true);
		bulletCam.gameObject.SetActive(false);
		if(activeMission.enemyNum>0){
			gameInterface.SetActive(true);
			if(clip>0){
				sniperAimer.SetActive(true);
			}else{
				sniperAimer.SetActive(false);
			}
			cutSceneInterface.SetActive(false);
		}else{
			cutSceneInterface.guiTexture.texture=cutSceneFrame;
		}
		joystickScript.haveInit=false;
		// Speed is reset while canSlowmo is still true, because updateGameSpeed does nothing once
		// it is cleared on the next line.
		updateGameSpeed(1);
		canSlowmo=false;
	}
	/// <summary>
	/// Only acts while canSlowmo is set. Sound pitch follows the speed. Any speed other than 1
	/// halves the physics step to 0.01 so slow motion stays smooth.
	/// </summary>
	public void updateGameSpeed(float newSpeed){
		if(canSlowmo){
			targetTimeSpeed=newSpeed;
			ambienceSound.pitch=newSpeed;
			if(targetTimeSpeed==1){
				Time.fixedDeltaTime=0.02f;
			}else{
				Time.fixedDeltaTime=0.01f;
			}
		}
	}
	private void zoomHandler(){
		soundHandlerScript.instance.playSound3D(aimCam.transform.position,activeWeapon.zoomSound);
		// Cycles the zoom index around the weapon's zoomMode list. With 3 modes, presses go 0, 1,
		// 2, 0. The camera FOV then eases to the chosen value in Update.
		zoom=(zoom+1)%activeWeapon.zoomMode.Length;
		zoomTarget=activeWeapon.zoomMode[zoom];
		if(isSniper){
			// A zoomed sniper hides the gun model and shows the scope overlay. When index 2 is
			// also the last mode, its label uses text 15 rather than "8X".
			if(zoom>=1){
				activeWeapon.gameObject.SetActive(false);
				sniperAimer.SetActive(true);
				switch(zoom){
				case 1:
					zoomTxt.text=defaultLang.getText(13)+" 4X";
					aimSpeedAlter=0.8f;
					break;
				case 2:
					if(zoom==activeWeapon.zoomMode.Length-1){
						zoomTxt.text=defaultLang.getText(15);
					}else{
						zoomTxt.text=defaultLang.getText(13)+" 8X";
					}
					aimSpeedAlter=0.5f;
					break;
				case 3:
					zoomTxt.text=defaultLang.getText(15);
					aimSpeedAlter=0.1f;
					break;
				default:
					zoomTxt.text=defaultLang.getText(13)+" 2X";
					aimSpeedAlter=1;
					break;
				}
				if(!tutorialMode)swapWeaponBut.SetActive(false);
			}else{
				zoomTxt.text=defaultLang.getText(13)+" 2X";
				activeWeapon.gameObject.transform.position=gunHolder.transform.position;
				activeWeapon.gameObject.SetActive(true);
				sniperAimer.SetActive(false);
				swapWeaponBut.SetActive(inventory.Length>1);
				aimSpeedAlter=1;
			}
		}else{
			if(zoom==0){
				swapWeaponBut.SetActive(inventory.Length>1);
				zoomTxt.text=defaultLang.getText(14);
				activeWeapon.gameObject.transform.position=gunHolder.transform.position;
				activeWeapon.gameObject.SetActive(true);
				handgunAimer.SetActive(false);
				holographic.SetActive(false);
				ironSight.SetActive(false);
			}else{
				zoomTxt.text=defaultLang.getText(15);
				if(!tutorialMode){
					swapWeaponBut.SetActive(false);
				}
				// Non-sniper sights depend on aimType. Type 2 shows the handgun sight without
				// changing aimSpeedAlter.
				switch(aimType){
				case 1:
					holographic.SetActive(true);
					aimSpeedAlter=0.75f;
					break;
				case 2:
					handgunAimer.SetActive(true);
					break;
				default:
					ironSight.SetActive(true);
					aimSpeedAlter=0.9f;
					break;
				}
				activeWeapon.gameObject.SetActive(false);
			}
		}
	}
	private void switchWeaponHandler(){
		// The current clip is saved before advancing the index, so each slot keeps its ammo.
		clips[gunSelected]=clip;
		gunSelected=(gunSelected+1)%inventory.Length;
		soundHandlerScript.instance.playSound3DbyID(aimCam.transform.position,sfx.switchWeapon);
		updateWeapon();
	}
	public void touchBegan(string id){
		// While paused, only pause and quit get through.
		if(isPaused){
			switch(id){
			case "pause_button":
			case "quit_game":
				break;
			default:
				return;
			}
		}else{
			if(tutorialMode){
				// In tutorial mode the suffix routes presses to the _tutorial cases. An id with no
				// such case here, such as the fire button, matches nothing and is ignored.
				id+="_tutorial";
			}
		}
		switch(id){
		case "fire_button":
			isFire=true;
			break;
		case "airstrike_button":
			// After the free airstrike is used, a press refills it only if a video ad is
			// available, and the strike is granted as the ad is shown.
			if(!haveAirStrike){
				if(AVAndroidInterface.AdColony.adAvailable()){
					haveAirStrike=true;
					AVAndroidInterface.AdColony.showVideoNoDialog();
				}
			}
			if(haveAirStrike&&isAlive){
				Vector3 airDir=-activeMission.sniperPosition.transform.forward;
				// Spawns the strike 80 units ahead of and 180 units left of the sniper spot. It
				// sits at least 35 units above the terrain and faces opposite the sniper's
				// forward.
				Vector3 airPos=activeMission.sniperPosition.transform.position+activeMission.sniperPosition.transform.forward*80-activeMission.sniperPosition.transform.right*180;
				airPos.y=Mathf.Max(airPos.y,Terrain.activeTerrain.SampleHeight(airPos))+35;
				Airstrike airs=(Airstrike)Instantiate(airstriker,airPos,Quaternion.LookRotation(airDir));
				airs.transform.parent=Terrain.activeTerrain.transform;
				haveAirStrike=false;
				airstrikePressed=true;
			}
			break;
		case "zoom_button_tutorial":
			hideTutorials();
			// The first tutorial zoom press shows the second zoom hint. The next press moves the
			// tutorial on to weapon switching.
			if(zoom2Mode){
				hideInterfaces(false);
				switch1Tutorial.SetActive(true);
				switchButton.SetActive(true);
			}else{
				zoom2Tutorial.SetActive(true);
				zoom2Mode=true;
			}
			zoomHandler();
			break;
		case "zoom_button":
			zoomHandler();
			break;
		case "reload_button":
			soundHandlerScript.instance.playSound3D(aimCam.transform.position,activeWeapon.startReloadSound);
			reloadingHandler();
			break;
		case "pause_button":
			isPaused=!isPaused;
			gamePausePanel.SetActive(isPaused);
			joystickScript.haveInit=false;
			soundHandlerScript.instance.playSound2D(soundHandlerScript.instance.beep);
			if(isPaused){
				Time.timeScale=0;
			}else{
				// Unpausing resumes at 0.1 speed, and Update then eases timeScale back toward
				// targetTimeSpeed.
				Time.timeScale=0.1f;
			}
			break;
		case "radar_tutorial":
			hideTutorials();
			hideInterfaces(false);
			zoomButton.SetActive(true);
			zoom1Tutorial.SetActive(true);
			if(guideTimer<=0)soundHandlerScript.instance.playSound2D(soundHandlerScript.instance.beep);
			guideTimer=10;
			spotterUsed++;
			break;
		case "radar":
			if(guideTimer<=0)soundHandlerScript.instance.playSound2D(soundHandlerScript.instance.beep);
			spotterUsed++;
			guideTimer=10;
			break;
		case "swap_weapon_tutorial":
			hideTutorials();
			// The second tutorial swap press restores the full interface and ends tutorial mode.
			if(switch2Mode){
				hideInterfaces(true);
				tutorialMode=false;
			}else{
				switch2Mode=true;
				switch2Tutorial.SetActive(true);
			}
			switchWeaponHandler();
			break;
		case "swap_weapon":
			switchWeaponHandler();
			break;
		case "skip_button":
			soundHandlerScript.instance.playSound2D(soundHandlerScript.instance.beep);
			// In state 2, skip only leaves the bullet camera while enemies remain. In state 3 it
			// ends the outro at once. In states 0 and 1 it jumps straight to aiming.
			if(state==2){
				if(activeMission.enemyNum>0){
					skipPressed++;
					resumeGame();
				}
			}else if(state==3){
				missionTransitionTimer=0;
				updateGameSpeed(1);
				canSlowmo=false;
			}else{
				initMission();
			}
			break;
		case "restore health":
			joystickScript.haveInit=false;
			soundHandlerScript.instance.initTransition();
			healthBar.setHealth(healthBarScript.maxHealth);
			gameOverInterface.gameObject.SetActive(false);
			gameInterface.SetActive(true);
			isAlive=true;
			break;
		case "spend dogtag":
			// Costs one gem, then reuses the restore-health case.
			if(spendGem(1)){
				goldbarSpend++;
				touchBegan("restore health");
			}
			break;
		case "watch video":
			if(AVAndroidInterface.AdColony.adAvailable()){
				videoWatched++;
				gameOverInterface.watchVideo();
			}
			break;
		case "skip level":
			getNextMission(true);
			break;
		case "quit_game":
			initScript.saveData();
			Application.LoadLevel(1);
			break;
		case "next level":
			// At level 3 the rate box replaces the next-level flow. rate_close later performs the
			// same return to the cutscene.
			if(initScript.currentLevel==3){
				rateBox.init();
				activeCompleted.upgradeScreen.SetActive(false);
				activeCompleted.gameObject.SetActive(false);
			}else{
				state=0;
				airstrikePressed=false;
				cutSceneInterface.SetActive(true);
				cutSceneInterface.guiTexture.texture=cutSceneFrame;
				activeCompleted.getNextLevel();
				initScript.saveData();
			}
			break;
		case "show badge":
			completeTutorial.showBadge();
			break;
		case "watchVideoTutorial":
			completeTutorial.watchVideo();
			break;
		case "restart level":
			healthBar.setHealth(healthBarScript.maxHealth);
			gameOverInterface.gameObject.SetActive(false);
			isAlive=true;
			getNextMission(false);
			gameInterface.SetActive(false);
			break;
		case "20 gems":
			initScript.purchase(initScript.GOLD20);
			break;
		case "upgradeButton":
			completeNormal.gameObject.SetActive(false);
			completeNormal.upgradeScreen.SetActive(true);
			break;
		case "modes":
			MainMenuScript.forceShop=true;
			MainMenuScript.weaponShop=false;
			Application.LoadLevel(1);
			break;
		case "weapon":
			MainMenuScript.forceShop=true;
			MainMenuScript.weaponShop=true;
			Application.LoadLevel(1);
			break;
		case "1star_base":
			rateBox.submitStar1();
			break;
		case "2star_base":
			rateBox.submitStar2();
			break;
		case "3star_base":
			rateBox.submitStar3();
			break;
		case "4star_base":
			rateBox.submitStar4();
			break;
		case "5star_base":
			rateBox.submitStar5();
			break;
		case "rate_submit":
			rateBox.submit();
			break;
		case "rate_close":
			state=0;
			airstrikePressed=false;
			cutSceneInterface.SetActive(true);
			cutSceneInterface.guiTexture.texture=cutSceneFrame;
			rateBox.endRate();
			break;
		case "shareButton":
			AVAndroidInterface.sendTextMessage(languangePack._active.shareText+"\nhttps://play.google.com/store/apps/details?id=com.example.sniper3d");
			break;
		case "screenshot":
			screenShot.capture();
			break;
		}
	}


	/// <summary>
	/// Fails without any change when gems are short. A negative num adds gems and plays the buy
	/// sound. restoreHealthSound keeps a 4-second transition running, and Update ends it when the
	/// timer runs out.
	/// </summary>
	private bool spendGem(int num){
		if(initScript.gem<num)return false;
		initScript.gem-=num;
		gemTxt.text=initScript.gem.ToString();
		if(num!=0){
			if(restoreHealthSound<=0)soundHandlerScript.instance.initTransition();
			if(num>0){
				soundHandlerScript.instance.playSound2D(soundHandlerScript.instance.spendSound);
			}else{
				soundHandlerScript.instance.playSound2D(soundHandlerScript.instance.buySound);
			}
			restoreHealthSound=4;
		}
		initScript.saveData();
		return true;
	}
	public void addScore(int num,float dist,bool moving,string info){
		initScript.score+=num;
		if(num>0){
			// Only exact totals unlock, so a jump from 95 to 105 passes 100 without unlocking it.
			switch(initScript.score){
			case 100:
				unlockAchievement("ACHIEVEMENT_ID_PLACEHOLDER_5");
				break;
			case 500:
				unlockAchievement("ACHIEVEMENT_ID_PLACEHOLDER_6");
				break;
			case 1000:
				unlockAchievement("ACHIEVEMENT_ID_PLACEHOLDER_6");
				break;
			}
		}
		scoreCounter.add(num,dist,moving,info);
	}
	public void videoAdFinished(string result){
		Debug.Log("video ad finish "+result);
	}
	public void videoAdStarted(string result){
		Debug.Log("video ad started "+result);
	}
	public void initGameOver(){
		resumeGame();
		resetZoom();
		cutSceneInterface.SetActive(false);
		damageFrameScript.instance.showDamageFrame();
		// Sets normal speed directly, bypassing updateGameSpeed and its canSlowmo check.
		targetTimeSpeed=Time.timeScale=1;
		gameOverInterface.startCount();
		gameInterface.SetActive(false);
		isAlive=false;
		death++;
	}
	/// <summary>
	/// Needs activeWeapon to exist. It returns to zoom 0, hides every sight overlay, and shows the
	/// gun again.
	/// </summary>
	private void resetZoom(){
		if(activeWeapon.isSniper){
			zoomTxt.text=defaultLang.getText(13)+" 2X";
		}else{
			zoomTxt.text=defaultLang.getText(14);
		}
		activeWeapon.gameObject.transform.position=gunHolder.transform.position;
		zoom=0;
		zoomTarget=activeWeapon.zoomMode[zoom];
		aimSpeedAlter=1;
		swapWeaponBut.SetActive(inventory.Length>1);
		sniperAimer.SetActive(false);
		holographic.SetActive(false);
		ironSight.SetActive(false);
		handgunAimer.SetActive(false);
		activeWeapon.gameObject.SetActive(true);
	}
	/// <summary>
	/// Releasing fire stops automatic fire; semi-auto already clears isFire after each shot.
	/// </summary>
	public void touchEnd(string id){
		if(isPaused)return;
		switch(id){
		case "fire_button":
			isFire=false;
			break;
		}
	}
	/// <summary>
	/// Ends the approach: it snaps the camera to the sniper spot and takes centerAim from that
	/// rotation as the base for aiming, then enters state 2.
	/// </summary>
	private void initMission(){
		activeMission.gameObject.SetActive(true);
		updateGameSpeed(1);
		canSlowmo=false;
		joystickScript.haveInit=false;
		state=2;
		soundHandlerScript.instance.endTransition();
		aimCam.transform.rotation=activeMission.sniperPosition.transform.rotation;
		aimCam.transform.position=activeMission.sniperPosition.transform.position;
		gameInterface.SetActive(true);
		cutSceneInterface.SetActive(false);
		assaultAimer.SetActive(!isSniper);
		centerAim=activeMission.sniperPosition.transform.rotation.eulerAngles;
		aimSHiftHori=aimSHiftVert=moveSinZ=0;
		prevPos=aimCam.transform.position;
		missionTransitionTimer=100;
		// Tutorial mode starts only for the first mission of level 0.
		if(initScript.currentLevel==0&&currentMission==0){
			hideInterfaces(false);
			tutorialMode=true;
			radar.gameObject.SetActive(true);
			radarTutorial.SetActive(true);
			updateLog("Level Tutorial, spot ID: "+currentMission);
			totalTime=0;
		}else{
			updateLog("Level "+initScript.currentLevel+", spot ID: "+currentMission);
		}
		videoWatched=0;
		goldbarSpend=0;
		death=0;
		spotterUsed=0;
		skipPressed=0;
	}
	/// <summary>
	/// The ragdoll is parented to the mission, so it is destroyed along with it. During slow motion
	/// the bullet camera turns to look at it.
	/// </summary>
	public ragdoll createRagDoll(string bodyPart,humanScript humanObj){
		ragdoll temp=(ragdoll)Instantiate(ragDoll,humanObj.transform.position,humanObj.transform.rotation);
		temp.init(bodyPart,humanObj);
		temp.transform.parent=activeMission.transform;
		if(canSlowmo)bulletCam.targetLook=temp.gameObject;
		return temp;
	}
	public static void unlockAchievement(string achievementID) {
	}
	private void Update () {
		// Escape leaves to scene 1 even while paused, because this check runs before the pause
		// return.
		if(Input.GetKeyUp(KeyCode.Escape))Application.LoadLevel(1);
		if(restoreHealthSound>0){
			restoreHealthSound-=Time.deltaTime;
			if(restoreHealthSound<=0)soundHandlerScript.instance.endTransition();
		}
		if(isPaused)return;
		if(guideTimer>0)guideTimer-=Time.deltaTime;
		// Eases time scale 10% of the remaining gap each frame toward the target.
		Time.timeScale=Mathf.Lerp(Time.timeScale,targetTimeSpeed,0.1f);
		// A slow sine sway plus recoil, used both as a shake during the fly-in and as a rotation
		// offset while aiming.
		Vector3 totalShake=new Vector3(Mathf.Sin(moveSinX)*0.3f+shakeX,Mathf.Sin(moveSinY)*0.3f+shakeY,Mathf.Sin(moveSinZ));
		aimCam.fieldOfView=Mathf.Lerp(aimCam.fieldOfView,zoomTarget,0.3f);
		moveSinX+=0.03f;
		moveSinY+=0.02f;
		shakeX*=-0.5f;
		shakeY*=-0.5f;
		// At zoom 0 the assault spread is held at 0.02 or more. The gun eases to the holder, and
		// sits 0.3 units lower while reloading.
		if(zoom==0){
			assaultAimerScript.spread=Mathf.Max(0.02f,assaultAimerScript.spread);
			if(reloadTimer==0){
				activeWeapon.transform.position=Vector3.Lerp(activeWeapon.transform.position,gunHolder.transform.position,0.3f);
			}else{
				activeWeapon.transform.position=Vector3.Lerp(activeWeapon.transform.position,gunHolder.transform.position-gunHolder.transform.up*.3f,0.33f);
			}
		}else{
			activeWeapon.transform.position=Vector3.Lerp(activeWeapon.transform.position,gunAim.transform.position,.13f);
		}
		switch(state){
		case 3://away - cutscene
				// When the outro count reaches 0, play either returns to state 0 for the next
				// mission's fly-in or opens the completion screen and parks in state -99.
				if(missionTransitionTimer==0){
					resumeGame();
					resetZoom();
					gameInterface.SetActive(false);
					if(activeCompleted==null){
						cutSceneInterface.SetActive(true);
						airstrikePressed=false;
						state=0;
					}else{
						initScript.sendAnalytics("complete screen");
						activeCompleted.init();
						headShot=bodyShot=legShot=armShot=bulletHit=bulletFired=0;
						missionTimer=0;
						state=-99;
					}
				}else{
					missionTransitionTimer--;
					// 60 frames before the end, slow motion is lifted.
					if(missionTransitionTimer==60){
						updateGameSpeed(1);
						canSlowmo=false;
					}
				}
			break;
		case 0:
			if(missionTransitionTimer==150){
				state=1;
				prevRot=aimCam.transform.rotation;
				missionTransitionTimer=0;
			}else{
				moveSinZ+=0.08f;
				// Flies over 150 frames from prevPos to the sniper spot, staying at least 1 unit
				// above the terrain. At frame 75 the camera is halfway there.
				float timepos=missionTransitionTimer/150f;
				Quaternion targetRot=Quaternion.LookRotation(activeMission.sniperPosition.transform.position-aimCam.transform.position);
				Vector3 lerpPos=Vector3.Lerp(prevPos,activeMission.sniperPosition.transform.position,timepos);
				lerpPos.y=Mathf.Max(lerpPos.y,Terrain.activeTerrain.SampleHeight(lerpPos)+1);
				aimCam.transform.position=lerpPos;
				aimCam.transform.rotation=Quaternion.Lerp(aimCam.transform.rotation,targetRot,0.1f)*Quaternion.Euler(totalShake);
				missionTransitionTimer++;
			}
			break;
		case 1:
			if(missionTransitionTimer==50){
				initMission();
			}else{
				moveSinZ+=0.05f;
				// Over 50 frames, turns from the fly-in rotation to the sniper spot's rotation.
				float timepos=missionTransitionTimer/50f;
				aimCam.transform.rotation=Quaternion.Lerp(prevRot,activeMission.sniperPosition.transform.rotation,timepos);
				missionTransitionTimer++;
			}
			break;
		case 2:
			if(isAlive){
				if(!canSlowmo){
				// The aim rotation is centerAim plus sway plus the clamped player offsets. Aiming
				// is frozen while the bullet camera runs.
				totalShake.x+=centerAim.x;
				totalShake.y+=centerAim.y;
				totalShake.z+=centerAim.z;
				
				aimSHiftVert=Mathf.Clamp(aimSHiftVert+addVertSpeed*aimSpeedAlter,-40,20);
				aimSHiftHori=Mathf.Clamp(aimSHiftHori+addHoriSpeed*aimSpeedAlter,-40,40);
				
				totalShake.x+=aimSHiftVert;
				totalShake.y+=aimSHiftHori;
				
				//compute total time
				totalTime+=Time.deltaTime;
				
				missionTimer+=Time.deltaTime;
				aimCam.transform.rotation=Quaternion.Euler(totalShake);
				if(reloadTimer==0){
					// A shot needs no reload running, the fire-rate countdown at 0, and fire held.
					if(fireRate==0){
						if(isFire){
							bulletScript tempBullet=(bulletScript)Instantiate(bullet,activeWeapon.firePoint.transform.position,activeWeapon.transform.rotation);
							GameObject tempShell=(GameObject)Instantiate(shell,activeWeapon.shellPoint.transform.position,activeWeapon.transform.rotation);
							// A zoomed sniper shot starts the bullet camera. It follows the bullet
							// in 0.1 slow motion with the HUD hidden until resumeGame.
							if(isSniper){
								if(zoom>0){
									canSlowmo=true;
									gameInterface.SetActive(false);
									sniperAimer.SetActive(false);
									cutSceneInterface.SetActive(true);
									cutSceneInterface.guiTexture.texture=bulletZoom;
										Time.timeScale=0.1f;
									updateGameSpeed(Time.timeScale);
									bulletCam.targetLook=null;
									bulletCam.transform.parent=tempBullet.transform;
									bulletCam.init();
									bulletCam.transform.LookAt(tempBullet.transform.position);
									bulletCam.targetFollow=tempBullet.gameObject;
									bulletCam.targetLook=tempBullet.gameObject;
									aimCam.gameObject.SetActive(false);
									bulletCam.gameObject.SetActive(true);
									bulletCam.cam.fieldOfView=30;
								}
							}else{
								// Each assault shot widens the spread by 0.01, up to 0.08.
								assaultAimerScript.spread=Mathf.Min(0.08f,assaultAimerScript.spread+0.01f);
							}
							soundHandlerScript.instance.playSound3D(aimCam.transform.position,activeWeapon.fireSound);
							muzzle.transform.position=activeWeapon.firePoint.transform.position;
							muzzle.transform.rotation=activeWeapon.transform.rotation;
							muzzle.showMuzzle();
							if(aimType==2){
								tempShell.transform.localScale=tempShell.transform.localScale*0.35f;
								muzzle.transform.localScale=Vector3.one*.35f;
							}else{
								muzzle.transform.localScale=Vector3.one;
							}
							shakeX=(Random.value-0.5f)*shakeXMax;
							shakeY=(Random.value-0.5f)*shakeYMax;
							fireRate=fireRateMax;
							// Automatic weapons keep firing while held. Semi-auto needs a fresh
							// press.
							isFire=isAuto;
							clip--;
							if(clip==0){
								soundHandlerScript.instance.playSound3D(aimCam.transform.position,activeWeapon.startReloadSound);
								reloadingHandler();
							}else{
								updateAmmoText();
							}
						}
					}else{
						fireRate--;
					}
				}else{
					
					reloadTimer--;
					if(reloadTimer==0){
						soundHandlerScript.instance.playSound3D(aimCam.transform.position,activeWeapon.endReloadSound);
						clip=clipMax;
						updateAmmoText();
					}
				}
				if(!isSniper){
					// Places the assault aimer where a point 13 units ahead of the muzzle lands,
					// in 0–1 screen fractions.
					Vector3 aimerPos=aimCam.WorldToScreenPoint(activeWeapon.firePoint.transform.position+activeWeapon.firePoint.transform.forward*13);
					aimerPos.x=aimerPos.x/Screen.width;
					aimerPos.y=aimerPos.y/Screen.height;
					aimerPos.z=0;
					assaultAimer.transform.position=aimerPos;
				}
				}
				// Recovers toward 1 at one unit per second, even while the bullet camera runs.
				globalAccuracy=Mathf.MoveTowards(globalAccuracy,1,Time.deltaTime);
			}
			break;
		}
	}
}
