/*
 * Drives one infantry soldier on either side of a battle: it places the soldier at spawn, rolls
 * its stats by unit type, keeps it on ground tagged "Land", advances it, scans ahead for a foe,
 * fires a burst of bullets and handles damage, death and reaching the opposing base. Each frame
 * Update runs land-following, Operation, firing, hitpoint checks and goal checks in that order,
 * then refreshes the status code. Tactic choices come from the shared MissionPlayManager_GI, whose
 * signal_Tactics steers US soldiers and signal_EnemyTactics steers enemies. Unit totals, deaths
 * and kills are written back into that manager.
 */
using UnityEngine;

public class Ctrl_Soldier_GI : MonoBehaviour {

	/// <summary>
	/// Must be true at spawn for the soldier to act; HP_Manager sets it false on death, after which
	/// Update only sinks the body.
	/// </summary>
	public bool isLive;

	public bool isEnemy;

	public bool isAirborne;

	public GameObject parachute;

	public bool combatReady;

	public bool isCrew;

	/// <summary>
	/// Init_Value rolls stats for types 0, 1, 2, 3 and 6; BulletsByUnits also knows 4 and 5.
	/// </summary>
	public int unitType;

	/// <summary>
	/// Status code set by SoldierAnimation_Manager: 1 moving, 2 or 5 firing, 10 to 14 one random
	/// value after death.
	/// </summary>
	public int signal_SoldierStatus;

	int hitpoint;

	public GameObject bullet;

	public Transform point_GunFire;

	Vector3 landPosition;

	bool haveMyTarget;

	float moveVelocity;
	float originVelocity;

	/// <summary>
	/// Land-following runs at most once per 0.05 seconds, however fast frames come.
	/// </summary>
	float wait_AttachToLand = 0.05f;
	float time_AttachToLand;

	bool do_SoloMission;

	float detectionRange;
	RaycastHit hitForward;

	float wait_DetectEnemy = 1f;
	float time_DetectEnemy;

	bool fireToEnemy;

	float timeFire;
	float waitFire;

	int countBullet;
	int bulletsByUnits;

	bool activated_FallbackAction;
	bool activated_DefenseTactic;

	/// <summary>
	/// COT_ flags make an action happen once: the death status roll, the death counters, and the
	/// base-reached report.
	/// </summary>
	bool COT_SoldierAnimation = true;

	bool COT_Dead = true;
	bool COT_MissionGoal;

	Transform point_USBase;
	Transform point_GermanBase;

	MissionPlayManager_GI missionPlayManager;

	Transform m_transform;

	float distanceFront;
	float distanceBehind;

	RaycastHit hitLand;
	RaycastHit hitFront;
	RaycastHit hitBehind;

	void Start ()
	{
		// Cached because Move_ToEnemy uses it every frame.
		m_transform = transform;

		missionPlayManager = GameObject.Find ("MissionPlayManager_GI").GetComponent <MissionPlayManager_GI> ();

		point_USBase = GameObject.Find ("point_USBase").GetComponent <Transform> ();
		point_GermanBase = GameObject.Find ("point_GermanBase").GetComponent <Transform> ();

		if (!isAirborne)
		{
			if (!isCrew)
			{
				// Ground soldiers that are not crew start 35 to 80 units behind and up to 6 units
				// to either side of where they were placed, measured in their own facing, so a
				// squad spreads out.
				m_transform.position = m_transform.TransformPoint (Vector3.forward * Random.Range (-80f, -35f) + Vector3.right * Random .Range (-6f, 6f));
			}
		}
		else
		{
			// Paratroopers start 0 to 15 units back, and their collider shrinks to near nothing so
			// nothing hits them until ParachuteOff runs one second later.
			m_transform.position = m_transform.TransformPoint (Vector3.forward * Random.Range (-15f, 0f) + Vector3.right * Random .Range (-6f, 6f));

			gameObject.GetComponent <BoxCollider> ().size = new Vector3 (0.001f, 0.001f, 0.001f);
		}

		Init_Value ();

		if (isAirborne)
		{
			Invoke ("ParachuteOff", 1f);
		}

		// Every spawned soldier adds to its side's total; HP_Manager takes it away again on death.
		if (!isEnemy)
		{
			missionPlayManager.total_US += 1;
			missionPlayManager.num_Commitment += 1;
		}
		else
		{
			missionPlayManager.total_German += 1;
		}
	}

