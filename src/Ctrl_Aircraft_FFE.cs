/*
 * Flies a scripted aircraft: every physics step carries it forward along its nose, and when
 * signal_IsCAS is 1 it also picks a live opposing unit from OperationManager_FFE's arrays, steers
 * toward it, fires near it, then climbs toward a point above the base and stops steering. Steering
 * is layered: FlyToTarget chooses the destination, GeneralFlight picks corrections by how far the
 * destination lies off the nose, the Control_ methods compare paired marker transforms to choose a
 * direction, and the Lever_ methods apply eased rotations. The mission view is aimed at the
 * aircraft while part 4 is selected. Touching Land spawns one explosion and stops forward motion.
 */
using UnityEngine;

public class Ctrl_Aircraft_FFE : MonoBehaviour
{
	OperationManager_FFE opsManager;
	Transform pos_View;

	public int signal_IsEnemy;
	public int signal_IsCAS;
	public GameObject explosion;

	/// <summary>
	/// Index into the opposing side's unit arrays; only meaningful while signal_HaveTarget is 1.
	/// </summary>
	int myTargetID;
	int signal_HaveTarget;

	float velocityAircraft = 5.5f;
	float pilotage = 1.0f;

	/// <summary>
	/// Ease-in factors, one per lever: each grows by deltaTime toward 1 while its lever is used and
	/// drops to 0.01 when the opposite lever acts, so a reversal starts gently. At angle 0.3 and
	/// full ease, Lever_Pull turns 0.3*40 = 12 degrees per second.
	/// </summary>
	float accelerationPull = 0.05f;
	float accelerationPush = 0.05f;
	float accelerationTiltL = 0.05f;
	float accelerationTiltR = 0.05f;
	float accelerationTurnL = 0.05f;
	float accelerationTurnR = 0.05f;

	/// <summary>
	/// Angle bands in degrees between nose and destination for GeneralFlight: above angleHigh
	/// coarse corrections, between the two medium ones, at or below angleLow fine alignment.
	/// </summary>
	float angleHigh = 10;
	float angleLow = 2;
	/// <summary>
	/// Search radius for targets; FindMyTargetInFireRange also uses 2.5% (500) and 5% (1000) of it
	/// around the selected target.
	/// </summary>
	float fireRange = 20000;

	public GameObject bullet;
	public GameObject rocket;
	public AudioClip clip_Engine;
	AudioSource source_Engine;

	public int signal_SoundOn;

	Vector3 point_FlightPoint_Target;
	Vector3 point_FlightPoint_Base;
	Vector3 mainFlightPoint;

	public Transform point_Left;
	public Transform point_Right;
	public Transform point_Front;
	public Transform point_Behind;
	public Transform point_Up;
	public Transform point_Down;
	public Transform point_GunLeft;
	public Transform point_GunRight;
	Transform point_GermanBase;

	int signal_ReturnToBase;
	int signal_Dismiss;

	/// <summary>
	/// Minimum seconds between shots; count_GunFire reaching 15 ends the attack run.
	/// </summary>
	float waitGunFire = 0.05f;
	float timeGunFire;
	int count_GunFire;
	/// <summary>
	/// Stays 1 until the first Land contact, so only one explosion is spawned.
	/// </summary>
	int COT_Explosion = 1;


	void Awake()
	{
		opsManager = GameObject.Find ("OperationManager_FFE").GetComponent<OperationManager_FFE> ();
		pos_View = GameObject.Find ("MissionView_FFE").GetComponent<Transform> ();
		point_GermanBase = GameObject.Find ("point_GermanBase").GetComponent<Transform> ();

		source_Engine = gameObject.GetComponent<AudioSource> ();
		source_Engine.clip = clip_Engine;
		source_Engine.volume = 1.0f;

		// signal_SoundOn is read only here, so changing it later neither starts nor stops the
		// engine sound.
		if (signal_SoundOn == 1) {
			source_Engine.Play ();
		}

		point_FlightPoint_Base = point_GermanBase.position;

		// Integer Random.Range shifts the spawn by -350..349 on x and -300..299 on z, spreading
		// aircraft that start at the same point.
		transform.position += new Vector3 (Random.Range (-350, 350), 0, Random.Range (-300, 300));

		// player 비행기 선택
		if (signal_IsCAS == 1) 
		{
			// Part 4 makes MissionView_Manager aim the mission view at this aircraft.
			opsManager.selectedPart = 4;
		}
	}


