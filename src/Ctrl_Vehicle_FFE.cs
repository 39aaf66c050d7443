/*
 * Drives one battlefield unit on either side: it registers itself in the shared
 * OperationManager_FFE tables on Awake, then each frame moves, acquires and chases targets, keeps
 * itself on the terrain and takes damage from tagged triggers. Its slot index `id` ties it to the
 * manager's per-side arrays, which other units read to find it as a target. Death and revival are
 * gated by one-shot counters, and revival also depends on reinforcement windows that the manager
 * opens and closes on timers.
 */
using System;
using UnityEngine;

public class Ctrl_Vehicle_FFE : MonoBehaviour
{
    public int signal_IsLive = 1;//自身が生存しているか（生存していたら1、死亡していたら０）
    public int affiliatedGroup;//自身の所属グループ(無所属：０、歩兵１：１、歩兵２：２、戦車部隊３：３)
    public int id;//自身の識別ID

    public int signal_IsEnemy;//自部隊か敵部隊か（自部隊０、敵部隊１）
    public int unit_Type;//歩兵か戦車か（歩兵：０、戦車１）
    public int vehicle_Type;//軽戦車か重戦車か（歩兵；０、軽戦車１、重戦車２、防御陣地３）
    public int signal_HoldThePosition;//持ち場を離れるか（離れる０、離れない１）
    public int signal_NotRandomPosition;//ランダムに初期位置をズラすか（ずらす０、ずらさない１）
    public int hitpoint = 100;//HP（それ以下になったら破壊）

    public AudioClip clip_SoundEngine;//エンジン再生音源
    AudioSource source_SoundEngine;//エンジン再生音源ソース
    float velocity_Unit;//ユニットの速度
    OperationManager_FFE opsManager;//情報集約業務集約スクリプト
    public GameObject burningEffect;//爆発時のエフェクト
    Transform point_USBase;//アメリカ軍基地のトランスフォーム
    Transform point_GermanBase;//ドイツ軍基地のトランスフォーム
    Transform point_GermanPath;//ドイツ軍通過地点基地のトランスフォーム
    Vector3 landPosition;//自分が止まる場所
    Vector3 rndPos;//係数ちょい盛り
    float distanceFront;//距離センサー
    float distanceBehind;//距離センサー
    float distanceLeft;//距離センサー
    float distanceRight;//距離センサー
    RaycastHit hitLand;//地形抽出センサー
    RaycastHit hitFront;//前方検知センサー
    RaycastHit hitBehind;//後方検知センサー
    RaycastHit hitLeft;//左検知センサー
    RaycastHit hitRight;//右検知センサー
    RaycastHit hitForward;//自分が向く方向の検知センサー
    /// <summary>
    /// Set to 1 by FindMyTargetInFireRange and back to 0 by GetMyTargetPosition when the stored
    /// target dies; it chooses between the combat branch and the search-and-move branch of
    /// OperationOn.
    /// </summary>
    int signal_HaveTarget;//ターゲットがあるかのシグナル
    float distance_Closed;//ターゲットに対して、最短でどれくらい近づくか
    float angle_Closed;//ターゲットに対して、最短でどれくらいの角度から近づくか
    int signal_TacticalMovements;//戦術行動の有無
    float timeTacticOn;//戦術行動の有無がオンになるまでの計測タイム
    float waitTacticOn;//戦術行動オンになるまでの待機時間
    float timeTacticOff;//戦術行動の有無がオフになるまでの計測タイム
    float waitTacticOff;//戦術行動オフになるまでの待機時間
    /// <summary>
    /// Compared against straight-line distance to each opposing unit's transform; Init_Variables
    /// assigns the same 1750 again for vehicle types 0 and 1, and other types keep this default.
    /// </summary>
    int fireRange = 1750;//自身の交戦距離
    Vector3 myTarget;//自身が捕捉したターゲット
    /// <summary>
    /// Revival sets this back to 1, so Death's counter and effect bookkeeping runs once per death
    /// rather than on every dead frame.
    /// </summary>
    int COT_Death = 1;//死亡判定時の一回のみの操作
    /// <summary>
    /// Cleared after the first revival, and nothing in this class sets it back to 1, so a unit
    /// revives at most once.
    /// </summary>
    int COT_Revival = 1;//生返り判定時の一回のみの操作

