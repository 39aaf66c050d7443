/*
 * Drives one AI vehicle of either side on a Unity battlefield: it keeps the vehicle on the
 * terrain, advances it toward the other side's base, scans ahead for opponents, fires bullets and
 * HE shells, drops soldiers from transporters, takes damage from trigger hits and reports deaths
 * and base arrivals to the shared MissionPlayManager_GI. Update runs the per-frame steps in a
 * fixed order while isLive is true. Detect_Enemy sets haveMyTarget, Operation turns that into
 * firing flags, and Fire_ToEnemy clears the target after a volley. Delayed Invoke calls then free
 * movement again. Movement speed and damage taken depend on the manager's signal_Tactics (friendly
 * units) or signal_EnemyTactics (enemy units), each read as 0, 1 or 2.
 */
using UnityEngine;

public class Ctrl_Tank_GI : MonoBehaviour
{
	public bool isLive;
	public bool isEnemy;
	public bool isNotTank;
	public bool isTransporter;
	public bool isHeavyTank;
	public int  unitType;
	/// <summary>
	/// Set by Init_Value from the unitType ranges, lowered by OnTriggerEnter, and checked against
	/// zero by HP_Manager.
	/// </summary>
	private int hitpoint;
	//----------------------------------

	public GameObject gunner;
	public GameObject soldier;
	public GameObject bullet;
	public GameObject HE;

	public GameObject explosionEffect;
	public GameObject burningEffect;
	public GameObject artillerySmoke;

	public Transform point_GunFire;
	public Transform point_TurretGun;
	public Transform point_DropSoldiers;
	private Transform point_USBase;
	private Transform point_GermanBase;

	private MissionPlayManager_GI missionPlayManager;
	
	private Transform m_transform;
	private float distanceFront;
	private float distanceBehind;
	private float distanceLeft;
	private float distanceRight;
	private RaycastHit hitLand;
	private RaycastHit hitFront;
	private RaycastHit hitBehind;
	private RaycastHit hitLeft;
	private RaycastHit hitRight;

	private bool do_SoloMission;
	private float detectionRange;
	private RaycastHit  hitForward;
	private float wait_DetectEnemy=1.5f;
	private float time_DetectEnemy;
	private bool  fireToEnemy;
	private float timeFire;
	private float waitFire;
	private int   countBullet;
	private bool  launchToEnemy;
	private float timeLaunch;
	private float waitLaunch;
	private int   countHE;					
	public  bool  haveMyTarget;


	private float moveVelocity;
	/// <summary>
	/// Base speed that Move_ToEnemy scales each frame; moveVelocity is overwritten from it, so
	/// tactics multipliers never compound.
	/// </summary>
	private float originVelocity;
	private bool  activated_DefenseTactic;
	/// <summary>
	/// Ramp factor kept in 0..1; it climbs by Time.deltaTime, so a stopped vehicle reaches full
	/// speed after about one second.
	/// </summary>
	private float acceleration_Movement;
	private bool  holdPosition;


	private Vector3 landPosition = new Vector3();
	private float   timeDrop;
	private float   waitDrop = 1.5f;
	private int     countDrop;
	private bool    signal_DropSoldiers;

	/// <summary>
	/// Starts true so that HP_Manager updates the death counters and schedules Disappear at most
	/// once.
	/// </summary>
	private bool COT_Dead=true;
	/// <summary>
	/// Guards MissionGoal_Manager so that each vehicle reports reaching the opposing base once.
	/// </summary>
	private bool COT_MissionGoal;
	
	private bool signal_Disappear;

	

	// Start is called before the first frame update
    void Start()
    {
        m_transform = transform;
		// The scene objects looked up here must exist by these exact names; every later method
		// relies on the manager and both base points.
		missionPlayManager = GameObject.Find("MissionPlayManager_GI").GetComponent<MissionPlayManager_GI>();
		point_USBase = GameObject.Find("point_USBase").GetComponent<Transform>();
		point_GermanBase = GameObject.Find("point_GermanBase").GetComponent<Transform>();

		// Shifts the spawn point in local space, 0 to 150 units backward and up to 6 units
		// sideways, so units placed at the same point spread out.
		m_transform.position = m_transform.TransformPoint(Vector3.forward * Random.Range(-150f, 0f) + Vector3.right * Random.Range(-6f, 6f));

		Init_Value();

		//クラスの総数、防衛戦の分析
		if(!isEnemy){
			// Friendly units count toward both the live total and num_Commitment; HP_Manager later
			// decrements the same totals on death.
			missionPlayManager.total_US += 1;
			missionPlayManager.num_Commitment += 1;
		}
		else{
			missionPlayManager.total_German += 1;
		}
    }

