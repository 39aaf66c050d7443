/*
 * Runs one infantry soldier each frame. On Awake it claims a free slot in the shared
 * OperationManager_FFE arrays for its side, raises its group's counters and scatters its start
 * position. While alive, Update finds and tracks targets, marches, fires, turns hitpoints into the
 * live flag and settles onto terrain tagged Land. Targets are found by scanning the other side's
 * arrays, and the pick is stored in the manager's myTargetID array under this soldier's id. When
 * dead, it lowers the counters once and can be sent back to base when the manager raises its
 * reinforcement flags.
 */
using System;
using UnityEngine;

public class Ctrl_Soldier_FFE : MonoBehaviour
{
    /// <summary>
    /// Only groups 1, 2 and 3 change manager counters or get march orders; any other value leaves
    /// the soldier with no group march.
    /// </summary>
    public int affiliatedGroup;         //0:Individual, 1~:Attack Team

    //Group: 1:1st Infantry Div., 2:2nd Infantry Div., 3:3rd Armored Div.

    public int id;

    /// <summary>
    /// Awake registers any value other than 0 as German, while OperationOn and Update test for 1
    /// explicitly.
    /// </summary>
    public int signal_IsEnemy;  //0:US, 1:German

    /// <summary>
    /// 1 while alive and 0 while dead; HP_Manager clears it when hitpoint reaches 0 or below, and
    /// Revival sets it back.
    /// </summary>
    public int signal_IsLive = 1;

    public int hitpoint = 10;

    /// <summary>
    /// Nothing in this class assigns it, so Awake writes its default 0 into the manager's unitType
    /// array.
    /// </summary>
    int unit_Type;

    public int soldier_Type;    //0:Rifleman, 1:MaschinenGewehr, 2:Panzerfaust, 3:MachineGun

    /// <summary>
    /// Nonzero keeps the soldier in place: no spawn scatter, no march, no tactical movement and no
    /// revival. It can still turn toward a target, because MoveToTarget is then called with speed
    /// 0.
    /// </summary>
    public int signal_HoldThePosition;

    public GameObject bullet;

    public Transform point_Muzzle;

    public GameObject muzzleFlash;

    public int signal_MoveToPath;

    float velocity_Unit;

    /// <summary>
    /// Distance at which a march counts as arrived, drawn once from 100 to 210.
    /// </summary>
    float distance_Closed;

    /// <summary>
    /// Heading tolerance in degrees, drawn from 3 to 9, inside which MoveToTarget advances instead
    /// of turning.
    /// </summary>
    float angle_Closed;

    OperationManager_FFE opsManager;

    Transform point_USBase;

    Transform point_GermanBase;

    Transform point_GermanPath;

    public int signal_SoldierStatus;    //0:Stop, 1:March, 4:Fire, 8:Tactical Movements, 10~14:I'm Dead

    /// <summary>
    /// Offset added to every march destination so that a group spreads out instead of stacking on
    /// one point.
    /// </summary>
    Vector3 rndPos;

    /// <summary>
    /// Shots fired at the current target; after the ninth shot, GunFire drops the target so that a
    /// new scan runs.
    /// </summary>
    int countGunfire;

    /// <summary>
    /// 1 while a target is held; cleared when the target dies or after nine shots.
    /// </summary>
    int signal_HaveTarget;

    Vector3 myTarget = Vector3.zero;

    /// <summary>
    /// Toggled by CombatTactic_Manager: 0 is the firing phase and 1 is the moving phase.
    /// </summary>
    int signal_TacticalMovements;

    Vector3 landPosition = Vector3.zero;
    /// <summary>
    /// Seconds spent in the firing phase before switching to moving; waitTacticOff is the reverse.
    /// </summary>
    float waitTacticOn = 3f;
    float waitTacticOff = 3f;
    float timeTacticOn;
    float timeTacticOff;

    int signal_Gunfire;

    float timeGunFire;

    float waitGunFire;