	void ParachuteOff ()
	{
		parachute.SetActive (false);

		// Restores the full 15 by 3 by 1 hit box once the parachute is gone.
		gameObject.GetComponent <BoxCollider> ().size = new Vector3 (15f, 3f, 1f);
	}

	/// <summary>
	/// Rolls per-soldier stats from float ranges, which include both ends, and int ranges, which
	/// exclude the top, so hitpoint = Random.Range(7, 11) gives 7 to 10. originVelocity keeps the
	/// rolled speed so Move_ToEnemy can scale it by tactic without drift.
	/// </summary>
	void Init_Value ()
	{
		if (!isEnemy)
		{
			if (unitType == 0)
			{
				waitFire = Random.Range (1f, 2f);

				detectionRange = Random.Range (150f, 170f);

				moveVelocity = Random.Range (0.055f, 0.07f);
				originVelocity = moveVelocity;

				hitpoint = Random.Range (7, 11);
			}

			if (unitType == 1)
			{
				waitFire = Random.Range (0.5f, 0.7f);

				detectionRange = Random.Range (120f, 150f);

				moveVelocity = Random.Range (0.065f, 0.08f);
				originVelocity = moveVelocity;

				hitpoint = Random.Range (7, 9);
			}

			if (unitType == 2)
			{
				waitFire = Random.Range (0.3f, 0.6f);

				detectionRange = Random.Range (170f, 210f);

				moveVelocity = Random.Range (0.045f, 0.05f);
				originVelocity = moveVelocity;

				hitpoint = Random.Range (7, 15);
			}

			if (unitType == 3)
			{
				waitFire = Random.Range (1f, 2f);

				detectionRange = Random.Range (210f, 250f);

				moveVelocity = Random.Range (0.045f, 0.05f);
				originVelocity = moveVelocity;

				hitpoint = Random.Range (10, 15);
			}

			if (unitType == 6)
			{
				waitFire = Random.Range (1f, 2f);

				detectionRange = Random.Range (300f, 500f);

				moveVelocity = Random.Range (0.075f, 0.085f);
				originVelocity = moveVelocity;

				hitpoint = Random.Range (20, 25);
			}
		}
		else
		{
			if (unitType == 0)
			{
				waitFire = Random.Range (1f, 2f);

				detectionRange = Random.Range (150f, 170f);

				moveVelocity = Random.Range (0.04f, 0.07f);
				originVelocity = moveVelocity;

				hitpoint = Random.Range (5, 10);
			}

			if (unitType == 1)
			{
				waitFire = Random.Range (0.5f, 0.7f);

				detectionRange = Random.Range (120f, 150f);

				moveVelocity = Random.Range (0.05f, 0.08f);
				originVelocity = moveVelocity;

				hitpoint = Random.Range (8, 15);
			}

			if (unitType == 2)
			{
				waitFire = Random.Range (0.3f, 0.6f);

				detectionRange = Random.Range (210f, 250f);

				moveVelocity = Random.Range (0.03f, 0.05f);
				originVelocity = moveVelocity;

				hitpoint = Random.Range (12, 15);
			}

			if (unitType == 3)
			{
				waitFire = Random.Range (1f, 2f);

				detectionRange = Random.Range (450f, 500f);

				moveVelocity = Random.Range (0.03f, 0.05f);
				originVelocity = moveVelocity;

				hitpoint = Random.Range (10, 15);
			}

			if (unitType == 6)
			{
				waitFire = Random.Range (1f, 2f);

				detectionRange = Random.Range (300f, 500f);

				moveVelocity = Random.Range (0.035f, 0.085f);
				originVelocity = moveVelocity;

				hitpoint = Random.Range (20, 25);
			}
		}
	}