	/////////////////
	/// Pull Nose ///
	/////////////////
	void Lever_Pull(float angle)
	{
		accelerationPush = 0.01f;

		if (accelerationPull < 1) {
			accelerationPull += Time.deltaTime;
		}

		// Negative x rotation raises the nose; the rate is angle*40 degrees per second scaled by
		// the ease factor.
		transform.Rotate (-angle * pilotage * Time.deltaTime * 40 * accelerationPull, 0, 0);
	}


	/////////////////
	/// Push Nose ///
	/////////////////
	void Lever_Push(float angle)
	{
		accelerationPull = 0.01f;

		if (accelerationPush < 1) {
			accelerationPush += Time.deltaTime;
		}

		transform.Rotate (angle * pilotage * Time.deltaTime * 40 * accelerationPush, 0, 0);
	}


	/////////////////
	/// Tilt wing ///
	/////////////////
	void Lever_TiltL(float angle)
	{
		accelerationTiltR = 0.01f;

		if (accelerationTiltL < 1) {
			accelerationTiltL += Time.deltaTime;
		}

		// Roll uses a factor of 70, faster than pitch (40) and yaw (30).
		transform.Rotate (0, 0, angle * pilotage * Time.deltaTime * 70 * accelerationTiltL);
	}


	/////////////////
	/// Tilt wing ///
	/////////////////
	void Lever_TiltR(float angle)
	{
		accelerationTiltL = 0.01f;

		if (accelerationTiltR < 1) {
			accelerationTiltR += Time.deltaTime;
		}

		transform.Rotate (0, 0, -angle * pilotage * Time.deltaTime * 70 * accelerationTiltR);
	}

	void Lever_TiltL_Max(float angle)
	{
		accelerationTiltR = 0.01f;

		if (accelerationTiltL < 1) {
			accelerationTiltL += Time.deltaTime;
		}

		// Rolls only while the up marker is above the down marker, so the bank stops growing near
		// 90 degrees instead of going inverted.
		if (point_Up.position.y > point_Down.position.y) {
			transform.Rotate (0, 0, angle * pilotage * Time.deltaTime * 70 * accelerationTiltL);
		}
	}

	void Lever_TiltR_Max(float angle)
	{
		accelerationTiltL = 0.01f;

		if (accelerationTiltR < 1) {
			accelerationTiltR += Time.deltaTime;
		}

		if (point_Up.position.y > point_Down.position.y) {
			transform.Rotate (0, 0, -angle * pilotage * Time.deltaTime * 70 * accelerationTiltR);
		}
	}


	/////////////////
	/// Turn wing ///
	/////////////////
	void Lever_TurnL(float angle)
	{
		accelerationTurnR = 0.01f;

		if (accelerationTurnL < 1) {
			accelerationTurnL += Time.deltaTime;
		}

		transform.Rotate (0, -angle * pilotage * Time.deltaTime * 30 * accelerationTurnL, 0);
	}


	/////////////////
	/// Turn wing ///
	/////////////////
	void Lever_TurnR(float angle)
	{
		accelerationTurnL = 0.01f;

		if (accelerationTurnR < 1) {
			accelerationTurnR += Time.deltaTime;
		}

		transform.Rotate (0, angle * pilotage * Time.deltaTime * 30 * accelerationTurnR, 0);
	}


	public void Control_WingToHorizontality(float angle)
	{
		// Heights are compared at 0.1-unit resolution: left 3.04 and right 3.02 both round to 30,
		// so no roll is applied and small tilts are left alone.
		if (Mathf.Round (point_Left.position.y * 10) > Mathf.Round (point_Right.position.y * 10)) {
			Lever_TiltL (angle);
		}

		if (Mathf.Round (point_Left.position.y * 10) < Mathf.Round (point_Right.position.y * 10)) {
			Lever_TiltR (angle);
		}
	} 


	public void Control_MainBodyToHorizontally(float angle)
	{
		// Nose higher than tail pushes down, lower pulls up, equal after rounding does nothing.
		if (Mathf.Round (point_Front.position.y * 10) > Mathf.Round (point_Behind.position.y * 10)) {
			Lever_Push (angle);
		}

		if (Mathf.Round (point_Front.position.y * 10) < Mathf.Round (point_Behind.position.y * 10)) {
			Lever_Pull (angle);
		}
	} 