    /// <summary>
    /// Init_Variables replaces this start value for soldier types 0 to 3.
    /// </summary>
    int fireRange = 2550;

    /// <summary>
    /// One-shot guard so that Death changes the manager counters only once per death; Revival sets
    /// it back to 1.
    /// </summary>
    int COT_Death = 1;

    /// <summary>
    /// Update clears this after the first revival, so a soldier can come back from base at most
    /// once.
    /// </summary>
    int COT_Revival = 1;

    private void Awake()
    {
        // The scene must contain an object named OperationManager_FFE, or this lookup fails.
        opsManager = GameObject.Find("OperationManager_FFE").GetComponent<OperationManager_FFE>();

        muzzleFlash.SetActive(false);
        
        if (signal_IsEnemy == 0)
        {
            // The slot number becomes this soldier's index into every per-side array of the
            // manager.
            id = opsManager.UnregisteredNumber_US();

            opsManager.unitOn_US[id] = 1;
            opsManager.isLive_US[id] = 1;
            opsManager.unitType_US[id] = unit_Type;
            opsManager.unitTransform_US[id] = transform;

            if (affiliatedGroup == 1)
            {
                opsManager.total_1stInfantryNum++;

                opsManager.init_1stInfantryNum++;
            }
            if (affiliatedGroup == 2)
            {
                opsManager.total_2ndInfantryNum++;

                opsManager.init_2ndInfantryNum++;
            }
            if (affiliatedGroup == 3)
            {
                opsManager.total_3rdTankNum++;

                opsManager.init_3rdTankNum++;
            }

            point_USBase = GameObject.Find("point_USBase").GetComponent<Transform>();
        }
        else
        {
            id = opsManager.UnregisteredNumber_German();

            opsManager.unitOn_German[id] = 1;
            opsManager.isLive_German[id] = 1;
            opsManager.unitType_German[id] = unit_Type;
            opsManager.unitTransform_German[id] = transform;

            point_GermanBase = GameObject.Find("point_GermanBase").GetComponent<Transform>();

            point_GermanPath = GameObject.Find("point_GermanPath").GetComponent<Transform>();

            opsManager.init_EnemyNum++;
            opsManager.total_EnemyNum++;
        }

        Init_Variables();

        if (signal_HoldThePosition == 0)
        {
            // Random.Range with ints excludes the upper bound, so the offset is -150 to 149 on x
            // and -100 to 99 on z.
            transform.position += new Vector3(UnityEngine.Random.Range(-150, 150), 0f, UnityEngine.Random.Range(-100, 100));
        }
    }

    private void Init_Variables()
    {
        if (soldier_Type == 0) fireRange = 1050;
        if (soldier_Type == 1) fireRange = 950;
        if (soldier_Type == 2) fireRange = 1250;
        if (soldier_Type == 3) fireRange = 1700;

        distance_Closed = UnityEngine.Random.Range(100f, 210f);
        angle_Closed = UnityEngine.Random.Range(3f, 9f);
        // rndPos starts at zero, so after this line it holds just the random offset, from -250 to
        // 250 on x and z.
        rndPos += new Vector3(UnityEngine.Random.Range(-250f, 250f), 0f, UnityEngine.Random.Range(-250f, 250f));
    }

    private void AttachToLand()
    {
        RaycastHit hit;

        // Casts down from 350 units above points 1 unit ahead and 1 unit behind, up to 1500 units;
        // the second ray is tried only when the first misses.
        if (Physics.Raycast(transform.TransformPoint(Vector3.forward * 1f + Vector3.up * 350f), transform.up*(-1), out hit, 1500)
            || Physics.Raycast(transform.TransformPoint(Vector3.forward * -1f + Vector3.up * 350f), transform.up * (-1), out hit, 1500)
            )
        {
            if (hit.collider.gameObject.CompareTag("Land"))
            {
                landPosition.x = transform.position.x;
                landPosition.y = hit.point.y;
                landPosition.z = transform.position.z;
                // The rate Time.deltaTime * 5 eases the height toward the ground. At 60 fps, that
                // closes about 8% of the gap each frame.
                transform.position = Vector3.Lerp(transform.position, landPosition, Time.deltaTime * 5);
            }
        }
    }