	/// <summary>
	/// Every 0.05 seconds snaps the soldier to the ground under it, eases paratroopers down, and
	/// pitches the body to match the slope.
	/// </summary>
	void AttachToLand ()
	{
		time_AttachToLand += Time.deltaTime;

		if (time_AttachToLand > wait_AttachToLand)
		{
			// Rays start 2550 units up, 1.5 units behind or ahead; the second ray is tried only
			// when the first hits nothing, and the height is taken only when the hit is tagged
			// "Land".
			if (Physics.Raycast (transform.TransformPoint (Vector3.forward * -1.5f + Vector3.up * 2550f), transform.up * -1f, out hitLand, 3500f) ||
			    Physics.Raycast (transform.TransformPoint (Vector3.forward * 1.5f + Vector3.up * 2550f), transform.up * -1f, out hitLand, 3500f))
			{
				if (hitLand.collider.gameObject.CompareTag ("Land"))
				{
					landPosition.x = transform.position.x;
					landPosition.y = hitLand.point.y;
					landPosition.z = transform.position.z;

					transform.position = landPosition;
				}
			}

			if (isAirborne)
			{
				// For paratroopers, a ray 3.5 units ahead eases the soldier toward the ground at
				// rate deltaTime × 5, or slowly, at deltaTime × 0.5, toward the height of a
				// soldier below it.
				if (Physics.Raycast (transform.TransformPoint (Vector3.forward * 3.5f + Vector3.up * 550f), transform.up * -1f, out hitLand, 3500f))
				{
					if (hitLand.collider.gameObject.CompareTag ("Land"))
					{
						landPosition.x = transform.position.x;
						landPosition.y = hitLand.point.y;
						landPosition.z = transform.position.z;

						transform.position = Vector3.Lerp (transform.position, landPosition, Time.deltaTime * 5f);
					}

					if (hitLand.collider.gameObject.CompareTag ("OurForces") ||
					    hitLand.collider.gameObject.CompareTag ("Enemy"))
					{
						landPosition.x = transform.position.x;
						landPosition.y = hitLand.collider.gameObject.transform.position.y;
						landPosition.z = transform.position.z;

						transform.position = Vector3.Lerp (transform.position, landPosition, Time.deltaTime * 0.5f);
					}
				}
			}

			// Both slope rays must hit "Land". A shorter front distance means higher ground ahead,
			// so the body pitches nose up at −3 degrees per second times the frame time, and the
			// other way when lower; equal distances leave it as it is.
			if (Physics.Raycast (transform.TransformPoint (Vector3.forward * 1.5f + Vector3.up * 550f), transform.up * -1f, out hitFront, 2000f) &&
			    Physics.Raycast (transform.TransformPoint (Vector3.forward * -1.5f + Vector3.up * 550f), transform.up * -1f, out hitBehind, 2000f))
			{
				if (hitFront.collider.gameObject.CompareTag ("Land") &&
				    hitBehind.collider.gameObject.CompareTag ("Land"))
				{
					distanceFront = Vector3.Distance (transform.TransformPoint (Vector3.forward * 1.5f + Vector3.up * 550f), hitFront.point);
					distanceBehind = Vector3.Distance (transform.TransformPoint (Vector3.forward * -1.5f + Vector3.up * 550f), hitBehind.point);

					if (distanceFront < distanceBehind)
					{
						transform.Rotate (Time.deltaTime * -3f, 0f, 0f);
					}

					if (distanceFront > distanceBehind)
					{
						transform.Rotate (Time.deltaTime * 3f, 0f, 0f);
					}
				}
			}

			time_AttachToLand = 0f;
		}
	}

	/// <summary>
	/// Called from outside to make the soldier press forward without looking for foes. A timer
	/// clears the flag after 3 seconds under tactic 0 or 1 and 5 under tactic 2; for any other
	/// tactic value no timer is set and the flag stays on.
	/// </summary>
	public void Do_SoloMission ()
	{
		do_SoloMission = true;

		if (missionPlayManager.signal_Tactics == 0)
		{
			Invoke ("Pause_SoloMission", 3f);
		}

		if (missionPlayManager.signal_Tactics == 1)
		{
			Invoke ("Pause_SoloMission", 3f);
		}

		if (missionPlayManager.signal_Tactics == 2)
		{
			Invoke ("Pause_SoloMission", 5f);
		}
	}

	/// <summary>
	/// Drops any target so the soldier keeps walking instead of firing while the solo order lasts.
	/// </summary>
	void Implement_SoloMission ()
	{
		haveMyTarget = false;

		if (missionPlayManager.signal_Tactics == 0)
		{
			Move_ToEnemy ();
		}

		if (missionPlayManager.signal_Tactics == 1)
		{
			Move_ToEnemy ();
		}

		if (missionPlayManager.signal_Tactics == 2)
		{
			Move_ToEnemy ();
		}
	}

	void Pause_SoloMission ()
	{
		do_SoloMission = false;
	}

