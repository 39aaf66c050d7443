/*
 * Flies one aircraft of the wing. Awake registers it with the WingCommander_FA: a slot number by
 * type, its status, type, transform and flight order, its formation and leader, and the side's
 * totals. Each physics step it takes the commander's order while an _update flag is up (all, its
 * formation, or itself when selected), keeps the commander's flightOrder_ entry in step with
 * flightOrder, and flies that order with its Rigidbody: -1 landing at point_TOL, 0 return to
 * point_Return, 1 taking off above point_TOL, 2 dogfight the air target the commander gives, 3
 * bombing the land target the commander gives, 4 formation flight on its leader. The levers set
 * the angle fields that AircraftControl_FA poses. On Land it explodes, marks its status -3 and
 * hands the formation's lead on.
 */
using UnityEngine;

public class Ctrl_Aircraft_FA : MonoBehaviour
{
	Ctrl_WingCommander_FA wingCommand;
	Rigidbody m_rigidbody;

	public int signal_IsEnemy;	//0:OurForces, 1:Enemy
	public int type_Aircraft;	//0:Fighter, 1:Bomber, 2:Jet, 3:Helicopter
	public int flightOrder;	//-1:Landing, 0:Return, 1:TakingOff, 2:Dogfight, 3:Bombing, 4:FormationFlight

	/// <summary>
	/// These are slot numbers in the commander's per-side arrays; Awake sets only the one for
	/// signal_IsEnemy's side.
	/// </summary>
	public int viewNum_OurForces;
	public int viewNum_Enemy;

	/// <summary>
	/// Set to 1 by a rocket whose long forward ray finds this aircraft.
	/// </summary>
	public int signal_GenFlare;

	/// <summary>
	/// Control-surface angles in degrees. FixedUpdate zeroes the ailerons, elevator and rudder each
	/// step, so only levers used in that step leave them non-zero.
	/// </summary>
	public float angleFlap;
	public float angleAileronL;
	public float angleAileronR;
	public float angleElevator;
	public float angleRudder;

	public GameObject explosion;
	public GameObject bullet;
	public GameObject rocket;
	public GameObject bomb;

	public Transform point_Left;
	public Transform point_Right;
	public Transform point_Up;
	public Transform point_Down;
	public Transform point_GunLeft;
	public Transform point_GunRight;
	public Transform point_Bomb;
	public Transform point_Return;
	public Transform point_TOL;

	/// <summary>
	/// Speed in units per second, written straight into the Rigidbody's velocity every step; Awake
	/// overrides it by type.
	/// </summary>
	float velocityAircraft = 250.0f;
	float pilotage = 1.0f;

	/// <summary>
	/// Lever ramps: each grows by the step time up to about 1 and scales both the surface angle and
	/// the turn rate; using the opposite lever drops it to 0.01.
	/// </summary>
	float accelerationPull = 0.05f;
	float accelerationPush = 0.05f;
	float accelerationTiltL = 0.05f;
	float accelerationTiltR = 0.05f;
	float accelerationTurnL = 0.05f;
	float accelerationTurnR = 0.05f;

	/// <summary>
	/// Heading bands in degrees for GeneralFlight: more than 10 off target corrects hard, 2 to 10
	/// corrects finely, and 2 or less levels out.
	/// </summary>
	float angleHigh = 10;
	float angleLow = 2;
	/// <summary>
	/// Gun range, horizontal bomb-release distance, height above the target and height above
	/// point_TOL, all in world units.
	/// </summary>
	float fireRange = 1500;
	float bombRange = 250;
	float altitudeBombing = 500;
	float altitudeTakingOff = 1000;
	float distanceLanded = 150;

	Vector3 point_FlightPoint_Target;
	Vector3 mainFlightPoint;

