/*
 * Controls a gun turret that either rides a vehicle or stands alone. On a vehicle, it copies side,
 * id, unit type and live flag from the parent Ctrl_Vehicle_FFE, so it shares the vehicle's manager
 * slot. A standalone turret registers its own slot. While live, it scans the other side's arrays
 * for a target within fireRange, yaws the whole turret toward it, pitches axis_Gun once nearly
 * aligned, fires one shell after waitGunFire and then rescans.
 */
using System;
using UnityEngine;

public class Ctrl_Turret_FFE : MonoBehaviour
{
    /// <summary>
    /// 1 means the turret takes its identity and live state from the parent vehicle; 0 means it
    /// registers itself.
    /// </summary>
    public int signal_IsOnVehicle;

    int id;

    /// <summary>
    /// Set only from the vehicle, so a standalone turret keeps 0 and registers and targets as the
    /// US side.
    /// </summary>
    int signal_IsEnemy;

    int signal_IsLive = 1;

    int unit_Type;

    /// <summary>
    /// Set in Init_Variables only for unit types 1 to 3; any other type keeps 0, which no distance
    /// is below, so that turret never finds a target.
    /// </summary>
    int fireRange;

    public GameObject bullet;

    public Transform point_Muzzle_Gun;

    public GameObject muzzleFlash_Gun;

    public GameObject axis_Gun;

    public int signal_IsAngleLimited;

    OperationManager_FFE opsManager;

    Ctrl_Vehicle_FFE vehicle;

    int signal_HaveTarget;

    Vector3 myTarget = Vector3.zero;

    int signal_Gunfire;

    float timeGunFire;

    float waitGunFire;

    int COT_Death = 1;

    private void Awake()
    {
        opsManager = GameObject.Find("OperationManager_FFE").GetComponent<OperationManager_FFE>();

        if (signal_IsOnVehicle == 1)   //Combat Vehicle
        {
            vehicle = gameObject.GetComponentInParent<Ctrl_Vehicle_FFE>();

            // The turret writes its targets into myTargetID under the vehicle's id, sharing that
            // entry with the vehicle.
            signal_IsEnemy = vehicle.signal_IsEnemy;

            id = vehicle.id;

            signal_IsLive = vehicle.signal_IsLive;
        }
        else
        {
            if (signal_IsEnemy == 0)
            {
                id = opsManager.UnregisteredNumber_US();

                opsManager.unitOn_US[id] = 1;
                opsManager.isLive_US[id] = 1;
                opsManager.unitType_US[id] = unit_Type;
                opsManager.unitTransform_US[id] = transform;
            }
            else
            {
                id = opsManager.UnregisteredNumber_German();

                opsManager.unitOn_German[id] = 1;
                opsManager.isLive_German[id] = 1;
                opsManager.unitType_German[id] = unit_Type;
                opsManager.unitTransform_German[id] = transform;
            }
        }

        // unit_Type must be copied before Init_Variables runs, because it picks range and reload
        // from it.
        if (vehicle != null)
        {
            unit_Type = vehicle.unit_Type;
        }

        muzzleFlash_Gun.SetActive(false);

        Init_Variables();
    }

    private void Init_Variables()
    {
        // Range grows with type (2150, 2550, 3450) and the reload differs by type (5.5, 1.5 and
        // 12.5 seconds).
        if (unit_Type == 1)
        {
            fireRange = 2150;
            waitGunFire = 5.5f;
        }
        if (unit_Type == 2)
        {
            fireRange = 2550;
            waitGunFire = 1.5f;
        }
        if (unit_Type == 3)
        {
            fireRange = 3450;
            waitGunFire = 12.5f;
        }
    }

    private void OperationOn()
    {
        if (signal_HaveTarget == 1)
        {
            GetMyTargetPosition();

            AimToMyTarget();

            AttackMyTargetByGun();
        }
        else
        {
            FindMyTargetInFireRange();

            signal_Gunfire = 0;

            muzzleFlash_Gun.SetActive(false);

            axis_Gun.transform.LookAt(transform.TransformPoint(Vector3.forward*150));
        }
    }