	private void Init_Value(){

		// Each unitType branch sets fire and launch intervals, scan range, speed and hit points.
		// Unity's integer Random.Range excludes its upper bound, so unitType 0 starts with 50 to
		// 54 hit points.
		if(unitType == 0){

			//種類Tiger
			waitFire = Random.Range(1.0f, 2.0f);
			waitLaunch = Random.Range(3.0f, 5.0f);

			detectionRange = Random.Range(190f, 215f);
			moveVelocity = Random.Range(0.055f, 0.065f);
			
			originVelocity = moveVelocity;

			hitpoint = Random.Range(50, 55);
		}

		if(unitType == 1){

			//種類tiger II
			waitFire = Random.Range(1.0f, 2.0f);
			waitLaunch = Random.Range(3.0f, 5.0f);
			
			detectionRange = Random.Range(215f, 235f);
			moveVelocity = Random.Range(0.065f, 0.08f);
			
			originVelocity = moveVelocity;

			hitpoint = Random.Range(60, 65);
		}

		if(unitType == 2){

			//種類Panther G
			waitFire = Random.Range(1.0f, 2.0f);
			waitLaunch = Random.Range(3.0f, 5.0f);
			
			detectionRange = Random.Range(235f, 255f);
			moveVelocity = Random.Range(0.08f, 0.085f);
			
			originVelocity = moveVelocity;

			hitpoint = Random.Range(70, 75);
		}

		if(unitType == 3){

			//种类Sherman M4A3E8
			waitFire = Random.Range(1.0f, 2.0f);
			waitLaunch = Random.Range(3.0f, 5.0f);
			
			detectionRange = Random.Range(255f, 275f);
			moveVelocity = Random.Range(0.085f, 0.09f);
			
			originVelocity = moveVelocity;

			hitpoint = Random.Range(80, 85);
		}

		if(unitType == 5){
			
			//種類Sturmgeschütz III(Pak43)
			waitFire = Random.Range(1.0f, 2.0f);
			waitLaunch = Random.Range(3.0f, 5.0f);

			detectionRange = Random.Range(275f, 290f);
			moveVelocity = Random.Range(0.05f, 0.065f);

			// Unlike the other types, this one keeps only 80 percent of its rolled speed as the
			// base speed.
			originVelocity = moveVelocity * 0.8f;

			hitpoint = Random.Range(80, 85);
		}

		// Runs after the unitType branches, so a friendly transporter's speed replaces whatever
		// its type set.
		if(!isEnemy&&isTransporter){
			
			//運輸車の速度
			moveVelocity = Random.Range(0.15f, 0.25f);
			
			originVelocity = moveVelocity;
		}

	}



	

