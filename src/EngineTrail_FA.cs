/*
 * Spins an engine trail about its local Y axis by a random 15 to 70 degree step every frame, only
 * for aircraft types 1 and 2.
 */
using UnityEngine;

public class EngineTrail_FA : MonoBehaviour {
    Ctrl_Aircraft_FA aircraft;

    int type_Aircraft;

	void Start () {
        aircraft = this.gameObject.GetComponentInParent<Ctrl_Aircraft_FA>();

        // Read once at Start, so later type changes on the aircraft don't affect the trail.
        type_Aircraft = aircraft.type_Aircraft;
    }
	
	void Update () {
        if(type_Aircraft == 1 || type_Aircraft == 2)
        {
            this.transform.Rotate(0, Random.Range(15.0f, 70.0f), 0);
        }
    }
}