    //初期化処理
    void Awake()
    {
        // The manager is found by object name, so a scene object with exactly that name and
        // component must exist before any unit wakes.
        opsManager = GameObject.Find("OperationManager_FFE").GetComponent<OperationManager_FFE>();

        // The engine loop starts silent; Update sets its volume by vehicle type while alive and
        // back to 0 while dead.
        source_SoundEngine = GetComponent<AudioSource>();
        source_SoundEngine.clip = clip_SoundEngine;
        source_SoundEngine.volume = 0;
        source_SoundEngine.loop = true;
        source_SoundEngine.Play();

        // The returned slot becomes `id`, the index into every per-side array and into myTargetID.
        // Both the running total and the initial count go up; the manager compares the two to
        // decide when to offer reinforcements.
        if (signal_IsEnemy == 0)
        {
            id = opsManager.UnregisteredNumber_US();//IDの登録if文使うなら注意してね（忘れそうだから）

            opsManager.unitOn_US[id] = 1;
            opsManager.isLive_US[id] = 1;
            opsManager.unitType_US[id] = unit_Type;
            opsManager.unitTransform_US[id] = this.transform;

            if (affiliatedGroup == 1)
            {
                opsManager.total_1stInfantryNum += 1;
                opsManager.init_1stInfantryNum += 1;
            }
            if (affiliatedGroup == 2)
            {
                opsManager.total_2ndInfantryNum += 1;
                opsManager.init_2ndInfantryNum += 1;
            }
            if (affiliatedGroup == 3)
            {
                opsManager.total_3rdTankNum += 1;
                opsManager.init_3rdTankNum += 1;
            }
            point_USBase = GameObject.Find("point_USBase").GetComponent<Transform>();
        }
        else
        {
            id = opsManager.UnregisteredNumber_German();//IDの登録if文使うなら注意してね（忘れそうだから）

            opsManager.unitOn_German[id] = 1;
            opsManager.isLive_German[id] = 1;
            opsManager.unitType_German[id] = unit_Type;
            opsManager.unitTransform_German[id] = this.transform;
            // The base is only used as the respawn point in Revival; the path point is the
            // movement goal for enemy units without a target.
            point_GermanBase = GameObject.Find("point_GermanBase").GetComponent<Transform>();
            point_GermanPath = GameObject.Find("point_GermanPath").GetComponent<Transform>();
            opsManager.init_EnemyNum += 1;
            opsManager.total_EnemyNum += 1;
        }


        // Runs before the scatter below so rndPos and the timers are set before the first Update.
        Init_Variables();

        // Only movable light and heavy tanks with the scatter flag at 0 are shifted. The integer
        // overload of Random.Range excludes its upper bound, so x moves by -200..199 and z by
        // -50..49.
        if (signal_HoldThePosition == 0)
        {
            if (vehicle_Type == 1 || vehicle_Type == 2)
            {
                if (signal_NotRandomPosition == 0)
                {
                    this.transform.position = this.transform.position
                                              + new Vector3(UnityEngine.Random.Range(-200, 200), 0,
                                                  UnityEngine.Random.Range(-50, 50));

                }

            }
        }
    }
    //変数の初期化
    void Init_Variables()
    {
        if (vehicle_Type == 0)
        {
            fireRange = 1750;
        }

        if (vehicle_Type == 1)
        {
            fireRange = 1750;
        }



        // distance_Closed is the arrival radius of 5 to 10 units used before calling MoveToTarget;
        // angle_Closed is the 30-degree cone inside which MoveToTarget drives straight without
        // turning.
        distance_Closed = UnityEngine.Random.Range(5f, 10f);
        angle_Closed = 30;

        // Adds a per-unit offset of up to ±250 on x and z to every rally point, so members of one
        // group spread out instead of converging on a single spot.
        rndPos = rndPos + new Vector3(UnityEngine.Random.Range(-250.0f, 250.0f), 0, UnityEngine.Random.Range(-250.0f, 250.0f));

        // The tactical cycle waits 3 to 7 seconds before advancing on the target and then advances
        // for 11 to 17 seconds; see CombatTactic_Manager.
        waitTacticOn = UnityEngine.Random.Range(3f, 7f);
        waitTacticOff = UnityEngine.Random.Range(11f, 17f);
    }

