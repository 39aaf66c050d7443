/*
 * Spawns a fixed group of reinforcements around point_GenUnits the first time a qualifying
 * OurForces-tagged collider enters this trigger. The trap object is destroyed three seconds later.
 * Three bool flags choose which groups spawn, and they combine freely: infantry with two
 * half-tracks, the same infantry with two tanks, and four aircraft. OnTriggerEnter filters the
 * collider and latches through COT_TrapOn, and Generate_Troops only instantiates prefabs.
 */
using UnityEngine;

public class ReinforcementsTrap_GI : MonoBehaviour
{
    /// <summary>
    /// The flags are independent. With all three set, one trigger spawns 12 + 12 + 4 = 28 units.
    /// </summary>
    public bool soldier_Trap;
    public bool tank_Trap;
    public bool aircraft_Trap;

    /// <summary>
    /// This is the spawn centre. Each unit gets its rotation and a random world-space offset of up
    /// to ±10 on x and z.
    /// </summary>
    public Transform point_GenUnits;

    public GameObject soldier_Rifle;
    public GameObject soldier_Submachinegun;
    public GameObject soldier_Machinegun;
    public GameObject vehicle_HalfTrack;
    public GameObject tank_Panzer5th;
    public GameObject tank_Panzer6th;
    public GameObject aircraft_Bf109;

    //cut-off timing
    private bool COT_TrapOn;

