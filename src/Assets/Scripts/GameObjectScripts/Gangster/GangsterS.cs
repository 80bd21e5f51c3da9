/*
 * Drives one enemy gunman as a per-frame state machine, with its state held in gState and a
 * sub-variant enum for each state. Update runs three steps in a fixed order: DoPlay chooses and
 * plays an animation variant, DoNavMeshAgent moves the NavMeshAgent for the current state, and
 * DoAI moves gangsters between states once a crossfire has started. Several static fields are
 * shared by every gangster: crossFireState, the fighting-slot counters, the spawn and hide point
 * arrays, and the cached player transforms. Incoming hits arrive through ApplyDamage and Killed,
 * which lower health, pay coins on death and either end the level or start the next wave.
 */
using UnityEngine;

public class GangsterS : MonoBehaviour {
	/// <summary>
	/// Shared by every gangster. The first hit on any gangster in ApplyDamage switches it to
	/// CrossFire, and DoAI then moves all gangsters into fighting or hiding.
	/// </summary>
	public static CrossFireState crossFireState;
	CharacterController cc;
	public GameObject fireEffect;
	public Transform ak47ShootPos;
	public Transform shotGunShootPos;
	ParticleSystem fireEffectParticleSystem;
	Transform shootPos;
	/// <summary>
	/// The top-level state. DoPlay, DoNavMeshAgent and DoAI each switch on it every frame, and
	/// ShootGun, FindPlayer and Killed can change it from inside those calls.
	/// </summary>
	public GangsterStateS gState;
	public IDLE gIdle;
	public READYFIGHT gReadyFight;
	public FIGHTING gFighting;
	DIE gDie;
	public HIDE gHide;
	RELOAD gReload;
	public FINDINGPLAYER gFindingPlayer;
	public GameObject ak47Obj;
	public GameObject shotGunObj;
	public GameObject bfObj;
	/// <summary>
	/// Rerolled in Start. The value set here is only the default.
	/// </summary>
	GunType gunType = GunType.ShotGun;
	NavMeshAgent man;
	Transform moveTarget = null;
	Transform hideTarget = null;
	/// <summary>
	/// Health starts at 100, so 0.01 * gBlood passed to showEnemyBlood gives a fraction from 1 down
	/// to 0.
	/// </summary>
	float gBlood = 100;
	/// <summary>
	/// Multiplies the damage this gangster takes in Killed, so a lower value makes it tougher. It
	/// also sets rewardCoins as 5 / defense.
	/// </summary>
	float defense = 1f;
	/// <summary>
	/// Damage sent to the player with each shot that hits in ShootGun.
	/// </summary>
	float attackforce = 5;
	//gangsters position
	public static Transform[] gangsterPoints;
	/// <summary>
	/// Both point arrays are static, so the first gangster to run Start fills them and every later
	/// gangster reuses them. ResetGangster does not clear them.
	/// </summary>
	public static Transform[] hidePoints;
	int rewardCoins;
	static GameObject playerObj;
	/// <summary>
	/// Start time of the current timed phase. Zero means no timer is running, and the stationary
	/// branches start one when they see zero.
	/// </summary>
	float starTime = 0;
	/// <summary>
	/// Zero means the shot timer has not started yet. ShootGun sets it on first entry and again
	/// after every shot.
	/// </summary>
	float beginShootTime = 0;
	/// <summary>
	/// Chance that each shot hits the player, compared against Random.value in ShootGun.
	/// </summary>
	float hitPlayRandom = 0.5f;
	/// <summary>
	/// Counts the gangsters that hold a fighting slot. It is raised in Update and DoAI, lowered in
	/// Killed, and cleared by ResetGangster.
	/// </summary>
	static int hasFightingGCount = 0;
	static int hasReadyFightGCount = 0;
	/// <summary>
	/// The most gangsters allowed in the Fighting state at once. Entry is checked against
	/// hasFightingGCount.
	/// </summary>
	public static int fightingGCount = 1;
	static int readyFightGCount = 2;
	/// <summary>
	/// Static, so each Start call overwrites it for all gangsters, and the last one to start sets
	/// the chance of picking a moving fight variant in DoPlay.
	/// </summary>
	static float moveFight = 0.3f;
	/// <summary>
	/// Static, and overwritten by each Start just like moveFight.
	/// </summary>
	static float moveToMoveFight = 0.15f;
	/// <summary>
	/// Length in seconds of the current timed phase that starTime measures. Each branch that starts
	/// a timer rerolls it.
	/// </summary>
	float TIMELONG = 10.5f;
	/// <summary>
	/// Seconds required between shots. setGunProperty rerolls it every frame while fighting or
	/// searching.
	/// </summary>
	float shootTimeInterval = 10;
	/// <summary>
	/// Rounds left in the clip. At zero ShootGun switches to Reload, and ReloadComplete refills it
	/// to 20 for the AK47 or 12 for the shotgun.
	/// </summary>
	float bulletsPerClip = 20;
	bool bShootPlayer = true;
	/// <summary>
	/// Time at which TowardPlayer last let a shot through while the gangster was still turning.
	/// </summary>
	float intervalShootingTime;
	/// <summary>
	/// The "TowardTo" transform, cached once and shared by all gangsters. It is the aim point for
	/// turning, for line-of-sight checks and for tracer direction.
	/// </summary>
	private static Transform towardPlayer;
	/// <summary>
	/// When DoPlay last ran. Outside gameplay it limits DoPlay to about once every 0.2 seconds.
	/// </summary>
	float DoPlayTime;
	float DoNavTime;
	/// <summary>
	/// Counts the hits this gangster took before dying. RoleDIe passes it on to work out the coin
	/// reward.
	/// </summary>
	int hitedCount = 0;
	/// <summary>
	/// Static switch that makes DoPlay pick fight variants from the higher enum ranges (13 to 22)
	/// instead of 3 to 12.
	/// </summary>
	[HideInInspector]public static bool bLookDownMap = false;

	/// <summary>
	/// Rolls a fresh shot interval. The AK47 gets 0.5 to 1.1 seconds and the shotgun 0.8 to 1.5
	/// seconds.
	/// </summary>
	void setGunProperty() {
		if(gunType == GunType.AK47) {
			shootTimeInterval = Random.Range(0.5f, 1.1f);
		}else {
			shootTimeInterval = Random.Range(0.8f, 1.5f);
		}
	}