    private void OperationOn()
    {
        // With a target, it tracks it and either fires or moves, depending on the tactic phase;
        // without one, it scans and marches.
        if (signal_HaveTarget == 1)
        {
            GetMyTargetPosition();

            if (signal_HoldThePosition == 0)
            {
                CombatTactic_Manager();
            }

            if (signal_TacticalMovements == 0)
            {
                AttackMyTarget();

                // A speed of 0 makes MoveToTarget only turn the soldier to face the target, never
                // move it.
                MoveToTarget(myTarget, 0);

                signal_SoldierStatus = 4;
            }
            else
            {
                if (signal_HoldThePosition == 0)
                {
                    TacticalMovements();
                }
            }
        }
        else
        {
            FindMyTargetInFireRange();

            signal_Gunfire = 0;

            muzzleFlash.SetActive(false);

            // Resets the muzzle to point straight ahead of the body while no target is held.
            point_Muzzle.LookAt(transform.TransformPoint(Vector3.forward * 150));


            if (signal_IsEnemy == 0)
            {
                if (signal_HoldThePosition == 0)
                {
                    if (affiliatedGroup == 1)
                    {
                        if (opsManager.signal_1stInfantryAllocated == 1)
                        {
                            // The three group blocks differ only in which manager flag and
                            // position they read. A march runs only after the manager marks that
                            // group's position as allocated.
                            if (Vector3.Distance(transform.position, opsManager.selected1stInfantryPosition + rndPos) > distance_Closed)
                            {
                                MoveToTarget(opsManager.selected1stInfantryPosition + rndPos, 0.035f);

                                signal_SoldierStatus = 1;
                            }
                            else
                            {
                                signal_SoldierStatus = 0;
                            }
                        }
                    }

                    if (affiliatedGroup == 2)
                    {
                        if (opsManager.signal_2ndInfantryAllocated == 1)
                        {
                            if (Vector3.Distance(transform.position, opsManager.selected2ndInfantryPosition + rndPos) > distance_Closed)
                            {
                                MoveToTarget(opsManager.selected2ndInfantryPosition + rndPos, 0.035f);

                                signal_SoldierStatus = 1;
                            }
                            else
                            {
                                signal_SoldierStatus = 0;
                            }
                        }
                    }

                    if (affiliatedGroup == 3)
                    {
                        if (opsManager.signal_3rdTankAllocated == 1)
                        {
                            if (Vector3.Distance(transform.position, opsManager.selected3rdTankPosition + rndPos) > distance_Closed)
                            {
                                MoveToTarget(opsManager.selected3rdTankPosition + rndPos, 0.035f);

                                signal_SoldierStatus = 1;
                            }
                            else
                            {
                                signal_SoldierStatus = 0;
                            }
                        }
                    }
                }
            }

            if (signal_IsEnemy == 1)
            {
                if (signal_HoldThePosition == 0)
                {
                    // German soldiers always march to the shared path point instead of a selected
                    // position.
                    if (Vector3.Distance(transform.position, point_GermanPath.position + rndPos) > distance_Closed)
                    {
                        MoveToTarget(point_GermanPath.position + rndPos, 0.035f);

                        signal_SoldierStatus = 1;
                    }
                    else
                    {
                        signal_SoldierStatus = 0;
                    }
                }
            }
        }
    }