	/// <summary>
	/// Without a target the soldier scans and walks; with one it stops moving and switches on
	/// firing, which Fire_ToEnemy acts on later in the same frame.
	/// </summary>
	void Operation ()
	{
		if (!do_SoloMission)
		{
			if (!haveMyTarget)
			{
				Detect_Enemy ();

				Move_ToEnemy ();
			}
			else
			{
				fireToEnemy = true;
			}
		}
		else
		{
			Implement_SoloMission ();
		}
	}

	/// <summary>
	/// Casts one ray of detectionRange from the gun point once a second. A hit on the opposing tag
	/// locks a target, and tactic 1 marks the defense tactic for the retreat after the burst.
	/// </summary>
	void Detect_Enemy ()
	{
		time_DetectEnemy += Time.deltaTime;

		if (time_DetectEnemy > wait_DetectEnemy)
		{
			if (!isEnemy)
			{
				if (Physics.Raycast (point_GunFire.position, point_GunFire.forward, out hitForward, detectionRange))
				{
					if (hitForward.collider.gameObject.CompareTag ("Enemy"))
					{
						haveMyTarget = true;

						if (missionPlayManager.signal_Tactics == 0)
						{
							activated_DefenseTactic = false;
						}

						if (missionPlayManager.signal_Tactics == 1)
						{
							activated_DefenseTactic = true;
						}

						if (missionPlayManager.signal_Tactics == 2)
						{
							activated_DefenseTactic = false;
						}
					}
				}
			}
			else
			{
				if (Physics.Raycast (point_GunFire.position, point_GunFire.forward, out hitForward, detectionRange))
				{
					if (hitForward.collider.gameObject.CompareTag ("OurForces"))
					{
						haveMyTarget = true;

						if (missionPlayManager.signal_EnemyTactics == 0)
						{
							activated_DefenseTactic = false;
						}

						if (missionPlayManager.signal_EnemyTactics == 1)
						{
							activated_DefenseTactic = true;
						}

						if (missionPlayManager.signal_EnemyTactics == 2)
						{
							activated_DefenseTactic = false;
						}
					}
				}
			}

			time_DetectEnemy = 0f;
		}
	}

	/// <summary>
	/// Fires one bullet each waitFire seconds until the unit's burst size is reached, then clears
	/// the target so Operation resumes scanning and walking on the next frame. For example a type 1
	/// soldier with waitFire 0.6 spends about 7.2 seconds on its 12 shots.
	/// </summary>
	void Fire_ToEnemy ()
	{
		if (fireToEnemy)
		{
			timeFire += Time.deltaTime;

			if (timeFire > waitFire)
			{
				Instantiate (bullet, point_GunFire.position, point_GunFire.rotation);

				timeFire = 0f;

				countBullet += 1;
			}

			// For a unitType outside 0 to 6 the burst size keeps its earlier value, which starts
			// at 0.
			if (countBullet >= BulletsByUnits ())
			{
				countBullet = 0;

				fireToEnemy = false;
				haveMyTarget = false;

				if (activated_DefenseTactic)
				{
					Invoke ("Deactivate_DefenseTactic", 4f);
				}
			}
		}
	}

	int BulletsByUnits ()
	{
		if (unitType == 0)
		{
			bulletsByUnits = 5;
		}

		if (unitType == 1)
		{
			bulletsByUnits = 12;
		}

		if (unitType == 2)
		{
			bulletsByUnits = 15;
		}

		if (unitType == 3)
		{
			bulletsByUnits = 8;
		}

		if (unitType == 4)
		{
			bulletsByUnits = 5;
		}

		if (unitType == 5)
		{
			bulletsByUnits = 5;
		}

		if (unitType == 6)
		{
			bulletsByUnits = 8;
		}

		return bulletsByUnits;
	}