    private void AttachToLand(){

		// Casts down from 2550 units above, at points 2 units ahead or behind; the second ray is
		// tried only if the first misses.
		if(Physics.Raycast( m_transform.TransformPoint(Vector3.forward * 2.0f + Vector3.up * 2550f) , m_transform.up * (-1), out hitLand, 3500f)
		|| Physics.Raycast( m_transform.TransformPoint(Vector3.forward *(-2.0f) + Vector3.up * 2550f) , m_transform.up * (-1), out hitLand, 3500f)){
			//接地判定をして、位置を移動
			if(hitLand.collider.gameObject.CompareTag("Land")){

				landPosition.x = m_transform.position.x;
				landPosition.y = hitLand.point.y;
				landPosition.z = m_transform.position.z;
				// Eases height toward the ground hit at rate deltaTime*5 rather than snapping,
				// which smooths bumps.
				m_transform.position = Vector3.Lerp( m_transform.position, landPosition, Time.deltaTime * 5f );
			}

			//内部タンクを上る処理
			if(hitLand.collider.gameObject.CompareTag("OurForces") || hitLand.collider.gameObject.CompareTag("Enemy")){

				landPosition.x = m_transform.position.x;
				// When the ray lands on another vehicle, height eases toward that vehicle's origin
				// at a tenth of the terrain rate, so this unit slowly rides up over it.
				landPosition.y = hitLand.collider.gameObject.transform.position.y;
				landPosition.z = m_transform.position.z;
				m_transform.position = Vector3.Lerp( m_transform.position, landPosition, Time.deltaTime * 0.5f );
			}
		} 

		// All four rays must hit, and all must hit Land, before tilt is corrected; a vehicle
		// partly over another unit keeps its current tilt.
		if( Physics.Raycast( m_transform.TransformPoint(Vector3.forward *   2.5f  + Vector3.up *  550) , m_transform.up * (-1), out hitFront, 700f)
		 && Physics.Raycast( m_transform.TransformPoint(Vector3.forward * (-2.5f) + Vector3.up *  550) , m_transform.up * (-1), out hitBehind, 700f)
		 && Physics.Raycast( m_transform.TransformPoint(Vector3.right   *   21f   + Vector3.up *  550) , m_transform.up * (-1), out hitRight, 700f)
		 && Physics.Raycast( m_transform.TransformPoint(Vector3.right   * (-21f)  + Vector3.up *  550) , m_transform.up * (-1), out hitLeft, 700f)  ){

			if(        hitFront.collider.gameObject.CompareTag("Land")
					&& hitBehind.collider.gameObject.CompareTag("Land")
					&& hitLeft.collider.gameObject.CompareTag("Land")
					&& hitRight.collider.gameObject.CompareTag("Land")      ){

				distanceFront  = Vector3.Distance( m_transform.TransformPoint(Vector3.forward *  1.5f  + Vector3.up * 550), hitFront.point  );
				distanceBehind = Vector3.Distance( m_transform.TransformPoint(Vector3.forward * -1.5f  + Vector3.up * 550), hitBehind.point );
				distanceRight  = Vector3.Distance( m_transform.TransformPoint(Vector3.right   * 21f    + Vector3.up * 550), hitRight.point  );
				distanceLeft   = Vector3.Distance( m_transform.TransformPoint(Vector3.right   * -21f   + Vector3.up * 550), hitLeft.point  );

				// A shorter distance means the ground is higher on that side, so the vehicle
				// pitches or rolls toward it at 1.7 degrees per second until front and back, left
				// and right, match.
				if(distanceFront < distanceBehind){
					m_transform.Rotate( Time.deltaTime * -1.7f, 0f, 0.0f );
				}
				if(distanceFront > distanceBehind){
					m_transform.Rotate( Time.deltaTime * 1.7f, 0f, 0.0f );
				}
				if(distanceRight < distanceLeft){
					m_transform.Rotate( 0f, 0f, Time.deltaTime * 1.7f);
				}
				if(distanceRight > distanceLeft){
					m_transform.Rotate( 0f, 0f, Time.deltaTime * -1.7f);
				}
			}
		}

	}

	
	//組隊で戦わない場合
	public void Do_SoloMission(){
		// While this flag is set, Operation skips scanning and firing and just drives forward;
		// Pause_SoloMission clears it after 3 seconds for tactics 0 and 1 or 5 seconds for tactic
		// 2.
		do_SoloMission = true;

		//移動距離の違い
		if(missionPlayManager.signal_Tactics == 0){
			Invoke("Pause_SoloMission", 3f);
		}
		if(missionPlayManager.signal_Tactics == 1){
			Invoke("Pause_SoloMission", 3f);
		}
		if(missionPlayManager.signal_Tactics == 2){
			Invoke("Pause_SoloMission", 5f);
		}
	}
	private void Implement_SoloMission(){

		// Clearing the target each frame keeps the vehicle moving instead of stopping to fire.
		haveMyTarget = false;
		if(missionPlayManager.signal_Tactics == 0){
			Move_ToEnemy();
		}
		if(missionPlayManager.signal_Tactics == 1){
			Move_ToEnemy();
		}
		if(missionPlayManager.signal_Tactics == 2){
			Move_ToEnemy();
		}
	}
	private void Pause_SoloMission(){
		do_SoloMission = false;
	}



