/*
 * Drives one infantry, tank or zombie unit of either side in a mission scene. Start finds the
 * shared MissionPlayManager_GI and both base points, rolls a spawn offset, speed and HP by side
 * and unitType, and adds the unit to the manager's counts. Each Update while alive settles the
 * unit on the terrain, moves or charges it by the manager's tactic signal, handles death once HP
 * is gone, and scores a base hit once near the opposing base. OnTriggerEnter lowers unitHP on
 * collisions, and signal_ZombieStatus is recomputed every frame for other code to read.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Ctrl_Zombie_GI : MonoBehaviour {

	// --------------------------------------------------------------------------------

	public bool isLive;
	public bool isEnemy;
	/// <summary>
	/// unitType selects stats in Init_Value: 0, 1, 2, 3 and 6 for both sides, and 99 only for
	/// enemies.
	/// </summary>
	public int unitType;

	/// <summary>
	/// Set by ZombieAnimationManager: 0 moving without a target, 1 with a target, 2 for an enemy
	/// touching a US unit, and 10 once on death.
	/// </summary>
	public int signal_ZombieStatus;

	private int unitHP;
	private bool haveMyTarget;
	private bool inMyTarget;
	/// <summary>
	/// Per-second factor passed to Vector3.Lerp when moving; originVelocity keeps the rolled base
	/// so the tactic multipliers of 0.75 and 1.25 never compound.
	/// </summary>
	private float moveVelocity;
	private float originVelocity;
	/// <summary>
	/// Set true only by DetectEnemy, and only when the side's tactic signal is 1.
	/// </summary>
	private bool activated_DefenseTactic;

	public Transform point_GunFire;
	private Transform point_USBase;
	private Transform point_GermanBase;

	private MissionPlayManager_GI missionPlayManager;
	private Transform m_transform;

	private float distanceFront;
	private float distanceBehind;

	private RaycastHit hitLand;
	private RaycastHit hitFront;
	private RaycastHit hitBehind;

	private bool do_SoloMission;

	float detectionRange;
	RaycastHit hitForward;

	// --------------------------------------------------------------------------------

	private Vector3 landPosition = new Vector3();

	/// <summary>
	/// One-shot guards: zombie revival happens at most once, the base hit is scored once, death
	/// status 10 is written once, and the death counters are adjusted once.
	/// </summary>
	private bool COT_ZombieRevival = false;
	private bool COT_MissionGoal = false;
	private bool COT_SoldierAnimation = true;
	private bool COT_Dead = true;

	// --------------------------------------------------------------------------------
	// --------------------------------------------------------------------------------

	void Start () {
		// Cached before Init_Value, which moves the unit through m_transform.
		m_transform = transform;
		missionPlayManager = GameObject.Find ("MissionPlayManager_GI").GetComponent<MissionPlayManager_GI> ();

		point_USBase = GameObject.Find ("point_USBase").GetComponent<Transform> ();
		point_GermanBase = GameObject.Find ("point_GermanBase").GetComponent<Transform> ();

		Init_Value ();

		// US units also add to num_Commitment, the count shown on the results screen.
		if (!isEnemy) {
			missionPlayManager.total_US++;
			missionPlayManager.num_Commitment++;

		} else {
			missionPlayManager.total_German++;
		}
	}

	void Init_Value(){
		// Offsets are in the unit's local frame, so the placed facing decides where units scatter:
		// type 99 lands 5 to 20 units behind its placed point, all others 35 to 80 behind, each
		// within 6 units sideways.
		if (unitType != 99) {
			m_transform.position = m_transform.TransformPoint (Vector3.forward * Random.Range (-80f, -35f)
				+ Vector3.right * Random.Range (-6f, 6f));

		} else {
			m_transform.position = m_transform.TransformPoint (Vector3.forward * Random.Range (-5f, -20f)
				+ Vector3.right * Random.Range (-6f, 6f));
		}

		// --------------------------------------------------

		if (!isEnemy) {

			// nomal infantry
			if (unitType == 0) {
				// Integer Random.Range excludes its maximum, so (7, 11) gives 7 to 10 HP; float
				// ranges include both ends. unitType values with no branch here keep speed and HP
				// at zero.
				moveVelocity = Random.Range (0.055f, 0.07f);
				originVelocity = moveVelocity;

				unitHP = Random.Range (7, 11);
			}

			// shotgun on
			if (unitType == 1) {
				moveVelocity = Random.Range (0.065f, 0.08f);
				originVelocity = moveVelocity;

				unitHP = Random.Range (7, 9);
			}

			// bazooka on
			if (unitType == 2) {
				moveVelocity = Random.Range (0.045f, 0.05f);
				originVelocity = moveVelocity;

				unitHP = Random.Range (7, 15);
			}

			// flamethrower on
			if (unitType == 3) {
				moveVelocity = Random.Range (0.045f, 0.05f);
				originVelocity = moveVelocity;

				unitHP = Random.Range (10, 15);
			}

			// Tank
			if ( unitType == 6 ) {
				moveVelocity = Random.Range (0.075f, 0.085f);
				originVelocity = moveVelocity;

				unitHP = Random.Range (20, 25);
			}


		// --------------------------------------------------

		} else {

			// Enemy normal
			if (unitType == 0) {
				moveVelocity = Random.Range (0.04f, 0.07f);
				originVelocity = moveVelocity;

				unitHP = Random.Range (5, 10);
			}


			// Enemy rifle
			if (unitType == 1) {
				moveVelocity = Random.Range (0.05f, 0.08f);
				originVelocity = moveVelocity;

				unitHP = Random.Range (8, 15);
			}


			// Enemy rifleMan Aniti Tank
			if (unitType == 2) {
				moveVelocity = Random.Range (0.03f, 0.05f);
				originVelocity = moveVelocity;

				unitHP = Random.Range (12, 15);
			}


			// Enemy LMG
			if (unitType == 3) {
				moveVelocity = Random.Range (0.03f, 0.05f);
				originVelocity = moveVelocity;

				unitHP = Random.Range (10, 15);
			}


			// Enemy Tank
			if (unitType == 6) {
				moveVelocity = Random.Range (0.035f, 0.085f);
				originVelocity = moveVelocity;

				unitHP = Random.Range (20, 25);
			}

			// Enemy ZombieType
			if (unitType == 99) {
				moveVelocity = Random.Range (0.025f, 0.055f);
				originVelocity = moveVelocity;

				// Zombies get 200 to 324 HP, far above a tank's 20 to 24, and HPManager may grant
				// them 150 more once.
				unitHP = Random.Range (200, 325);
			}
		}
	}



	/// <summary>
	/// Eases the unit onto whatever lies below it and pitches it with the slope; it must run every
	/// live frame because each call closes only part of the gap.
	/// </summary>
	void AttachToLand(){
		// Land


		if (Physics.Raycast (transform.TransformPoint (Vector3.forward * -1.5f + Vector3.up * 2550f),
			transform.up * -1f, out hitLand, 3500f) ||
			Physics.Raycast (transform.TransformPoint (Vector3.forward * 1.5f + Vector3.up * 2550f),
				transform.up * -1f, out hitLand, 3500f)) {

			// The rays start 2550 units up, 1.5 units behind and ahead; the rear one is tried
			// first and hitLand keeps whichever hit first. On Land, height eases toward the hit
			// point at deltaTime * 5 per frame.
			if (hitLand.collider.gameObject.CompareTag ("Land")) {
				landPosition.x = transform.position.x;
				landPosition.y = hitLand.point.y;
				landPosition.z = transform.position.z;

				transform.position = Vector3.Lerp (transform.position, landPosition, Time.deltaTime * 5f);
			}


			// Over another unit, height eases toward that unit's pivot height at only deltaTime *
			// 0.5, so units stacked on each other settle slowly.
			if (hitLand.collider.gameObject.CompareTag ("OurForces") || hitLand.collider.gameObject.CompareTag ("Enemy")) {
				landPosition.x = transform.position.x;
				landPosition.y = hitLand.collider.gameObject.transform.position.y;
				landPosition.z = transform.position.z;

				transform.position = Vector3.Lerp (transform.position, landPosition, Time.deltaTime * 0.5f);
			}
		}


		// for Rotate
		if (Physics.Raycast (transform.TransformPoint (Vector3.forward * 1.5f + Vector3.up * 550f),
			transform.up * -1f, out hitFront, 2000) &&
			Physics.Raycast (transform.TransformPoint (Vector3.forward * -1.5f + Vector3.up * 550f),
				transform.up * -1f, out hitBehind, 2000) &&
			hitFront.collider.gameObject.CompareTag ("Land") &&
			hitBehind.collider.gameObject.CompareTag ("Land")) {


			// Both probes must hit Land; a shorter front distance means the ground ahead is
			// higher.
			distanceFront = Vector3.Distance (transform.TransformPoint (Vector3.forward * 1.5f + Vector3.up * 550f), hitFront.point);
			distanceBehind = Vector3.Distance (transform.TransformPoint (Vector3.forward * -1.5f + Vector3.up * 550f), hitBehind.point);

			// A negative angle about local X raises the nose, at 3 degrees per second; equal
			// distances leave the pitch unchanged.
			if (distanceFront < distanceBehind)
				transform.Rotate (Time.deltaTime * -3, 0, 0);


			if (distanceFront > distanceBehind)
				transform.Rotate (Time.deltaTime * 3, 0, 0);
			}
		
	}
	// ------------------------------------------------------------
	public void Do_SoloMission(){
		// While true, Operation skips detection and charging; the flag clears after 3 seconds
		// under tactics 0 or 1 and after 5 seconds under 2, and stays set for any other tactic
		// value.
		do_SoloMission = true;

		if (missionPlayManager.signal_Tactics == 0) {
			Invoke ("Pause_SoloMission", 3f);
		}
		if (missionPlayManager.signal_Tactics == 1) {
			Invoke ("Pause_SoloMission", 3f);
		}
		if (missionPlayManager.signal_Tactics == 2) {
			Invoke ("Pause_SoloMission", 5f);
		}
	}

	void Implement_SoloMission(){
		// Drops any current target on every frame of the solo run, so the unit only advances
		// through MoveToEnemy.
		haveMyTarget = false;

		if (missionPlayManager.signal_Tactics == 0) {
			MoveToEnemy ();
		}
		if (missionPlayManager.signal_Tactics == 1) {
			MoveToEnemy ();
		}
		if (missionPlayManager.signal_Tactics == 2) {
			MoveToEnemy ();
		}

	}

	void Pause_SoloMission(){
		do_SoloMission = false;
	}
	// ------------------------------------------------------------
	void DetectEnemy(){
		if (!isEnemy) {
			// The ray runs from point_GunFire along its forward axis; only a hit on the opposing
			// side's tag counts, and anything else leaves the state unchanged.
			if ( Physics.Raycast(point_GunFire.position, 
				point_GunFire.forward, 
				out hitForward, detectionRange)) {

				if (hitForward.collider.gameObject.CompareTag("Enemy")){
					haveMyTarget = true;
					// Only tactic 1 turns on the defense flag, which changes how MoveToEnemy and
					// RunToEnemy scale speed.
					if (missionPlayManager.signal_Tactics == 0) {
						activated_DefenseTactic = false;
					}
					if (missionPlayManager.signal_Tactics == 1) {
						activated_DefenseTactic = true;
					}
					if (missionPlayManager.signal_Tactics == 2) {
						activated_DefenseTactic = false;
					}
				}
			}

		} else {
			if ( Physics.Raycast(point_GunFire.position, 
				point_GunFire.forward, 
				out hitForward, detectionRange)) {

				if (hitForward.collider.gameObject.CompareTag("OurForces")){
					haveMyTarget = true;
					if (missionPlayManager.signal_EnemyTactics == 0) {
						activated_DefenseTactic = false;
					}
					if (missionPlayManager.signal_EnemyTactics == 1) {
						activated_DefenseTactic = true;
					}
					if (missionPlayManager.signal_EnemyTactics == 2) {
						activated_DefenseTactic = false;
					}
				}
			}
		}
	}

	/// <summary>
	/// Per-frame decision: without a target the unit advances and then looks ahead; with one it
	/// charges until inMyTarget, which only enemies set on touching a US unit, and then holds
	/// position.
	/// </summary>
	void Operation(){
		if (!do_SoloMission) {
			if (!haveMyTarget) {
				MoveToEnemy ();

				DetectEnemy ();

			} else {
				if (!inMyTarget) {
					RunToEnemy ();
				}
			}

		} else {
			Implement_SoloMission ();
		}

	}
	// ------------------------------------------------------------
	void MoveToEnemy(){


		// Our Forces -----------------------------
		if (!isEnemy) {
			if (missionPlayManager.signal_Tactics == 0) {
				moveVelocity = originVelocity;
				// The goal point is always 150 units ahead in local space, so Lerp with t =
				// deltaTime * v moves a steady 150 * v units per second; v = 0.06 gives 9 units
				// per second.
				m_transform.position = Vector3.Lerp (m_transform.position, 
					m_transform.TransformPoint (Vector3.forward * 150f),
					Time.deltaTime * moveVelocity);
			}

			if (missionPlayManager.signal_Tactics == 1) {
				if (activated_DefenseTactic) {
					moveVelocity = originVelocity;
					m_transform.position = Vector3.Lerp (m_transform.position, 
						m_transform.TransformPoint (Vector3.forward * 150f),
						Time.deltaTime * moveVelocity);
				} else {
					// Under tactic 1, US units advance at 0.75 of base speed until they have
					// spotted a target, then at full speed.
					moveVelocity = originVelocity * 0.75f;
					m_transform.position = Vector3.Lerp (m_transform.position, 
						m_transform.TransformPoint (Vector3.forward * 150f),
						Time.deltaTime * moveVelocity);
				}
			}

			if (missionPlayManager.signal_Tactics == 2) {
				moveVelocity = originVelocity * 1.25f;
				m_transform.position = Vector3.Lerp (m_transform.position, 
					m_transform.TransformPoint (Vector3.forward * 150f),
					Time.deltaTime * moveVelocity);
			}



		}


		// Enemy ---------------------------
		else {

			// normal
			if (missionPlayManager.signal_EnemyTactics == 0) {
				moveVelocity = originVelocity;
				// Enemies aim 70 units ahead with half the t, so they cover 35 * v per second; v =
				// 0.06 gives 2.1 units per second.
				m_transform.position = Vector3.Lerp (m_transform.position, 
					m_transform.TransformPoint (Vector3.forward * 70f),
					Time.deltaTime * moveVelocity * 0.5f);
			}

			// defensive
			if (missionPlayManager.signal_EnemyTactics == 1) {
				// Defensive enemies advance at 0.75 speed and stop entirely once the defense flag
				// is on.
				if (!activated_DefenseTactic) {
					moveVelocity = originVelocity * 0.75f;
					transform.position = Vector3.Lerp (m_transform.position, 
						m_transform.TransformPoint (Vector3.forward * 70f),
						Time.deltaTime * moveVelocity * 0.5f);
				}
			}

			// offensive
			if (missionPlayManager.signal_EnemyTactics == 2) {
				moveVelocity = originVelocity * 1.25f;
				m_transform.position = Vector3.Lerp (m_transform.position, 
					m_transform.TransformPoint (Vector3.forward * 70f),
					Time.deltaTime * moveVelocity * 0.5f);
			}
		}
	}



	/// <summary>
	/// Speeds for US units match MoveToEnemy, but enemies use the full 150-unit reach without
	/// halving, so they close in at about 4.3 times their advance speed.
	/// </summary>
	void RunToEnemy(){
		
		// US -------------------------------------

		if (!isEnemy) {
			if (missionPlayManager.signal_Tactics == 0) {
				moveVelocity = originVelocity;
				m_transform.position = Vector3.Lerp (m_transform.position, 
					m_transform.TransformPoint (Vector3.forward * 150f),
					Time.deltaTime * moveVelocity);
			}

			if (missionPlayManager.signal_Tactics == 1) {
				if (activated_DefenseTactic) {
					moveVelocity = originVelocity;
					m_transform.position = Vector3.Lerp (m_transform.position, 
						m_transform.TransformPoint (Vector3.forward * 150f),
						Time.deltaTime * moveVelocity);
				} else {
					moveVelocity = originVelocity * 0.75f;
					m_transform.position = Vector3.Lerp (m_transform.position, 
						m_transform.TransformPoint (Vector3.forward * 150f),
						Time.deltaTime * moveVelocity);
				}
			}

			if (missionPlayManager.signal_Tactics == 2) {
				moveVelocity = originVelocity * 1.25f;
				m_transform.position = Vector3.Lerp (m_transform.position, 
					m_transform.TransformPoint (Vector3.forward * 150f),
					Time.deltaTime * moveVelocity);
			}




		} else {

			// normal
			if (missionPlayManager.signal_EnemyTactics == 0) {
				moveVelocity = originVelocity;
				m_transform.position = Vector3.Lerp (m_transform.position, 
					m_transform.TransformPoint (Vector3.forward * 150f),
					Time.deltaTime * moveVelocity);
			}

			// defensive
			if (missionPlayManager.signal_EnemyTactics == 1) {
				if (!activated_DefenseTactic) {
					moveVelocity = originVelocity * 0.75f;
					transform.position = Vector3.Lerp (m_transform.position, 
						m_transform.TransformPoint (Vector3.forward * 150f),
						Time.deltaTime * moveVelocity);
				}
			}

			// offensive
			if (missionPlayManager.signal_EnemyTactics == 2) {
				moveVelocity = originVelocity * 1.25f;
				m_transform.position = Vector3.Lerp (m_transform.position, 
					m_transform.TransformPoint (Vector3.forward * 150f),
					Time.deltaTime * moveVelocity);
			}
		}
	}
	// ------------------------------------------------------------

	void Deactivate_DefenseTactic(){
		// Clearing the flag slows defensive US units back to 0.75 speed and lets defensive enemies
		// move again.
		activated_DefenseTactic = false;
	}


	void ZombieAnimationManager(){
		// During a solo mission the status keeps its last value.
		if (isLive) {

			if (!do_SoloMission) {

				if (!haveMyTarget) {
					if (!isEnemy) {
						signal_ZombieStatus = 0;

					} else {
						signal_ZombieStatus = 0;
					}

				} else {
					if (!isEnemy) {
						signal_ZombieStatus = 1;

					} else {

						if (!inMyTarget) {
							signal_ZombieStatus = 1;

						} else {
							signal_ZombieStatus = 2;
						}
					}
				}
			}

		} else {
			// Status 10 is written once, and nothing in this class changes it afterwards.
			if (COT_SoldierAnimation) {
				signal_ZombieStatus = 10;
				COT_SoldierAnimation = false;
			}
		}
	}

	// ------------------------------------------------------------

	void HPManager(){
		// Zero or below counts as dead, so overkill is handled the same way.
		if (unitHP <= 0) {
			if (!COT_ZombieRevival) {
				// Random.Range(1, 11) gives 1 to 10, so five of the ten values revive; only
				// zombies qualify, once, coming back with 150 HP.
				if ((unitType == 99) && (Random.Range (1, 11) < 6)) {
					COT_ZombieRevival = true;

					unitHP = 150;
					return;
				}
			}

			isLive = false;
			haveMyTarget = false;

			// Shrinking the box and moving its center 5000 units up keeps the corpse from
			// triggering or blocking further hits.
			gameObject.GetComponent<BoxCollider> ().size = new Vector3 (0.001f, 0.001f, 0.001f);
			gameObject.GetComponent<BoxCollider> ().center = new Vector3 (0f, 5000f, 0f);

			// Moves the unit from its side's live total to that side's death tally.
			if (COT_Dead) {
				if (!isEnemy) {
					missionPlayManager.total_US--;
					missionPlayManager.num_DeadSoldiers++;

				} else {
					missionPlayManager.total_German--;
					missionPlayManager.num_EnemyTroopsKilled++;
				}

				COT_Dead = false;
			}

			// The body stays for 12 seconds, while Update sinks it.
			Destroy (gameObject, 12f);
		}
	}

	void MissionGoalManager(){
		if (!isEnemy) {
			// Each side scores against the opposing base within 25 units, at most once per unit;
			// the unit keeps moving afterwards.
			if ((Vector3.Distance (transform.position, point_GermanBase.position) < 25f) && !COT_MissionGoal) {
				missionPlayManager.AddHitCounts_German ();

				COT_MissionGoal = true;
			}

		} else {
			if ((Vector3.Distance (transform.position, point_USBase.position) < 25f) && !COT_MissionGoal) {
				missionPlayManager.AddHitCounts_US ();

				COT_MissionGoal = true;
			}
		}
	}

	// ------------------------------------------------------------
	void Deactivate_HaveMyTarget(){
		haveMyTarget = false;
		inMyTarget = false;
	}

	void OnTriggerEnter(Collider other){
		
		// US
		if (!isEnemy) {
			// Bullet Hit
			if ((other.gameObject.CompareTag ("Enemy")) || (other.gameObject.CompareTag ("GermanBullet"))) {
				// Damage to US units depends on their own tactic: contact or German bullets take 1
				// to 4, exactly 1 under tactic 1, and 4 to 8 under tactic 2.
				if (missionPlayManager.signal_Tactics == 0) {
					unitHP -= Random.Range (1, 5);
				}
				if (missionPlayManager.signal_Tactics == 1) {
					unitHP -= Random.Range (1, 2);
				}
				if (missionPlayManager.signal_Tactics == 2) {
					unitHP -= Random.Range (4, 9);
				}


			}

			// German HE
			if (other.gameObject.CompareTag ("GermanHE")) {
				// German HE takes 10 to 14, or 5 to 14 under tactic 1, or 11 to 14 under tactic 2.
				if (missionPlayManager.signal_Tactics == 0) {
					unitHP -= Random.Range (10, 15);
				}
				if (missionPlayManager.signal_Tactics == 1) {
					unitHP -= Random.Range (5, 15);
				}
				if (missionPlayManager.signal_Tactics == 2) {
					unitHP -= Random.Range (11, 15);
				}
			}

		// Enemy
		} else {

			// Target On
			if (other.gameObject.CompareTag("OurForces")){
				// Touching a US unit halts a targeted enemy's charge and sets status 2; 5 seconds
				// later both target flags clear so it advances again. Each touch costs it 1 to 4
				// HP.
				inMyTarget = true;
				Invoke ("Deactivate_HaveMyTarget", 5f);


				unitHP -= Random.Range (1, 5);

			}

			// Bullet Hit
			if ((other.gameObject.CompareTag ("USBullet"))) {
				// Being shot gives an enemy a target, so Operation starts charging even without
				// detection.
				haveMyTarget = true;


				unitHP -= Random.Range (1, 5);
			}

			// US HE
			if (other.gameObject.CompareTag ("USHE")) {

				unitHP -= Random.Range (10, 15);
			}
		}




		// Bomb
		if (other.gameObject.CompareTag ("Bomb")) {
			// Bombs hit both sides for 35 to 44, enough to kill any non-zombie unit in one hit
			// while a zombie needs several.
			unitHP -= Random.Range (35, 45);
		}
	}


	// ------------------------------------------------------------

	// Update is called once per frame
	void Update () {
		// Order matters: terrain placement first, then movement, then the HP check and the goal
		// check on the new position.
		if (isLive) {
			// stay on land
			AttachToLand ();

			Operation ();

			// HP manager
			HPManager ();

			// Mission Goal Manager
			MissionGoalManager ();

		} else {
			// A dead unit sinks along its local down at 0.03 units per second, about 0.36 units
			// before Destroy removes it.
			transform.position = Vector3.Lerp (transform.position, 
				transform.TransformPoint (Vector3.up * -1),
				Time.deltaTime * 0.03f);
		}

		// anytime check
		ZombieAnimationManager ();



		// GodMode
		if (Input.GetKeyDown (KeyCode.Equals) && !isEnemy) {
			// Pressing the equals key adds 9999999 HP to every US unit at once, each instance
			// reacting on its own.
			unitHP += 9999999;
		}
	}
}
