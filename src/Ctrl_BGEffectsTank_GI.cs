/*
 * Moves a background tank forward over the terrain while `isLive` is true; Start does not set that
 * flag. Start draws a speed and, depending on the type flag, schedules AutoDeath. AutoDeath clears
 * `isLive`, spawns an explosion and a burning effect at the tank, and removes it 12 s later. A
 * dead tank simply stops, since Update has no branch for it.
 */
using UnityEngine;

public class Ctrl_BGEffectsTank_GI : MonoBehaviour
{
    public bool isLive;

    public bool isNormandyLandingTank;
    public bool isMovingAndExplosionTank;

    public GameObject explosion;
    public GameObject burningEffect;

    private Vector3 landPosition = new Vector3();

    private float moveVelocity;

    private Transform m_transform;

    private float distanceFront;
    private float distanceBehind;

    private RaycastHit hitLand;
    private RaycastHit hitFront;
    private RaycastHit hitBehind;

    void Start()
    {
        m_transform = transform;

        // The lerp toward a point 150 units ahead gives about 8.25 to 10.5 units/s.
        moveVelocity = Random.Range(0.055f, 0.07f);

        if (isNormandyLandingTank)
        {
            // Landing tanks die after 2 to 10 s, moving tanks after 60 to 72 s. With both flags
            // set, AutoDeath runs twice and spawns two explosions and two burning effects.
            float timeToDeath = Random.Range(2f, 10f);
            Invoke("AutoDeath", timeToDeath);
        }
        if (isMovingAndExplosionTank)
        {
            float timeToDeath = Random.Range(60f, 72f);
            Invoke("AutoDeath", timeToDeath);
        }
    }

    void AutoDeath()
    {
        isLive = false;
        Instantiate(explosion, m_transform.position, m_transform.rotation);
        Instantiate(burningEffect, m_transform.position, m_transform.rotation);
        Object.Destroy(gameObject, 12f);
    }

    void AttachToLand()
    {
        // Rays start 2550 units above points 1.5 units behind and ahead; the forward ray is cast
        // only if the rear one misses. Terrain height is approached at rate 5, a unit's pivot
        // height at 0.5.
        if (Physics.Raycast(transform.TransformPoint(Vector3.forward * -1.5f + Vector3.up * 2550f), transform.up * -1f, out hitLand, 3500f) ||
            Physics.Raycast(transform.TransformPoint(Vector3.forward * 1.5f + Vector3.up * 2550f), transform.up * -1f, out hitLand, 3500f))
        {
            if (hitLand.collider.gameObject.CompareTag("Land"))
            {
                landPosition.x = transform.position.x;
                landPosition.y = hitLand.point.y;
                landPosition.z = transform.position.z; 
                transform.position = Vector3.Lerp(transform.position, landPosition, Time.deltaTime * 5f);
            }

            if (hitLand.collider.gameObject.CompareTag("OurForces") || hitLand.collider.gameObject.CompareTag("Enemy"))
            {
                landPosition.x = transform.position.x;
                landPosition.y = hitLand.collider.gameObject.transform.position.y;
                landPosition.z = transform.position.z; 
                transform.position = Vector3.Lerp(transform.position, landPosition, Time.deltaTime * 0.5f);
            }
        }
        
        // Both probes must land on Land. The tank tilts 3°/s toward whichever end sits over higher
        // ground; a shorter distance from 550 up means higher ground. It holds its pitch when the
        // distances match.
        if (Physics.Raycast(transform.TransformPoint(Vector3.forward * 1.5f + Vector3.up * 550f), transform.up * -1f, out hitFront, 2000f) &&
            Physics.Raycast(transform.TransformPoint(Vector3.forward * -1.5f + Vector3.up * 550f), transform.up * -1f, out hitBehind, 2000f))
        {
            if (hitFront.collider.gameObject.CompareTag("Land") && hitBehind.collider.gameObject.CompareTag("Land"))
            {
                distanceFront = Vector3.Distance(transform.TransformPoint(Vector3.forward * 1.5f + Vector3.up * 550f), hitFront.point);
                distanceBehind = Vector3.Distance(transform.TransformPoint(Vector3.forward * -1.5f + Vector3.up * 550f), hitBehind.point);

                if (distanceFront < distanceBehind)
                {
                    transform.Rotate(Time.deltaTime * -3f, 0f, 0f);
                }

                if (distanceFront > distanceBehind)
                {
                    transform.Rotate(Time.deltaTime * 3f, 0f, 0f);
                }
            }
        }
    }

    void MoveForward()
    {
        m_transform.position = Vector3.Lerp(m_transform.position, m_transform.TransformPoint(Vector3.forward * 150f), Time.deltaTime * moveVelocity);
    }

    void Update()
    {
        // Without this branch, the burning effect and explosion mark a hulk that stays in place
        // until AutoDeath's delayed destroy removes it.
        if (isLive)
        {
            AttachToLand();
            MoveForward();
        }
    }
}