	public void Control_WingToTargetVertically(Vector3 target, float angle)
	{
		// Rolls away from the wingtip farther from the target, bringing it into the aircraft's
		// vertical plane; the *5 rounding ignores differences under about 0.2 units.
		if (Mathf.Round(Vector3.Distance (point_Left.position, target) * 5) > Mathf.Round(Vector3.Distance (point_Right.position, target) * 5)) {
			Lever_TiltR (angle);
		}

		if (Mathf.Round(Vector3.Distance (point_Left.position, target) * 5) < Mathf.Round(Vector3.Distance (point_Right.position, target) * 5)) {
			Lever_TiltL (angle);
		}
	}


	public void Control_WingToTarget(Vector3 target, float angle)
	{
		// Uses a finer 0.02-unit resolution and the capped tilt levers; only when both wingtips
		// are equally far does it pull the nose, i.e. once the target lies in the lift plane.
		if (Mathf.Round(Vector3.Distance (point_Left.position, target) * 50) > Mathf.Round(Vector3.Distance (point_Right.position, target) * 50)) {
			Lever_TiltR_Max (angle);
		}

		else if (Mathf.Round(Vector3.Distance (point_Left.position, target) * 50) < Mathf.Round(Vector3.Distance (point_Right.position, target) * 50)) {
			Lever_TiltL_Max (angle);
		}

		else {
			Lever_Pull (angle);
		}
	}


	public void Control_HeadToTarget(Vector3 target, float angle)
	{
		// Pulls when the upper marker is nearer the target, pushes when the lower one is.
		if (Mathf.Round(Vector3.Distance (point_Up.position, target) * 5) < Mathf.Round(Vector3.Distance (point_Down.position, target) * 5)) {
			Lever_Pull (angle);
		}

		if (Mathf.Round (Vector3.Distance (point_Up.position, target) * 5) > Mathf.Round (Vector3.Distance (point_Down.position, target) * 5)) {
			Lever_Push (angle);
		}
	}


	public void Control_WingToTargetByTurning(Vector3 target, float angle)
	{
		// Yaws toward the side of the nearer wingtip at 0.1-unit resolution.
		if (Mathf.Round(Vector3.Distance (point_Left.position, target) * 10) > Mathf.Round(Vector3.Distance (point_Right.position, target) * 10)) {
			Lever_TurnR (angle);
		}

		if (Mathf.Round(Vector3.Distance (point_Left.position, target) * 10) < Mathf.Round(Vector3.Distance (point_Right.position, target) * 10)) {
			Lever_TurnL (angle);
		}
	}


	/// <summary>
	/// Reapplies corrections each call from the angle between nose and destination; the &gt;120
	/// check overlaps the &gt;angleHigh one, so a target behind gets both. Example: at 45 degrees
	/// off only the second block runs, pulling at 0.3 if the target is above the wings, banking at
	/// 1.2 and yawing at 1.
	/// </summary>
	void GeneralFlight(Vector3 targetAdvanced)
	{

		if (Vector3.Angle (targetAdvanced - transform.position, transform.forward) > 120) {
			Lever_Pull (0.03f);
		}

		if (Vector3.Angle (targetAdvanced - transform.position, transform.forward) > angleHigh) {

			// Target above the wing plane is pulled toward directly; otherwise HeadToTarget may
			// push instead.
			if (Vector3.Distance (point_Up.position, targetAdvanced) < Vector3.Distance (point_Down.position, targetAdvanced)) {
				Lever_Pull (0.3f);
			} else {
				Control_HeadToTarget (targetAdvanced, 0.3f);
			}
				
			Control_WingToTarget (targetAdvanced, 1.2f);
			Control_WingToTargetVertically (targetAdvanced, 0.2f);
			Control_WingToTargetByTurning (targetAdvanced, 1f);
		}

		if (Vector3.Angle (targetAdvanced - transform.position, transform.forward) <= angleHigh && 
			Vector3.Angle (targetAdvanced - transform.position, transform.forward) > angleLow) {

			if (Vector3.Distance (point_Up.position, targetAdvanced) < Vector3.Distance (point_Down.position, targetAdvanced)) {
				Control_WingToTargetVertically (targetAdvanced, 0.5f);
				Lever_Pull (0.3f);
			} else {
				Control_WingToTargetVertically (targetAdvanced, 0.5f);
				Control_HeadToTarget (targetAdvanced, 0.3f);
			}

			Control_WingToTargetByTurning (targetAdvanced, 0.15f);
		}

		// Nearly aligned: small corrections plus levelling the wings so the aircraft does not stay
		// banked.
		if (Vector3.Angle (targetAdvanced - transform.position, transform.forward) <= angleLow) {
			Control_WingToTargetVertically (targetAdvanced, 0.1f);
			Control_WingToTargetByTurning (targetAdvanced, 0.15f);

			Control_HeadToTarget (targetAdvanced, 0.1f);
			Control_WingToHorizontality (0.9f);
		}
	}