	/// <summary>
	/// Seconds between gun shots and between bombs; the timers run only while GunFire or BombDrop
	/// is being called.
	/// </summary>
	float waitGunFire = 0.05f;
	float timeGunFire;
	float waitBomb = 0.5f;
	float timeBomb;
	/// <summary>
	/// 1 while landed: it stops GeneralFlight and holds velocity at zero until a take-off order
	/// clears it.
	/// </summary>
	int signal_Landed;
	/// <summary>
	/// 1 until the first hit on Land; it makes the crash run once and stops all flying after it.
	/// </summary>
	int COT_Explosion = 1;


	void Awake()
	{
		// Needs an object named WingCommander_FA with Ctrl_WingCommander_FA in the scene when
		// Awake runs. type_Aircraft and flightOrder must be set before it too, since Awake reads
		// both.
		wingCommand = GameObject.Find ("WingCommander_FA").GetComponent<Ctrl_WingCommander_FA> ();
		m_rigidbody = GetComponent<Rigidbody> ();

		// Type 1 flies at 200, type 2 at 400 and type 3 at 80; any other type keeps 250.
		if (type_Aircraft == 1) {
			velocityAircraft = 200.0f;
		}

		if (type_Aircraft == 2) {
			velocityAircraft = 400.0f;
		}

		if (type_Aircraft == 3) {
			velocityAircraft = 80.0f;
		}

		// The slot number is this aircraft's index into every per-side array of the commander.
		if (signal_IsEnemy == 0) 
		{
			viewNum_OurForces = wingCommand.UnregisteredNumber_OurForces (type_Aircraft);

			wingCommand.status_OurForces [viewNum_OurForces] = 1;
			wingCommand.type_OurForces [viewNum_OurForces] = type_Aircraft;
			wingCommand.transform_OurForces [viewNum_OurForces] = transform;
			wingCommand.flightOrder_OurForces [viewNum_OurForces] = flightOrder;

			wingCommand.Init_FormationNumAndOrder_OurForces (viewNum_OurForces, type_Aircraft);
			wingCommand.Init_FormationLeader_OurForces (viewNum_OurForces, type_Aircraft);

			// initNum counts every aircraft registered. Death lowers totalNum again, so totalNum
			// counts those not yet crashed.
			wingCommand.initNum_OurForces++;
			wingCommand.totalNum_OurForces++;
		}
		else
		{
			viewNum_Enemy = wingCommand.UnregisteredNumber_Enemy (type_Aircraft);

			wingCommand.status_Enemy [viewNum_Enemy] = 1;
			wingCommand.type_Enemy [viewNum_Enemy] = type_Aircraft;
			wingCommand.transform_Enemy [viewNum_Enemy] = transform;
			wingCommand.flightOrder_Enemy [viewNum_Enemy] = flightOrder;

			wingCommand.Init_FormationNumAndOrder_Enemy (viewNum_Enemy, type_Aircraft);
			wingCommand.Init_FormationLeader_Enemy (viewNum_Enemy, type_Aircraft);

			wingCommand.initNum_Enemy++;
			wingCommand.totalNum_Enemy++;
		}
	}


	/////////////////
	/// Pull Nose ///
	/////////////////
	void Lever_Pull(float angle)
	{
		accelerationPush = 0.01f;

		if (accelerationPull < 1) {
			// Starting from 0.05 with a 0.02 step, the ramp passes 1 after about 48 calls, just
			// under a second.
			accelerationPull += Time.deltaTime;
		}

		angleElevator = -30 * accelerationPull;

		// A negative x rotation raises the nose. For example, angle 0.3 at full ramp with a 0.02
		// step turns 0.3 × 0.02 × 40 = 0.24 degrees per call, 12 per second.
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

		angleElevator = 30 * accelerationPush;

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

		angleAileronL = 30 * accelerationTiltL;
		angleAileronR = -30 * accelerationTiltL;

		// Roll turns at a rate of 70 per unit of angle and step time, faster than pitch at 40 and
		// yaw at 30.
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

		angleAileronL = -30 * accelerationTiltR;
		angleAileronR = 30 * accelerationTiltR;

		transform.Rotate (0, 0, -angle * pilotage * Time.deltaTime * 70 * accelerationTiltR);
	}

