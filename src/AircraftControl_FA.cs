/*
 * Poses one control surface each frame from angles held by the parent Ctrl_Aircraft_FA.
 * init_Controller picks the angle: ±1 flap, -2 left aileron, 2 right aileron and ±3 elevator on
 * local X, and ±4 rudder on local Y. Any other value leaves the part alone.
 */
using UnityEngine;

public class AircraftControl_FA : MonoBehaviour {

	public int init_Controller;

	Ctrl_Aircraft_FA aircraft;

	void Start () 
	{
		aircraft = GetComponentInParent<Ctrl_Aircraft_FA> ();
	}
	
	void Update () 
	{
		if (init_Controller == -1 || init_Controller == 1) 
		{
			// Assigning the whole Euler vector resets the other two local axes to zero.
			transform.localEulerAngles = new Vector3 (aircraft.angleFlap, 0, 0);
		}
		if (init_Controller == -2) 
		{
			transform.localEulerAngles = new Vector3 (aircraft.angleAileronL, 0, 0);
		}
		if (init_Controller == 2) 
		{
			transform.localEulerAngles = new Vector3 (aircraft.angleAileronR, 0, 0);
		}
		if (init_Controller == -3 || init_Controller == 3) 
		{
			transform.localEulerAngles = new Vector3 (aircraft.angleElevator, 0, 0);
		}
		if (init_Controller == -4 || init_Controller == 4) 
		{
			transform.localEulerAngles = new Vector3 (0, aircraft.angleRudder, 0);
		}
	}
}
