/*
 * Moves a dropped bomb, rocket or tank HE round and turns it into an explosion and a damage zone
 * on impact. Awake plays the drop sound and randomises the spawn position and angle. FlyToTarget
 * chooses a motion from the type flags, and the first qualifying trigger contact sets isExploded.
 */
using UnityEngine;

public class Ctrl_Bomb_GI : MonoBehaviour
{
    float bombVelocity = 0.5f;

    public bool isEnemy;
    public bool isAircraftBomb;
    public bool isRocket;
    public bool isTankHE;
    public bool isStukaBomb;
    public bool isNotRandomPosition;

    public GameObject explosion;
    public GameObject deathZone;
    public AudioClip clip_Drop;
    AudioSource source_Effect;

    bool isExploded;
    bool COT_Exploded;

    void Awake()
    {
        source_Effect = gameObject.GetComponent<AudioSource>();
        source_Effect.clip = clip_Drop;
        source_Effect.volume = 1f;
        source_Effect.Play();

        if (!isNotRandomPosition)
        {
            // Scatters the spawn point by up to 10 units on x and 3 on z in world space.
            transform.position += new Vector3(Random.Range(-10f, 10f), 0, Random.Range(-3f, 3f));
        }

        if (isTankHE)
        {
            // A small positive x angle pitches the round slightly nose down.
            transform.localEulerAngles += new Vector3(Random.Range(0.05f, 0.5f), 0f, 0f);
        }

        if (isRocket)
        {
            transform.localEulerAngles += new Vector3(Random.Range(-2f, 2f), Random.Range(-2f, 2f), Random.Range(-2f, 2f));
        }
    }

    void FlyToTarget()
    {
        // Rockets and tank HE fly straight ahead at twice bombVelocity. An aircraft bomb sinks
        // along its local down axis at 0.35 and moves forward at 0.5; a Stuka bomb moves forward
        // faster at 0.75 and barely sinks at 0.01. A rocket or tank HE also flagged as an aircraft
        // bomb matches neither branch and stays still.
        if (isRocket || isTankHE)
        {
            if (!isAircraftBomb)
            {
                transform.position = Vector3.Lerp(transform.position, transform.TransformPoint(Vector3.forward * 150f), Time.deltaTime * bombVelocity * 2);
            }
        }
        if (!isRocket && isAircraftBomb && !isTankHE)
        {
            if (!isStukaBomb)
            {
                transform.position = Vector3.Lerp(transform.position, transform.TransformPoint(Vector3.up * -150f), Time.deltaTime * 0.35f);
                transform.position = Vector3.Lerp(transform.position, transform.TransformPoint(Vector3.forward * 150f), Time.deltaTime * bombVelocity);
            }
            else
            {
                transform.position = Vector3.Lerp(transform.position, transform.TransformPoint(Vector3.forward * 150f), Time.deltaTime * bombVelocity * 1.5f);
                transform.position = Vector3.Lerp(transform.position, transform.TransformPoint(Vector3.up * -150f), Time.deltaTime * 0.01f);
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Land")
        {
            isExploded = true;
        }

        // Tank HE also bursts on the opposing side's tag; every other type bursts only on land.
        if (isTankHE)
        {
            if (!isEnemy)
            {
                if (other.gameObject.tag == "Enemy")
                {
                    isExploded = true;
                }
            }
            else
            {
                if (other.gameObject.tag == "OurForces")
                {
                    isExploded = true;
                }
            }
        }
    }

    void FixedUpdate()
    {
        FlyToTarget();

        if (isExploded)
        {
            if (!COT_Exploded)
            {
                Instantiate(explosion, transform.position, transform.rotation);
                Instantiate(deathZone, transform.position, transform.rotation);

                // The effects spawn once, and FlyToTarget keeps moving the object during its five
                // remaining seconds.
                Destroy(gameObject, 5f);
                COT_Exploded = true;
            }
        }
    }
}