	void Lever_TiltL_Max(float angle)
	{
		accelerationTiltR = 0.01f;

		if (accelerationTiltL < 1) {
			accelerationTiltL += Time.deltaTime;
		}

		// Rolls only while point_Up is higher than point_Down. Otherwise only the ramp advances,
		// and the ailerons keep the zero FixedUpdate gave them.
		if (point_Up.position.y > point_Down.position.y) {
			angleAileronL = 30 * accelerationTiltL;
			angleAileronR = -30 * accelerationTiltL;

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
			angleAileronL = -30 * accelerationTiltR;
			angleAileronR = 30 * accelerationTiltR;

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

		angleRudder = -30 * accelerationTurnL;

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

		angleRudder = 30 * accelerationTurnR;

		transform.Rotate (0, angle * pilotage * Time.deltaTime * 30 * accelerationTurnR, 0);
	}


	void Control_WingToHorizontality(float angle)
	{
		// Heights are rounded to tenths, so a gap under about 0.05 counts as level. Left 10.04 and
		// right 10.06 round to 100 and 101, so Lever_TiltR is used.
		if (Mathf.Round (point_Left.position.y * 10) > Mathf.Round (point_Right.position.y * 10)) {
			Lever_TiltL (angle);
		}

		if (Mathf.Round (point_Left.position.y * 10) < Mathf.Round (point_Right.position.y * 10)) {
			Lever_TiltR (angle);
		}
	} 


	void Control_WingToTargetVertically(Vector3 target, float angle)
	{
		// The wing tip nearer the target, compared at 0.2-unit resolution, chooses the roll; equal
		// rounded distances leave the roll alone.
		if (Mathf.Round(Vector3.Distance (point_Left.position, target) * 5) > Mathf.Round(Vector3.Distance (point_Right.position, target) * 5)) {
			Lever_TiltR (angle);
		}

		if (Mathf.Round(Vector3.Distance (point_Left.position, target) * 5) < Mathf.Round(Vector3.Distance (point_Right.position, target) * 5)) {
			Lever_TiltL (angle);
		}
	}


	void Control_WingToTarget(Vector3 target, float angle)
	{
		// This comparison is finer, at 0.02 units. When both tips are equally far it pulls the
		// nose instead of rolling.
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


	void Control_HeadToTarget(Vector3 target, float angle)
	{
		// If point_Up is nearer the target the nose is pulled, and if point_Down is nearer it is
		// pushed; within 0.2 units neither lever is used.
		if (Mathf.Round(Vector3.Distance (point_Up.position, target) * 5) < Mathf.Round(Vector3.Distance (point_Down.position, target) * 5)) {
			Lever_Pull (angle);
		}

		if (Mathf.Round (Vector3.Distance (point_Up.position, target) * 5) > Mathf.Round (Vector3.Distance (point_Down.position, target) * 5)) {
			Lever_Push (angle);
		}
	}


	void Control_WingToTargetByTurning(Vector3 target, float angle)
	{
		// Yaws by rudder toward the nearer wing tip, compared at 0.1-unit resolution.
		if (Mathf.Round(Vector3.Distance (point_Left.position, target) * 10) > Mathf.Round(Vector3.Distance (point_Right.position, target) * 10)) {
			Lever_TurnR (angle);
		}

		if (Mathf.Round(Vector3.Distance (point_Left.position, target) * 10) < Mathf.Round(Vector3.Distance (point_Right.position, target) * 10)) {
			Lever_TurnL (angle);
		}
	}


	/// <summary>
	/// Chooses controls by how far the heading is off the target. At 30 degrees only the second
	/// block runs, and at 130 the first adds a small 0.03 pull. At 5 only the middle block runs,
	/// and at 1 only the last.
	/// </summary>
	void GeneralFlight(Vector3 targetAdvanced)
	{

		if (Vector3.Angle (targetAdvanced - transform.position, transform.forward) > 120) {
			Lever_Pull (0.03f);
		}

		if (Vector3.Angle (targetAdvanced - transform.position, transform.forward) > angleHigh) {

			// This distance test is unrounded; the else path goes through Control_HeadToTarget,
			// which does nothing when its rounded distances tie.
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

		if (Vector3.Angle (targetAdvanced - transform.position, transform.forward) <= angleLow) {
			Control_WingToTargetVertically (targetAdvanced, 0.1f);
			Control_WingToTargetByTurning (targetAdvanced, 0.15f);

			Control_HeadToTarget (targetAdvanced, 0.1f);
			// The wings are brought level only in the last band, once the heading is within 2
			// degrees.
			Control_WingToHorizontality (0.9f);
		}
	}


	/// <summary>
	/// Takes the commander's order while its _update flag is up: an all order, a formation order
	/// for this aircraft's formation, or an individual order for this aircraft. The commander's
	/// flightOrder_ entry is kept equal to flightOrder.
	/// </summary>
	void WingCommandOrder_Manager()
	{
		// Later checks overwrite earlier ones, so an individual order beats a formation order,
		// which beats an all order. An all order of 0 with an individual order of 2 for this slot
		// ends as 2.
		if (signal_IsEnemy == 0) 
		{
			if (wingCommand._updateAllWingCommandOrder_OurForces == 1) {
				flightOrder = wingCommand.allOrderByWingCommander_OurForces;
			}

			if (wingCommand._updateFormationWingCommandOrder_OurForces == 1 &&
				wingCommand.selectedFormationNum_OurForces == wingCommand.formationNum_OurForces [viewNum_OurForces]) {
				flightOrder = wingCommand.formationOrderByWingCommander_OurForces;
			}

			if (wingCommand._updateIndividualWingCommandOrder_OurForces == 1 &&
				wingCommand.selectedIndividualNum_OurForces == viewNum_OurForces) {
				flightOrder = wingCommand.individualOrderByWingCommander_OurForces;
			}

			// Written back every step, also when no flag is up.
			wingCommand.flightOrder_OurForces [viewNum_OurForces] = flightOrder;
		}
		else
		{
			if (wingCommand._updateAllWingCommandOrder_Enemy == 1) {
				flightOrder = wingCommand.allOrderByWingCommander_Enemy;
			}

			if (wingCommand._updateFormationWingCommandOrder_Enemy == 1 &&
				wingCommand.selectedFormationNum_Enemy == wingCommand.formationNum_Enemy [viewNum_Enemy]) {
				flightOrder = wingCommand.formationOrderByWingCommander_Enemy;
			}

			if (wingCommand._updateIndividualWingCommandOrder_Enemy == 1 &&
				wingCommand.selectedIndividualNum_Enemy == viewNum_Enemy) {
				flightOrder = wingCommand.individualOrderByWingCommander_Enemy;
			}

			wingCommand.flightOrder_Enemy [viewNum_Enemy] = flightOrder;
		}
	}


	/// <summary>
	/// Asks the commander for an air target, or a new one when the old one is down. When none is
	/// left the commander sets the flightOrder_ entry to 0, and this aircraft returns.
	/// </summary>
	void GetMyAirTargetPosition()
	{
		if (signal_IsEnemy == 0) 
		{
			// A target with status 1 or -1 is kept. Any other status, such as the -3 that Death
			// writes, makes it ask for a new one.
			if (wingCommand.haveAirTarget_OurForces [viewNum_OurForces] == 0) {
				wingCommand.FindMyAirTarget_OurForces (viewNum_OurForces);
			}
			else if (wingCommand.status_Enemy [wingCommand.myAirTargetID_OurForces [viewNum_OurForces]] != 1 &&
				wingCommand.status_Enemy [wingCommand.myAirTargetID_OurForces [viewNum_OurForces]] != -1) {
				wingCommand.FindMyNewAirTarget_OurForces (viewNum_OurForces);
			}

			// Read back every time, so changes the commander made during the lookups reach this
			// aircraft's order in the same step.
			flightOrder = wingCommand.flightOrder_OurForces [viewNum_OurForces];

			// If no transform comes back, point_FlightPoint_Target keeps its last value.
			if (wingCommand.FindMyAirTargetTransform_OurForces (viewNum_OurForces) != null) {
				point_FlightPoint_Target = wingCommand.FindMyAirTargetTransform_OurForces (viewNum_OurForces).position;
			}
		}
		else
		{
			if (wingCommand.haveAirTarget_Enemy [viewNum_Enemy] == 0) {
				wingCommand.FindMyAirTarget_Enemy (viewNum_Enemy);
			}
			else if (wingCommand.status_OurForces [wingCommand.myAirTargetID_Enemy [viewNum_Enemy]] != 1 &&
				wingCommand.status_OurForces [wingCommand.myAirTargetID_Enemy [viewNum_Enemy]] != -1) {
				wingCommand.FindMyNewAirTarget_Enemy (viewNum_Enemy);
			}

			flightOrder = wingCommand.flightOrder_Enemy [viewNum_Enemy];

			if (wingCommand.FindMyAirTargetTransform_Enemy (viewNum_Enemy) != null) {
				point_FlightPoint_Target = wingCommand.FindMyAirTargetTransform_Enemy (viewNum_Enemy).position;
			}
		}
	}


	/// <summary>
	/// The same for a land target of the other side.
	/// </summary>
	void GetMyLandTargetPosition()
	{
		if (signal_IsEnemy == 0) 
		{
			if (wingCommand.haveLandTarget_OurForces [viewNum_OurForces] == 0) {
				wingCommand.FindMyLandTarget_OurForces (viewNum_OurForces);
			}
			else if (wingCommand.status_LandUnit [wingCommand.myLandTargetID_OurForces [viewNum_OurForces]] != 1) {
				wingCommand.FindMyNewLandTarget_OurForces (viewNum_OurForces);
			}

			flightOrder = wingCommand.flightOrder_OurForces [viewNum_OurForces];

			if (wingCommand.FindMyLandUnitTransform_OurForces (viewNum_OurForces) != null) {
				point_FlightPoint_Target = wingCommand.FindMyLandUnitTransform_OurForces (viewNum_OurForces).position;
			}
		}
		else
		{
			if (wingCommand.haveLandTarget_Enemy [viewNum_Enemy] == 0) {
				wingCommand.FindMyLandTarget_Enemy (viewNum_Enemy);
			}
			else if (wingCommand.status_LandUnit [wingCommand.myLandTargetID_Enemy [viewNum_Enemy]] != 1) {
				wingCommand.FindMyNewLandTarget_Enemy (viewNum_Enemy);
			}

			flightOrder = wingCommand.flightOrder_Enemy [viewNum_Enemy];

			if (wingCommand.FindMyLandUnitTransform_Enemy (viewNum_Enemy) != null) {
				point_FlightPoint_Target = wingCommand.FindMyLandUnitTransform_Enemy (viewNum_Enemy).position;
			}
		}
	}


	/// <summary>
	/// A leader heads for its formation flight path when the commander has one for it, else for
	/// its return point; the others keep station on the leader, 80 units right and back per place.
	/// </summary>
	void GetMyFormationPosition()
	{
		Transform leader;
		int formationOrder;

		if (signal_IsEnemy == 0) 
		{
			// A leader returns early and never reads a leader transform.
			if (wingCommand.isLeader_OurForces [viewNum_OurForces] == 1) {
				if (wingCommand.haveFormationFlightPath_OurForces [viewNum_OurForces] == 1) {
					mainFlightPoint = wingCommand.transform_FormationFlightPath_OurForces [viewNum_OurForces];
				}
				else {
					mainFlightPoint = point_Return.position;
				}
				return;
			}

			leader = wingCommand.FindFormationLeaderTransform_OurForces (viewNum_OurForces, wingCommand.formationNum_OurForces [viewNum_OurForces]);
			formationOrder = wingCommand.formationOrder_OurForces [viewNum_OurForces];
		}
		else
		{
			if (wingCommand.isLeader_Enemy [viewNum_Enemy] == 1) {
				if (wingCommand.haveFormationFlightPath_Enemy [viewNum_Enemy] == 1) {
					mainFlightPoint = wingCommand.transform_FormationFlightPath_Enemy [viewNum_Enemy];
				}
				else {
					mainFlightPoint = point_Return.position;
				}
				return;
			}

			leader = wingCommand.FindFormationLeaderTransform_Enemy (viewNum_Enemy, wingCommand.formationNum_Enemy [viewNum_Enemy]);
			formationOrder = wingCommand.formationOrder_Enemy [viewNum_Enemy];
		}

		// Place 2, for example, aims at leader-local (160, 0, 340): 160 to the side and 160 back,
		// plus 500 ahead.
		if (leader != null) {
			// Aims 500 units ahead of its station, so it flies alongside the leader.
			mainFlightPoint = leader.TransformPoint (new Vector3 (80 * formationOrder, 0, -80 * formationOrder + 500));
		}
		else {
			mainFlightPoint = point_Return.position;
		}
	}


	void SetMyStatus(int status)
	{
		if (signal_IsEnemy == 0) {
			wingCommand.status_OurForces [viewNum_OurForces] = status;
		}
		else {
			wingCommand.status_Enemy [viewNum_Enemy] = status;
		}
	}


	/// <summary>
	/// Sets mainFlightPoint for the current order, fires or bombs when in reach, sets the flaps,
	/// then flies toward mainFlightPoint unless landed. An order outside -1 to 4 sets no new point,
	/// so the aircraft keeps flying to the last one.
	/// </summary>
	void FlightOrder_Manager()
	{
		// Landing
		if (flightOrder == -1) 
		{
			mainFlightPoint = point_TOL.position;

			// Landing within 150 of point_TOL writes status -1, which the other side's
			// GetMyAirTargetPosition keeps as a target instead of asking for a new one.
			if (Vector3.Distance (transform.position, point_TOL.position) < distanceLanded) {
				signal_Landed = 1;
				SetMyStatus (-1);
			}
		}

		// Return
		if (flightOrder == 0) 
		{
			mainFlightPoint = point_Return.position;
		}

		// TakingOff
		if (flightOrder == 1) 
		{
			// Only a take-off order clears the landed state and restores status 1.
			if (signal_Landed == 1) {
				signal_Landed = 0;
				SetMyStatus (1);
			}

			mainFlightPoint = point_TOL.position + new Vector3 (0, altitudeTakingOff, 0);
		}

		// Dogfight
		if (flightOrder == 2) 
		{
			GetMyAirTargetPosition ();

			mainFlightPoint = point_FlightPoint_Target;

			// flightOrder is checked again because GetMyAirTargetPosition may have set it to 0.
			// The return branch above has already run, so this step still flies at the target and
			// the return starts next step.
			if (flightOrder == 2 &&
				Vector3.Distance (transform.position, point_FlightPoint_Target) < fireRange && 
				Vector3.Angle (point_FlightPoint_Target - transform.position, transform.forward) < 15) {

				GunFire ();
			}
		}

		// Bombing
		if (flightOrder == 3) 
		{
			GetMyLandTargetPosition ();

			// For example, a target at (300, 0, 100) gives a flight point of (300, 500, 100). From
			// (100, 500, 0) the horizontal gap is about 224, under 250, so bombs drop.
			mainFlightPoint = point_FlightPoint_Target + new Vector3 (0, altitudeBombing, 0);

			Vector3 vHorizontal = point_FlightPoint_Target - transform.position;
			vHorizontal.y = 0;

			if (flightOrder == 3 && vHorizontal.magnitude < bombRange) {
				BombDrop ();
			}
		}

		// FormationFlight
		if (flightOrder == 4) 
		{
			GetMyFormationPosition ();
		}

		if (flightOrder == 1 || flightOrder == -1) {
			angleFlap = 30;
		}
		else {
			angleFlap = 0;
		}

		// A landed aircraft does not steer, and FixedUpdate also holds it still.
		if (signal_Landed == 0) {
			GeneralFlight (mainFlightPoint);
		}
	}


	void GunFire()
	{
		timeGunFire += Time.deltaTime;

		// The remainder is dropped on reset: with a 0.02 step the timer passes 0.05 on the third
		// call, giving one tick every 0.06 s.
		if (timeGunFire > waitGunFire) {

			timeGunFire = 0;

			// Random.Range with ints excludes the top value, so select is 1 to 8. Values 1 to 4
			// fire a bullet from the left or right gun, 5 and 6 a rocket, and 7 and 8 nothing, so
			// a quarter of ticks fire nothing.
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
		}
	}


	void BombDrop()
	{
		timeBomb += Time.deltaTime;

		if (timeBomb > waitBomb) {

			timeBomb = 0;

			// Bombs leave point_Bomb at intervals just over half a second while the target is
			// inside bombRange.
			Instantiate (bomb, point_Bomb.position, point_Bomb.rotation);
		}
	}


	/// <summary>
	/// Marks the slot -3, hands the lead to the next live aircraft of the formation and lowers the
	/// side's total.
	/// </summary>
	void Death()
	{
		if (signal_IsEnemy == 0) 
		{
			wingCommand.status_OurForces [viewNum_OurForces] = -3;

			if (wingCommand.isLeader_OurForces [viewNum_OurForces] == 1) {
				wingCommand.isLeader_OurForces [viewNum_OurForces] = 0;
				wingCommand.Init_NewFormationLeader_OurForces (viewNum_OurForces, type_Aircraft);
			}

			// Only totalNum drops; the slot keeps its number and initNum stays as it was.
			wingCommand.totalNum_OurForces--;
		}
		else
		{
			wingCommand.status_Enemy [viewNum_Enemy] = -3;

			if (wingCommand.isLeader_Enemy [viewNum_Enemy] == 1) {
				wingCommand.isLeader_Enemy [viewNum_Enemy] = 0;
				wingCommand.Init_NewFormationLeader_Enemy (viewNum_Enemy, type_Aircraft);
			}

			wingCommand.totalNum_Enemy--;
		}
	}


	void OnTriggerEnter(Collider other) 
	{
		// Only Land counts, and COT_Explosion makes the crash run once however many Land triggers
		// follow.
		if (other.gameObject.CompareTag ("Land") && COT_Explosion == 1) 
		{
			COT_Explosion = 0;
			// Zero speed makes FixedUpdate's forward velocity zero from now on; the object is not
			// destroyed here.
			velocityAircraft = 0;

			Instantiate (explosion, transform.position, transform.rotation);

			Death ();
		}
	}


	void FixedUpdate()
	{
		// After a crash both managers stop, so the commander's flightOrder_ entry for this slot is
		// no longer updated.
		if (COT_Explosion == 1) 
		{
			angleAileronL = 0;
			angleAileronR = 0;
			angleElevator = 0;
			angleRudder = 0;

			// Orders are taken before flying, so an order raised in this step is flown in this
			// step.
			WingCommandOrder_Manager ();
			FlightOrder_Manager ();
		}

		if (signal_Landed == 1) {
			// Velocity is set outright every step, replacing whatever the physics produced, so an
			// aircraft that is not landed moves along its nose at velocityAircraft.
			m_rigidbody.velocity = Vector3.zero;
		}
		else {
			m_rigidbody.velocity = transform.forward * velocityAircraft;
		}
	}
}
