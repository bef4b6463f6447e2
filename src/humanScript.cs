/*
 * Drives one human figure in a mission. Start uses AI to pick a soldier, hostage or civilian
 * setup, raises the matching mission counters and registers with the radar. Update then walks the
 * figure between patrol or hide waypoints with a per-frame step counter that advances by
 * Time.timeScale. Bullet collisions go to doDamage, which records hit statistics, subtracts health
 * and raises alert. On the first lethal hit it scores the kill, updates the mission counts, and
 * swaps the figure for a ragdoll or a limb-missing prefab before destroying it. Alert spreads
 * through trigger contact via setAlert, which resets the walk so the next Update picks a new
 * target.
 */
using UnityEngine;

public class humanScript : MonoBehaviour {
	
	private int health = 10;
	/// <summary>
	/// Role selector: 0 is the armed figure counted in enemyNum, 1 is counted as a hostage, and any
	/// other value as a civilian; Start, addGun, doDamage and Update all branch on it.
	/// </summary>
	public int AI;
	
	public Animator anim;
	/// <summary>
	/// Patrol points are walked while not alert and hide points while alert; wayPointCount indexes
	/// whichever list is active.
	/// </summary>
	public waypoint[] patrolPoints;
	public waypoint[] hidePoint;
	/// <summary>
	/// Activated at most once, on the first hit from a living player or on first alert, and then
	/// cleared.
	/// </summary>
	public spawner spawnerActivated;
	
	private int wayPointCount;
	private float waitTimer;
	/// <summary>
	/// Walk progress in timeScale units; once walkStep reaches maxWalkStep the figure counts as
	/// arrived. Both start at 0, so the first Update treats the figure as already at its point.
	/// </summary>
	private float walkStep = 0;
	private int maxWalkStep = 0;
	
	/// <summary>
	/// 0 is standing and 1 is walking, mirrored into the animator's "state"; doDamage reads 1 as a
	/// moving target for scoring.
	/// </summary>
	public int state = 0;
	
	/// <summary>
	/// Death presentation: 0 is a ragdoll, 1 the no-head prefab, 2 the no-left-leg prefab, 3 the
	/// no-right-arm prefab.
	/// </summary>
	private int deadState = 0;
	/// <summary>
	/// Stays true until the first lethal hit has been scored. It blocks repeat kill scoring and
	/// stops all movement in Update.
	/// </summary>
	private bool registerDead = true;
	
	private Vector3 endPoint;
	private Vector3 startPoint;
	
	public bool tutorial = false;
	
	public bool alert = false;
	public bool forceAlert = false;
	public bool foundTarget = false;
	float shootTimer = 0;
	
	public bulletEnemyScript bullet;
	public muzzleScript muzzle;
	
	/// <summary>
	/// Ensures the body replacement and destruction happen only once.
	/// </summary>
	private bool addRagDoll = true;
	
	public bool isCrouch;
	
	public GameObject mainRoot;
	public GameObject leftHip;
	public GameObject leftLeg;
	public GameObject leftShoulder;
	public GameObject leftArm;
	
	public GameObject rightHip;
	public GameObject rightLeg;
	public GameObject rightShoulder;
	public GameObject rightArm;
	
	public GameObject spine;
	public GameObject head;
	
	public enemyPointerScript pointer;


