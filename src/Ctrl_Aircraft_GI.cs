/*
 * Drives one scripted aircraft through a search, attack and exit cycle on each physics step. Start
 * raises it 32 units, sets its speed and firing interval, and counts friendly planes in the
 * mission manager. FixedUpdate chooses the phase from two flags. With no target it casts forward
 * rays. With a target it fires volleys until a per-type shot budget is spent. Once finished it
 * climbs until it is 90 units above its start and is then destroyed; until it touches land it
 * keeps flying forward and pulling up away from terrain.
 */
using UnityEngine;

public class Ctrl_Aircraft_GI : MonoBehaviour
{
    public int aircraftType;
    public bool isEnemy;
    public bool isAircraftHunter;
    public bool isCAS;

    float moveVelocity;
    float detectionRange = 3000f;
    Vector3 targetPosition;
    Vector3 originPosition;

    public GameObject explosion;
    public GameObject bullet;
    public GameObject bomb;
    public GameObject rocket;
    public Transform point_GunL;
    public Transform point_GunR;
    public Transform point_Detect;

    MissionPlayManager_GI missionPlayManager;
    bool missionFinished;
    bool haveMyTarget;
    RaycastHit hitForward;
    int attackCount;
    float timeAttack;
    float waitAttack;
    bool COT_NeverLookAt;
    bool isExploded;

    void Start()
    {
        missionPlayManager = GameObject.Find("MissionPlayManager_GI").GetComponent<MissionPlayManager_GI>();

        // originPosition is read after this offset, so the exit climb is measured from the raised
        // spawn height.
        transform.position += new Vector3(0, 32, 0);
        if (!isCAS)
        {
            // The value scales the lerp in FlyToTarget: regular planes get a random 0.25 to 0.5,
            // CAS planes a fixed, faster 0.85.
            moveVelocity = Random.Range(0.25f, 0.5f);
        }
        else
        {
            moveVelocity = 0.85f;
        }

        if (!isAircraftHunter)
        {
            waitAttack = 0.2f;
        }
        else
        {
            waitAttack = 0.05f;
        }

        if (!isEnemy)
        {
            missionPlayManager.num_Commitment += 1;
            missionPlayManager.num_FlightsNumber += 1;
        }

        originPosition = transform.position;
        // A hard lifetime cap, so a plane that never finds a target or never climbs out is still
        // removed.
        Destroy(gameObject, 55f);
    }

    void DetectLand()
    {
        // Looks 20 units ahead; while land is that close the plane pitches nose up at 160 degrees
        // per second, after any attack steering in the same step.
        if (Physics.Raycast(point_Detect.position, point_Detect.forward, out hitForward, 20f) && hitForward.collider.gameObject.tag == "Land" )
        {
            transform.Rotate(Time.deltaTime * -160f, 0f, 0f);
        }
    }

    void DetectEnemy()
    {
        if (!isAircraftHunter)
        {
            if (!isEnemy)
            {
                if (Physics.Raycast(point_Detect.position, point_Detect.forward, out hitForward, detectionRange) && hitForward.collider.gameObject.tag == "Enemy")
                {
                    haveMyTarget = true;
                    targetPosition = hitForward.point;
                }
            }
            else
            {
                if (Physics.Raycast(point_Detect.position, point_Detect.forward, out hitForward, detectionRange) && hitForward.collider.gameObject.tag == "OurForces")
                {
                    haveMyTarget = true;
                    targetPosition = hitForward.point;
                }
            }

            // This runs after the side check for both sides, so a CAS-tagged hit becomes a target
            // for either side and replaces a point found just above.
            if (Physics.Raycast(point_Detect.position, point_Detect.forward, out hitForward, detectionRange) && hitForward.collider.gameObject.tag == "CAS")
            {
                haveMyTarget = true;
                targetPosition = hitForward.point;
            }
        }
        else
        {
            if (Physics.Raycast(point_Detect.position, point_Detect.forward, out hitForward, detectionRange) && hitForward.collider.gameObject.tag == "EnemyAircraft")
            {
                haveMyTarget = true;
                targetPosition = hitForward.point;
                transform.LookAt(targetPosition);
            }
        }
    }