	/// <summary>
	/// Sets signal_HaveTarget and myTargetID to the first matching unit. Each loop starts at a
	/// random index from 1, so index 0 and units below the start are skipped on that call. An
	/// allied aircraft with a selected target tries radii 500, 1000, then 20000 around
	/// selectedTargetPosition; otherwise distance is measured from the aircraft within 20000.
	/// </summary>
	void FindMyTargetInFireRange()
	{
		if (signal_IsEnemy == 0) 
		{
			if (opsManager.signal_TargetAllocated == 0) {

				// With an array of length 1, Random.Range returns 1 and the loop does not run.
				for (int i = Random.Range(1,opsManager.unitOn_German.Length);i<opsManager.unitOn_German.Length;i++) { 

					if (signal_HaveTarget == 0 && opsManager.unitOn_German [i] == 1 && opsManager.isLive_German [i] == 1 &&
						Vector3.Distance (transform.position, opsManager.unitTransform_German [i].position) < fireRange) {
				
						signal_HaveTarget = 1;
						myTargetID = i;
					}
				}
			}
			else {

				for (int i = Random.Range(1,opsManager.unitOn_German.Length);i<opsManager.unitOn_German.Length;i++) { 

					if (signal_HaveTarget == 0 && opsManager.unitOn_German [i] == 1 && opsManager.isLive_German [i] == 1 &&
						Vector3.Distance (opsManager.selectedTargetPosition, opsManager.unitTransform_German [i].position) < fireRange * 0.025f) {

						signal_HaveTarget = 1;
						myTargetID = i;
					}
				}

				if (signal_HaveTarget == 0) {
					for (int i = Random.Range(1,opsManager.unitOn_German.Length);i<opsManager.unitOn_German.Length;i++) { 

						if (signal_HaveTarget == 0 && opsManager.unitOn_German [i] == 1 && opsManager.isLive_German [i] == 1 &&
							Vector3.Distance (opsManager.selectedTargetPosition, opsManager.unitTransform_German [i].position) < fireRange * 0.05f) {

							signal_HaveTarget = 1;
							myTargetID = i;
						}
					}
				}

				if (signal_HaveTarget == 0) {
					for (int i = Random.Range(1,opsManager.unitOn_German.Length);i<opsManager.unitOn_German.Length;i++) { 

						if (signal_HaveTarget == 0 && opsManager.unitOn_German [i] == 1 && opsManager.isLive_German [i] == 1 &&
							Vector3.Distance (opsManager.selectedTargetPosition, opsManager.unitTransform_German [i].position) < fireRange) {

							signal_HaveTarget = 1;
							myTargetID = i;
						}
					}
				}

			} // for Else
		} // if sider
		else
		{
			for (int i = Random.Range(1,opsManager.unitOn_US.Length);i<opsManager.unitOn_US.Length;i++) { 

				if (signal_HaveTarget == 0 && opsManager.unitOn_US [i] == 1 && opsManager.isLive_US [i] == 1 &&
					Vector3.Distance (transform.position, opsManager.unitTransform_US [i].position) < fireRange) {

					signal_HaveTarget = 1;
					myTargetID = i;
				}
			}
		}
	}


	/// <summary>
	/// Refreshes the destination from the live target's transform, or clears signal_HaveTarget when
	/// it has died so the next step searches again; the last position stays in
	/// point_FlightPoint_Target meanwhile.
	/// </summary>
	void GetMyTargetPosition()
	{
		if (signal_IsEnemy == 0) 
		{
			if (opsManager.isLive_German [myTargetID] == 1) {
				point_FlightPoint_Target = opsManager.unitTransform_German [myTargetID].position;
			}
			else {
				signal_HaveTarget = 0;
			}
		} 
		else 
		{
			if (opsManager.isLive_US [myTargetID] == 1) {
				point_FlightPoint_Target = opsManager.unitTransform_US [myTargetID].position;
			}
			else {
				signal_HaveTarget = 0;
			}
		} // if Else sider
	} 