	void Start () {
		
		
		if(Main.instance != null)
		{
			// Each role adds to both the live count and the max count of the active mission;
			// doDamage later lowers only the live count.
			switch(AI)
			{
				case 0:
					//instantiate pointer
					pointer = (enemyPointerScript) Instantiate(Main.instance.enemyPointer);
					pointer.transform.parent = Main.instance.gameInterface.transform;
					pointer.toLock = head.transform;
					
					//Assign skin here!
					GetComponent<SkinnedMeshRenderer>().sharedMesh = Main.instance.weaponMesh;
					renderer.material.mainTexture = Main.instance.soldier;
					Main.instance.activeMission.enemyNum++;
					Main.instance.activeMission.enemyNumMax++;
				break;
				case 1:
					health = 5;
					renderer.material.mainTexture = Main.instance.politician;
					GetComponent<SkinnedMeshRenderer>().sharedMesh = Main.instance.noWeaponMesh;
					
					Main.instance.activeMission.hostageNum++;
					Main.instance.activeMission.hostageNumMax++;
				break;
				default:
					health = 2;
					GetComponent<SkinnedMeshRenderer>().sharedMesh = Main.instance.noWeaponMesh;
					Main.instance.activeMission.civilianNum++;
					Main.instance.activeMission.civilianNumMax++;
					
					// The integer Random.Range excludes its upper bound, so ranSkin is 0 to 5 and
					// picks one of six civilian textures.
					int ranSkin = Random.Range(0,6);
					
					switch(ranSkin)
					{
						case 0:renderer.material.mainTexture = Main.instance.civilian1;break;
						case 1:renderer.material.mainTexture = Main.instance.civilian2;break;
						case 2:renderer.material.mainTexture = Main.instance.civilian3;break;
						case 3:renderer.material.mainTexture = Main.instance.civilian4;break;
						case 4:renderer.material.mainTexture = Main.instance.civilian5;break;
						case 5:renderer.material.mainTexture = Main.instance.civilian6;break;
					}
				break;
			}
		}	
		
		
		// Tutorial figures die from any damaging hit and default to the left-leg death prefab,
		// unless doDamage resets deadState to 0.
		if(tutorial){
			health = 1;
			deadState = 2;
		}
		
		// A figure forced into alert starts alerted, and setAlert skips spawner activation because
		// forceAlert is set.
		if(forceAlert){
			setAlert(true);
		}
		
		Main.instance.radar.register(this);
	}
	
	public bool isAlive(){
		return health>0;
	}
	
	
	void OnCollisionEnter(Collision collision){
		switch(collision.gameObject.tag){
			// The name of this figure's own collider at the first contact is the body-part key
			// that doDamage switches on.
			case "bullet": doDamage(collision.contacts[0].thisCollider.name, collision.contacts[0].point, collision.gameObject.GetComponent<bulletScript>());
				break;

		}
	}
	/// <summary>
	/// Spreads alert to any enemy-tagged object entered while alert, along with whether a target
	/// was found. setAlert on an already-alerted figure does nothing, so the spread stops at
	/// figures that are already alert.
	/// </summary>
	void OnTriggerEnter(Collider other){
		if(alert){
			if (other.gameObject.CompareTag ("enemy")) {
				humanScript otherMan = other.gameObject.GetComponent<humanScript>();
				otherMan.foundTarget = foundTarget;
				otherMan.setAlert(alert);
			}
		}
	}
	
	/// <summary>
	/// Only soldiers drop a gun. It is thrown with random velocity, x and z in ±7.5 and y between 1
	/// and 9, plus a random spin of up to ±180 per axis, and is parented to the replacement body.
	/// </summary>
	void addGun(Transform gunParent){
		if(AI == 0){
			
			GameObject gunObj =  (GameObject) Instantiate(Main.instance.ragDollGun, rightArm.transform.position, rightArm.transform.rotation);
			gunObj.rigidbody.velocity = new Vector3((Random.value-0.5f)*15, 1+Random.value*8, (Random.value-0.5f)*15);
			gunObj.rigidbody.angularVelocity = new Vector3((Random.value-0.5f)*360, (Random.value-0.5f)*360, (Random.value-0.5f)*360);
			gunObj.transform.parent = gunParent;
				
		}
	}
	
	
	void OnTriggerExit(Collider other){
	}
	
	private void setCrouch(bool doCrouch){
		isCrouch = doCrouch;
		anim.SetBool("isCrouch", isCrouch);
	}
	
