/*
 * Steers one friendly or enemy artillery shell. It spawns 55 units up and flies forward on every
 * step. Until impact it scans ahead for the opposing side, then pitches toward a scattered aim
 * point. Land contact slows it and sets isExploded, after which FixedUpdate spawns one explosion
 * and one damage zone and removes the shell half a second later.
 */
using UnityEngine;

public class Ctrl_Artillery_GI : MonoBehaviour
{
    float moveVelocity = 0.55f;
    float detectionRange = 2500f;
    Vector3 targetPosition;

    public GameObject explosion;
    public GameObject deathZone;
    public Transform point_Detect;
    public bool isEnemy;
    public AudioClip clip_Artillery;
    AudioSource source_Artillery;

    MissionPlayManager_GI missionPlayManager;
    bool haveMyTarget;
    RaycastHit hitForward;
    bool isExploded;
    bool COT_Explosion;
    bool COT_NeverLookAt;

    void Start()
    {
        missionPlayManager = GameObject.Find("MissionPlayManager_GI").GetComponent<MissionPlayManager_GI>();

        source_Artillery = gameObject.GetComponent<AudioSource>();
        source_Artillery.clip = clip_Artillery;
        source_Artillery.loop = false;
        source_Artillery.volume = 1f;
        source_Artillery.Play();

        if (!isEnemy)
        {
            // Both sides get the same random offset; only friendly shells are counted in
            // num_ArtilleryFire.
            transform.position += new Vector3(Random.Range(-5f, 5f), 55, 0f);
            missionPlayManager.num_ArtilleryFire++;
        }
        else
        {
            transform.position += new Vector3(Random.Range(-5f, 5f), 55, 0f);
        }
        Destroy(gameObject, 30f);
    }

    void DetectEnemy()
    {
        if (!isEnemy)
        {
            if (Physics.Raycast(point_Detect.position, point_Detect.forward, out hitForward, detectionRange) && hitForward.collider.gameObject.tag == "Enemy")
            {
                haveMyTarget = true;
                // The aim point is scattered from the hit by up to 5 units on world x and up to 70
                // on world z, so shells spread mostly along z around the target.
                targetPosition = hitForward.point + 
                    new Vector3(Random.Range(-5f, 5f), 0f, Random.Range(-70f, 70f));
            }
        }
        else
        {
            if (Physics.Raycast(point_Detect.position, point_Detect.forward, out hitForward, detectionRange) && hitForward.collider.gameObject.tag == "OurForces")
            {
                haveMyTarget = true;
                targetPosition = hitForward.point +
                    new Vector3(Random.Range(-5f, 5f), 0f, Random.Range(-70f, 70f));
            }
        }
    }

    void FlyToTarget()
    {
        transform.position = Vector3.Lerp(transform.position, transform.TransformPoint(Vector3.forward * 150f), Time.deltaTime * moveVelocity);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Land")
        {
            isExploded = true;
            // FlyToTarget still runs after impact, so this slows the forward lerp from 0.55 to
            // 0.12 for the moments before the 0.5-second destroy.
            moveVelocity = 0.12f;
        }
    }

    void FixedUpdate()
    {
        FlyToTarget();

        if (!isExploded)
        {
            if (!haveMyTarget)
            {
                DetectEnemy();
            }
            else
            {
                if (!COT_NeverLookAt)
                {
                    // Beyond 35 units the shell pitches at 15 degrees per second toward whichever
                    // of its local up or down points is nearer the aim point; inside 35 units the
                    // latch ends all steering for the rest of the flight.
                    if (Vector3.Distance(transform.position, targetPosition) > 35f)
                    {
                        if (Vector3.Distance(transform.TransformPoint(Vector3.up), targetPosition) > Vector3.Distance(transform.TransformPoint(Vector3.down), targetPosition))
                        {
                            transform.Rotate(Time.deltaTime * 15f, 0f, 0f);
                        }
                        if (Vector3.Distance(transform.TransformPoint(Vector3.up), targetPosition) < Vector3.Distance(transform.TransformPoint(Vector3.down), targetPosition))
                        {
                            transform.Rotate(Time.deltaTime * -15f, 0f, 0f);
                        }
                    }
                    else
                    {
                        COT_NeverLookAt = true;
                    }
                }
            }
        }
        else
        {
            if (!COT_Explosion)
            {
                // COT_Explosion lets this branch run once, so each shell spawns one explosion and
                // one damage zone.
                Instantiate(explosion, transform.position, transform.rotation);
                Instantiate(deathZone, transform.position, transform.rotation);

                COT_Explosion = true;
                Destroy(gameObject, 0.5f);
            }
        }
    }
}
