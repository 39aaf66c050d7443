/*
 * Fires a bullet with a random spread that depends on type_Bullet. Each physics step it sets the
 * velocity along the nose and probes 15 units in five directions. On land it spawns one hit effect
 * and removes itself. Otherwise it expires after 5 seconds.
 */
using UnityEngine;

public class Bullet_FA : MonoBehaviour
{
	Rigidbody m_rigidbody;

	public int type_Bullet;
	public float velocityBullet;

	public GameObject bulletHit;

	int signal_IsHit;


	void Awake()
	{
		m_rigidbody = GetComponent<Rigidbody> ();

		float rvx = 0;
		float rvy = 0;

		// A negative X angle tips the nose up. Type 0 rises 0.2 to 0.8 degrees with ±0.2 yaw, and
		// type 1 rises 1.2 to 1.8 degrees with ±1.2 yaw. Other types fly straight.
		if (type_Bullet == 0) 
		{
			rvx = Random.Range (-0.8f, -0.2f);
			rvy = Random.Range (-0.2f, 0.2f);
		}
		if (type_Bullet == 1) 
		{
			rvx = Random.Range (-1.8f, -1.2f);
			rvy = Random.Range (-1.2f, 1.2f);
		}

		//Dispersion ratio
		this.transform.localEulerAngles += new Vector3 (rvx, rvy, 0);

		Destroy (this.gameObject, 5);
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Enemy" ||
			other.gameObject.tag == "OurForces")
		{
			Destroy (this.gameObject, 0.01f);
		}
	}

	void FixedUpdate () 
	{
		// The speed is reapplied every step, so the bullet keeps a constant velocityBullet along
		// its current nose.
		m_rigidbody.velocity = transform.forward * velocityBullet;

		RaycastHit hit;
		// Only the first ray that hits any collider is tested for the Land tag.
		if (Physics.Raycast (transform.position, transform.TransformDirection(Vector3.forward), out hit, 15) ||
			Physics.Raycast (transform.position, transform.TransformDirection(Vector3.up), out hit, 15) ||
			Physics.Raycast (transform.position, transform.TransformDirection(Vector3.up * -1), out hit, 15) ||
			Physics.Raycast (transform.position, transform.TransformDirection(Vector3.right), out hit, 15) ||
			Physics.Raycast (transform.position, transform.TransformDirection(Vector3.right * -1), out hit, 15))
		{
			if (hit.collider.gameObject.tag == "Land")
			{
				// signal_IsHit guards the hit effect so it spawns only once, even if a Land hit
				// comes before Destroy takes effect.
				if (signal_IsHit == 0)
				{
					signal_IsHit = 1;
					this.gameObject.GetComponent<Collider> ().isTrigger = false;
					m_rigidbody.velocity = transform.forward * 0;
					Instantiate (bulletHit, this.transform.position, hit.collider.transform.rotation);
					Destroy (this.gameObject);
				}
			}
		}
	} 
}