	/// <summary>
	/// Damage is the active weapon's damage times a multiplier. For example, weapon damage 3 on
	/// "head" gives 3*2 = 6, so health 10 becomes 4. If the player is dead the multiplier is 0:
	/// health is unchanged but alert is still raised. "airstrike" sets damage to 99999 and adds no
	/// hit statistic.
	/// </summary>
	public void doDamage(string bodyPart, Vector3 contactPoint, bulletScript bullet){
		
		foundTarget = true;
		int currentDmg = Main.instance.activeWeapon.damage;
		
		float dmgMulti = 1;
		if(Main.isAlive){
			switch(bodyPart){
				case "head": 
					Main.instance.headShot++;
					dmgMulti = 2;
				break;
				case "left_shin":		
				case "right_shin":		
				case "left_thigh":		
				case "right_thigh":
					Main.instance.legShot++;
				break;
				
				case "left_forearm":	
				case "right_forearm":	
				case "left_bicep":		
				case "right_bicep":
					Main.instance.armShot++;
				break;
				
				case "spine1":
				case "nut":
					Main.instance.bodyShot++;
				break;
				
				case "airstrike":
					currentDmg = 99999;
				break;
				
				default:
					Main.instance.bodyShot++;
				break;
			}
			
			// The first hit from a living player also triggers the linked spawner.
			if(spawnerActivated != null){
				spawnerActivated.activate();
				spawnerActivated = null;
			}
			
		}else{
			dmgMulti = 0;
		}
		
		Main.instance.bulletHit++;
		//damage
		health -= (int)(currentDmg*dmgMulti);
		setAlert(true);
		
		if(health <=0){
			if(registerDead){
				// chance to get dead animation

				
				if(Random.value < 0.2f && AI==0){
					// 20% chance will get to get dead animation
					switch(bodyPart){
						case "head": deadState = 1; break;
						case "left_shin": 		
						case "left_thigh": 
							deadState = 2; break;
						
						case "right_bicep":		
						case "right_forearm":
							deadState = 3;
						break;
						
						default:
							deadState = 0;
						break;
					}
					
				}
				// if not get ragdoll for now
				
				
			
				// make bullet score
				if(bullet){
					if(AI == 0){
						scoreCountScript.killStreak ++ ;
					}else{
						scoreCountScript.killStreak = 0 ;
					}
					bullet.killTarget();
				}
				
				// Airstrike kills skip the death sound and are forced onto the ragdoll path.
				if(bodyPart!="airstrike"){
					soundHandlerScript.instance.playSound3DbyID(contactPoint,2);
				}else{
					deadState = 0;
				}
				
				// Distance from the aim camera to the hit point, scaled by MeterMulti, is passed
				// to addScore as the shot distance.
				float meter = (contactPoint - Main.instance.aimCam.transform.position).magnitude * Main.MeterMulti;
				
				bool moving = state == 1;

				// killed
				if(AI == 0){
					Main.instance.activeMission.enemyNum--;
					Main.instance.addScore(1, meter, moving, bodyPart);
					
					// any hostage alive
					
					if(Main.instance.activeMission.enemyNum == 0){
						if(Main.instance.activeMission.hostageNum>0){
							Main.instance.addScore(2, -1, false, Main.instance.activeMission.hostageNum+" "+languangePack._active.hostageSaved);
						}
						Main.instance.getNextMission(true);
					}
				}else if(AI == 1){
					Main.instance.activeMission.hostageNum--;
					Main.instance.addScore(-1, meter, moving, languangePack._active.hostageKilled);
				}else{
					Main.instance.activeMission.civilianNum--;
					Main.instance.addScore(-1, meter, moving, languangePack._active.civilianKilled);
				}
				

				// The pointer is destroyed first, then the ragdoll is built from the hit part and
				// this figure. The gun is attached to the ragdoll before this object is destroyed.
				if(deadState == 0 ){
					
					if(addRagDoll){
						//destroy pointer
						if(pointer != null){
							Destroy(pointer.gameObject);
						}
						
						// create ragdoll here
						ragdoll newRagdoll = Main.instance.createRagDoll(bodyPart, this);
						addGun(newRagdoll.transform);
						Destroy(gameObject);
						addRagDoll = false;
					}
				}else{
					// use dead animation
					if(addRagDoll){
						// The limb-missing prefab takes this figure's position, rotation and
						// parent, so it replaces the figure in place.
						GameObject newlimb;
						if(deadState == 1){
							newlimb = (GameObject) Instantiate(Main.instance.noHead, transform.position, transform.rotation);
						}else if(deadState == 2){
							newlimb = (GameObject) Instantiate(Main.instance.noLeftLeg, transform.position, transform.rotation);
						}else{
							newlimb = (GameObject) Instantiate(Main.instance.noRightArm, transform.position, transform.rotation);
						}

						
						newlimb.transform.parent = transform.parent;
						addGun(newlimb.transform);
						
						Destroy(gameObject);
						addRagDoll = false;
					}
				}

				registerDead = false;
			}
			
		}else{
			// A non-lethal hit plays sound 1. A hit after death, once health is at or below 0 and
			// registerDead is false, plays nothing.
			soundHandlerScript.instance.playSound3DbyID(contactPoint,1);
		}
	}
	