    //自身を地面に付着させる処理
    void AttachToLand()
    {
        // Casts down from 550 units above a point 2 units behind the unit, up to 3500 units, and
        // eases the height toward the hit on land at 5×deltaTime per frame, so height follows the
        // ground smoothly instead of snapping to it.
        if (Physics.Raycast(transform.TransformPoint(Vector3.forward * -2 + Vector3.up * 550), this.transform.up * -1,
                out hitLand, 3500))
        {
            if (hitLand.collider.gameObject.CompareTag("Land"))
            {
                landPosition.x = this.transform.position.x;
                landPosition.y = hitLand.point.y;
                landPosition.z = this.transform.position.z;
                this.transform.position = Vector3.Lerp(transform.position, landPosition, Time.deltaTime * 5);
            }
        }
        // Defensive positions (type 3) skip tilting and obstacle avoidance. The four probes sit 9
        // units front, back, left and right, and all four must hit objects tagged Land before any
        // distance is updated; otherwise the previous frame's distances are reused.
        if (vehicle_Type != 3)
        {
            if (Physics.Raycast(transform.TransformPoint(Vector3.forward * 9 + Vector3.up * 550), this.transform.up * -1,
                    out hitFront, 2000))
            {
                if (Physics.Raycast(
                        transform.TransformPoint(Vector3.forward * -9 + Vector3.up * 550), this.transform.up * -1,
                        out hitBehind, 2000))
                {
                    if (Physics.Raycast(
                            transform.TransformPoint(Vector3.right * -9 + Vector3.up * 550), this.transform.up * -1,
                            out hitLeft, 2000))
                    {
                        if (Physics.Raycast(
                                transform.TransformPoint(Vector3.right * 9 + Vector3.up * 550), this.transform.up * -1,
                                out hitRight, 2000))
                        {
                            if (hitFront.collider.gameObject.CompareTag("Land"))
                            {
                                if (hitBehind.collider.gameObject.CompareTag("Land"))
                                {
                                    if (hitLeft.collider.gameObject.CompareTag("Land"))
                                    {
                                        if (hitRight.collider.gameObject.CompareTag("Land"))
                                        {
                                            // A longer distance means the ground under that probe
                                            // is lower. Front and back are measured from points 5
                                            // units out, left and right from the 9-unit probe
                                            // points.
                                            distanceFront = Vector3.Distance(
                                                transform.TransformPoint(Vector3.forward * 5 + Vector3.up * 550),
                                                hitFront.point);
                                            distanceBehind = Vector3.Distance(
                                                transform.TransformPoint(Vector3.forward * -5 + Vector3.up * 550),
                                                hitBehind.point);
                                            distanceLeft = Vector3.Distance(
                                                transform.TransformPoint(Vector3.right * -9 + Vector3.up * 550),
                                                hitLeft.point);
                                            distanceRight = Vector3.Distance(
                                                transform.TransformPoint(Vector3.right * 9 + Vector3.up * 550),
                                                hitRight.point);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Pitch and roll change by deltaTime degrees, about 1 degree per second, toward the
            // side with lower ground. When the distances are equal, no rotation happens.
            if (distanceFront < distanceBehind)
            {
                this.transform.Rotate(Time.deltaTime * -1, 0, 0);
            }

            if (distanceFront > distanceBehind)
            {
                this.transform.Rotate(Time.deltaTime, 0, 0);
            }

            if (distanceLeft < distanceRight)
            {
                this.transform.Rotate(0, 0, Time.deltaTime * -1);
            }

            if (distanceLeft > distanceRight)
            {
                this.transform.Rotate(0, 0, Time.deltaTime);
            }

            // An object tagged Armor within 10 units ahead makes the unit yaw left at 5 degrees
            // per second until the ray clears.
            if (Physics.Raycast(transform.TransformPoint(Vector3.forward * 3), this.transform.forward, out hitForward, 10))
            {
                if (hitForward.collider.gameObject.CompareTag("Armor"))
                {
                    this.transform.Rotate(0, Time.deltaTime * -5, 0);
                }
            }
        }
    }

    //レーダー上を作動させる処理
    void OperationOn()
    {
        // With a target, the position is refreshed and the unit advances only during the "on" part
        // of the tactic cycle; units holding their position track the target but never move toward
        // it.
        if (signal_HaveTarget == 1)
        {
            GetMyTargetPosition();
            if (signal_HoldThePosition == 0)
            {
                CombatTactic_Manager();
            }

            if (signal_TacticalMovements == 1 && signal_HoldThePosition == 0)
            {
                TacticalMovements();
            }
        }
        else
        {
            // A target found here does not stop the movement below in the same frame; the switch
            // to combat takes effect on the next Update.
            FindMyTargetInFireRange();
            if (signal_IsEnemy == 0 && signal_HoldThePosition == 0)
            {
                if (affiliatedGroup == 1)
                {
                    if (opsManager.signal_1stInfantryAllocated == 1)
                    {
                        // US groups 1–3 only move once the manager flags their rally point as
                        // allocated, and they stop within distance_Closed of that point plus
                        // rndPos. Units in group 0 stay where they are.
                        if (Vector3.Distance(transform.position,
                                opsManager.selected1stInfantryPosition + rndPos) > distance_Closed)
                        {
                            MoveToTarget(opsManager.selected1stInfantryPosition + rndPos, 0.035f);
                        }
                    }
                }

                if (affiliatedGroup == 2)
                {
                    if (opsManager.signal_2ndInfantryAllocated == 1)
                    {
                        if (Vector3.Distance(transform.position,
                                opsManager.selected2ndInfantryPosition + rndPos) > distance_Closed)
                        {
                            MoveToTarget(opsManager.selected2ndInfantryPosition + rndPos, 0.035f);
                        }
                    }
                }

                if (affiliatedGroup == 3)
                {
                    if (opsManager.signal_3rdTankAllocated == 1)
                    {
                        if (Vector3.Distance(transform.position,
                                opsManager.selected3rdTankPosition + rndPos) > distance_Closed)
                        {
                            MoveToTarget(opsManager.selected3rdTankPosition + rndPos, 0.035f);
                        }
                    }
                }
            }

            if (signal_IsEnemy == 1 && signal_HoldThePosition == 0)
            {
                // Enemy units head for the path point plus their own offset whether or not
                // anything has been allocated.
                if (Vector3.Distance(transform.position,
                        point_GermanPath.position + rndPos) > distance_Closed)
                {
                    MoveToTarget(point_GermanPath.position + rndPos, 0.035f);
                }
            }
        }
    }


    //指定した座標に向かって前進する処理
    void MoveToTarget(Vector3 target, float velocityToTarget)
    {
        // The target's height is replaced with the unit's own height, so the angle and distance
        // checks use only the horizontal plane.
        Vector3 targetPosition;
        targetPosition = new Vector3();
        targetPosition.x = target.x;
        targetPosition.y = this.transform.position.y;
        targetPosition.z = target.z;

        // Inside the 30-degree cone and farther than 70 units, the unit moves straight ahead. The
        // lerp fraction is deltaTime×velocity toward a point 150 units ahead, so the step is
        // 150×velocity per second; at 0.035 that is 5.25 units per second.
        if (Vector3.Angle((targetPosition - transform.position), transform.forward) < angle_Closed
            && Vector3.Distance(transform.position, targetPosition) > 70)
        {
            transform.position = Vector3.Lerp(transform.position, transform.TransformPoint(Vector3.forward * 150),
                Time.deltaTime * velocityToTarget);
        }
        else
        {
            // Picks the turn direction by checking which of two points 10 units left and right
            // lies nearer the unflattened target, then turns 50 degrees per second toward it.
            if (Vector3.Distance(transform.TransformPoint(Vector3.right * -10), target) <
                Vector3.Distance(transform.TransformPoint(Vector3.right * 10), target))
            {
                transform.Rotate(0, Time.deltaTime * -50, 0);
            }

            if (Vector3.Distance(transform.TransformPoint(Vector3.right * -10), target) >
                Vector3.Distance(transform.TransformPoint(Vector3.right * 10), target))
            {
                transform.Rotate(0, Time.deltaTime * 50, 0);
            }

            // The unit keeps moving forward while turning, so it arcs toward the target. Within 70
            // units this branch always runs, so close approaches are curved.
            transform.position = Vector3.Lerp(transform.position, transform.TransformPoint(Vector3.forward * 150),
                Time.deltaTime * velocityToTarget);
        }
    }

    //戦闘中の戦術マネージャー
    void CombatTactic_Manager()
    {
        // Toggles signal_TacticalMovements: it stays off for waitTacticOn seconds, then on for
        // waitTacticOff seconds, then repeats, resetting each timer when it fires.
        if (signal_TacticalMovements == 0)
        {
            timeTacticOn += Time.deltaTime;
            if (timeTacticOn > waitTacticOn)
            {
                signal_TacticalMovements = 1;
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

    void TacticalMovements()
    {
        // Infantry (type 0) never advance during the cycle. A light tank moves at 0.05 (7.5 units
        // per second) and a heavy tank at 0.015 (2.25 units per second) by MoveToTarget's formula.
        if (vehicle_Type == 0)
        {
        }

        if (vehicle_Type == 1)
        {
            MoveToTarget(myTarget, 0.05f);
        }

        if (vehicle_Type == 2)
        {
            MoveToTarget(myTarget, 0.015f);
        }
    }

    //交戦距離内にターゲットを捕捉する
    void FindMyTargetInFireRange()
    {
        if (signal_IsEnemy == 0)
        {
            // The scan starts at a random index in [1, Length), so slot 0 and the slots below the
            // start are skipped. There is no break, so the highest in-range index wins; starting
            // at 40 with live enemies in range at 45 and 120, the target is 120.
            for (int i = UnityEngine.Random.Range(1, opsManager.unitOn_German.Length); i < opsManager.unitOn_German.Length; i++)
            {
                if (opsManager.unitOn_German[i] == 1)
                {
                    if (opsManager.isLive_German[i] == 1)
                    {
                        if (Vector3.Distance(transform.position, opsManager.unitTransform_German[i].position) <
                            fireRange)
                        {
                            signal_HaveTarget = 1;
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
                        if (Vector3.Distance(transform.position, opsManager.unitTransform_US[i].position) <
                            fireRange)
                        {
                            signal_HaveTarget = 1;
                            opsManager.myTargetID_German[id] = i;
                        }
                    }
                }
            }

        }
    }

    //ターゲットの座標を獲得する
    void GetMyTargetPosition()
    {
        if (signal_IsEnemy == 0)
        {
            // If the stored target is dead, the flag is cleared and the next frame searches again.
            // The unit heads for the last position stored in myTarget only while the target lives.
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

    //死亡処理
    void Death()
    {
        // Marks the unit dead in the manager, lowers the matching living-count (group totals for
        // US, the enemy total otherwise) and spawns the burning effect at the unit's pose.
        if (COT_Death == 1)
        {
            if (signal_IsEnemy == 0)
            {
                opsManager.isLive_US[id] = 0;
                if (affiliatedGroup == 1)
                {
                    opsManager.total_1stInfantryNum -= 1;
                }
                if (affiliatedGroup == 2)
                {
                    opsManager.total_2ndInfantryNum -= 1;
                }
                if (affiliatedGroup == 3)
                {
                    opsManager.total_3rdTankNum -= 1;
                }
            }
            else
            {
                opsManager.isLive_German[id] = 0;
                opsManager.total_EnemyNum -= 1;
            }
            signal_IsLive = 0;
            Instantiate(burningEffect, this.transform.position, this.transform.rotation);
            COT_Death = 0;
        }
    }

    void HP_Manager()
    {
        // Both sides get the same handling: once HP reaches 0 or below, the unit is flagged dead,
        // and Update runs Death on the following frame.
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
    /// Brings the unit back at its side's base, scattered by -50..49 on x and -25..24 on z, with
    /// 100 HP, and re-arms Death. Target and tactic state are cleared so it starts out searching.
    /// Only the running totals go back up; initial counts are untouched.
    /// </summary>
    void Revival(int isEnemy)
    {
        if (isEnemy == 0)
        {
            if (signal_IsLive == 0)
            {
                opsManager.isLive_US[id] = 1;
                signal_IsLive = 1;
                hitpoint = 100;
                this.transform.position = point_USBase.position;
                this.transform.position = this.transform.position
                                          + new Vector3(UnityEngine.Random.Range(-50, 50), 0,
                                              UnityEngine.Random.Range(-25, 25));
                COT_Death = 1;
                if (affiliatedGroup == 1)
                {
                    opsManager.total_1stInfantryNum += 1;
                }
                if (affiliatedGroup == 2)
                {
                    opsManager.total_2ndInfantryNum += 1;
                }
                if (affiliatedGroup == 3)
                {
                    opsManager.total_3rdTankNum += 1;
                }
                signal_HaveTarget = 0;
                signal_TacticalMovements = 0;

            }
        }
        else if (isEnemy == 1)
        {
            if (signal_IsLive == 0)
            {
                opsManager.isLive_German[id] = 1;
                signal_IsLive = 1;
                hitpoint = 100;
                this.transform.position = point_GermanBase.position;
                this.transform.position = this.transform.position
                                          + new Vector3(UnityEngine.Random.Range(-50, 50), 0,
                                              UnityEngine.Random.Range(-25, 25));
                COT_Death = 1;
                signal_HaveTarget = 0;
                signal_TacticalMovements = 0;
                opsManager.total_EnemyNum += 1;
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
                    // Each bullet removes 1 or 2 HP (the integer Range excludes 3), so a full 100
                    // HP unit survives at least 50 hits.
                    hitpoint = hitpoint - UnityEngine.Random.Range(1, 3);
                }
            }
        }

        if (other.gameObject.CompareTag("Bomb") || other.gameObject.CompareTag("BombZone"))
        {
            if (signal_IsLive == 1)
            {
                if (hitpoint > 0)
                {
                    // A bomb removes 80 to 99 HP, so any two bomb hits destroy a full-health unit,
                    // while one leaves between 1 and 20 HP.
                    hitpoint = hitpoint - UnityEngine.Random.Range(80, 100);
                }
            }
        }

        if (other.gameObject.CompareTag("DeathZone"))
        {
            if (signal_IsLive == 1)
            {
                if (hitpoint > 0)
                {
                    // Fixed 5 HP per entry, so 20 separate entries destroy a full-health unit.
                    hitpoint = hitpoint - 5;
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // While alive, the order is movement and targeting, then the HP check, then ground
        // following. A unit whose HP drops this frame still moves once more before Death runs next
        // frame.
        if (signal_IsLive == 1)
        {
            OperationOn();
            HP_Manager();
            AttachToLand();
            if (vehicle_Type == 0)
            {
                source_SoundEngine.volume = 0.02f;
            }

            if (vehicle_Type == 1)
            {
                source_SoundEngine.volume = 0.02f;
            }

            if (vehicle_Type == 2)
            {
                source_SoundEngine.volume = 0.035f;
            }
        }
        else
        {
            // Death's own counter keeps it to one run per death while this branch repeats every
            // dead frame.
            Death();
            if (signal_IsEnemy == 0)
            {
                if (signal_HoldThePosition == 0)
                {
                    if (COT_Revival == 1)
                    {
                        // A dead US unit that is not holding position revives only while the
                        // manager's reinforcement signal is 1 and the limit flag is still 0, a
                        // window the manager closes after its timer expires.
                        if (opsManager.signal_Reinforcement == 1)
                        {
                            if (opsManager.signal_LimitedReinforcement == 0)
                            {
                                Revival(0);
                                COT_Revival = 0;
                            }
                        }
                    }
                }

            }
            else if (signal_IsEnemy == 1)
            {
                if (signal_HoldThePosition == 0)
                {
                    // Of the enemy units, only movable light and heavy tanks revive, and only
                    // while the manager's enemy reinforcement window is open.
                    if (vehicle_Type == 1 || vehicle_Type == 2)
                    {
                        if (COT_Revival == 1)
                        {
                            if (opsManager.signal_EnemyReinforcement == 1)
                            {
                                if (opsManager.signal_LimitedEnemyReinforcement == 0)
                                {
                                    Revival(1);
                                    COT_Revival = 0;
                                }
                            }
                        }
                    }
                }

            }

            source_SoundEngine.volume = 0;
        }

        // Delete zeroes the HP of every US-side unit at once, alive or not; HP_Manager turns that
        // into death on live units.
        if (Input.GetKeyDown(KeyCode.Delete))
        {
            if (signal_IsEnemy == 0)
            {
                hitpoint = 0;
            }
        }


    }
}