    void AttackTarget()
    {
        // Only planes that are neither type 1 nor hunters steer here; type 1 drops its bombs along
        // its current heading.
        if (!COT_NeverLookAt)
        {
            if (aircraftType != 1)
            {
                if (!isAircraftHunter)
                {
                    // Beyond 25 units the plane re-aims every step and nudges its pitch one degree
                    // toward whichever of its local up or down points is nearer the target. Inside
                    // 25 units the latch stops all steering, so the plane holds its heading over
                    // the target instead of turning back toward it.
                    if (Vector3.Distance(transform.position, targetPosition) > 25f)
                    {
                        transform.LookAt(targetPosition);

                        if (Vector3.Distance(transform.TransformPoint(Vector3.up), targetPosition) > Vector3.Distance(transform.TransformPoint(Vector3.down), targetPosition))
                        {
                            transform.Rotate(1f, 0f, 0f);
                        }
                        if (Vector3.Distance(transform.TransformPoint(Vector3.up), targetPosition) < Vector3.Distance(transform.TransformPoint(Vector3.down), targetPosition))
                        {
                            transform.Rotate(-1f, 0f, 0f);
                        }
                    }
                    else
                    {
                        COT_NeverLookAt = true;
                    }
                }
            }
        }

        timeAttack += Time.deltaTime;

        // One volley fires each time the accumulated time passes waitAttack; the timer resets to
        // zero and drops any remainder.
        if (timeAttack > waitAttack)
        {
            timeAttack = 0f;

            if (aircraftType == 0)
            {
                Instantiate(bullet, point_GunL.position, point_GunL.rotation);
                Instantiate(bullet, point_GunR.position, point_GunR.rotation);
                Instantiate(bullet, point_GunL.position, point_GunL.rotation);
                Instantiate(bullet, point_GunR.position, point_GunR.rotation);
            }

            if (aircraftType == 1)
            {
                Instantiate(bomb, point_GunL.position, point_GunL.rotation);
            }

            if (aircraftType == 2)
            {
                Instantiate(bomb, point_GunR.position, point_GunR.rotation);
                Instantiate(bullet, point_GunL.position, point_GunL.rotation);
                Instantiate(bullet, point_GunR.position, point_GunR.rotation);
            }

            if (aircraftType == 3)
            {
                Instantiate(rocket, point_GunL.position, point_GunL.rotation);
                Instantiate(bullet, point_GunR.position, point_GunR.rotation);
                if (isCAS)
                {
                    Instantiate(rocket, point_GunL.position, point_GunL.rotation);
                    Instantiate(bullet, point_GunR.position, point_GunR.rotation);
                    Instantiate(rocket, point_GunL.position, point_GunL.rotation);
                    Instantiate(bullet, point_GunR.position, point_GunR.rotation);
                }
            }

            // Each volley adds 2, whatever its size. With the limits below, type 0 stops after 7
            // volleys (14 > 12), type 1 after 5 (10 > 8), type 2 after 3 (6 > 5) and type 3 after
            // 2 (4 > 3).
            attackCount += 2;
        }

        if (aircraftType == 0)
        {
            if (attackCount > 12)
            {
                missionFinished = true;
            }
        }
        if (aircraftType == 1)
        {
            if (attackCount > 8)
            {
                missionFinished = true;
            }
        }
        if (aircraftType == 2)
        {
            if (attackCount > 5)
            {
                missionFinished = true;
            }
        }

        if (aircraftType == 3)
        {
            if (attackCount > 3)
            {
                missionFinished = true;
            }
        }
    }

    void FlyToTarget()
    {
        // The plane lerps toward a point 150 units ahead in local space, so each step moves 150 ×
        // deltaTime × moveVelocity; with a 0.02 s step and a velocity of 0.5 that is 1.5 units.
        transform.position = Vector3.Lerp(transform.position, transform.TransformPoint(Vector3.forward * 150f), Time.deltaTime * moveVelocity);
    }

    void Dismiss()
    {
        if (!isExploded)
        {
            // Pitches the nose up at 12 degrees per second while forward motion continues, so the
            // plane climbs until the height check destroys it.
            transform.Rotate(Time.deltaTime * -12f, 0f, 0f);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // Only the first land contact spawns an explosion. isExploded then stops all movement, and
        // the wreck stays until the 55-second destroy.
        if (other.gameObject.tag == "Land")
        {
            if (!isExploded)
            {
                isExploded = true;

                Instantiate(explosion, transform.position, transform.rotation);
            }
        }

        if (isEnemy)
        {
            // Setting haveMyTarget as well sends FixedUpdate straight to the exit branch, even if
            // no target was ever detected.
            if (other.gameObject.tag == "OurForces")
            {
                if (!missionFinished)
                {
                    missionFinished = true;
                    haveMyTarget = true;
                }
            }
        }
    }

    void FixedUpdate()
    {
        if (!haveMyTarget)
        {
            DetectEnemy();
        }
        else
        {
            if (!missionFinished)
            {
                AttackTarget();
            }
            else
            {
                Dismiss();

                if (transform.position.y > originPosition.y + 90)
                {
                    Destroy(gameObject);
                }
            }
        }

        // Movement runs in every phase until the plane explodes.
        if (!isExploded)
        {
            DetectLand();
            FlyToTarget();
        }
    }
}