    private void MoveToTarget(Vector3 target, float velocityToTarget)
    {
        Vector3 targetPos;

        targetPos = new Vector3();

        targetPos.x = target.x;

        targetPos.y = transform.position.y;

        targetPos.z = target.z;

        // Advances only when facing within angle_Closed and more than 50 units away. At 60 fps
        // with speed 0.035, each frame moves 150 * 0.035 / 60, about 0.09 units forward.
        if (Vector3.Angle(targetPos - transform.position, transform.forward) < angle_Closed   //Gaze Position
            && Vector3.Distance(transform.position, targetPos) > 50)
        {
            transform.position = Vector3.Lerp(transform.position, transform.TransformPoint(Vector3.forward * 150), Time.deltaTime * velocityToTarget);
        }
        else
        {
            // Turns at 50 degrees a second toward whichever side point, 10 units left or right, is
            // nearer the target. When both are equally far, neither branch turns.
            if (Vector3.Distance(transform.TransformPoint(Vector3.right * -10), target)
                < Vector3.Distance(transform.TransformPoint(Vector3.right * 10), target))
            {
                transform.Rotate(0, Time.deltaTime * -50, 0);
            }
            if (Vector3.Distance(transform.TransformPoint(Vector3.right * -10), target)
                > Vector3.Distance(transform.TransformPoint(Vector3.right * 10), target))
            {
                transform.Rotate(0, Time.deltaTime * 50, 0);
            }
        }
    }

    private void CombatTactic_Manager()
    {
        // Alternates roughly 3 seconds of firing with 3 seconds of moving, for soldiers that are
        // not holding position.
        if (signal_TacticalMovements == 0)
        {
            timeTacticOn += Time.deltaTime;

            if (timeTacticOn > waitTacticOn)
            {
                signal_TacticalMovements = 1;

                // The flash is switched off here, because AttackMyTarget, which would otherwise
                // reset it, does not run in the moving phase.
                muzzleFlash.SetActive(false);

                timeTacticOn = 0;
            }
        }
        else
        {
            timeTacticOff += Time.deltaTime;

            if (timeTacticOff > waitTacticOff)
            {
                signal_TacticalMovements = 0;

                timeTacticOff = 0;
            }
        }
    }

    private void TacticalMovements()
    {
        // Riflemen and type 1 advance on the target during the moving phase. Types 2 and 3 neither
        // move nor fire in that phase.
        if (soldier_Type == 0)  //Rifleman
        {
            MoveToTarget(myTarget, 0.04f);

            signal_SoldierStatus = 8;
        }

        if (soldier_Type == 1)  //MaschinenGewehr
        {
            MoveToTarget(myTarget, 0.04f);

            signal_SoldierStatus = 8;
        }

        if (soldier_Type == 2)  //Panzerfaust
        {
        }

        if (soldier_Type == 3)  //MachineGun
        {
        }
    }


    private void FindMyTargetInFireRange()
    {
        if (signal_IsEnemy == 0)
        {
            // The scan starts at a random index from 1 to Length - 1 and runs to the end, so slot
            // 0 and the slots below the start are skipped. The last in-range live unit found wins.
            for (int i = UnityEngine.Random.Range(1, opsManager.unitOn_German.Length); i < opsManager.unitOn_German.Length; i++)
            {
                if (opsManager.unitOn_German[i] == 1)
                {
                    if (opsManager.isLive_German[i] == 1)
                    {
                        if (Vector3.Distance(transform.position, opsManager.unitTransform_German[i].position) < fireRange)
                        {
                            signal_HaveTarget = 1;

                            // The choice is kept in the manager, indexed by this soldier's id, and
                            // read back by GetMyTargetPosition.
                            opsManager.myTargetID_US[id] = i;
                        }
                    }
                }
            }
        }
        else
        {
            for (int i = UnityEngine.Random.Range(1, opsManager.unitOn_US.Length); i < opsManager.unitOn_US.Length; i++)
            {
                if (opsManager.unitOn_US[i] == 1)
                {
                    if (opsManager.isLive_US[i] == 1)
                    {
                        if (Vector3.Distance(transform.position, opsManager.unitTransform_US[i].position) < fireRange)
                        {
                            signal_HaveTarget = 1;

                            opsManager.myTargetID_German[id] = i;
                        }
                    }
                }
            }
        }
    }

