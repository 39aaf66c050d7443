/*
 * Bunker machine gun. While active, it raycasts forward from the muzzle until it sees an
 * OurForces-tagged collider within 2500 units. It then fires 13-shot bursts at random intervals
 * before going back to scanning. After 122 shots in total it stops firing and slowly sinks.
 * Destruction is scheduled 50 s after the 120th shot, or once `cease_Fire` is set (Bunker_GI sets
 * it).
 */
using UnityEngine;

public class BunkerGunner_GI : MonoBehaviour
{
    public GameObject bullet;
    public GameObject muzzleFlash;
    public Transform point_MuzzleFlash;

    private float timeGunfire;

    private int countGunFire;
    private int countBullet;

    private bool signal_Gunfire;
    private bool haveMyTarget;

    private RaycastHit hitForward;

    public bool cease_Fire;

    /// <summary>
    /// The first shot comes 0.3 s after firing starts. Every later gap is redrawn at random between
    /// 0.1 and 5 s.
    /// </summary>
    private float waitGunfire = 0.3f;
    private float detectionRange = 2500f;

    void Start()
    {
        muzzleFlash.SetActive(false);
    }

    void GunFire()
    {
        timeGunfire += Time.deltaTime;
        if (timeGunfire > waitGunfire)
        {
            timeGunfire = 0f;
            waitGunfire = Random.Range(0.1f, 5f);

            Instantiate(bullet, point_MuzzleFlash.position, point_MuzzleFlash.rotation);
            // Set only on the frame a bullet spawns, so Update shows the muzzle flash for one
            // frame per shot.
            signal_Gunfire = true;
            countGunFire++;
            countBullet++;
        }
        else
        {
            signal_Gunfire = false;
        }
       
        // The check runs after the increment, so a burst ends when the count reaches 13. The gun
        // then has to detect a target again.
        if (countBullet > 12) 
        {
            countBullet = 0;
            haveMyTarget = false;
            signal_Gunfire = false;
        }
    }

    void DetectEnemy()
    {
        if (Physics.Raycast(point_MuzzleFlash.position, point_MuzzleFlash.forward, out hitForward, detectionRange))
        {
            if (hitForward.collider.gameObject.CompareTag("OurForces"))
            {
                haveMyTarget = true;
            }
        }
    }

    void Update()
    {
        if (!cease_Fire)
        {
            if (countGunFire < 122)
            {
                if (haveMyTarget)
                {
                    GunFire();
                }
                else
                {
                    DetectEnemy();
                }

                if (signal_Gunfire)
                {
                    muzzleFlash.SetActive(true);
                }
                else
                {
                    muzzleFlash.SetActive(false);
                }
            }
            else
            {
                // The goal is one unit down and one unit back in local space, recomputed from the
                // current position every frame. The gun therefore keeps drifting at a tiny rate
                // instead of settling.
                transform.position = Vector3.Lerp(transform.position, transform.TransformPoint(Vector3.up * -1 + Vector3.forward * -1f), Time.deltaTime * 0.05f);
            }

            if (countGunFire == 120)
            {
                Object.Destroy(gameObject, 50f);
            }
        }
        else
        {
            muzzleFlash.SetActive(false);
            Object.Destroy(gameObject, 50f);
        }
    }
}
