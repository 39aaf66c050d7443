/*
 * Drives a dropped bomb from launch to impact. Awake sets its speed, adds a small aim spread and
 * starts its sound. It also probes nearby for an OurForces-tagged aircraft to copy that aircraft's
 * speed, type, number and order, and takes our side (affiliatedGroup 1). Update arms the bomb
 * after 0.5 seconds by enlarging its trigger. Each physics step, FixedUpdate steers guided bombs
 * (type_Bomb 1), holds the speed along the nose and, for aircraftType 1, adds a growing drop. A
 * Land trigger spawns one explosion. OnGUI draws a green or red crosshair over guided bombs by
 * affiliatedGroup.
 */
using UnityEngine;

public class Bomb_FA : MonoBehaviour 
{
	Rigidbody m_rigidbody;

	public int type_Bomb;
	public Texture image_TargetGreen;
	public Texture image_TargetRed;

	/// <summary>
	/// On a 1080-pixel-high screen this is 36. The crosshair is then 24 pixels wide, offset by 12,
	/// and kept 18 pixels from the edges, with integer division throughout.
	/// </summary>
	int size_TI = Screen.height / 30;
	Ctrl_WingCommander_FA wingCommand;
	Transform pos_View;
	int aircraftNum;
	int affiliatedGroup;
	int aircraftOrder;
	int aircraftType;
	Vector3 vTarget = new Vector3 ();

	float velocityBomb = 300;

	public GameObject explosion;

	public AudioClip bombSoundClip;
	AudioSource bombSoundSource;

	int signal_IsExplosion;
	float timeReady;
	int signal_Ready;
	float waitReady = 0.5f;

	float grv;

	void Awake()
	{
		m_rigidbody = GetComponent<Rigidbody> ();
		// The bomb starts at 300 along its nose. The probe below may replace velocityBomb, and
		// that value takes effect at the next FixedUpdate.
		m_rigidbody.velocity = transform.forward * velocityBomb;
			
		wingCommand = GameObject.Find ("WingCommander_FA").GetComponent<Ctrl_WingCommander_FA> ();
		pos_View = GameObject.Find ("MainView_FA").GetComponent<Transform> ();

		float rvx = Random.Range (-0.5f, 0.5f);
		float rvy = Random.Range (-0.5f, 0.5f);
		this.transform.localEulerAngles += new Vector3 (rvx, rvy, 0);

		bombSoundSource = this.gameObject.AddComponent<AudioSource>();
		bombSoundSource.clip = bombSoundClip;
		bombSoundSource.Play();

		// The collider stays tiny until Update arms the bomb and sets the radius to 5.
		GetComponent<SphereCollider> ().radius = 0.01f;

		RaycastHit hit;
		if (Physics.Raycast (transform.position, transform.TransformDirection(Vector3.forward * 100), out hit, 50) ||
			Physics.Raycast (transform.position, transform.TransformDirection(Vector3.up * 100), out hit, 50) ||
			Physics.Raycast (transform.position, transform.TransformDirection(Vector3.up * 100 * -1), out hit, 50) ||
			Physics.Raycast (transform.position, transform.TransformDirection(Vector3.right * 100), out hit, 50) ||
			Physics.Raycast (transform.position, transform.TransformDirection(Vector3.right * -100), out hit, 50))
		{
			// Only the first ray that hits anything is checked. A non-OurForces hit leaves the
			// speed at 300 and aircraftType at 0, so the bomb gets no drop, and leaves number,
			// order and side at 0, so a guided bomb is not steered.
			if (hit.collider.gameObject.tag == "OurForces")
			{
				velocityBomb = hit.collider.gameObject.GetComponent<Rigidbody> ().velocity.magnitude;
				aircraftType = hit.collider.gameObject.GetComponent<Ctrl_Aircraft_FA> ().type_Aircraft;
				aircraftNum = hit.collider.gameObject.GetComponent<Ctrl_Aircraft_FA> ().viewNum_OurForces;
				aircraftOrder = hit.collider.gameObject.GetComponent<Ctrl_Aircraft_FA> ().flightOrder;
				affiliatedGroup = 1;
			}
		}

		// The bomb is removed after 30 seconds even if it never hits land.
		Destroy (this.gameObject, 30);
	}