    private void GetMyTargetPosition()
    {
        if (signal_IsEnemy == 0)
        {
            // Once the target dies, the soldier drops it. myTarget keeps its last position, which
            // the rest of this frame still uses.
            if (opsManager.isLive_German[opsManager.myTargetID_US[id]] == 1)
            {
                myTarget = opsManager.unitTransform_German[opsManager.myTargetID_US[id]].position;
            }
            else
            {
                signal_HaveTarget = 0;
            }
        }
        else
        {
            if (opsManager.isLive_US[opsManager.myTargetID_German[id]] == 1)
            {
                myTarget = opsManager.unitTransform_US[opsManager.myTargetID_German[id]].position;
            }
            else
            {
                signal_HaveTarget = 0;
            }
        }
    }

    private void AttackMyTarget()
    {
        // The muzzle aims only while the target is within 45 degrees of facing. signal_Gunfire
        // then stays 1 until the target is lost.
        if (Vector3.Angle(myTarget - transform.position, transform.forward) < 45)
        {
            point_Muzzle.LookAt(myTarget + Vector3.up * 2);

            signal_Gunfire = 1;
        }

        if (signal_Gunfire == 1)
        {
            GunFire();
        }
    }

    private void GunFire()
    {
        if (soldier_Type == 0)
        {
            // A new wait is drawn every frame. For example, an elapsed time of 1.5 fires on the
            // first frame whose draw falls below 1.5.
            waitGunFire = UnityEngine.Random.Range(1f, 3);
        }
        if (soldier_Type == 1)
        {
            waitGunFire = UnityEngine.Random.Range(1f, 3);
        }
        if (soldier_Type == 2)
        {
            waitGunFire = UnityEngine.Random.Range(0.5f, 1f);
        }
        if (soldier_Type == 3)
        {
            waitGunFire = UnityEngine.Random.Range(5f, 10f);
        }

        timeGunFire += Time.deltaTime;

        if (timeGunFire > waitGunFire)
        {
            muzzleFlash.SetActive(true);

            Instantiate(bullet, point_Muzzle.position, point_Muzzle.rotation);

            // The muzzle flash shows only on the frame a bullet spawns, because the else branch
            // hides it on every other frame.
            countGunfire++;

            timeGunFire = 0;
        }
        else
        {
            muzzleFlash.SetActive(false);
        }

        // A count above 8 means nine shots were fired, and the next frame rescans for a target.
        if (countGunfire > 8)
        {
            countGunfire = 0;

            signal_HaveTarget = 0;
        }
    }

    private void Death()
    {
        if (COT_Death == 1)
        {
            // Picks a death status from 10 to 14 just once, because the upper bound is excluded
            // and later frames already see 10 or more.
            if (signal_SoldierStatus < 10)
            {
                signal_SoldierStatus = UnityEngine.Random.Range(10, 15);

                muzzleFlash.SetActive(false);
            }

            // Clearing the isLive entry removes this soldier from every other unit's target scan
            // and tracking.
            if (signal_IsEnemy == 0)
            {
                opsManager.isLive_US[id] = 0;

                if (affiliatedGroup == 1)
                {
                    opsManager.total_1stInfantryNum--;
                }
                if (affiliatedGroup == 2)
                {
                    opsManager.total_2ndInfantryNum--;
                }
                if (affiliatedGroup == 3)
                {
                    opsManager.total_3rdTankNum--;
                }
            }
            else
            {
                opsManager.isLive_German[id] = 0;

                opsManager.total_EnemyNum--;
            }

            COT_Death = 0;
        }
    }

    private void HP_Manager()
    {
        // Both branches do the same thing: any hitpoint at or below 0 marks the soldier dead.
        if (hitpoint <= 0)
        {
            if (signal_IsEnemy == 0)
            {
                if (signal_IsLive == 1)
                {
                    signal_IsLive = 0;
                }
            }
            else
            {
                if (signal_IsLive == 1)
                {
                    signal_IsLive = 0;
                }
            }
        }
    }

