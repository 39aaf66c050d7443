/*
 * A projectile that plays its firing sound on Start, picks a speed, spawns a muzzle flash and
 * destroys itself after 3 s. Ground bullets also get a small random aim error. FixedUpdate
 * rewrites the velocity along the current forward axis every physics step, so nothing slows it
 * down. A trigger contact with Land, or with the opposing side's tag, removes it 0.05 s later.
 */
using UnityEngine;

public class Bullet_GI : MonoBehaviour
{
    private Rigidbody m_rigidbody;
    
    public bool isEnemyBullet;
    public bool isAircraftBullet;
    public GameObject muzzleFlash;
    public AudioClip clip_soundFire;
    private AudioSource source_soundFire;
    
    /// <summary>
    /// This start value is always replaced in Start by one of the two branches.
    /// </summary>
    private float bulletVelocity = 12500f;
    
    void Start()
    {
        m_rigidbody = gameObject.GetComponent<Rigidbody>();

        source_soundFire = GetComponent<AudioSource>();
        source_soundFire.clip = clip_soundFire;
        source_soundFire.volume = 1f;
        source_soundFire.Play();

        float aimingError_AngleX = 0f;
        float aimingError_AngleY = 0f;

        // The error is up to ±0.15 degrees on each Euler axis. It is applied only in the
        // non-aircraft branch, so aircraft bullets fly straight.
        aimingError_AngleX = Random.Range(-0.15f, 0.15f);
        aimingError_AngleY = Random.Range(-0.15f, 0.15f);

        if (isAircraftBullet) {
            bulletVelocity = 55000f;
        }
        else {
            bulletVelocity = 15000f;
            transform.localEulerAngles += new Vector3(aimingError_AngleX, aimingError_AngleY, 0f);
        }
        
        Instantiate(muzzleFlash, transform.position, transform.rotation);
        Object.Destroy(gameObject, 3f);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Land")) {
            Object.Destroy(gameObject, 0.05f);
        }
        if (!isEnemyBullet) {
            if (other.gameObject.CompareTag("Enemy")) {
                Object.Destroy(gameObject, 0.05f);
            }
        }
        else {
            if (other.gameObject.CompareTag("OurForces"))
            {
                Object.Destroy(gameObject, 0.05f);
            } 
        }
    }

    private void FixedUpdate()
    {
        // Inside FixedUpdate, Time.deltaTime returns the fixed step. With a 0.02 s step this gives
        // 15000 × 0.02 = 300 units/s for ground bullets and 1100 units/s for aircraft bullets.
        m_rigidbody.velocity = transform.forward * Time.deltaTime * bulletVelocity;
    }
}
