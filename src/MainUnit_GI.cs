/*
 * Moves a title-screen unit forward each frame. Ground units are pulled down onto objects tagged
 * Land, and aircraft fly straight. A unit jumps back to its start once it goes too far, and it is
 * removed 0.1 s after a mission starts.
 */
using UnityEngine;

public class MainUnit_GI : MonoBehaviour {

    public bool isAircraft;

    public bool isNotRandomPosition;

    MainClientManager_GI mainClient;

    Vector3 originPosition = new Vector3();

    RaycastHit hitLand;
    Vector3 landPosition = new Vector3();

    bool COT_Destroy;

    void Start()
    {
        mainClient = GameObject.Find("MainClientManager_GI").GetComponent<MainClientManager_GI>();

        if (isNotRandomPosition == false) {
            // The random offset is ±200 units on x and 5–45 units back on z. originPosition is
            // taken after this, so resets return to the offset spot.
            transform.position += new Vector3(Random.Range(-200.0f, 200.0f), 0.0f, Random.Range(-45.0f, -5.0f));
        }

        originPosition = transform.position;
    }
    void AttachToLand()
    {
        // Casts from a point 500 units up in local space, straight down along the unit's own down
        // axis, for up to 1500 units.
        if (Physics.Raycast(transform.TransformPoint(Vector3.forward * 0.1f + Vector3.up * 500.0f), transform.up * -1.0f, out hitLand, 1500.0f)) {
            if (hitLand.collider.gameObject.CompareTag("Land")) {
                // Only the height comes from the hit. The y value is eased at the rate deltaTime *
                // 15, so a slope change settles over a few frames.
                landPosition.x = transform.position.x;
                landPosition.y = hitLand.point.y;
                landPosition.z = transform.position.z;
                transform.position = Vector3.Lerp(transform.position, landPosition, Time.deltaTime * 15.0f);
            }

        }
    }
    void Update()
    {
        if (isAircraft == false) {
            // Ground units move about 150 * 0.05 = 7.5 units a second. Aircraft below move ten
            // times as fast.
            transform.position = Vector3.Lerp(transform.position, transform.TransformPoint(Vector3.forward * 150.0f), Time.deltaTime * 0.05f);
            AttachToLand();
            // Past 800 units from the start, the unit is placed back there. Aircraft use 2000.
            if (Vector3.Distance(transform.position, originPosition) > 800.0f) {
                transform.position = originPosition;
            }
        } else {
            transform.position = Vector3.Lerp(transform.position, transform.TransformPoint(Vector3.forward * 150.0f), Time.deltaTime * 0.5f);
            if (Vector3.Distance(transform.position, originPosition) > 2000.0f) {
                transform.position = originPosition;
            }
        }

        if (mainClient.missionStarted == true && COT_Destroy == false) {
            Destroy(gameObject, 0.1f);
            COT_Destroy = true;
        }
    }

}