	/// <summary>
	/// Lerping toward a point always 150 units ahead gives steady speed of 150 × moveVelocity units
	/// per second, so 0.06 is 9 units per second. Tactic 2 scales speed by 1.25, tactic 1 by 0.75
	/// unless the defense tactic is active; an enemy under tactic 1 with the defense tactic active
	/// does not move.
	/// </summary>
	void Move_ToEnemy ()
	{
		if (!isEnemy)
		{
			if (missionPlayManager.signal_Tactics == 0)
			{
				moveVelocity = originVelocity;

				m_transform.position = Vector3.Lerp (m_transform.position, m_transform.TransformPoint (Vector3.forward * 150f), Time.deltaTime * moveVelocity);
			}

			if (missionPlayManager.signal_Tactics == 1)
			{
				if (activated_DefenseTactic)
				{
					moveVelocity = originVelocity;

					m_transform.position = Vector3.Lerp (m_transform.position, m_transform.TransformPoint (Vector3.forward * 150f), Time.deltaTime * moveVelocity);
				}
				else
				{
					moveVelocity = originVelocity * 0.75f;

					m_transform.position = Vector3.Lerp (m_transform.position, m_transform.TransformPoint (Vector3.forward * 150f), Time.deltaTime * moveVelocity);
				}
			}

			if (missionPlayManager.signal_Tactics == 2)
			{
				moveVelocity = originVelocity * 1.25f;

				m_transform.position = Vector3.Lerp (m_transform.position, m_transform.TransformPoint (Vector3.forward * 150f), Time.deltaTime * moveVelocity);
			}
		}
		else
		{
			if (missionPlayManager.signal_EnemyTactics == 0)
			{
				moveVelocity = originVelocity;

				m_transform.position = Vector3.Lerp (m_transform.position, m_transform.TransformPoint (Vector3.forward * 150f), Time.deltaTime * moveVelocity);
			}

			if (missionPlayManager.signal_EnemyTactics == 1)
			{
				if (!activated_DefenseTactic)
				{
					moveVelocity = originVelocity * 0.75f;

					transform.position = Vector3.Lerp (m_transform.position, m_transform.TransformPoint (Vector3.forward * 150f), Time.deltaTime * moveVelocity);
				}
			}

			if (missionPlayManager.signal_EnemyTactics == 2)
			{
				moveVelocity = originVelocity * 1.25f;

				m_transform.position = Vector3.Lerp (m_transform.position, m_transform.TransformPoint (Vector3.forward * 150f), Time.deltaTime * moveVelocity);
			}
		}
	}

	/// <summary>
	/// Runs 4 seconds after a defense burst; looking at a point 10 units behind turns the soldier
	/// 180 degrees so it walks back, and 1.8 seconds later it turns around again.
	/// </summary>
	void Deactivate_DefenseTactic ()
	{
		m_transform.LookAt (m_transform.TransformPoint (Vector3.forward * -10f));

		fireToEnemy = false;
		haveMyTarget = false;

		activated_DefenseTactic = false;
		activated_FallbackAction = true;

		Invoke ("Deactivate_FallbackAction", 1.8f);
	}

	void Deactivate_FallbackAction()
	{
		m_transform.LookAt (m_transform.TransformPoint (Vector3.forward * -10f));
	}

	/// <summary>
	/// Runs every frame, alive or dead, so the status code follows the soldier's latest state.
	/// </summary>
	void SoldierAnimation_Manager ()
	{
		if (isLive)
		{
			if (!do_SoloMission)
			{
				if (!haveMyTarget)
				{
					if (!isEnemy)
					{
						if (missionPlayManager.signal_Tactics == 0)
						{
							signal_SoldierStatus = 1;	
						}

						if (missionPlayManager.signal_Tactics == 1)
						{
							signal_SoldierStatus = 1;
						}

						if (missionPlayManager.signal_Tactics == 2)
						{
							signal_SoldierStatus = 1;
						}
					}
					else
					{
						signal_SoldierStatus = 1;
					}
				}
				else
				{
					if (!isEnemy)
					{
						if (missionPlayManager.signal_Tactics == 0)
						{
							signal_SoldierStatus = 2;
						}

						if (missionPlayManager.signal_Tactics == 1)
						{
							signal_SoldierStatus = 5;
						}

						if (missionPlayManager.signal_Tactics == 2)
						{
							signal_SoldierStatus = 2;
						}
					}
					else
					{
						signal_SoldierStatus = 5;
					}
				}
			}
			else
			{
				signal_SoldierStatus = 1;
			}
		}
		else
		{
			if (COT_SoldierAnimation)
			{
				// Int range, so the death code is 10 to 14, rolled once.
				signal_SoldierStatus = Random.Range (10, 15);

				COT_SoldierAnimation = false;
			}
		}
	}