	/// <summary>
	/// Runs every physics step; a step with no target only searches, and until one is found the
	/// destination is the stored position, initially the world origin.
	/// </summary>
	void FlyToTarget()
	{
		if (signal_HaveTarget == 0) {
			FindMyTargetInFireRange ();
		}
		else {
			GetMyTargetPosition ();
		}

		if (signal_ReturnToBase == 0) 
		{
			// Target로 향함
			mainFlightPoint = point_FlightPoint_Target;

			// Target에 근접하면 Base로 회귀
			if (Vector3.Distance (transform.position, point_FlightPoint_Target) < 120) {
				// Passing within 120 units ends the run even with fewer than 15 shots fired.
				signal_ReturnToBase = 1;
			}

			// Target 근처에 거의 왔으면 사격 함
			if (Vector3.Distance (transform.position, point_FlightPoint_Target) < 2500 && 
				Vector3.Angle (point_FlightPoint_Target - transform.position, transform.forward) < 15) {
				
				GunFire ();
			}
		}

		else if (signal_Dismiss == 0) 
		{
			// Base로 회귀
			mainFlightPoint = point_FlightPoint_Base + new Vector3 (0, 2500, 0); 

			// Extra pull when the climb point is more than 80 degrees off the nose, on top of
			// GeneralFlight's corrections.
			if (Vector3.Angle (mainFlightPoint - transform.position, transform.forward) > 80) {
				Lever_Pull (0.6f);
			}

			// 일정 높이 높이에 도달하면 해산
			if (Vector3.Distance (transform.position, mainFlightPoint) < 250) {
				signal_Dismiss = 1;
			}
		}

		// After dismissal no steering is applied; FixedUpdate still carries the aircraft straight
		// ahead.
		if (signal_Dismiss == 0) {
			GeneralFlight (mainFlightPoint);
		}
	}


	/// <summary>
	/// timeGunFire only accumulates during calls made while in range. Integer Random.Range(1, 9)
	/// yields 1..8: 1 and 3 fire a bullet from the left gun, 2 and 4 from the right, 5 and 6 a
	/// rocket, 7 and 8 spawn nothing, yet every tick counts toward the 15 that send the aircraft
	/// home.
	/// </summary>
	void GunFire()
	{
		timeGunFire += Time.deltaTime;

		if (timeGunFire > waitGunFire) {

			timeGunFire = 0;

			int select = Random.Range (1, 9);

			if (select == 1) {
				Instantiate (bullet, point_GunLeft.position, point_GunLeft.rotation);
			}

			if (select == 2) {
				Instantiate (bullet, point_GunRight.position, point_GunRight.rotation);
			}

			if (select == 3) {
				Instantiate (bullet, point_GunLeft.position, point_GunLeft.rotation);
			}

			if (select == 4) {
				Instantiate (bullet, point_GunRight.position, point_GunRight.rotation);
			}

			if (select == 5) {
				Instantiate (rocket, point_GunLeft.position, point_GunLeft.rotation);
			}

			if (select == 6) {
				Instantiate (rocket, point_GunRight.position, point_GunRight.rotation);
			}

			count_GunFire += 1;
		}

		if (count_GunFire >= 15) {
			signal_ReturnToBase = 1;
		}
	}


	void MissionView_Manager()
	{
		// Following stops once the aircraft is dismissed.
		if (opsManager.selectedPart == 4 && signal_Dismiss == 0) {
			pos_View.LookAt (transform.position);
		}
	}


	void OnTriggerEnter(Collider other) 
	{
		// COT_Explosion keeps repeated Land contacts from spawning more explosions.
		if (other.gameObject.CompareTag ("Land") && COT_Explosion == 1) 
		{
			COT_Explosion = 0;
			velocityAircraft = 0;

			Instantiate (explosion, transform.position, transform.rotation);
		}
	}


	void Update () 
	{
		if (signal_IsCAS == 1) {
			MissionView_Manager ();
		}
	}


	void FixedUpdate()
	{
		if (signal_IsCAS == 1) {
			FlyToTarget ();
		}
			
		// Moves a fraction of the way toward a point 150 units ahead: with deltaTime 0.02 the
		// fraction is 0.11, about 16.5 units per step, so speed follows velocityAircraft and is
		// zero after a crash.
		transform.position = Vector3.Lerp (transform.position, transform.TransformPoint (Vector3.forward * 150), Time.deltaTime * velocityAircraft);
	}
}