	/// <summary>
	/// Removes the pointer and destroys the figure one second later, and only if no replacement has
	/// run yet.
	/// </summary>
	public void endDeadAnim(){
		if(addRagDoll){
			
		//destroy pointer
		if(pointer != null){
			Destroy(pointer.gameObject);
		}

			Destroy(gameObject, 1);
			addRagDoll = false;
		}
	}
	
	
	/// <summary>
	/// Fires only while the player is alive and Main's state is 2. The muzzle is turned to the
	/// camera first, so the spawned bullet travels toward the player.
	/// </summary>
	public void shootFired(){
		if(Main.isAlive && Main.instance.state == 2){
			muzzle.showMuzzleGraphic();
			muzzle.transform.LookAt(Main.instance.aimCam.transform.position);
			Instantiate(bullet, muzzle.transform.position, muzzle.transform.rotation);
		}
	}
	
	/// <summary>
	/// Acts only when the alert value actually changes. Setting walkStep to int.MaxValue marks the
	/// current walk as finished, and a waitTimer of 50 delays the next move.
	/// </summary>
	public void setAlert(bool doAlert){
		
		//reset waypoints
		if(alert!= doAlert){
			
			walkStep = int.MaxValue;
			waitTimer = 50;
			updateWalkState(0);

			if(doAlert){
				if(!alert){
					
					if(!forceAlert && spawnerActivated != null){
						spawnerActivated.activate();
						spawnerActivated = null;
					}
                    // Entering alert starts at a random hide point; with an empty list Range
                    // returns 0, and Update skips hide logic in that case.
                    wayPointCount = Random.Range(0, hidePoint.Length); 
				}
			}else{
				// Leaving alert restarts the patrol from its first point.
				wayPointCount = 0;
			}
			
			alert = doAlert;
			anim.SetBool("isAlert", alert);
		}
	}
	

	void updateWalkState(int num){
		state = num;
		anim.SetInteger("state", num);
	}
	

	/// <summary>
	/// The camera height is replaced by the figure's own, so the figure turns only around its
	/// vertical axis.
	/// </summary>
	void lookAtCamera(){
		Vector3 cameraPos = Main.instance.aimCam.transform.position;
		cameraPos.y = transform.position.y;
		transform.LookAt(cameraPos);
	}
	
	/// <summary>
	/// Cleans up the on-screen pointer whenever the figure is destroyed, including the destroys
	/// inside doDamage.
	/// </summary>
	void OnDestroy(){
		if(pointer != null){
			Destroy(pointer.gameObject);
		}
		
		pointer = null;
	}