	/// <summary>
	/// Runs only in the frame the hitpoints reach zero or below, since it sets isLive false and
	/// Update stops calling it. Shrinking the collider and moving it 5000 units up takes the body
	/// out of triggers and rays before it is destroyed 12 seconds later.
	/// </summary>
	void HP_Manager ()
	{
		if (hitpoint <= 0)
		{
			isLive = false;

			haveMyTarget = false;
			fireToEnemy = false;

			gameObject.GetComponent <BoxCollider> ().size = new Vector3 (0.001f, 0.001f, 0.001f);
			gameObject.GetComponent <BoxCollider> ().center = new Vector3 (0f, 5000f, 0f);

			if (COT_Dead)
			{
				if (!isEnemy)
				{
					missionPlayManager.total_US -= 1;
					missionPlayManager.num_DeadSoldiers += 1;
				}
				else
				{
					missionPlayManager.total_German -= 1;
					missionPlayManager.num_EnemyTroopsKilled += 1;
				}

				COT_Dead = false;
			}

			Destroy (gameObject, 12f);
		}
	}

	/// <summary>
	/// Within 25 units of the opposing base the soldier reports once to the manager; a US soldier
	/// calls AddHitCounts_German, an enemy calls AddHitCounts_US.
	/// </summary>
	void MissionGoal_Manager ()
	{
		if (!isEnemy)
		{
			if (Vector3.Distance (transform.position, point_GermanBase.position) < 25f)
			{
				if (!COT_MissionGoal)
				{
					missionPlayManager.AddHitCounts_German ();

					COT_MissionGoal = true;
				}
			}
		}
		else
		{
			if (Vector3.Distance (transform.position, point_USBase.position) < 25f)
			{
				if (!COT_MissionGoal)
				{
					missionPlayManager.AddHitCounts_US ();

					COT_MissionGoal = true;
				}
			}
		}
	}

	/// <summary>
	/// Damage rolls use int ranges, which exclude the top: 1 to 4 from bullets or bodies, always 1
	/// under US tactic 1, 4 to 8 under tactic 2, about 10 to 14 from shells, and 35 to 44 from a
	/// bomb on either side. Only US damage depends on tactic.
	/// </summary>
	void OnTriggerEnter (Collider other)
	{
		if (!isEnemy)
		{
			if (other.gameObject.CompareTag ("Enemy") || other.gameObject.CompareTag ("GermanBullet"))
			{
				if (missionPlayManager.signal_Tactics == 0)
				{
					hitpoint -= Random.Range (1, 5);
				}

				if (missionPlayManager.signal_Tactics == 1)
				{
					hitpoint -= Random.Range (1, 2);
				}

				if (missionPlayManager.signal_Tactics == 2)
				{
					hitpoint -= Random.Range (4, 9);
				}
			}

			if (other.gameObject.CompareTag ("GermanHE"))
			{
				if (missionPlayManager.signal_Tactics == 0)
				{
					hitpoint -= Random.Range (10, 15);
				}

				if (missionPlayManager.signal_Tactics == 1)
				{
					hitpoint -= Random.Range (5, 15);
				}

				if (missionPlayManager.signal_Tactics == 2)
				{
					hitpoint -= Random.Range (11, 15);
				}
			}
		}
		else
		{
			if (other.gameObject.CompareTag ("OurForces"))
			{
				hitpoint -= Random.Range (1, 5);
			}

			if (other.gameObject.CompareTag ("USBullet"))
			{
				hitpoint -= Random.Range (1, 5);
			}

			if (other.gameObject.CompareTag ("USHE"))
			{
				hitpoint -= Random.Range (10, 15);
			}
		}

		if (other.gameObject.CompareTag ("Bomb"))
		{
			hitpoint -= Random.Range (35, 45);
		}
	}

	void Update ()
	{
		if (isLive)
		{
			// Ground height and pitch are fixed before moving, and Fire_ToEnemy follows Operation
			// so a target found this frame starts the fire timer at once.
			AttachToLand ();

			Operation ();

			Fire_ToEnemy ();

			HP_Manager ();

			MissionGoal_Manager ();
		}
		else
		{
			// Dead bodies sink at about 0.03 units per second; only paratroopers keep following
			// the ground.
			transform.position = Vector3.Lerp (transform.position, transform.TransformPoint (Vector3.up * -1f), Time.deltaTime * 0.03f);

			if (isAirborne)
			{
				AttachToLand ();		
			}
		}

		SoldierAnimation_Manager ();

		// Pressing the equals key adds 9999999 hitpoints to every US soldier with this component.
		if (Input.GetKeyDown (KeyCode.Equals))
		{
			if (!isEnemy)
			{
				hitpoint += 9999999;
			}
		}
	}
}