	//Tankの動作
	private void Operation(){

		// With no target the unit scans and advances. Once a target is found, it stops moving by
		// zeroing the ramp and arms the gun, and the HE launcher on tanks, until Fire_ToEnemy
		// clears haveMyTarget.
		if(!do_SoloMission){

			if(!haveMyTarget){
				Detect_Enemy();
				Move_ToEnemy();
			}
			else{
				fireToEnemy = true;
				acceleration_Movement = 0f;
				//Transporterの動作
				if(isTransporter){
					// Nothing in this class clears this flag, so after the first contact the
					// transporter keeps dropping soldiers every frame it is alive.
					signal_DropSoldiers = true;
				}
				//Tank or Transporter
				if(!isNotTank){
					launchToEnemy = true;
				}
			}

		}
		else{
			Implement_SoloMission();
		}

	}


	//敵の発見
	private void Detect_Enemy(){

		// Scans only once every 1.5 seconds; the timer resets whether or not the ray hit anything.
		time_DetectEnemy += Time.deltaTime;
		
		if(time_DetectEnemy > wait_DetectEnemy){

			if(!isEnemy){
				// Only the first collider straight ahead of the gun point counts, so a friendly
				// unit in front blocks detection of an opponent behind it.
				if(Physics.Raycast(point_GunFire.position, point_GunFire.forward, out hitForward, detectionRange )){
				    if(hitForward.collider.gameObject.CompareTag("Enemy")){
						haveMyTarget = true;
						if(missionPlayManager.signal_Tactics == 0){
							activated_DefenseTactic = false;
						}
						// Tactic 1 marks the unit as defending, which makes Move_ToEnemy reverse
						// at reduced speed after the volley.
						if(missionPlayManager.signal_Tactics == 1){
							activated_DefenseTactic = true;
						}
						if(missionPlayManager.signal_Tactics == 2){
							activated_DefenseTactic = false;
						}
				    }
				}
			}
			else{
				if(Physics.Raycast(point_GunFire.position, point_GunFire.forward, out hitForward, detectionRange )){
				    if(hitForward.collider.gameObject.CompareTag("OurForces")){
						haveMyTarget = true;
						if(missionPlayManager.signal_EnemyTactics == 0){
							activated_DefenseTactic = false;
						}
						if(missionPlayManager.signal_EnemyTactics == 1){
							activated_DefenseTactic = true;
						}
						if(missionPlayManager.signal_EnemyTactics == 2){
							activated_DefenseTactic = false;
						}
				    }
				}
			}

			time_DetectEnemy = 0.0f;
		}
	}



	//発火
	private void Fire_ToEnemy(){

		if(fireToEnemy){
			timeFire += Time.deltaTime;
			
			// One bullet per waitFire seconds; the check below ends the volley once countBullet
			// exceeds 3, that is after 4 bullets.
			if(timeFire > waitFire){

				Instantiate( bullet, point_GunFire.position, point_GunFire.rotation );
				timeFire = 0.0f;
				countBullet++;
			}

			if(countBullet > 3){
				countBullet = 0;
				fireToEnemy = false;
				haveMyTarget = false;

				// After a volley, the unit holds still for 4 seconds, and after 8 seconds
				// Deactivate_DefenseTactic ends any retreat and restarts the speed ramp from zero.
				holdPosition = true;
				Invoke("MovePosition", 4f);
				Invoke("Deactivate_DefenseTactic", 8f);
			}
		}

		if(launchToEnemy){
			timeLaunch += Time.deltaTime;

			if(timeLaunch > waitLaunch){

				Instantiate( HE, point_TurretGun.position, point_TurretGun.rotation );
				// Each shell spawns together with a smoke effect; the volley ends after 2 shells
				// because countHE must exceed 1.
				Instantiate( artillerySmoke, point_TurretGun.position, point_TurretGun.rotation );
				timeLaunch = 0.0f;
				countHE++;
			}

			if(countHE > 1){
				countHE = 0;
				launchToEnemy = false;
				haveMyTarget = false;

				holdPosition = true;
				Invoke("MovePosition", 4f);
				Invoke("Deactivate_DefenseTactic", 8f);
			}
		}
	}


