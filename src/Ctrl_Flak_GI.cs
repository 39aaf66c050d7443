/*
 * Runs a ground gun that settles onto the terrain, scans ahead for the opposing side and fires a
 * four-shell burst with barrel recoil before it searches again. Start randomises the fire
 * interval, detection range and hit points. While isLive is set, FixedUpdate runs
 * ground-following, target search, firing and the death check in that order. Trigger hits lower
 * the hit points; at zero the gun is marked dead, an enemy gun is scored, and the wreck sinks
 * until it is destroyed.
 */
using UnityEngine;

public class Ctrl_Flak_GI : MonoBehaviour
{
    public Transform point_Gun;
    public Transform point_Detect;
    public GameObject axis_Gun;
    public Transform point_GunORG;
    public Transform point_GunRetreat;
    public bool isLive;
    public bool isEnemy;
    int hitpoint;
    public GameObject HE;
    public GameObject explosionEffect;
    public GameObject burningEffect;
    public GameObject artillerySmoke;

    MissionPlayManager_GI missionPlayManager;

    float distanceFront;
    float distanceBehind;
    RaycastHit hitLand;
    RaycastHit hitFront;
    RaycastHit hitBehind;

    float detectionRange;
    RaycastHit hitForward;
    bool fireToEnemy;
    bool barrelAction;
    float timeFire;
    float waitFire;
    int countHE;
    public bool haveMyTarget;
    Vector3 landPosition;

    void Start()
    {
        missionPlayManager = GameObject.Find("MissionPlayManager_GI").GetComponent<MissionPlayManager_GI>();

        Init_Value();
    }

    void Init_Value()
    {
        // Shells come 2 to 4 seconds apart and the gun sees 1550 to 1750 units ahead; integer
        // Random.Range excludes its maximum, so hit points are 150 to 154.
        waitFire = Random.Range(2f, 4f);
        detectionRange = Random.Range(1550f, 1750f);
        hitpoint = Random.Range(150, 155);
    }

    void AttachToLand()
    {
        // Casts down from 2550 units above a point 2 units ahead and lerps only the height toward
        // the land hit, keeping x and z.
        if (Physics.Raycast(transform.TransformPoint(Vector3.forward * 2f + Vector3.up * 2550f), transform.up * -1f, out hitLand, 2700f) && hitLand.collider.gameObject.tag == "Land")
        {
            landPosition.x = transform.position.x;
            landPosition.y = hitLand.point.y;
            landPosition.z = transform.position.z;

            transform.position = Vector3.Lerp(transform.position, landPosition, Time.deltaTime * 15f);
        }

        // Two rays, from 550 units above points 2 units ahead and 2 units behind, compare the
        // distance to the ground. When the ground in front is closer the gun pitches at −1 degree
        // per second, when it is farther at +1, so the gun slowly tilts to follow the slope.
        if (Physics.Raycast(transform.TransformPoint(Vector3.forward * 2f + Vector3.up * 550f), transform.up * -1f, out hitFront, 700f) && Physics.Raycast(transform.TransformPoint(Vector3.forward * -2f + Vector3.up * 550f), transform.up * -1f, out hitBehind, 700f) && hitFront.collider.gameObject.tag == "Land" && hitBehind.collider.gameObject.tag == "Land")
        {
            distanceFront = Vector3.Distance(transform.TransformPoint(Vector3.forward * 2f + Vector3.up * 550f), hitFront.point);
            distanceBehind = Vector3.Distance(transform.TransformPoint(Vector3.forward * -2f + Vector3.up * 550f), hitBehind.point);

            if (distanceFront < distanceBehind)
            {
                transform.Rotate(Time.deltaTime * -1f, 0f, 0f);
            }
            if (distanceFront > distanceBehind)
            {
                transform.Rotate(Time.deltaTime * 1f, 0f, 0f);
            }
        }
    }

    void Operation()
    {
        if (!haveMyTarget)
        {
            DetectEnemy();
        }
        else
        {
            // Firing starts on the step after detection, because detection and this assignment sit
            // in separate branches.
            fireToEnemy = true;
        }
    }

