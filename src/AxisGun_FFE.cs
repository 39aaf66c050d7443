/*
 * Turns this object's rotation gradually toward pointView while the root's front observer reports
 * fire-ready as 1.
 */
using UnityEngine;

public class AxisGun_FFE : MonoBehaviour 
{
	public Transform pointView;
	Ctrl_FrontObserver_FFE observer;


	void Awake()
	{
		observer = gameObject.transform.root.GetComponent<Ctrl_FrontObserver_FFE> ();
	}


	void FixedUpdate()
	{
		if (observer.signal_FireReady == 1) {

			transform.rotation = Quaternion.Lerp (transform.rotation, pointView.rotation, Time.deltaTime * 5);
		}
	}
}