	//移動
	private void Move_ToEnemy(){

		if(!holdPosition){

			// Clamps the ramp to 0..1; it can only stay at zero if a caller sets a negative value,
			// which none here does.
			if(acceleration_Movement < 1.0f && acceleration_Movement >= 0.0f){
				acceleration_Movement += Time.deltaTime;
			}
			if(acceleration_Movement > 1.0f){
				acceleration_Movement = 1.0f;
			}
			if(acceleration_Movement <= 0.0f){
				acceleration_Movement = 0.0f;
			}

			if(!isEnemy){
				if(missionPlayManager.signal_Tactics == 0){
					moveVelocity = originVelocity * acceleration_Movement;
					// Lerping toward a point 150 units ahead by deltaTime*moveVelocity moves about
					// 150*moveVelocity units per second. With a base speed of 0.06 and a full
					// ramp, that is about 9 units per second.
					m_transform.position = Vector3.Lerp( m_transform.position, m_transform.TransformPoint(Vector3.forward * 150f), Time.deltaTime * moveVelocity );
				}
				if(missionPlayManager.signal_Tactics == 1){
					if(activated_DefenseTactic){
						// A defending unit backs away at a quarter of its base speed; a
						// non-defending unit under tactic 1 advances at three quarters, and tactic
						// 2 advances at 1.25 times.
						moveVelocity = originVelocity * 0.25f * acceleration_Movement;
						m_transform.position = Vector3.Lerp( m_transform.position, m_transform.TransformPoint(Vector3.forward * -150f), Time.deltaTime * moveVelocity );
					}
					else{
						moveVelocity = originVelocity * 0.75f * acceleration_Movement;
						m_transform.position = Vector3.Lerp( m_transform.position, m_transform.TransformPoint(Vector3.forward * 150f), Time.deltaTime * moveVelocity );
					}
				}
				if(missionPlayManager.signal_Tactics == 2){
					moveVelocity = originVelocity * 1.25f * acceleration_Movement;
					m_transform.position = Vector3.Lerp( m_transform.position, m_transform.TransformPoint(Vector3.forward * 150f), Time.deltaTime * moveVelocity );
				}		
			}
			else{
				if(missionPlayManager.signal_EnemyTactics == 0){
					moveVelocity = originVelocity * acceleration_Movement;
					m_transform.position = Vector3.Lerp( m_transform.position, m_transform.TransformPoint(Vector3.forward * 150f), Time.deltaTime * moveVelocity );
				}
				if(missionPlayManager.signal_EnemyTactics == 1){
					if(activated_DefenseTactic){
						moveVelocity = originVelocity * 0.25f * acceleration_Movement;
						m_transform.position = Vector3.Lerp( m_transform.position, m_transform.TransformPoint(Vector3.forward * -150f), Time.deltaTime * moveVelocity );
					}
					else{
						moveVelocity = originVelocity * 0.75f * acceleration_Movement;
						m_transform.position = Vector3.Lerp( m_transform.position, m_transform.TransformPoint(Vector3.forward * 150f), Time.deltaTime * moveVelocity );
					}
				}
				if(missionPlayManager.signal_EnemyTactics == 2){
					moveVelocity = originVelocity * 1.25f * acceleration_Movement;
					m_transform.position = Vector3.Lerp( m_transform.position, m_transform.TransformPoint(Vector3.forward * 150f), Time.deltaTime * moveVelocity );
				}		
			}

		}
	}
		
	private void MovePosition(){
		holdPosition = false;
	}

	private void Deactivate_DefenseTactic(){
		activated_DefenseTactic = false;
		acceleration_Movement = 0f;
	}
	


	//Transporterの動作
	private void Drop_Soldiers(){
		
		timeDrop += Time.deltaTime;

		// Drops one soldier every 1.5 seconds while countDrop is at most 10, so a transporter
		// releases 11 soldiers in total (counts 0 through 10).
		if(timeDrop > waitDrop && countDrop <= 10){
			Instantiate( soldier, point_DropSoldiers.position, transform.rotation );
			countDrop++;
			timeDrop = 0.0f;
		}
	}