	// Use this for initialization
	void Start () {
		// Picks a weapon, locates the shared points, and rolls per-gangster difficulty values from
		// GangsterManagerS.curSelectLevel.
		cc = GetComponent<CharacterController>();
		fireEffectParticleSystem = fireEffect.GetComponent<ParticleSystem>();
		// Integer Random.Range excludes its upper bound, so this returns 0 or 1, and the model of
		// the weapon not chosen is switched off.
		gunType = (GunType)Random.Range(0, 2);//随机获取枪械类型
		if(gunType == GunType.AK47)
		{
			shotGunObj.SetActiveRecursively(false);
			bulletsPerClip = 20;
			shootPos = ak47ShootPos;
		}else{
			ak47Obj.SetActiveRecursively(false);
			bulletsPerClip = 12;
			shootPos = shotGunShootPos;
		}

		// The point set is found at Map{curMapIndex}/Pos{n}/FreePoint, where n is (level - 1)
		// modulo the map's playerPosCount; for example, level 5 with 3 positions gives Pos1.
		// GetComponentsInChildren includes the container itself, so the container can also be
		// picked as a target.
		if (gangsterPoints == null) {
			gangsterPoints = GameObject.FindGameObjectWithTag("GenerateGangstersPoints").transform.FindChild("Map" + GameR.mapManager.curMapIndex).FindChild("Pos" + (GangsterManagerS.curSelectLevel - 1) % GameR.mapManager.GetMapByIndex(GameR.mapManager.GetCurMapIndex() - 1).playerPosCount).FindChild("FreePoint").GetComponentsInChildren<Transform>();
		}

		if (hidePoints == null) {
			hidePoints = GameObject.FindGameObjectWithTag("GenerateGangstersPoints").transform.FindChild("Map" + GameR.mapManager.curMapIndex).FindChild("Pos" + (GangsterManagerS.curSelectLevel - 1) % GameR.mapManager.GetMapByIndex(GameR.mapManager.GetCurMapIndex() - 1).playerPosCount).FindChild("HidePoint").GetComponentsInChildren<Transform>();
		}

		man = GetComponent<NavMeshAgent>();

		{
			BfTexture();
		}

		int curLevel = GangsterManagerS.curSelectLevel;

		// Defense floor: 1 - 0.05 * level, clamped at 0.2 from level 16 on. At level 10 the floor
		// is 0.5, so defense is rolled in 0.5 to 1.1. Levels 1 and 2 always get 1.
		float min = 1f - curLevel * 0.05f;
		if(min < 0.2f) {
			min = 0.2f;
		}
		defense = Random.Range(min, 1.1f);
		if (curLevel <= 2) {
			defense = 1f;
		}

		// Upper bound 0.02 * level + 0.1, capped at 0.5 from level 20 on. At level 10 it is 0.3,
		// so the roll falls in 0.1 to 0.3.
		moveFight = curLevel * 0.02f + 0.1f;
		if (moveFight > 0.5f) {
			moveFight = 0.5f;
		}
		moveFight = Random.Range(0.1f, moveFight);

		// Upper bound 0.05 * level + 0.1, capped at 0.8 from level 14 on. At level 10 the roll
		// falls in 0.1 to 0.6.
		moveToMoveFight = curLevel * 0.05f + 0.1f;
		if (moveToMoveFight >= 0.8f) {
			moveToMoveFight = 0.8f;
		}
		moveToMoveFight = Random.Range(0.1f, moveToMoveFight);

		min = 5.0f;
		if (curLevel <= 2) {
			min = 2.5f;
		}
		// The base is 5, or 2.5 on levels 1 and 2. The upper bound adds 0.2 * level and is capped
		// at 45. At level 10 the roll falls in 5 to 7.
		attackforce = curLevel * 0.2f + min;
		if (attackforce > 45) {
			attackforce = 45;
		}
		attackforce = Random.Range(min, attackforce);

		// Hit chance rises 0.015 per level from 0.45 and is capped at 0.8 from level 24 on. At
		// level 10 the roll falls in 0.45 to 0.6.
		hitPlayRandom = 0.45f + curLevel * 0.015f;
		if (hitPlayRandom > 0.8f) {
			hitPlayRandom = 0.8f;
		}
		hitPlayRandom = Random.Range(0.45f, hitPlayRandom);

		// Integer-truncated 5 / defense, so defense 0.5 gives 10 and defense 1.1 gives 4.
		rewardCoins = (int)(5.0f / defense);
	}

	/// <summary>
	/// Gives the body one of four textures loaded from Resources, with even odds. Integer
	/// Random.Range(0, 4) never returns 4, so the default case is never taken.
	/// </summary>
	void BfTexture() {
		int num = Random.Range(0, 4);
		switch (num) {
			case 0:
				{
					Texture bf = (Texture)Resources.Load("JuJi_BangFei");
					bfObj.renderer.material.mainTexture = bf;
				}
				break;
			case 1:
				{
					Texture bf = (Texture)Resources.Load("JuJi_BangFei_02");
					bfObj.renderer.material.mainTexture = bf;
				}
				break;
			case 2:
				{
					Texture bf = (Texture)Resources.Load("JuJi_BangFei_03");
					bfObj.renderer.material.mainTexture = bf;
				}
				break;
			case 3:
				{
					Texture bf = (Texture)Resources.Load("2_2");
					bfObj.renderer.material.mainTexture = bf;
				}
				break;
			default:
				break;
		}
	}
	
	// Update is called once per frame
	void Update () {

		// Outside gameplay the gangster keeps animating about five times a second but does not
		// move, think or shoot.
		if(GameR.gameState != GameState.GAMEPLAY) {
			if(Time.time - DoPlayTime > 0.2f) {
				DoPlay();
				DoPlayTime = Time.time;
			}
			return;
		}

		// An idle gangster takes a free fighting slot here once a crossfire has started. DoAI
		// checks the same condition later in the frame and also covers ReadyFight.
		if(gState == GangsterStateS.Idle && crossFireState == CrossFireState.CrossFire && hasFightingGCount < fightingGCount) {
			gState = GangsterStateS.Fighting;
			++hasFightingGCount;
		}else if(gState == GangsterStateS.Idle){
			gState = GangsterStateS.Idle;
		}
		// This order matters: DoPlay must assign a variant before the navigation code switches on
		// it, and DoAI's state change only takes effect next frame.
		DoPlay();
		DoPlayTime = Time.time;
		DoNavMeshAgent();
		DoAI();
	}

