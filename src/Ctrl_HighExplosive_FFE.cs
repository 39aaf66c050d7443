/*
 * Drives a fired high-explosive shell each physics step, with three setups chosen at spawn: guided
 * artillery (signal_ForTank 0), tank round (signal_ForTank 1) and aircraft round (isAircraftHE).
 * Awake reads the shared OperationManager_FFE target and, for a guided shell, aims first at a
 * point 2500 units above it. FixedUpdate then pushes the rigidbody forward, TargetPosition
 * switches the shell to homing on a scattered target, and DetectLand and OnTriggerEnter decide
 * when Explosion fires. A guided base-gun shell can claim the manager's single time-of-flight
 * display flag, which OnGUI draws and the shell hands back on arrival or explosion.
 */
using System;
using UnityEngine;

public class Ctrl_HighExplosive_FFE : MonoBehaviour
{
	private Rigidbody m_rigidbody;

	public int signal_ForTank;
	public int signal_IsProjectileFromBaseGun;
	public bool isAircraftHE;
	public Texture image_FlightTime;
	public GameObject fireSmoke;
	public GameObject explosion;
	public GameObject explodedPosition;
	public GameObject deathZone;
	public AudioClip clip_ArtilleryFire;
	public AudioClip clip_LandExplosion;

	private AudioSource source_Explosion;
	private int signal_isExploded;
	public int signal_LaunchedFrom;
	private int signal_TargetAllocated;
	public int isTF;
	private float velocity_HE;
	private Vector3 targetPosition = new Vector3 (0f, 0f, 0f);
	private Vector3 headPosition = new Vector3 (0f, 0f, 0f);
	private Vector3 originPosition = new Vector3 (0f, 0f, 0f);
	/// <summary>
	/// Set to 1 only by the shell that claimed opsManager.signal_ShowTimeOfFlight, so only that
	/// shell draws the readout and only it clears the shared flag.
	/// </summary>
	private int ownShowTimeOfFlight;
	private OperationManager_FFE opsManager;
	private Transform pos_View;
	private int signal_IsCalculated;
	private GUIStyle styleInfo;
	private Vector2 sizeInfo;
	private GUIContent contentInfo;
	private int timeOfFlight;
	/// <summary>
	/// 0 while climbing toward headPosition, 1 once homing on targetPosition; TargetPosition only
	/// ever moves it from 0 to 1.
	/// </summary>
	private int signal_HeadtoTarget;
	private float timeDR;
	private int signal_DetectReady;
	/// <summary>
	/// Evaluated once when the component is created, so the readout icon keeps the screen height at
	/// spawn; 1080 pixels gives 72.
	/// </summary>
	private int size_TI = Screen.height / 15;
	private float waitDR = 0.5f;
	private float detectingRange = 25f;
	/// <summary>
	/// One-shot guards: COT_Exploded lets Exploded zero the velocity once, and COT_Explosion lets
	/// the blast effects spawn once even if several triggers or the airburst check fire.
	/// </summary>
	private int COT_Exploded = 1;
	private int COT_Explosion = 1;