	private void HP_Manager(){

		if(hitpoint <= 0){
			// Clearing isLive stops Update from calling this method again, so the effects below
			// spawn once.
			isLive = false;
			haveMyTarget = false;
			fireToEnemy = false;
			// Shrinking the collider and moving it 5000 units up takes the wreck out of raycasts
			// and trigger hits while it stays visible.
			gameObject.GetComponent<BoxCollider>().size = new Vector3(0.0001f, 0.0001f, 0.0001f);
			gameObject.GetComponent<BoxCollider>().center = new Vector3(0.0f, 5000.0f, 0.0f);
			Instantiate(explosionEffect, m_transform.position, m_transform.rotation);
			Instantiate(burningEffect, m_transform.position, m_transform.rotation);

			if(COT_Dead){

				Invoke("Disappear", 3.0f);

				if(isTransporter || isHeavyTank){
					gunner.SetActive(false);
				}


				// Keeps the manager's side totals and destroyed-vehicle counters in step with the
				// increments made in Start.
				if(!isEnemy){
					missionPlayManager.total_US -= 1;
					missionPlayManager.num_DestroyedTanks += 1;
				}
				else{
					missionPlayManager.total_German -= 1;
					missionPlayManager.num_EnemyVehiclesDestroyed += 1;
				}

				COT_Dead = false;
			}
			//Widowsのパフォーマンスを下がるために、オブジェクトをAutoそのままにして遅延消失する
			Destroy(gameObject, 15.0f);
		}
	}

	private void MissionGoal_Manager(){

		if(!isEnemy){
			// Reaching within 25 units of the opposing base reports one hit to the manager.
			if(Vector3.Distance(m_transform.position, point_GermanBase.position) < 25f && !COT_MissionGoal){
				missionPlayManager.AddHitCounts_German();
				COT_MissionGoal = true;
			}
		}
		else{
			if(Vector3.Distance(m_transform.position, point_USBase.position) < 25f && !COT_MissionGoal){
				missionPlayManager.AddHitCounts_US();
				COT_MissionGoal = true;
			}
		}
	}

	private void Disappear(){
		signal_Disappear = true;
	}

	

	//防衛戦の分析（攻撃倍率）
	void OnTriggerEnter(Collider other){

		// Friendly units take damage scaled by the current tactic. Under tactic 1 a bullet or
		// contact always removes exactly 1 point, because Range(1, 2) can only return 1, and HE
		// removes 15 to 44. Under tactic 2 bullets remove 4 to 8.
		if(!isEnemy){
			if(other.gameObject.CompareTag("Enemy") || other.gameObject.CompareTag("GermanBullet")){
				if(missionPlayManager.signal_Tactics == 0){
					hitpoint -= Random.Range(1, 5);
				}
				if(missionPlayManager.signal_Tactics == 1){
					hitpoint -= Random.Range(1, 2);
				}
				if(missionPlayManager.signal_Tactics == 2){
					hitpoint -= Random.Range(4, 9);
				}
			}
			if(other.gameObject.CompareTag("GermanHE")){
				if(missionPlayManager.signal_Tactics == 0){
					hitpoint -= Random.Range(35, 45);
				}
				if(missionPlayManager.signal_Tactics == 1){
					hitpoint -= Random.Range(15, 45);
				}
				if(missionPlayManager.signal_Tactics == 2){
					hitpoint -= Random.Range(35, 45);
				}
			}
		}
		else{

			// Enemy units take fixed damage: 1 to 4 per contact or bullet and 35 to 44 per HE hit.
			if(other.gameObject.CompareTag("OurForces")){
				hitpoint -= Random.Range(1, 5);
			}
			if(other.gameObject.CompareTag("USBullet")){
				hitpoint -= Random.Range(1, 5);
			}
			if(other.gameObject.CompareTag("USHE")){
				hitpoint -= Random.Range(35, 45);
			}
		}

		// A Bomb hit removes 35 to 44 points from a unit on either side.
		if(other.gameObject.CompareTag("Bomb")){
			hitpoint -= Random.Range(35, 45);
		}
	}




    // Update is called once per frame
    void Update()
    {

		if(isLive){
			// Order matters: Operation sets the firing flags that Fire_ToEnemy uses in the same
			// frame, and HP_Manager runs after all damage-free steps so a dead unit stops acting
			// from the next frame.
			AttachToLand();
			Operation();
			Fire_ToEnemy();
			HP_Manager();
			MissionGoal_Manager();

			if(signal_DropSoldiers){
				Drop_Soldiers();
			}
		}

		// Runs even when isLive is false. Pressing the equals key adds 9999999 hit points to every
		// friendly unit that receives this Update.
		if(Input.GetKeyDown (KeyCode.Equals)
		   && !isEnemy){
			hitpoint += 9999999;
		}
    }



}
