/*
 * While camPos is 55, the barrel follows the gun's signal_GunReady. At 1 it eases toward
 * pointMainBarrel, and at 0 it jumps to pointBarrelHolder. In both cases it takes
 * pointMainBarrel's rotation. Any other camPos or signal value leaves it where it is.
 */
using UnityEngine;

public class Ctrl_MainBarrel_FA : MonoBehaviour {

	public Transform pointMainBarrel;
	public Transform pointBarrelHolder;


	Ctrl_MainView_FA view;
	public GameObject artillery;

	void Start () 
	{
		view = GameObject.Find ("MainView_FA").GetComponent<Ctrl_MainView_FA> ();
	}

	void Update () 
	{
		if (view.camPos == 55) 
		{
			if (artillery.GetComponent<Ctrl_Artillery_FA> ().signal_GunReady == 1) 
			{
				transform.position = Vector3.Lerp (transform.position, pointMainBarrel.position, Time.deltaTime * 2.8f);
				transform.rotation = pointMainBarrel.rotation;
			}
			if (artillery.GetComponent<Ctrl_Artillery_FA> ().signal_GunReady == 0) 
			{
				transform.position = pointBarrelHolder.position;
				transform.rotation = pointMainBarrel.rotation;
			}
		}
	}
}