    void DetectEnemy()
    {
        if (!isEnemy)
        {
            if (Physics.Raycast(point_Detect.position, point_Detect.forward, out hitForward, detectionRange) && hitForward.collider.gameObject.tag == "Enemy")
            {
                haveMyTarget = true;
            }
        }
        else
        {
            if (Physics.Raycast(point_Detect.position, point_Detect.forward, out hitForward, detectionRange) && hitForward.collider.gameObject.tag == "OurForces")
            {
                haveMyTarget = true;
            }
        }
    }

    void FireToEnemy()
    {
        if (fireToEnemy)
        {
            timeFire += Time.deltaTime;

            if (timeFire > waitFire)
            {
                Instantiate(HE, point_Gun.position, point_Gun.rotation);
                Instantiate(artillerySmoke, point_Gun.position, point_Gun.rotation);

                timeFire = 0;
                countHE++;
                barrelAction = true;
            }

            // After the fourth shell (a countHE of 4 is greater than 3) the burst ends and
            // haveMyTarget clears, so Operation scans again.
            if (countHE > 3)
            {
                countHE = 0;

                fireToEnemy = false;
                haveMyTarget = false;
            }
        }

        // The barrel moves quickly toward the retreat point until it is within 0.1 units, then
        // eases back toward its original point at a third of that rate.
        if (barrelAction)
        {
            axis_Gun.transform.position = Vector3.Lerp(axis_Gun.transform.position, point_GunRetreat.position, Time.deltaTime * 15f);
            if (Vector3.Distance(axis_Gun.transform.position, point_GunRetreat.position) < 0.1f)
            {
                barrelAction = false;
            }
        }
        else
        {
            axis_Gun.transform.position = Vector3.Lerp(axis_Gun.transform.position, point_GunORG.position, Time.deltaTime * 5f);
        }
    }

    void HPManager()
    {
        // This runs at most once, because FixedUpdate calls it only while isLive is set and this
        // branch clears isLive.
        if (hitpoint <= 0)
        {
            isLive = false;
            haveMyTarget = false;
            fireToEnemy = false;

            gameObject.GetComponent<BoxCollider>().size = new Vector3(0.0001f, 0.0001f, 0.0001f);

            Instantiate(explosionEffect, transform.position, transform.rotation);
            Instantiate(burningEffect, transform.position, transform.rotation);
            if (isEnemy)
            {
                missionPlayManager.num_EnemyTroopsKilled += 4;
            }
            Destroy(gameObject, 21f);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (!isEnemy)
        {
            if (other.gameObject.tag == "Enemy")
            {
                hitpoint -= Random.Range(1, 5);
            }

            if (other.gameObject.tag == "GermanHE")
            {
                hitpoint -= Random.Range(10, 15);
            }
        }
        else
        {
            if (other.gameObject.tag == "OurForces")
            {
                hitpoint -= Random.Range(1, 5);
            }

            if (other.gameObject.tag == "USBullet")
            {
                hitpoint -= Random.Range(1, 5);
            }

            if (other.gameObject.tag == "USHE")
            {
                hitpoint -= Random.Range(10, 15);
            }
        }

        // Bombs hit either side for 35 to 44, other hits for 1 to 4 or 10 to 14. With 150 to 154
        // hit points, a gun takes at least four bombs and at most five.
        if (other.gameObject.tag == "Bomb")
        {
            hitpoint -= Random.Range(35, 45);
        }
    }
    void FixedUpdate()
    {
        if (isLive)
        {
            AttachToLand();
            Operation();
            FireToEnemy();
            HPManager();
        }
        else
        {
            // The dead gun sinks along its local down axis and its barrel slowly droops until the
            // delayed destroy.
            transform.position = Vector3.Lerp(transform.position, transform.TransformPoint(Vector3.up * -1f), Time.deltaTime * 0.065f);
            axis_Gun.transform.Rotate(Time.deltaTime * 0.8f, 0f, 0f);
        }
    }
}
