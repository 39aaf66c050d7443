/*
 * Flies an artillery shell until it nears land, then explodes it. Awake adds a small random aim
 * offset, starts the firing sound and reads the launching gun's firePower with a backward raycast.
 * Each physics step, FixedUpdate counts down a 0.5-second arming delay and calls DetectLand. Until
 * the shell explodes, it then sets the velocity from firePower and adds a small pitch, so the path
 * bends. When the main view's camPos is 66, the view trails the shell.
 */
using UnityEngine;

public class Ctrl_HE_FA : MonoBehaviour {

	Rigidbody m_rigidbody;
	Ctrl_MainView_FA view;

	public GameObject explosion;

	public AudioClip explosionSoundClip;
	AudioSource explosionSoundSource;

	/// <summary>
	/// This speed is used when the backward ray finds no Artillery-tagged collider.
	/// </summary>
	float firePower = 900.0f;

	int signal_IsExplosion;
	float timeReady;
	int signal_Ready;
	float waitReady = 0.5f;

	void Awake()
	{
		m_rigidbody = this.gameObject.GetComponent<Rigidbody> ();
		view = GameObject.Find ("MainView_FA").GetComponent<Ctrl_MainView_FA> ();

		float rvx = Random.Range (-2.5f, 2.5f);
		float rvy = Random.Range (-0.1f, 0.1f);
		this.transform.localEulerAngles += new Vector3 (rvx, rvy, 0);

		explosionSoundSource = this.gameObject.AddComponent<AudioSource>();
		explosionSoundSource.clip = explosionSoundClip;
		explosionSoundSource.Play();

		RaycastHit hit;
		if (Physics.Raycast (transform.position, transform.forward * -1, out hit, 100))
		{
			if (hit.collider.gameObject.tag == "Artillery")
			{
				// With a gun firePower of 1000, the shell speed lands between 970 and 1030.
				firePower = hit.collider.gameObject.GetComponent<Ctrl_Artillery_FA> ().firePower * Random.Range (0.97f, 1.03f);
			}
		}
	}

	void DetectLand()
	{
		RaycastHit hit;
		// The || chain stops at the first ray that hits any collider, so only that hit is checked
		// for the Land tag.
		if (Physics.Raycast (transform.position, transform.forward, out hit, 25) ||
			Physics.Raycast (transform.position, transform.up, out hit, 25) ||
			Physics.Raycast (transform.position, transform.up * -1, out hit, 25) ||
			Physics.Raycast (transform.position, transform.right, out hit, 25) ||
			Physics.Raycast (transform.position, transform.right * -1, out hit, 25)) 
		{
			if (hit.collider.gameObject.tag == "Land") 
			{
				// The land check does nothing until the shell is armed, and it can only fire once.
				if (signal_IsExplosion == 0 && signal_Ready == 1)
				{
					signal_IsExplosion = 1;
					this.gameObject.GetComponent<Collider> ().isTrigger = false;
					Instantiate (explosion, this.transform.position, hit.collider.transform.rotation);
					firePower = 0;
					// Zeroing firePower and the velocity stops the shell for the 0.1 seconds
					// before it is destroyed.
					m_rigidbody.velocity = transform.forward * 0;
					Destroy (this.gameObject, 0.1f);
				}
			}
		}
		// This check runs every step, so while the gun is within 100 units behind the shell, the
		// speed is re-randomized each step.
		if (Physics.Raycast (transform.position, transform.forward * -1, out hit, 100))
		{
			if (hit.collider.gameObject.tag == "Artillery")
			{
				firePower = hit.collider.gameObject.GetComponent<Ctrl_Artillery_FA> ().firePower * Random.Range (0.97f, 1.03f);
			}
		}
	}

	void FixedUpdate () 
	{
		if (signal_Ready == 0) 
		{
			timeReady += Time.deltaTime;
			if (timeReady > waitReady)
			{
				signal_Ready = 1;
				timeReady = 0;
			}
		}

		DetectLand ();

		if (signal_IsExplosion == 0)
		{
			m_rigidbody.velocity = transform.forward * firePower;
			// The shell pitches 0.1 degrees about its local X axis every physics step, which
			// curves its path.
			transform.Rotate (0.1f, 0, 0);
		}

		//milsim cam
		if (view.camPos == 66 && signal_IsExplosion == 0) 
		{
			// A factor of deltaTime times 0.1 moves the camera only a small fraction of the gap
			// each step.
			view.transform.position = Vector3.Lerp(view.transform.position, this.transform.position, Time.deltaTime * 0.1f);
			view.transform.rotation = this.transform.rotation;
		}
	}
}
