/*
 * Moves a spawned bullet effect forward with a small random spread and removes it after 3.5
 * seconds, or 0.1 seconds after a mission starts.
 */
using UnityEngine;

public class MainBulletEffect_GI : MonoBehaviour {

    MainClientManager_GI mainClient;

    bool COT_Destroy;

    void Start()
    {
        mainClient = GameObject.Find("MainClientManager_GI").GetComponent<MainClientManager_GI>();
        // Adds a random pitch of -0.55 to 3.55 degrees and a yaw of ±7.55 degrees to the spawn
        // rotation.
        transform.localEulerAngles += new Vector3(Random.Range(-0.55f, 3.55f), Random.Range(-7.55f, 7.55f), 0.0f);
        Destroy(gameObject, 3.5f);
    }
    void Update()
    {
        // Moves a share of the way toward a point 150 units ahead. At 60 fps the share is about
        // 0.033, so the step is about 5 units a frame.
        transform.position = Vector3.Lerp(transform.position, transform.TransformPoint(Vector3.forward * 150.0f), Time.deltaTime * 2.0f);

        // COT_Destroy makes the short Destroy run once, not again on every later frame.
        if (mainClient.missionStarted == true && COT_Destroy == false) {
            Destroy(gameObject, 0.1f);
            COT_Destroy = true;
        }
    }

}