	// Update is called once per frame
	void Update () {
		// Pressing U on a soldier counts a fired bullet, detaches the spawner so it is not
		// triggered, and applies a head hit with no bullet object.
		if(AI == 0 && Input.GetKeyDown(KeyCode.U)){
			Main.instance.bulletFired ++;
			spawnerActivated = null;
			doDamage("head", transform.position, null);
		}else{
			if(pointer != null){
				
				// The pointer is shown only while guideTimer is positive, and its position is
				// refreshed before it is reactivated.
				if(Main.instance.guideTimer>0){
					if(!pointer.gameObject.activeSelf){
						pointer.updatePosition();
						pointer.gameObject.SetActive(true);
					}
				}else{
					if(pointer.gameObject.activeSelf){
						pointer.gameObject.SetActive(false);
					}
				}
			}
			
			
			if(registerDead){
				if (alert){
					
					if(hidePoint.Length>0){
						if(walkStep >= maxWalkStep){
							if(waitTimer <=0){ // check start moving
								// Starting a move: the path runs from the current position to the
								// hide point plus a random offset of ±0.5 on x and z. The end
								// height is flattened to the start height.
								waypoint hidePos = hidePoint[wayPointCount];
								
								startPoint = gameObject.transform.position;
								
								endPoint = hidePos.transform.position + new Vector3(Random.value-0.5f,0,Random.value-0.5f); 
								
								//sinking
								endPoint.y = startPoint.y;
								
								// turn the mothaboo
								gameObject.transform.LookAt(endPoint);
								
								
								
								//calculate max walkstep
								maxWalkStep = (int)(gameObject.transform.position -  hidePos.transform.position).magnitude*20;
								walkStep = 0;
								updateWalkState(1); //walk
								
								setCrouch(Random.value>0.5f);
								// With a single hide point the wait becomes int.MaxValue, so the
								// figure stays there after arriving. Otherwise it takes that
								// point's waitTick and moves to the next point cyclically.
								if(hidePoint.Length==1){
									waitTimer = int.MaxValue;
								}else{
									waitTimer = hidePos.waitTick;
									wayPointCount = (wayPointCount+1)%hidePoint.Length;
								}
								
							}else{
								
								// The wait counts down only while no shot is running. A shot lasts
								// 100 timeScale units with the figure facing the camera, and
								// clearing isShoot ends it.
								if(shootTimer <= 0){
									waitTimer-=Time.timeScale;
								}else{
									shootTimer-=Time.timeScale;
									if(shootTimer <=0 ){
										anim.SetBool("isShoot", false);
									}else{
										lookAtCamera();
									}
								}
									
							}
							
						}else{
							
							// walkStep is a float, so the fraction is a true ratio from 0 to 1.
							// The height is then taken from the terrain so the figure follows the
							// ground.
							Vector3 newPosition = Vector3.Lerp( startPoint, endPoint,walkStep/maxWalkStep);    
							//fix to the ground
							newPosition.y = Terrain.activeTerrain.SampleHeight(newPosition);

							transform.position = newPosition;
							//judging finish
							walkStep+=Time.timeScale;
							
							// On arrival the figure switches to standing only if there is a wait
							// to serve.
							if(walkStep >= maxWalkStep){
								if(waitTimer > 0){
									
									// A soldier that has found its target faces the camera on
									// arrival and has a 40% chance to start a 100-unit standing
									// shot.
									if(AI == 0 && foundTarget){
										
										// look at camera and maybe shoot!
										lookAtCamera();
										if(Main.isAlive && Random.value<0.4f){
											shootTimer = 100;
											setCrouch(false);
											anim.SetBool("isShoot", true);
										}
									}
									
									//attack here
									updateWalkState(0);
								}
							}
						}
					}else{
						
						//bad man
						if(AI==0){
							
							// no hide point, sttand and attack
							if(shootTimer <= 0){
								
								if(waitTimer<=0){
									//attac!
									if(Main.isAlive){
										shootTimer = 100;
										
										setCrouch(false);
										anim.SetBool("isShoot", true);
										lookAtCamera();
									}
								}else{
									waitTimer -= Time.timeScale;
								}
								
							}else{
								shootTimer-=Time.timeScale;
								if(shootTimer <=0 ){
									waitTimer = Random.Range(20,100);
									
									anim.SetBool("isShoot", false);
									setCrouch(Random.value<0.5f);
								}else{
									lookAtCamera();
								}
							}
						}
					}
					
					
				}else{// not alert
					if(patrolPoints.Length>0){
						if(walkStep >= maxWalkStep){
							if(waitTimer <=0){ // check start moving
								waypoint nextPoint = patrolPoints[wayPointCount];
				
								startPoint = gameObject.transform.position;
								
								endPoint = nextPoint.transform.position + new Vector3(Random.value-0.5f,0,Random.value-0.5f); 
								
								//sinking
								endPoint.y = startPoint.y;
								
								// turn the mothaboo
								gameObject.transform.LookAt(endPoint);
								
								//calculate max walkstep
								maxWalkStep = (int)(gameObject.transform.position -  nextPoint.transform.position).magnitude*80;
								
								// The wait is set at departure but only counts down after arrival,
								// because arrival is checked first.
								waitTimer = nextPoint.waitTick;
								walkStep = 0;
								// Advances cyclically: with 3 points the index runs 0, 1, 2, 0.
								wayPointCount = (wayPointCount+1)%patrolPoints.Length;
								updateWalkState(1); //walk
							}else{
								waitTimer-=Time.timeScale;
							}
						}else{
							//moving

							Vector3 newPosition = Vector3.Lerp( startPoint, endPoint,walkStep/maxWalkStep);    
							//fix to the ground
							newPosition.y = Terrain.activeTerrain.SampleHeight(newPosition);

							transform.position = newPosition;
							//judging finish
							walkStep+=Time.timeScale;
							if(walkStep >= maxWalkStep){
								if(waitTimer > 0){
									updateWalkState(0);
								}
							}
						}
					}
				}
			}
		}
	}
}