	void OnGUI()
	{
		//Make target's coordinates。
		Vector3 v = Camera.main.WorldToScreenPoint (transform.position);

		//direction of virtual camera and target。
		Vector3 dis = pos_View.position - transform.position;

		//Axis match and dot~target front and back judgment~。
		//If the target is behind the camera, do not draw crosshairs。
		if (type_Bomb == 1) 
		{
			// dis points from the bomb to the view, so a dot product of zero or less with the
			// view's forward means the bomb lies in front of the camera.
			if (Vector3.Dot (dis, pos_View.forward) <= 0) 
			{
				//Processing when the coordinates are off the screen。
				if (v.x < size_TI / 2 || v.x > Screen.width - size_TI / 2 || v.y < size_TI / 2 || v.y > Screen.height - size_TI / 2) 
				{
				} 
				else 
				{
					//Make Crosshairs。
					if (affiliatedGroup == 1) 
					{
						// WorldToScreenPoint measures y from the bottom while GUI measures it from
						// the top, so y is flipped with Screen.height - v.y.
						GUI.DrawTexture (new Rect (v.x - size_TI / 3, Screen.height - v.y - size_TI / 3, size_TI / 1.5F, size_TI / 1.5F), image_TargetGreen);
					}
					if (affiliatedGroup == 2) 
					{
						GUI.DrawTexture (new Rect (v.x - size_TI / 3, Screen.height - v.y - size_TI / 3, size_TI / 1.5F, size_TI / 1.5F), image_TargetRed);
					}
				}
			}
		}
	}

	void GuidedToTarget()
	{
		// Order 3 refreshes vTarget from the group's land-unit lookup, and order 2 steers toward
		// whatever vTarget already holds.
		if (affiliatedGroup == 1 && aircraftOrder == 3 && aircraftNum != 0 && wingCommand.FindMyLandUnitTransform_OurForces (aircraftNum) != null) 
		{
			vTarget = wingCommand.FindMyLandUnitTransform_OurForces (aircraftNum).position;
		}
		if (affiliatedGroup == 2 && aircraftOrder == 3 && aircraftNum != 0 && wingCommand.FindMyLandUnitTransform_Enemy (aircraftNum) != null) 
		{
			vTarget = wingCommand.FindMyLandUnitTransform_Enemy (aircraftNum).position;
		}

		if (aircraftOrder == 2 || aircraftOrder == 3) 
		{
			// The code compares the target's distance to points 10 units above and below the bomb
			// and pitches the nose toward the nearer one at 50 degrees per second: positive X when
			// the lower point is nearer, negative X when the upper one is. Equal distances give no
			// pitch change.
			if (Vector3.Distance (vTarget, transform.TransformPoint (Vector3.up * 10)) > Vector3.Distance (vTarget, transform.TransformPoint (Vector3.up * -10))) {
				transform.Rotate (Time.deltaTime * 50, 0, 0);
			}
			if (Vector3.Distance (vTarget, transform.TransformPoint (Vector3.up * 10)) < Vector3.Distance (vTarget, transform.TransformPoint (Vector3.up * -10))) {
				transform.Rotate (Time.deltaTime * -50, 0, 0);
			}
			// The same test on the left and right points yaws the nose toward the nearer side.
			if (Vector3.Distance (vTarget, transform.TransformPoint (Vector3.right * 10)) < Vector3.Distance (vTarget, transform.TransformPoint (Vector3.right * -10))) {
				transform.Rotate (0, Time.deltaTime * 50, 0);
			}
			if (Vector3.Distance (vTarget, transform.TransformPoint (Vector3.right * 10)) > Vector3.Distance (vTarget, transform.TransformPoint (Vector3.right * -10))) {
				transform.Rotate (0, Time.deltaTime * -50, 0);
			}
		}
	}

	void OnTriggerEnter(Collider other) 
	{
		// Later Land contacts skip the explosion but stop the bomb again and call Destroy again.
		if (other.gameObject.tag == "Land") 
		{
			if (signal_IsExplosion == 0)
			{
				Instantiate (explosion, this.transform.position, other.transform.rotation);
				signal_IsExplosion = 1;
			}
			velocityBomb = 0;
			m_rigidbody.velocity = transform.forward * velocityBomb;
			Destroy (this.gameObject, 1.5f);
		}
	}

	void Update()
	{
		if (signal_Ready == 0) 
		{
			timeReady += Time.deltaTime;
			if (timeReady > waitReady)
			{
				GetComponent<SphereCollider> ().radius = 5f;
				signal_Ready = 1;
				timeReady = 0;
			}
		}
	}

	void FixedUpdate () 
	{	
		if (type_Bomb == 1)
		{
			GuidedToTarget ();
		}

		if (signal_IsExplosion == 0)
		{
			// Resetting the velocity every step keeps the speed fixed while guidance turns the
			// nose.
			m_rigidbody.velocity = transform.forward * velocityBomb;

			//bomb
			if (aircraftType == 1) 
			{
				if (grv < 20) 
				{
					// grv grows by about 1 per second of physics time and stops growing once it
					// reaches 20. After 2 seconds, each step moves the bomb down about 2 units on
					// top of its velocity.
					grv += Time.deltaTime * 1.0f;
				}
				transform.position -= new Vector3 (0, grv, 0);
			}
		}
	}
}
