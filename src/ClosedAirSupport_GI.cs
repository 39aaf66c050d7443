/*
 * A ground marker that creeps forward, following the terrain height, until it enters an
 * Enemy-tagged trigger. It then spawns three aircraft once, off to its left, and destroys itself 5
 * s later.
 */
using UnityEngine;

public class ClosedAirSupport_GI : MonoBehaviour
{
    public GameObject aircraft;
    
    private Vector3 landPosition = new Vector3();
    
    private bool haveMyTarget;

    private float distanceFront;
    private float distanceBehind;
    private float distanceLeft;
    private float distanceRight;

    private RaycastHit hitLand;

    private bool COT_GenAircraft;

    /// <summary>
    /// Casts downward from 2550 units above points 20 units to either side. Because `||`
    /// short-circuits, the second ray is cast only if the first misses, and `hitLand` holds
    /// whichever ray hit. On Land the marker eases toward the hit height. On a unit it eases toward
    /// that unit's pivot height.
    /// </summary>
    void AttachToLand()
    {
        if (Physics.Raycast(transform.TransformPoint(Vector3.right * 20f + Vector3.up * 2550f), transform.up * -1f, out hitLand, 3500f) ||
            Physics.Raycast(transform.TransformPoint(Vector3.right * -20f + Vector3.up * 2550f), transform.up * -1f, out hitLand, 3500f))
        {
            if (hitLand.collider.gameObject.CompareTag("Land"))
            {
                landPosition.x = transform.position.x;
                landPosition.y = hitLand.point.y;
                landPosition.z = transform.position.z; 
                transform.position = Vector3.Lerp(transform.position, landPosition, Time.deltaTime * 15f);
            }

            if (hitLand.collider.gameObject.CompareTag("OurForces") || hitLand.collider.gameObject.CompareTag("Enemy"))
            {
                landPosition.x = transform.position.x;
                landPosition.y = hitLand.collider.gameObject.transform.position.y;
                landPosition.z = transform.position.z; 
                transform.position = Vector3.Lerp(transform.position, landPosition, Time.deltaTime * 12f);
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Enemy"))
        {
            if (!haveMyTarget)
            {
                // This latch makes later Enemy contacts ignored, so the self-destruct is scheduled
                // once.
                haveMyTarget = true;
                Object.Destroy(gameObject, 5f);
            }
        }
    }

    void Update()
    {
        if (!haveMyTarget)
        {
            AttachToLand();
            // Eases toward a point 150 units ahead with t = deltaTime × 0.8. At 60 fps that is
            // about 0.0133, or roughly 2 units per frame (about 120 units/s).
            transform.position = Vector3.Lerp(transform.position, transform.TransformPoint(Vector3.forward * 150f), Time.deltaTime * 0.8f);
        }
        else
        {
            if (!COT_GenAircraft)
            {
                // The aircraft start 500, 550 and 600 units to the marker's left and 75 up, each
                // with up to 25 units of random forward jitter. Each faces along the direction
                // from a point 1550 units left toward the marker, so they cross over it heading to
                // its right.
                Instantiate(aircraft, transform.TransformPoint(Vector3.right * -550f + Vector3.up * 75f + Vector3.forward * Random.Range(-25f, 25f)), Quaternion.LookRotation(transform.position - transform.TransformPoint(Vector3.right * -1550f)));
                Instantiate(aircraft, transform.TransformPoint(Vector3.right * -600f + Vector3.up * 75f + Vector3.forward * Random.Range(-25f, 25f)), Quaternion.LookRotation(transform.position - transform.TransformPoint(Vector3.right * -1550f)));
                Instantiate(aircraft, transform.TransformPoint(Vector3.right * -500f + Vector3.up * 75f + Vector3.forward * Random.Range(-25f, 25f)), Quaternion.LookRotation(transform.position - transform.TransformPoint(Vector3.right * -1550f)));

                COT_GenAircraft = true;
            }
        }
    }
}