    /// <summary>
    /// Each call spawns every enabled group again. Nothing here stops repeat spawns; only the
    /// COT_TrapOn latch in OnTriggerEnter does.
    /// </summary>
    void Generate_Troops()
    {
        if (soldier_Trap)
        {
            // Each unit draws its own offset from a 20 × 20 square, so units can land on top of
            // one another. Ground units keep y at the spawn point's height.
            Instantiate(soldier_Rifle, point_GenUnits.position + new Vector3(Random.Range(-10f, 10f), 0, Random.Range(-10f, 10f)), point_GenUnits.rotation);
            Instantiate(soldier_Rifle, point_GenUnits.position + new Vector3(Random.Range(-10f, 10f), 0, Random.Range(-10f, 10f)), point_GenUnits.rotation);
            Instantiate(soldier_Rifle, point_GenUnits.position + new Vector3(Random.Range(-10f, 10f), 0, Random.Range(-10f, 10f)), point_GenUnits.rotation);
            Instantiate(soldier_Rifle, point_GenUnits.position + new Vector3(Random.Range(-10f, 10f), 0, Random.Range(-10f, 10f)), point_GenUnits.rotation);
            Instantiate(soldier_Submachinegun, point_GenUnits.position + new Vector3(Random.Range(-10f, 10f), 0, Random.Range(-10f, 10f)), point_GenUnits.rotation);
            Instantiate(soldier_Submachinegun, point_GenUnits.position + new Vector3(Random.Range(-10f, 10f), 0, Random.Range(-10f, 10f)), point_GenUnits.rotation);
            Instantiate(soldier_Submachinegun, point_GenUnits.position + new Vector3(Random.Range(-10f, 10f), 0, Random.Range(-10f, 10f)), point_GenUnits.rotation);
            Instantiate(soldier_Machinegun, point_GenUnits.position + new Vector3(Random.Range(-10f, 10f), 0, Random.Range(-10f, 10f)), point_GenUnits.rotation);
            Instantiate(soldier_Machinegun, point_GenUnits.position + new Vector3(Random.Range(-10f, 10f), 0, Random.Range(-10f, 10f)), point_GenUnits.rotation);
            Instantiate(soldier_Machinegun, point_GenUnits.position + new Vector3(Random.Range(-10f, 10f), 0, Random.Range(-10f, 10f)), point_GenUnits.rotation);
            Instantiate(vehicle_HalfTrack, point_GenUnits.position + new Vector3(Random.Range(-10f, 10f), 0, Random.Range(-10f, 10f)), point_GenUnits.rotation);
            Instantiate(vehicle_HalfTrack, point_GenUnits.position + new Vector3(Random.Range(-10f, 10f), 0, Random.Range(-10f, 10f)), point_GenUnits.rotation);
        }

        if (tank_Trap)
        {
            // This repeats the infantry group above: four rifle, three submachinegun and three
            // machinegun soldiers. One of each tank prefab takes the place of the half-tracks.
            Instantiate(soldier_Rifle, point_GenUnits.position + new Vector3(Random.Range(-10f, 10f), 0, Random.Range(-10f, 10f)), point_GenUnits.rotation);
            Instantiate(soldier_Rifle, point_GenUnits.position + new Vector3(Random.Range(-10f, 10f), 0, Random.Range(-10f, 10f)), point_GenUnits.rotation);
            Instantiate(soldier_Rifle, point_GenUnits.position + new Vector3(Random.Range(-10f, 10f), 0, Random.Range(-10f, 10f)), point_GenUnits.rotation);
            Instantiate(soldier_Rifle, point_GenUnits.position + new Vector3(Random.Range(-10f, 10f), 0, Random.Range(-10f, 10f)), point_GenUnits.rotation);
            Instantiate(soldier_Submachinegun, point_GenUnits.position + new Vector3(Random.Range(-10f, 10f), 0, Random.Range(-10f, 10f)), point_GenUnits.rotation);
            Instantiate(soldier_Submachinegun, point_GenUnits.position + new Vector3(Random.Range(-10f, 10f), 0, Random.Range(-10f, 10f)), point_GenUnits.rotation);
            Instantiate(soldier_Submachinegun, point_GenUnits.position + new Vector3(Random.Range(-10f, 10f), 0, Random.Range(-10f, 10f)), point_GenUnits.rotation);
            Instantiate(soldier_Machinegun, point_GenUnits.position + new Vector3(Random.Range(-10f, 10f), 0, Random.Range(-10f, 10f)), point_GenUnits.rotation);
            Instantiate(soldier_Machinegun, point_GenUnits.position + new Vector3(Random.Range(-10f, 10f), 0, Random.Range(-10f, 10f)), point_GenUnits.rotation);
            Instantiate(soldier_Machinegun, point_GenUnits.position + new Vector3(Random.Range(-10f, 10f), 0, Random.Range(-10f, 10f)), point_GenUnits.rotation);
            Instantiate(tank_Panzer5th, point_GenUnits.position + new Vector3(Random.Range(-10f, 10f), 0, Random.Range(-10f, 10f)), point_GenUnits.rotation);
            Instantiate(tank_Panzer6th, point_GenUnits.position + new Vector3(Random.Range(-10f, 10f), 0, Random.Range(-10f, 10f)), point_GenUnits.rotation);
        }

        if (aircraft_Trap)
        {
            // Aircraft spawn 35 units above the spawn point, spread over the same ±10 square.
            Instantiate(aircraft_Bf109, point_GenUnits.position + new Vector3(Random.Range(-10f, 10f), 35, Random.Range(-10f, 10f)), point_GenUnits.rotation);
            Instantiate(aircraft_Bf109, point_GenUnits.position + new Vector3(Random.Range(-10f, 10f), 35, Random.Range(-10f, 10f)), point_GenUnits.rotation);
            Instantiate(aircraft_Bf109, point_GenUnits.position + new Vector3(Random.Range(-10f, 10f), 35, Random.Range(-10f, 10f)), point_GenUnits.rotation);
            Instantiate(aircraft_Bf109, point_GenUnits.position + new Vector3(Random.Range(-10f, 10f), 35, Random.Range(-10f, 10f)), point_GenUnits.rotation);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // Only colliders tagged OurForces can spring the trap.
        if (other.gameObject.CompareTag("OurForces"))
        {
            // Objects named exactly US_Bullet_GI or US_CASBullet_GI pass through without setting
            // it off.
            if (other.gameObject.name != "US_Bullet_GI" && other.gameObject.name != "US_CASBullet_GI")
            {
                // The latch matters because the trap stays alive for 3 seconds after firing.
                // Without it, more entries during that time would spawn the groups again.
                if (!COT_TrapOn)
                {
                    Generate_Troops();
                    COT_TrapOn = true;
                    // The trap object is removed after a 3-second delay, not at once.
                    Destroy(this.gameObject, 3f);
                }
            }
        }
    }
}
