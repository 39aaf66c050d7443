/*
 * On its first collision, it hides the mesh, stops the trail particles, plays the splash and
 * destroys the object two seconds later, so the splash has time to show.
 */
using UnityEngine;

public class FxSplash : MonoBehaviour {
	public ParticleSystem Ps_Splash;
	public ParticleSystem Ps_Trail;
	MeshRenderer mh;
	void Start()
	{
		mh = GetComponent<MeshRenderer>();
	}
	private void OnCollisionEnter(Collision collision)
	{
		mh.enabled = false;
		Ps_Trail.Stop ();
		Ps_Splash.Play();
		Invoke("DestroyFx", 2);
	}
	void DestroyFx()
	{
		Destroy(gameObject);
	}
}