    private void FindMyTargetInFireRange()
    {
        if (signal_IsEnemy == 0)
        {
            // The scan starts at a random index and skips slot 0; the last in-range live unit
            // found becomes the target.
            for (int i = UnityEngine.Random.Range(1, opsManager.unitOn_German.Length); i < opsManager.unitOn_German.Length; i++)
            {
                if (opsManager.unitOn_German[i] == 1)
                {
                    if (opsManager.isLive_German[i] == 1)
                    {
                        if (Vector3.Distance(transform.position, opsManager.unitTransform_German[i].position) < fireRange)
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

    private void AimToMyTarget()
    {
        // Yaws at 35 degrees a second toward whichever side point, 10 units right or left, is
        // nearer the target; equal distances leave it still.
        if (Vector3.Distance(myTarget, transform.TransformPoint(Vector3.right * 10)) > Vector3.Distance(myTarget, transform.TransformPoint(Vector3.right * -10)))
        {
            transform.Rotate(0, Time.deltaTime * -35, 0);
        }

        if (Vector3.Distance(myTarget, transform.TransformPoint(Vector3.right * 10)) < Vector3.Distance(myTarget, transform.TransformPoint(Vector3.right * -10)))
        {
            transform.Rotate(0, Time.deltaTime * 35, 0);
        }

        // Pitches the gun only when within 15 degrees, so axis_Gun keeps its forward pose while
        // the turret swings.
        if (Vector3.Angle((myTarget - transform.position), transform.forward) < 15)
        {
            axis_Gun.transform.LookAt(myTarget + Vector3.up * 2);
        }
    }

    private void AttackMyTargetByGun()
    {
        // Fires only when the gun axis is within 2 degrees of the target. Once set, signal_Gunfire
        // stays 1 until OperationOn loses the target.
        if (Vector3.Angle(myTarget - axis_Gun.transform.position, axis_Gun.transform.forward) < 2f)
        {
            signal_Gunfire = 1;
        }

        if (signal_Gunfire == 1)
        {
            GunFire();
        }
    }

    private void GunFire()
    {
        timeGunFire += Time.deltaTime;

        if (timeGunFire > waitGunFire)
        {
            muzzleFlash_Gun.SetActive(true);

            Instantiate(bullet, point_Muzzle_Gun.position, point_Muzzle_Gun.rotation);

            // Each shell drops the target, so every shot is followed by a fresh scan that may pick
            // a different unit.
            signal_HaveTarget = 0;

            timeGunFire = 0;
        }
        else
        {
            muzzleFlash_Gun.SetActive(false);
        }
    }

    private void Death()
    {
        if (COT_Death == 1)
        {
            muzzleFlash_Gun.SetActive(false);

            COT_Death = 0;
        }
    }

    void Update()
    {
        if (signal_IsLive == 1)
        {
            COT_Death = 1;
            OperationOn();

            if (signal_IsOnVehicle == 1)
            {
                // The live flag is only read from the vehicle; the turret takes no damage of its
                // own.
                signal_IsLive = vehicle.signal_IsLive;
            }
        }
        else
        {
            Death();

            if (signal_IsEnemy == 0)
            {
                // A dead turret comes back only when the manager allows reinforcement and the
                // vehicle itself is live again.
                if (opsManager.signal_Reinforcement == 1 && opsManager.signal_LimitedReinforcement == 0)
                {
                    signal_IsLive = vehicle.signal_IsLive;
                }
            }

            if (signal_IsEnemy == 1)
            {
                if (opsManager.signal_EnemyReinforcement == 1 && opsManager.signal_LimitedEnemyReinforcement == 0)
                {
                    signal_IsLive = vehicle.signal_IsLive;
                }
            }
        }
    }
}
