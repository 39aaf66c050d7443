/*
 * Each call turns the object by 30 degrees per second times the frame time, so it must be called
 * every frame to turn steadily.
 */
using UnityEngine;

public class Rotator_FA : MonoBehaviour {

	public void RotateL()
	{
		transform.Rotate(0, -30 * Time.deltaTime, 0);
	}

	public void RotateR() 
	{
		transform.Rotate(0, 30 * Time.deltaTime, 0);
	}

	public void RotateU() 
	{
		transform.Rotate(-30 * Time.deltaTime, 0, 0);
	}

	public void RotateD() 
	{
		transform.Rotate(30 * Time.deltaTime, 0, 0);
	}
}