    /// <summary>
    /// Restores 10 hitpoints, marks the slot live again and puts the soldier back near its base (x
    /// from -50 to 49, z from -25 to 24). It also raises the counters that Death lowered.
    /// </summary>
    private void Revival(int isEnemy)
    {
        if (isEnemy == 0)
        {
            if (signal_IsLive == 0)
            {
                opsManager.isLive_US[id] = 1;

                signal_IsLive = 1;

                signal_SoldierStatus = 0;

                hitpoint = 10;

                COT_Death = 1;

                transform.position = point_USBase.position;

                transform.position += new Vector3(UnityEngine.Random.Range(-50, 50), 0f, UnityEngine.Random.Range(-25, 25));

                COT_Death = 1;

                if (affiliatedGroup == 1)
                {
                    opsManager.total_1stInfantryNum++;
                }
                if (affiliatedGroup == 2)
                {
                    opsManager.total_2ndInfantryNum++;
                }
                if (affiliatedGroup == 3)
                {
                    opsManager.total_3rdTankNum++;
                }
            }
        }
        if (isEnemy == 1)
        {
            if (signal_IsLive == 0)
            {
                opsManager.isLive_German[id] = 1;

                signal_IsLive = 1;

                signal_SoldierStatus = 0;

                hitpoint = 10;

                transform.position = point_GermanBase.position;

                transform.position += new Vector3(UnityEngine.Random.Range(-50, 50), 0f, UnityEngine.Random.Range(-25, 25));

                COT_Death = 1;

                opsManager.total_EnemyNum++;
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Bullet"))
        {
            if (signal_IsLive == 1)
            {
                if (hitpoint > 0)
                {
                    // A bullet takes 8 to 10 points, so one hit leaves 0 to 2 of the starting 10
                    // and a second hit always kills. Hitpoints can go below 0.
                    hitpoint -= UnityEngine.Random.Range(8, 11);
                }
            }
        }

        if (other.gameObject.CompareTag("Bomb") || other.gameObject.CompareTag("BombZone") || other.gameObject.CompareTag("DeathZone")
            || other.gameObject.CompareTag("Armor"))
        {
            if (signal_IsLive == 1)
            {
                if (hitpoint > 0)
                {
                    // Bombs, bomb zones, death zones and armor take exactly 10 points, which kills
                    // a soldier at full health in one hit.
                    hitpoint -= 10;
                }
            }
        }
    }

    void Update()
    {
        // HP_Manager runs after OperationOn, so a soldier marked dead this frame has already
        // acted; Death runs on the next frame.
        if (signal_IsLive == 1)
        {
            OperationOn();

            HP_Manager();

            AttachToLand();
        }
        else
        {
            Death();

            if (signal_IsEnemy == 0)
            {
                if (signal_HoldThePosition == 0)
                {
                    // Revival waits until both manager flags allow it, then sets COT_Revival to 0.
                    if (COT_Revival == 1)
                    {
                        if (opsManager.signal_Reinforcement == 1 && opsManager.signal_LimitedReinforcement == 0)
                        {
                            Revival(0);

                            COT_Revival = 0;
                        }
                    }
                }
            }

            if (signal_IsEnemy == 1)
            {
                if (signal_HoldThePosition == 0)
                {
                    if (COT_Revival == 1)
                    {
                        if (opsManager.signal_EnemyReinforcement == 1 && opsManager.signal_LimitedEnemyReinforcement == 0)
                        {
                            Revival(1);

                            COT_Revival = 0;
                        }
                    }
                }
            }
        }

        // Pressing Delete sets every US soldier's hitpoint to 0, and HP_Manager kills them on the
        // next frame.
        if (Input.GetKeyDown(KeyCode.Delete))
        {
            if (signal_IsEnemy == 0)
            {
                hitpoint = 0;
            }
        }
    }


}