	void Awake ()
	{
		m_rigidbody = gameObject.GetComponent<Rigidbody> ();
		opsManager = GameObject.Find ("OperationManager_FFE").GetComponent<OperationManager_FFE> ();
		pos_View = GameObject.Find ("MissionView_FFE").GetComponent<Transform> ();
		source_Explosion = GetComponent<AudioSource> ();
		source_Explosion.clip = clip_ArtilleryFire;
		// Shells from launcher 0 play the firing sound at full volume, others at 0.8.
		if (signal_LaunchedFrom == 0) {
			source_Explosion.volume = 1.0f;
		} else {
			source_Explosion.volume = 0.8f;
		}

		if (isAircraftHE == false) {
			if (signal_ForTank == 0) {

				signal_TargetAllocated = opsManager.signal_TargetAllocated;

				// Targets nearer than 4500 units are treated as unallocated, so such a shell keeps
				// its launch heading with no climb, homing or time-of-flight readout.
				if (Vector3.Distance (transform.position, opsManager.selectedTargetPosition) < 4500.0f) {
					signal_TargetAllocated = 0;
				}

				if (signal_IsProjectileFromBaseGun == 1) {
					if (signal_TargetAllocated == 1) {
						// Only the first guided base-gun shell takes the shared display flag;
						// later shells see it set and show nothing until it is released.
						if (opsManager.signal_ShowTimeOfFlight == 0) {
							opsManager.signal_ShowTimeOfFlight = 1;
							ownShowTimeOfFlight = 1;
						}
					}
				}
			
				if (signal_TargetAllocated == 1) {
					originPosition = transform.position;
					targetPosition = opsManager.selectedTargetPosition;
					// The shell climbs toward a point 2500 units above the target before turning
					// down onto it, giving a lobbed path.
					headPosition = targetPosition + new Vector3 (0f, 2500f, 0f);
					transform.LookAt (headPosition);
					signal_IsCalculated = 1;
				}
			} else {
				float x = 0.0f;
				float y = 0.0f;
				// Tank rounds get a small random spread of up to 0.1 degree in pitch and 0.2
				// degree in yaw.
				x = UnityEngine.Random.Range (-0.1f, 0.1f);
				y = UnityEngine.Random.Range (-0.2f, 0.2f);
				transform.localEulerAngles = transform.localEulerAngles + new Vector3 (x, y, 0.0f);
			}

			Instantiate (fireSmoke, transform.position, transform.rotation);
			source_Explosion.Play ();
		} else {
			signal_DetectReady = 1;
			float x = 0.0f;
			float y = 0.0f;
			// Aircraft rounds skip arming and get a wider pitch spread of -0.7 to 0.5 degrees,
			// biased to one side.
			x = UnityEngine.Random.Range (-0.7f, 0.5f);
			y = UnityEngine.Random.Range (-0.2f, 0.2f);
			transform.localEulerAngles = transform.localEulerAngles + new Vector3 (x, y, 0.0f);
		}
		// A shell that never explodes is still removed after 90 seconds.
		Destroy (gameObject, 90.0f);

		Init_Value ();
		Init_GUI ();
	}

	private void Init_Value ()
	{
		// FixedUpdate scales velocity_HE by the physics step, so with a 0.02 s step 15000 gives
		// 300 units per second and 55000 gives 1100. detectingRange sets how far DetectLand's rays
		// reach: 25 for artillery, 1 for tank rounds.
		if (isAircraftHE == false) {
			if (signal_ForTank == 0) {
				velocity_HE = 15000.0f;
				detectingRange = 25f;
			} else {
				velocity_HE = 15000.0f;
				detectingRange = 1f;
				signal_DetectReady = 1;
			}
		} else {
			velocity_HE = 55000.0f;
		}
	}

	private void Init_GUI ()
	{
		styleInfo = new GUIStyle ();
		styleInfo.richText = true;
		styleInfo.fontSize = Screen.height / 35;
		styleInfo.fontStyle = FontStyle.Bold;
		styleInfo.normal.textColor = Color.red;
		// Two digits of seconds are measured once so OnGUI can centre the label horizontally.
		contentInfo = new GUIContent ("Time of Flight: 99s");
		sizeInfo = styleInfo.CalcSize(contentInfo);
	}

