/*
 * Spawns waves of background units from this object's position. Start picks a wave count and one
 * fixed interval for the enabled kind; if several flags are set, the later `if` overwrites the
 * earlier values. Update adds frame time and spawns a wave each time the total passes the
 * interval. The landing effect runs at any time. The other kinds advance only while
 * `operatingProcess` equals the process level of the MissionPlayManager_GI object found by name in
 * Start. When the count reaches zero it is pushed to -1 and destruction is scheduled.
 */
using UnityEngine;

public class BGEffects_GI : MonoBehaviour
{
    public int operatingProcess;

    public bool isNormandyLandingEffect;
    public bool isPlayerTroopsEffect;
    public bool isEnemyTroopsEffect;
    public bool isAircraftDogfightEffect;

    public GameObject soldier_NormandyLanding;
    public GameObject soldier_Player;
    public GameObject tank_Player;
    public GameObject soldier_Enemy;
    public GameObject tank_Enemy;
    public GameObject aircraft_Player;
    public GameObject aircraft_Enemy;
    public GameObject explosion;

    /// <summary>
    /// Waves left to spawn. After the last wave it is set to -1, so the `== 0` checks that schedule
    /// destruction fire only once.
    /// </summary>
    private int limit_Generating;

    private float time_GenUnit;
    private float wait_GenUnit;

    private MissionPlayManager_GI missionPlay;

    void Start()
    {
        missionPlay = GameObject.Find("MissionPlayManager_GI").GetComponent<MissionPlayManager_GI>();

        if (isNormandyLandingEffect) {
            // The integer overload of Random.Range excludes the maximum, so this gives 5 or 6
            // waves (3 or 4 below). The float overload gives an interval between 1 and 3 s that is
            // shared by every wave.
            limit_Generating = Random.Range(5, 7);
            wait_GenUnit = Random.Range(1f, 3f);
        }
        if (isPlayerTroopsEffect) {
            limit_Generating = Random.Range(3, 5);
            wait_GenUnit = Random.Range(1f, 3f);
        }
        if (isEnemyTroopsEffect || isAircraftDogfightEffect) {
            limit_Generating = Random.Range(3, 5);
            wait_GenUnit = Random.Range(1f, 3f);
        }
    }

    /// <summary>
    /// Runs through Invoke 3 s after the count hits zero and destroys the object 3 s after that, so
    /// the effect goes away about 6 s after the last counted wave.
    /// </summary>
    void DestroyEffect()
    {
        Object.Destroy(gameObject, 3f);
    }
    void Update()
    {
        if (isNormandyLandingEffect && limit_Generating > 0) {
            time_GenUnit += Time.deltaTime;

            // The timer is reset to 0 rather than reduced by the interval, so any leftover time is
            // dropped. With a 2 s interval and 0.5 s frames, the wave spawns on the fifth frame,
            // when the total reaches 2.5.
            if (time_GenUnit > wait_GenUnit) {
                Instantiate(soldier_NormandyLanding, transform.position, transform.rotation);
                limit_Generating--;
                time_GenUnit = 0f;
            }

            // Decrementing to -1 makes both this check and the `> 0` guard fail on later frames,
            // so Invoke is not queued again.
            if (limit_Generating == 0) {
                limit_Generating--;
                Invoke("DestroyEffect", 3f);
            }
        }

        // If the mission level moves away from `operatingProcess` partway through, the timer stops
        // and the remaining waves wait.
        if (operatingProcess == missionPlay.processLevel) {
            if (isPlayerTroopsEffect) {
                time_GenUnit += Time.deltaTime;

                if (time_GenUnit > wait_GenUnit) {
                    // Each wave places three soldiers and one tank at independent random offsets
                    // of up to 30 units on x and z. All of them keep the effect's rotation.
                    Instantiate(soldier_Player, transform.position + new Vector3(Random.Range(-30f, 30f), 0f, Random.Range(-30f, 30f)), transform.rotation);
                    Instantiate(soldier_Player, transform.position + new Vector3(Random.Range(-30f, 30f), 0f, Random.Range(-30f, 30f)), transform.rotation);
                    Instantiate(soldier_Player, transform.position + new Vector3(Random.Range(-30f, 30f), 0f, Random.Range(-30f, 30f)), transform.rotation);
                    Instantiate(tank_Player, transform.position + new Vector3(Random.Range(-30f, 30f), 0f, Random.Range(-30f, 30f)), transform.rotation);
                    limit_Generating--;
                    time_GenUnit = 0f;
                }

                if (limit_Generating == 0) {
                    limit_Generating--;
                    Invoke("DestroyEffect", 3f);
                }
            }

            if (isEnemyTroopsEffect) {
                time_GenUnit += Time.deltaTime;

                if (time_GenUnit > wait_GenUnit) {
                    Instantiate(soldier_Enemy, transform.position + new Vector3(Random.Range(-30f, 30f), 0f, Random.Range(-30f, 30f)), transform.rotation);
                    Instantiate(soldier_Enemy, transform.position + new Vector3(Random.Range(-30f, 30f), 0f, Random.Range(-30f, 30f)), transform.rotation);
                    Instantiate(soldier_Enemy, transform.position + new Vector3(Random.Range(-30f, 30f), 0f, Random.Range(-30f, 30f)), transform.rotation);
                    Instantiate(tank_Enemy, transform.position + new Vector3(Random.Range(-30f, 30f), 0f, Random.Range(-30f, 30f)), transform.rotation);
                    limit_Generating--;
                    time_GenUnit = 0f;
                }

                if (limit_Generating == 0) {
                    limit_Generating--;
                    Invoke("DestroyEffect", 3f);
                }
            }
            
            if (isAircraftDogfightEffect) {
                time_GenUnit += Time.deltaTime;

                if (time_GenUnit > wait_GenUnit) {
                    // Both aircraft appear at the same position and rotation, with no offset.
                    Instantiate(aircraft_Player, transform.position, transform.rotation);
                    Instantiate(aircraft_Enemy, transform.position, transform.rotation);
                    limit_Generating--;
                    time_GenUnit = 0f;
                }

                if (limit_Generating == 0) {
                    limit_Generating--;
                    Invoke("DestroyEffect", 3f);
                }
            }
        }
    }
}