	/// <summary>
	/// For each state, a variant equal to None is replaced by a random one from an integer range
	/// that depends on the weapon, and the matching animation is played. Resetting a variant to
	/// None elsewhere therefore forces a new pick here on the next frame.
	/// </summary>
	void DoPlay() {
		switch (gState) {
		case GangsterStateS.Idle:
			{
				if (gIdle == IDLE.None) {
					if (gunType == GunType.AK47) {
						gIdle = (IDLE)Random.Range(5, 9);
					} else {
						gIdle = (IDLE)Random.Range(1, 5);
					}
				}
				PlayIdle();
			}
			break;
		case GangsterStateS.ReadyFight:
			{
				if (gReadyFight == READYFIGHT.None) {
					if (gunType == GunType.AK47) {
						gReadyFight = (READYFIGHT)Random.Range(1, 4);
					} else {
						gReadyFight = (READYFIGHT)Random.Range(4, 7);
					}
				}
				PlayReadyFight();
			}
			break;
		case GangsterStateS.Hide:
			{
				if (gHide == HIDE.None) {
					if (gunType == GunType.AK47) {
						gHide = (HIDE)Random.Range(1, 3);
					} else {
						gHide = (HIDE)Random.Range(3, 5);
					}
				}
				PlayHide();
			}
			break;
		case GangsterStateS.Fighting:
			{
				if (gFighting == FIGHTING.None) {
					if (bLookDownMap) {
						if (gunType == GunType.AK47) {
							// Moving variants are chosen with probability moveFight, or always
							// when bShootPlayer is false. Otherwise one of two stationary variants
							// is chosen.
							if (Random.value < moveFight || !bShootPlayer) {
								gFighting = (FIGHTING)Random.Range(13, 16);
							} else {
								gFighting = (FIGHTING)Random.Range(16, 18);
							}
						} else {
							if (Random.value < moveFight || !bShootPlayer) {
								gFighting = (FIGHTING)Random.Range(18, 21);
							} else {
								gFighting = (FIGHTING)Random.Range(21, 23);
							}
						}
					} else {
						if (gunType == GunType.AK47) {
							if (Random.value < moveFight || !bShootPlayer) {
								gFighting = (FIGHTING)Random.Range(3, 6);
							} else {
								gFighting = (FIGHTING)Random.Range(6, 8);
							}
						} else {
							if (Random.value < moveFight || !bShootPlayer) {
								gFighting = (FIGHTING)Random.Range(8, 11);
							} else {
								gFighting = (FIGHTING)Random.Range(11, 13);
							}
						}
					}
				}
				PlayFight();
			}
			break;
		case GangsterStateS.Reload:
			// Maps the fight pose in use when the clip ran out to the matching run, stand or
			// crouch reload pose. The RUN_* variants never shoot, so they are not listed.
			switch (gFighting) {
				case FIGHTING.Walk_ShootFront_AK47:
				case FIGHTING.Run_ShootFront_AK47:
				case FIGHTING.Walk_ShootUp_Ak47:
				case FIGHTING.Run_ShootUp_AK47:
					gReload = RELOAD.Run_Reload_AK47;
					break;
				case FIGHTING.Walk_ShootFront_ShotGun:
				case FIGHTING.Run_ShootFront_ShotGun:
				case FIGHTING.Walk_ShootUp_ShotGun:
				case FIGHTING.Run_ShootUp_ShotGun:
					gReload = RELOAD.Run_Reload_ShotGun;
					break;
				case FIGHTING.Stand_ShootFront_AK47:
				case FIGHTING.Stand_ShootUp_AK47:
					gReload = RELOAD.Stand_Reload_AK47;
					break;
				case FIGHTING.Stand_ShootFront_ShotGun:
				case FIGHTING.Stand_StootUp_ShotGun:
					gReload = RELOAD.Stand_Reload_ShotGun;
					break;
				case FIGHTING.Crouch_ShootFront_AK47:
				case FIGHTING.Crouch_ShootUp_Ak47:
					gReload = RELOAD.Crouch_Reload_AK47;
					break;
				case FIGHTING.Crouch_ShootFront_ShotGun:
				case FIGHTING.Crouch_ShootUp_ShotGun:
					gReload = RELOAD.Crouch_Reload_ShotGun;
					break;
				default:
					break;
			}
			PlayReload();
			break;
		case GangsterStateS.Die:
			{
				// gDie is set only once, so the death animation and the death message are sent a
				// single time.
				if (gDie == DIE.None) {
					gDie = (DIE)Random.Range(1, 7);
					PlayDie2();
				}
			}
			break;
		case GangsterStateS.FindingPlayer:
			{
				if (gFindingPlayer == FINDINGPLAYER.None) {
					if (gunType == GunType.AK47) {
						gFindingPlayer = (FINDINGPLAYER)Random.Range(1, 3);
					} else {
						gFindingPlayer = (FINDINGPLAYER)Random.Range(3, 5);
					}
				}
				PlayFindPlayer();
			}
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// In the moving idle variants the agent walks at 1.8 or runs at 3.5 toward moveTarget. Within
	/// 1 horizontal unit it switches to a standing idle, clears the target so a new one is picked,
	/// and starts a 2 to 5.1 second timer.
	/// </summary>
	void DoNavMeshAgentIdle() {
		switch (gIdle) {
		case IDLE.Walk_Free:
		case IDLE.RUN_ShotGun:
		case IDLE.Walk_Free2:
			{
				man.SetDestination(moveTarget.position);
				if (gIdle == IDLE.RUN_ShotGun) {
					man.speed = 3.5f;
				} else {
					man.speed = 1.8f;
				}

				if (Distance2Pos(transform.position, man.destination) < 1f) {
					gIdle = (IDLE)(Random.Range(2, 4));
					moveTarget = null;
					starTime = Time.time;
					TIMELONG = Random.Range(2f, 5.1f);
				}
			}
			break;
		case IDLE.Walk_Free_AK47:
		case IDLE.RUN_AK47:
			{
				man.SetDestination(moveTarget.position);
				if (gIdle == IDLE.RUN_AK47) {
					man.speed = 3.5f;
				} else {
					man.speed = 1.8f;
				}

				if (Distance2Pos(transform.position, man.destination) < 1f) {
					gIdle = IDLE.Idle_Stand12;
					moveTarget = null;
					starTime = Time.time;
					TIMELONG = Random.Range(2f, 5.1f);
				}
			}
			break;
		// Stationary idles halt the agent. If a timer is already running from an arrival, its 2 to
		// 5.1 seconds is used. Otherwise a 5.5 to 10.5 second wait starts, and when it ends the
		// variant returns to None so DoPlay rerolls it.
		default:
			{
				man.Stop();
				if(starTime == 0) {
					starTime = Time.time;
					TIMELONG = Random.Range(5.5f, 10.5f);
				}
				if(Time.time - starTime >= TIMELONG) {
					gIdle = IDLE.None;
					starTime = 0;
				}
			}
			break;
		}
	}
	
	/// <summary>
	/// Picks a hide point once and heads there. Because of the &amp;&amp; order, TowardPlayer2 is
	/// only called after arrival, so the gangster turns only in place. It becomes ReadyFight once
	/// the turn has settled.
	/// </summary>
	void DoHide() {
		if (!hideTarget) {
			hideTarget = hidePoints[Random.Range(0, hidePoints.Length)];
		}
		man.SetDestination(hideTarget.position);
		if (Vector3.Distance(transform.position, man.destination) < 1f && !TowardPlayer2()) {
			gState = GangsterStateS.ReadyFight;
		}
	}

	/// <summary>
	/// Fires at most once per shootTimeInterval, measured from beginShootTime. The shot is skipped
	/// while the player is hidden or out of sight, and then the timer is not reset, so it fires on
	/// the first frame that allows it.
	/// </summary>
	void ShootGun() {
		if (beginShootTime == 0) {
			beginShootTime = Time.time;
		}
		if(Time.time - beginShootTime >= shootTimeInterval) {
			if (PlayUI.playUIScript.bHide) {
				return;
			}
			// FindPlayer may switch gState to FindingPlayer as a side effect when something else
			// blocks the line.
			if (!FindPlayer()) {
				return;
			}
			fireEffect.transform.position = shootPos.position;
			fireEffect.transform.rotation = shootPos.rotation;
			fireEffectParticleSystem.Play();
			
			if (!playerObj) {
				playerObj = GameObject.FindGameObjectWithTag("Player");
			}
			// On a hit, damage goes to the player and a tracer is aimed at the TowardTo point. On
			// a miss the tracer target is pushed up to 0.8 units along x and y.
			if (Random.value <= hitPlayRandom) {
				playerObj.SendMessage("ApplyDamage", attackforce, SendMessageOptions.DontRequireReceiver);
				Instantiate(GamePlayR.gameRes.lineEf, fireEffectParticleSystem.transform.position, Quaternion.LookRotation((-fireEffectParticleSystem.transform.position) + (towardPlayer.position)));
			}else {
				Vector3 pos = towardPlayer.position;
				pos.y += Random.Range(-0.8f, 0.8f);
				pos.x += Random.Range(-0.8f, 0.8f);
				Instantiate(GamePlayR.gameRes.lineEf, fireEffectParticleSystem.transform.position, Quaternion.LookRotation((-fireEffectParticleSystem.transform.position) + (pos)));
			}
			bulletsPerClip--;
			beginShootTime = Time.time;
			if(gunType == GunType.AK47) {
				this.SendMessage("AK47ShootSound");
			}else {
				this.SendMessage("M4a1ShootSound");
			}
		}
		// Checked on every call, not just after a shot. The shot timer is cleared so the first
		// shot after reloading waits a full interval again.
		if(bulletsPerClip <= 0) {
			gState = GangsterStateS.Reload;
			beginShootTime = 0;
			if (gunType == GunType.AK47) {
				this.SendMessage("AK47ClipSound");
			} else {
				this.SendMessage("M4a1ClipSound");
			}
		}
	}

	/// <summary>
	/// Refills the clip and resumes fighting. A dead gangster is left dead.
	/// </summary>
	void ReloadComplete() {
		if (gState != GangsterStateS.Die) {
			bulletsPerClip = gunType == GunType.AK47 ? 20 : 12;
			gState = GangsterStateS.Fighting;
		}
	}

	void DoNavMeshAgentReadyFight() {
		man.Stop();
	}

	/// <summary>
	/// Moving fight variants follow moveTarget. On arrival they switch to a stationary variant from
	/// a fixed range (6-7, 11-12, 16-17 or 21-22, matched to weapon and aim) and start a 5.1 to
	/// 10.1 second timer.
	/// </summary>
	void DoNavMeshAgentFighting() {
		switch (gFighting) {
		case FIGHTING.Walk_ShootFront_AK47:
		case FIGHTING.Run_ShootFront_AK47:
		case FIGHTING.RUN_AK47:
			{
				man.SetDestination(moveTarget.position);
				if (gFighting == FIGHTING.Walk_ShootFront_AK47) {
					man.speed = 1.8f;
				} else {
					man.speed = 3.5f;
				}

				if (Distance2Pos(transform.position, man.destination) < 1f) {
					gFighting = (FIGHTING)Random.Range(6, 8);
					moveTarget = null;
					starTime = Time.time;
					TIMELONG = Random.Range(5.1f, 10.1f);
				}
				setGunProperty();
			}
			break;
		case FIGHTING.Walk_ShootFront_ShotGun:
		case FIGHTING.Run_ShootFront_ShotGun:
		case FIGHTING.RUN_ShotGun:
			{
				man.SetDestination(moveTarget.position);
				if (gFighting == FIGHTING.Walk_ShootFront_ShotGun) {
					man.speed = 1.8f;
				} else {
					man.speed = 3.5f;
				}

				if (Distance2Pos(transform.position, man.destination) < 1f) {
					gFighting = (FIGHTING)Random.Range(11, 13);
					moveTarget = null;
					starTime = Time.time;
					TIMELONG = Random.Range(5.1f, 10.1f);
				}
				setGunProperty();
			}
			break;
		case FIGHTING.Walk_ShootUp_Ak47:
		case FIGHTING.Run_ShootUp_AK47:
		case FIGHTING.RUN_AK472:
			{
				man.SetDestination(moveTarget.position);
				if (gFighting == FIGHTING.Walk_ShootUp_Ak47) {
					man.speed = 1.8f;
				} else {
					man.speed = 3.5f;
				}

				if (Distance2Pos(transform.position, man.destination) < 1f) {
					gFighting = (FIGHTING)Random.Range(16, 18);
					moveTarget = null;
					starTime = Time.time;
					TIMELONG = Random.Range(5.1f, 10.1f);
				}
				setGunProperty();
			}
			break;
		case FIGHTING.Walk_ShootUp_ShotGun:
		case FIGHTING.Run_ShootUp_ShotGun:
		case FIGHTING.RUN_ShotGun2:
			{
				man.SetDestination(moveTarget.position);
				if (gFighting == FIGHTING.Walk_ShootUp_ShotGun) {
					man.speed = 1.8f;
				} else {
					man.speed = 3.5f;
				}

				if (Distance2Pos(transform.position, man.destination) < 1f) {
					gFighting = (FIGHTING)Random.Range(21, 23);
					moveTarget = null;
					starTime = Time.time;
					TIMELONG = Random.Range(5.1f, 10.1f);
				}
				setGunProperty();
			}
			break;
		// Stationary fight variants halt the agent. When their timer runs out, the variant is
		// cleared so DoPlay can pick a moving or stationary one again using moveFight.
		case FIGHTING.Stand_ShootFront_AK47:
		case FIGHTING.Crouch_ShootFront_AK47:
		case FIGHTING.Stand_ShootFront_ShotGun:
		case FIGHTING.Crouch_ShootFront_ShotGun:
		case FIGHTING.Stand_ShootUp_AK47:
		case FIGHTING.Crouch_ShootUp_Ak47:
		case FIGHTING.Stand_StootUp_ShotGun:
		case FIGHTING.Crouch_ShootUp_ShotGun:
			{
				man.Stop();
				if(starTime == 0) {
					starTime = Time.time;
					TIMELONG = Random.Range(5.5f, 10.5f);
				}
				
				if(Time.time - starTime >= TIMELONG) {
					gFighting = FIGHTING.None;
					starTime = 0;
				}
				setGunProperty();
			}
			break;
		default:
			break;
		}
		// Pure run variants never shoot. Every other variant shoots only when TowardPlayer reports
		// no blocking turn, and TowardPlayer lets one shot through every 0.8 seconds even
		// mid-turn.
		if (gFighting != FIGHTING.RUN_ShotGun2 && gFighting != FIGHTING.RUN_AK472 && gFighting != FIGHTING.RUN_ShotGun && gFighting != FIGHTING.RUN_AK47 && !TowardPlayer()) {
			ShootGun();
		}
	}

	/// <summary>
	/// Searches for the player, moving toward moveTarget at walk or run speed. Every 3 to 5 seconds
	/// the target is dropped, so DoNavMeshAgent picks a fresh one on the next frame.
	/// </summary>
	void DoNavMeshAgentFindingPlayer() {
		if(!playerObj) {
			playerObj = GameObject.FindGameObjectWithTag("Player");
		}

		if(starTime == 0) {
			starTime = Time.time;
			TIMELONG = Random.Range(3f, 5f);
		}
		if(Time.time - starTime >= TIMELONG) {
			moveTarget = null;
			starTime = 0;
		}

		switch (gFindingPlayer) {
		case FINDINGPLAYER.Hide_Stand_Walk_AK47:
		case FINDINGPLAYER.RUN_AK47:
			{
				if (moveTarget) {
					man.SetDestination(moveTarget.position);
				}
				if (gFindingPlayer == FINDINGPLAYER.Hide_Stand_Walk_AK47) {
					man.speed = 1.8f;
				} else {
					man.speed = 3.5f;
				}

				// Once the line of sight reaches the player, the gangster goes back to Fighting in
				// a stationary variant with a 5.1 to 10.1 second timer.
				if (FindPlayer()) {
					gState = GangsterStateS.Fighting;
					gFighting = (FIGHTING)Random.Range(6, 8);
					moveTarget = null;
					starTime = Time.time;
					TIMELONG = Random.Range(5.1f, 10.1f);
				}
				// Reaching the target also clears it, so the search continues toward a new random
				// point.
				if (Distance2Pos(transform.position, man.destination) < 1f) {
					moveTarget = null;
				}
				setGunProperty();
			}
			break;
		case FINDINGPLAYER.Hide_Stand_Walk_ShotGun:
		case FINDINGPLAYER.RUN_ShotGun:
			{
				if (moveTarget) {
					man.SetDestination(moveTarget.position);
				}
				if (gFindingPlayer == FINDINGPLAYER.Hide_Stand_Walk_ShotGun) {
					man.speed = 1.8f;
				} else {
					man.speed = 3.5f;
				}

				if (FindPlayer()) {
					gState = GangsterStateS.Fighting;
					gFighting = (FIGHTING)Random.Range(11, 13);
					moveTarget = null;
					starTime = Time.time;
					TIMELONG = Random.Range(5.1f, 10.1f);
				}
				if (Distance2Pos(transform.position, man.destination) < 1f) {
					moveTarget = null;
				}
				setGunProperty();
			}
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Runs for every state. When moveTarget is empty it first chooses a new one, with even odds
	/// from the free points or the hide points, and then hands off to the state's movement routine.
	/// </summary>
	void DoNavMeshAgent() {
		if (!moveTarget) {
			Transform point;
			if(Random.value > 0.5f) {
				point = gangsterPoints[Random.Range(0, gangsterPoints.Length)];
			}else {
				point = hidePoints[Random.Range(0, hidePoints.Length)];
			}
			if (point) {
				moveTarget = point.transform;
			}
		}
		switch (gState) {
		case GangsterStateS.Idle:
			DoNavMeshAgentIdle();
			break;
		case GangsterStateS.Fighting:
			DoNavMeshAgentFighting();
			break;
		case GangsterStateS.ReadyFight:
			DoNavMeshAgentReadyFight();
			break;
		case GangsterStateS.Hide:
			DoHide();
			break;
		case GangsterStateS.FindingPlayer:
			DoNavMeshAgentFindingPlayer();
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Only runs once a crossfire has started. Idle or ReadyFight gangsters take a free fighting
	/// slot. Other idle gangsters go to Hide, reach ReadyFight in DoHide, and wait there until a
	/// slot opens.
	/// </summary>
	void DoAI() {
		if(crossFireState == CrossFireState.CrossFire) {
			if(hasFightingGCount < fightingGCount) {
				if(gState == GangsterStateS.Idle || gState == GangsterStateS.ReadyFight) {
					gState = GangsterStateS.Fighting;
					++hasFightingGCount;
					return;
				}
			}
			if(gState == GangsterStateS.Idle) {
				gState = GangsterStateS.Hide;
			}
		}
	}

	/// <summary>
	/// Entry point for a hit from the player. It starts the shared crossfire, may force this
	/// gangster into Fighting with 50% odds, counts the hit and applies damage. Hits on a dead
	/// gangster are ignored.
	/// </summary>
	public void ApplyDamage(bool bHitHead) {
		if(gState != GangsterStateS.Die) {
			if(crossFireState == CrossFireState.NO_CrossFire) {
				crossFireState = CrossFireState.CrossFire;
			}

			if (gState != GangsterStateS.Fighting) {
				if (Random.value > 0.5f) {
					gState = GangsterStateS.Fighting;
				}
			}
			hitedCount++;
			Killed(bHitHead);
		}
	}

	/// <summary>
	/// Pays the kill reward, worked out from the hit count, into both the level total and the
	/// player's coin balance, and shows it on screen.
	/// </summary>
	protected void RoleDIe() {
		int coins = NumericalZombieModeManager.rewardCoins(hitedCount);
		GameManagerR.rewardCoins = GameManagerR.rewardCoins + coins;
		PlayerRManager.player.coins += coins;
		QDT.qdt.ShowCoins(coins);
	}

	/// <summary>
	/// Damage equals the current weapon's attackPower times defense, doubled for headshots. For
	/// example, power 40 and defense 0.8 remove 32, or 64 with a headshot.
	/// </summary>
	public void Killed(bool bHitHead) {
		if (bHitHead) {
			gBlood -= 2.0f * GameR.weaponManager.GetCurSelectWeapon().attackPower * defense;
		} else {
			gBlood -= GameR.weaponManager.GetCurSelectWeapon().attackPower * defense;
		}
		// A surviving gangster only updates the health bar and plays a hit sound.
		if(gBlood > 0) {
			QDT.qdt.showEnemyBlood(0.01f * gBlood);
			GameSoundResPlayR.gameSoundResPlayR.PlayHit();
		}else {
			gBlood = 0;
			if(bHitHead) {
				QDT.qdt.ShowHeadShot();
				GangsterManagerS.headshots++;
				GameSoundResPlayR.gameSoundResPlayR.PlayNiceSound();
			}
			GameSoundResPlayR.gameSoundResPlayR.PlayMoneyTake();
			RoleDIe();
			GangsterManagerS.gCountKilled_DefaultMode++;
			QDT.qdt.showEnemyBlood(0);
			// The new tag takes this object out of the "Gangsters" search below, so a gangster
			// that just died no longer counts as alive.
			this.gameObject.tag = "GangstersDeath";
			man.Stop();
			if (man) {
				Destroy(man);
				man = null;
			}
			// Frees the slot counted for the state the gangster died in, before the state is
			// overwritten with Die.
			if (gState == GangsterStateS.Fighting || gState == GangsterStateS.Reload) {
				--hasFightingGCount;
			} else if (gState == GangsterStateS.ReadyFight) {
				--hasReadyFightGCount;
			}
			gState = GangsterStateS.Die;
			GameSoundResPlayR.gameSoundResPlayR.PlayGDie();
			// When no gangster is left, the level is won if the kill count has reached the
			// per-level quota. Otherwise a new wave is spawned.
			GameObject[] gangsters = GameObject.FindGameObjectsWithTag("Gangsters");
			if (gangsters.Length == 0) {
				if(GangsterManagerS.gCountKilled_DefaultMode >= GangsterManagerS.gCountOneLevel_DefaultMode) {
					GameR.gameManager.SetbGameOver(true);
					GameR.gameManager.SetbWin(true);
					OverUI.overUIScript.ShowGameOver(0);
				}else {
					GangsterManagerS.gangsterManagerScript.makeGangstersWaveDefaultMode();
				}
			}
		}
	}

	/// <summary>
	/// Clears the shared slot counters. It must run before a new level or wave, or leftover counts
	/// can block gangsters from fighting.
	/// </summary>
	public static void ResetGangster() {
		hasFightingGCount = 0;
		hasReadyFightGCount = 0;
	}

	/// <summary>
	/// Each Play* method turns its variant into an animation name and sends it with
	/// DontRequireReceiver, so nothing fails if no component handles playAnimByName.
	/// </summary>
	protected void PlayIdle() {
		switch (gIdle) {
		case IDLE.Walk_Free:
		case IDLE.Walk_Free2:
			SendMessage("playAnimByName", "walk_free", SendMessageOptions.DontRequireReceiver);
			break;
		case IDLE.Idle_Stand1:
		case IDLE.Idle_Stand12:
			SendMessage("playAnimByName", "idle_stand_free1", SendMessageOptions.DontRequireReceiver);
			break;
		case IDLE.Idle_Stand2_ShotGun:
			SendMessage("playAnimByName", "idle_stand_free2", SendMessageOptions.DontRequireReceiver);
			break;
		case IDLE.Walk_Free_AK47:
			SendMessage("playAnimByName", "walk_free_AK47", SendMessageOptions.DontRequireReceiver);
			break;
		case IDLE.RUN_AK47:
			man.speed = 3.5f;
			SendMessage("playAnimByName", "run_AK47", SendMessageOptions.DontRequireReceiver);
			break;
		case IDLE.RUN_ShotGun:
			man.speed = 3.5f;
			SendMessage("playAnimByName", "run_ShotGun", SendMessageOptions.DontRequireReceiver);
			break;
		default:
			break;
		}
	}

	protected void PlayReadyFight() {
		switch (gReadyFight) {
		case READYFIGHT.Idle_Crouch_AK47:
			SendMessage("playAnimByName", "idle_crouch_AK47", SendMessageOptions.DontRequireReceiver);
			break;
		case READYFIGHT.Idle_Stand_AK47:
			SendMessage("playAnimByName", "idle_stand_AK47", SendMessageOptions.DontRequireReceiver);
			break;
		case READYFIGHT.Hide_Stand_Idle_AK47:
			SendMessage("playAnimByName", "hide_stand_idle_AK47", SendMessageOptions.DontRequireReceiver);
			break;
		case READYFIGHT.Idle_Crouch_ShotGun:
			SendMessage("playAnimByName", "idle_crouch_ShotGun", SendMessageOptions.DontRequireReceiver);
			break;
		case READYFIGHT.Idle_Stand_ShotGun:
			SendMessage("playAnimByName", "idle_stand_ShotGun", SendMessageOptions.DontRequireReceiver);
			break;
		case READYFIGHT.Hide_Stand_Idle_ShotGun:
			SendMessage("playAnimByName", "hide_stand_idle_ShotGun", SendMessageOptions.DontRequireReceiver);
			break;
		default:
			break;
		}
	}

	protected void PlayHide() {
		switch (gHide) {
		case HIDE.Hide_Stand_Walk_ShotGun:
			man.speed = 1.8f;
			SendMessage("playAnimByName", "hide_stand_walk_ShotGun", SendMessageOptions.DontRequireReceiver);
			break;
		case HIDE.Hide_Stand_Walk_AK47:
			man.speed = 1.8f;
			SendMessage("playAnimByName", "hide_stand_walk_AK47", SendMessageOptions.DontRequireReceiver);
			break;
		case HIDE.RUN_AK47:
			man.speed = 3.5f;
			SendMessage("playAnimByName", "run_AK47", SendMessageOptions.DontRequireReceiver);
			break;
		case HIDE.RUN_ShotGun:
			man.speed = 3.5f;
			SendMessage("playAnimByName", "run_ShotGun", SendMessageOptions.DontRequireReceiver);
			break;
		default:
			break;
		}
	}

	protected void PlayFindPlayer() {
		switch (gFindingPlayer) {
		case FINDINGPLAYER.Hide_Stand_Walk_ShotGun:
			man.speed = 1.8f;
			SendMessage("playAnimByName", "hide_stand_walk_ShotGun", SendMessageOptions.DontRequireReceiver);
			break;
		case FINDINGPLAYER.Hide_Stand_Walk_AK47:
			man.speed = 1.8f;
			SendMessage("playAnimByName", "hide_stand_walk_AK47", SendMessageOptions.DontRequireReceiver);
			break;
		case FINDINGPLAYER.RUN_AK47:
			man.speed = 3.5f;
			SendMessage("playAnimByName", "run_AK47", SendMessageOptions.DontRequireReceiver);
			break;
		case FINDINGPLAYER.RUN_ShotGun:
			man.speed = 3.5f;
			SendMessage("playAnimByName", "run_ShotGun", SendMessageOptions.DontRequireReceiver);
			break;
		default:
			break;
		}
	}

	protected void PlayFight() {
		switch (gFighting) {
		case FIGHTING.Walk_ShootFront_AK47:
			SendMessage("playAnimByName", "walk_shootfront_AK47", SendMessageOptions.DontRequireReceiver);
			break;
		case FIGHTING.Run_ShootFront_AK47:
			SendMessage("playAnimByName", "run_shootfront_AK47", SendMessageOptions.DontRequireReceiver);
			break;
		case FIGHTING.Stand_ShootFront_AK47:
			SendMessage("playAnimByName", "stand_shootfront_AK47", SendMessageOptions.DontRequireReceiver);
			break;
		case FIGHTING.Crouch_ShootFront_AK47:
			SendMessage("playAnimByName", "crouch_shootfront_AK47", SendMessageOptions.DontRequireReceiver);
			break;
		case FIGHTING.Walk_ShootFront_ShotGun:
			SendMessage("playAnimByName", "walk_shootfront_ShotGun", SendMessageOptions.DontRequireReceiver);
			break;
		case FIGHTING.Run_ShootFront_ShotGun:
			SendMessage("playAnimByName", "run_shootfront_ShotGun", SendMessageOptions.DontRequireReceiver);
			break;
		case FIGHTING.Stand_ShootFront_ShotGun:
			SendMessage("playAnimByName", "stand_shootfront_ShotGun", SendMessageOptions.DontRequireReceiver);
			break;
		case FIGHTING.Crouch_ShootFront_ShotGun:
			SendMessage("playAnimByName", "crouch_shootfront_ShotGun", SendMessageOptions.DontRequireReceiver);
			break;
		case FIGHTING.Walk_ShootUp_Ak47:
			SendMessage("playAnimByName", "walk_shootup_Ak47", SendMessageOptions.DontRequireReceiver);
			break;
		case FIGHTING.Run_ShootUp_AK47:
			SendMessage("playAnimByName", "run_shootup_AK47", SendMessageOptions.DontRequireReceiver);
			break;
		case FIGHTING.Stand_ShootUp_AK47:
			SendMessage("playAnimByName", "stand_shootup_AK47", SendMessageOptions.DontRequireReceiver);
			break;
		case FIGHTING.Crouch_ShootUp_Ak47:
			SendMessage("playAnimByName", "crouch_shootup_Ak47", SendMessageOptions.DontRequireReceiver);
			break;
		case FIGHTING.Walk_ShootUp_ShotGun:
			SendMessage("playAnimByName", "walk_shootup_ShotGun", SendMessageOptions.DontRequireReceiver);
			break;
		case FIGHTING.Run_ShootUp_ShotGun:
			SendMessage("playAnimByName", "run_shootup_ShotGun", SendMessageOptions.DontRequireReceiver);
			break;
		case FIGHTING.Stand_StootUp_ShotGun:
			SendMessage("playAnimByName", "stand_stootup_ShotGun", SendMessageOptions.DontRequireReceiver);
			break;
		case FIGHTING.Crouch_ShootUp_ShotGun:
			SendMessage("playAnimByName", "crouch_shootup_ShotGun", SendMessageOptions.DontRequireReceiver);
			break;
		case FIGHTING.RUN_AK47:
		case FIGHTING.RUN_AK472:
			SendMessage("playAnimByName", "run_AK47", SendMessageOptions.DontRequireReceiver);
			break;
		case FIGHTING.RUN_ShotGun:
		case FIGHTING.RUN_ShotGun2:
			SendMessage("playAnimByName", "run_ShotGun", SendMessageOptions.DontRequireReceiver);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// The reload pose is played once and then cleared. DoPlay recomputes it from gFighting each
	/// frame while reloading.
	/// </summary>
	protected void PlayReload() {
		switch (gReload) {
		case RELOAD.Run_Reload_AK47:
			SendMessage("playAnimByName", "run_reload_AK47", SendMessageOptions.DontRequireReceiver);
			break;
		case RELOAD.Stand_Reload_AK47:
			SendMessage("playAnimByName", "stand_reload_AK47", SendMessageOptions.DontRequireReceiver);
			break;
		case RELOAD.Crouch_Reload_AK47:
			SendMessage("playAnimByName", "crouch_reload_AK47", SendMessageOptions.DontRequireReceiver);
			break;
		case RELOAD.Run_Reload_ShotGun:
			SendMessage("playAnimByName", "run_reload_ShotGun", SendMessageOptions.DontRequireReceiver);
			break;
		case RELOAD.Stand_Reload_ShotGun:
			SendMessage("playAnimByName", "stand_reload_ShotGun", SendMessageOptions.DontRequireReceiver);
			break;
		case RELOAD.Crouch_Reload_ShotGun:
			SendMessage("playAnimByName", "crouch_reload_ShotGun", SendMessageOptions.DontRequireReceiver);
			break;
		default:
			break;
		}
		gReload = RELOAD.None;
	}

	/// <summary>
	/// Plays the chosen death pose, then sends PlayerdDie to this object's components.
	/// </summary>
	protected void PlayDie2() {
		switch (gDie) {
		case DIE.Die_Crouch_AK47:
			SendMessage("playAnimByName", "die_crouch_AK47", SendMessageOptions.DontRequireReceiver);
			break;
		case DIE.Die_Crouch_ShotGun:
			SendMessage("playAnimByName", "die_crouch_ShotGun", SendMessageOptions.DontRequireReceiver);
			break;
		case DIE.Die_FrontDown:
			SendMessage("playAnimByName", "die_frontdown", SendMessageOptions.DontRequireReceiver);
			break;
		case DIE.Die_BackDown:
			SendMessage("playAnimByName", "die_backdown", SendMessageOptions.DontRequireReceiver);
			break;
		case DIE.Die_LeftDown:
			SendMessage("playAnimByName", "die_leftdown", SendMessageOptions.DontRequireReceiver);
			break;
		case DIE.Die_RightDown:
			SendMessage("playAnimByName", "die_rightdown", SendMessageOptions.DontRequireReceiver);
			break;
		default:
			break;
		}
		SendMessage("PlayerdDie");
	}

	/// <summary>
	/// Turns toward the TowardTo point a step at a time and returns true while the yaw still
	/// changed by more than 0.1 degrees this frame, meaning the turn has not settled.
	/// </summary>
	bool TowardPlayer2() {
		if (!towardPlayer) {
			towardPlayer = GameObject.FindGameObjectWithTag("TowardTo").transform;
		}
		Quaternion toward = Quaternion.LookRotation(towardPlayer.position - transform.position, Vector3.up);
		Vector3 fromeEulerAngle = transform.rotation.eulerAngles;
		// Slerp by deltaTime * 5 covers a fixed share of the remaining angle each frame, so the
		// turn slows as it nears the target.
		transform.rotation = Quaternion.Slerp(transform.rotation, toward, Time.deltaTime * 5);
		fromeEulerAngle -= transform.rotation.eulerAngles;
		
		if (Mathf.Abs(fromeEulerAngle.y) > 0.1f) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Same turn as TowardPlayer2, but while still turning it returns false at most once every 0.8
	/// seconds. That gap lets ShootGun fire during long turns.
	/// </summary>
	bool TowardPlayer() {
		if (!towardPlayer) {
			towardPlayer = GameObject.FindGameObjectWithTag("TowardTo").transform;
		}
		Quaternion toward = Quaternion.LookRotation(towardPlayer.position - transform.position, Vector3.up);
		Vector3 fromeEulerAngle = transform.rotation.eulerAngles;
		transform.rotation = Quaternion.Slerp(transform.rotation, toward, Time.deltaTime * 5);
		fromeEulerAngle -= transform.rotation.eulerAngles;
		
		if (Mathf.Abs(fromeEulerAngle.y) > 0.1f) {
			if(Time.time - intervalShootingTime > 0.8f) {
				intervalShootingTime = Time.time;
				return false;
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Ignores height and returns only the horizontal distance. The arguments are Vector3 copies,
	/// so the callers' vectors are unchanged.
	/// </summary>
	float Distance2Pos(Vector3 pos1, Vector3 pos2) {
		pos1.y = pos2.y = 0; 
		return Vector3.Distance(pos1, pos2);
	}
	
	/// <summary>
	/// Casts a line from the shotgun muzzle to the TowardTo point. It returns true if the first
	/// collider hit is tagged Player, or if nothing is hit. Any other first collider sets the state
	/// to FindingPlayer and returns false.
	/// </summary>
	bool FindPlayer() {
		if (!towardPlayer) {
			towardPlayer = GameObject.FindGameObjectWithTag("TowardTo").transform;
		}
		Vector3 fireForward = towardPlayer.position;
		RaycastHit hit;
		if (Physics.Linecast(shotGunShootPos.position, fireForward, out hit)) {
			if (hit.collider.gameObject.tag == "Player") {
				Debug.Log("findplayer");
				return true;
			}else {
				gState = GangsterStateS.FindingPlayer;
				Debug.Log("noplayer" + hit.collider.gameObject.tag);
				return false;
			}
		}else {
			// Nothing on the line between muzzle and target counts as a clear view.
			Debug.Log("findplayer tttt");
			return true;
		}
	}
}