	void OnGUI ()
	{
		if (signal_isExploded == 0) {
			if (signal_IsProjectileFromBaseGun == 1) {
				if (signal_IsCalculated == 1) {
					if (isAircraftHE == false) {
						if (timeOfFlight >= 0) {
							if (ownShowTimeOfFlight == 1) {

								// The button only draws the flight-time icon; its click result is
								// ignored.
								if (GUI.Button (new Rect (Screen.width * 0.5f - size_TI * 1.25f, Screen.height - Screen.height * 0.95f, size_TI * 2.5f, size_TI * 2.5f), image_FlightTime, styleInfo)) {

								}
								GUI.Label (new Rect (Screen.width * 0.5f - sizeInfo.x * 0.5f, Screen.height - Screen.height * 0.8f, size_TI, size_TI), "Time of Flight: " + timeOfFlight.ToString () + "s", styleInfo);

							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Whole seconds left, computed as remaining distance over one hundredth of velocity_HE: 3000
	/// units at 15000 gives 3000 / 150 = 20.
	/// </summary>
	void TimeOfFlight ()
	{
		if (timeOfFlight >= 0) {
			timeOfFlight = (int)(Vector3.Distance (targetPosition, transform.position) / (velocity_HE * 0.01f));
		} else {
			timeOfFlight = 0;
		}
	}

	void TargetPosition ()
	{
		if (signal_TargetAllocated == 1) {
			
			if (signal_HeadtoTarget == 0) {
				transform.LookAt (headPosition);
				// Homing starts once the shell has covered more than 70% of the straight distance
				// from launch to the climb point. The target then gets a random scatter of up to
				// 200 units in x and z, plus a 5 to 15 unit lift when isTF is nonzero.
				if(Vector3.Distance(transform.position, originPosition) > Vector3.Distance(headPosition, originPosition)*0.7f) {
					signal_HeadtoTarget = 1;

					if(isTF == 0)
						targetPosition = targetPosition + new Vector3 (UnityEngine.Random.Range(-200f, 200f), 0f, UnityEngine.Random.Range(-200f, 200f));
					else
						targetPosition = targetPosition + new Vector3 (UnityEngine.Random.Range(-200f, 200f), UnityEngine.Random.Range(5f, 15f), UnityEngine.Random.Range(-200f, 200f));
				}
			} else {
				// Steering stops inside 70 units, so the shell keeps its last heading for the
				// final approach.
				if(Vector3.Distance(transform.position, targetPosition) > 70f) {
					transform.LookAt (targetPosition);
				}
				if(isTF == 0) {
					// With isTF 0 the shell arms ground detection inside 250 units and hands back
					// the time-of-flight display inside 10; the blast itself comes from a trigger.
					if (Vector3.Distance(transform.position, targetPosition) < 250f) {
						signal_DetectReady = 1;
					}
					if (Vector3.Distance(transform.position, targetPosition) < 10f) {
						if (ownShowTimeOfFlight == 1) {
							opsManager.signal_ShowTimeOfFlight = 0;
							ownShowTimeOfFlight = 0;
						}
					}
				} else {
					// With isTF nonzero the shell bursts on its own within 15 units of the lifted
					// aim point and drops the marker 35 units below along its local up axis.
					if(Vector3.Distance(transform.position, targetPosition) < 15f) {
						if(COT_Explosion == 1) {
							velocity_HE = 0;
							m_rigidbody.velocity = transform.forward * (velocity_HE);
							Instantiate (explosion, transform.position, transform.rotation);
							Instantiate (explodedPosition, transform.TransformPoint (Vector3.up * -35.0f), Quaternion.Euler (Vector3.up));
							Instantiate (deathZone, transform.position, transform.rotation);
							source_Explosion.clip = clip_LandExplosion;
							source_Explosion.Play ();
							if (signal_ForTank == 0) {
								if (signal_IsProjectileFromBaseGun == 1) {
									if (ownShowTimeOfFlight == 1) {
										opsManager.signal_ShowTimeOfFlight = 0;
										ownShowTimeOfFlight = 0;
									}
								}
							}
							Destroy (gameObject, 0.5f);
							COT_Explosion = 0;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Before arming, a tank round adds up physics time until waitDR (0.5 s) passes. Once armed,
	/// one forward ray of detectingRange and four side rays of a tenth of it (25 and 2.5 units for
	/// artillery) are cast; the conditions short-circuit, so hit holds the first ray that struck.
	/// </summary>
	void DetectLand ()
	{
		if (signal_DetectReady == 0) {
			if (signal_ForTank == 1) {
				timeDR = timeDR + Time.deltaTime;
				if (timeDR > waitDR) {
					timeDR = 0;
					signal_DetectReady = 1;
				}
			}
		} else {

			RaycastHit hit;

			if (Physics.Raycast (transform.position, transform.TransformDirection (Vector3.forward), out hit, detectingRange)
			    || Physics.Raycast (transform.position, transform.TransformDirection (Vector3.up * 1f), out hit, detectingRange *  0.1f)
			    || Physics.Raycast (transform.position, transform.TransformDirection (Vector3.up * -1f), out hit, detectingRange *  0.1f)
			    || Physics.Raycast (transform.position, transform.TransformDirection (Vector3.right * 1f), out hit, detectingRange *  0.1f)
			    || Physics.Raycast (transform.position, transform.TransformDirection (Vector3.right * -1f), out hit, detectingRange *  0.1f)) {
				
				if (hit.collider.gameObject.CompareTag ("Land") || hit.collider.gameObject.CompareTag ("BombZone")) {
					// A Land or BombZone hit eases the shell toward the hit point by four times
					// the step each frame.
					transform.position = Vector3.Lerp (transform.position, hit.point, Time.deltaTime * 4f);
				}
			}
		}
	}

	/// <summary>
	/// Runs in place of flight once signal_isExploded is set, zeroing the velocity a single time.
	/// </summary>
	void Exploded ()
	{
		if (COT_Exploded == 1) {
			m_rigidbody.velocity = transform.forward * (0);
			COT_Exploded = 0;
		}
	}

	void MissionView_Manager ()
	{
		// In view mode 9 the mission camera hovers 1550 units above the aim point and tracks the
		// shell.
		if (opsManager.selectedPart == 9) {
			if (signal_isExploded == 0) {
				pos_View.position = targetPosition + new Vector3 (0f, 1550f, 0f);
				pos_View.LookAt (transform.position);
			}
		}
	}

	/// <summary>
	/// Stops the shell and spawns the blast, a marker one unit above along local up and a damage
	/// zone. It then swaps to the impact sound and releases the time-of-flight display if this
	/// shell owns it. Callers guard it with COT_Explosion.
	/// </summary>
	void Explosion ()
	{
		velocity_HE = 0;
		m_rigidbody.velocity = transform.forward * (velocity_HE);
		Instantiate (explosion, transform.position, Quaternion.Euler (Vector3.up));
		Instantiate (explodedPosition, transform.TransformPoint (Vector3.up * 1f), Quaternion.Euler (Vector3.up));
		Instantiate (deathZone, transform.position, transform.rotation);
		source_Explosion.clip = clip_LandExplosion;
		source_Explosion.Play ();
		if (signal_ForTank == 0) {
			if (signal_IsProjectileFromBaseGun == 1) {
				if (ownShowTimeOfFlight == 1) {
					opsManager.signal_ShowTimeOfFlight = 0;
					ownShowTimeOfFlight = 0;
				}
			}
		}
	}

	void OnTriggerEnter (Collider other)
	{
		// Land contact before arming is ignored; Armor and DeathZone detonate the shell at any
		// time.
		if (other.gameObject.CompareTag ("Land")) {
			if (signal_DetectReady == 1) {
				if (signal_isExploded == 0) {
					if (COT_Explosion == 1) {
						Explosion ();
						COT_Explosion = 0;
					}
					Destroy (gameObject, 0.5f);
				}
			}
		}

		if (other.gameObject.CompareTag ("Armor")||other.gameObject.CompareTag ("DeathZone")) {
			if (signal_isExploded == 0) {
				
				if (COT_Explosion == 1) {
					Explosion ();
					COT_Explosion = 0;
				}
				Destroy (gameObject, 0.5f);
			}
		}
	}

	void FixedUpdate ()
	{
		if (signal_isExploded == 0) {
			// Velocity is rebuilt from the facing every step, so the LookAt turns in
			// TargetPosition change the flight path directly.
			m_rigidbody.velocity = transform.forward * Time.deltaTime * (velocity_HE);
			// Only shells from launcher 0 probe for ground with rays; the others rely on their
			// triggers.
			if (signal_LaunchedFrom == 0) {
				DetectLand ();
			}
			if (isAircraftHE == false) {
				if (signal_ForTank == 0) {
					TargetPosition ();
				}

				if (signal_IsProjectileFromBaseGun == 1) {
					if (signal_IsCalculated == 1) {
						TimeOfFlight ();
					}
				}
			}
		} else {
			Exploded ();
		}
	}
}
