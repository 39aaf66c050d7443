/*
 * Flies a rocket at constant speed along its own forward axis and explodes on ground or on an
 * opposing aircraft. At spawn, Awake scatters its heading and scans aircraft within 50 units to
 * learn its side, the launcher's number and order, and whether it is guided. FixedUpdate steers
 * guided rockets once they are armed, probes with raycasts for land and targets, and reapplies
 * velocity until signal_IsExplosion is set. Update runs the arming timer and the guided time-out.
 * OnGUI marks guided rockets ahead of the view with a green or red icon by side.
 */
using UnityEngine;

public class Rocket_FA : MonoBehaviour {

    Rigidbody m_rigidbody;

    /// <summary>
    /// 1 means guided, set only when the scanned aircraft has type_Aircraft 2; otherwise 0.
    /// </summary>
    int type_Rocket;

    public Texture image_TargetGreen;
    public Texture image_TargetRed;

    public GameObject explosion;
    public GameObject airExplosion;

    private Ctrl_WingCommander_FA wingCommand;

    Transform pos_View;

    public AudioClip rocketSoundClip;
    private AudioSource rocketSoundSource;

    int aircraftNum;
    int affiliatedGroup;
    int aircraftOrder;

    /// <summary>
    /// Last known target position; it keeps its previous value, initially the world origin, when
    /// the wing commander returns no target.
    /// </summary>
    Vector3 vTarget = new Vector3();

    //Prame
    float velocityRocket = 750.0f;

    /// <summary>
    /// Icon unit, screen height / 30 at construction, e.g. 36 px at 1080; the drawn icon is two
    /// thirds of it, 24 px.
    /// </summary>
    int size_TI = Screen.height / 30;

    /// <summary>
    /// Seconds before the collider grows to full size and guidance may start.
    /// </summary>
    float waitReady = 0.5f;

    /// <summary>
    /// Guided flight time after which signal_IsExplosion is set: velocity is no longer reapplied
    /// and no raycast or collision can trigger an explosion.
    /// </summary>
    float waitTO = 10.0f;

    /// <summary>
    /// 0 until the rocket has exploded or timed out; every explosion path checks it, so at most one
    /// explosion prefab is spawned.
    /// </summary>
    int signal_IsExplosion;

    float timeReady = 0;
    int signal_Ready = 0;

    float timeTO = 0;
    int signal_TimeOut = 0;

    void Awake () {
        m_rigidbody = GetComponent<Rigidbody>();
        // The initial velocity uses the spawn heading, before the scatter below; FixedUpdate
        // realigns it to the new forward.
        m_rigidbody.velocity = transform.forward * velocityRocket;

        wingCommand = GameObject.Find("WingCommander_FA").GetComponent<Ctrl_WingCommander_FA>();
        pos_View = GameObject.Find("MainView_FA").GetComponent<Transform>();

        // Adds scatter to the Euler angles: X by -1.1 to 0.9 degrees, Y by -0.2 to 0.2.
        float rvx = Random.Range(-1.1f, 0.9f);
        float rvy = Random.Range(-0.2f, 0.2f);
        transform.localEulerAngles += new Vector3(rvx, rvy, 0.0f);

        rocketSoundSource = gameObject.AddComponent<AudioSource>();
        rocketSoundSource.clip = rocketSoundClip;
        rocketSoundSource.Play();

        // Kept tiny until Update widens it to 5 after waitReady seconds.
        gameObject.GetComponent<SphereCollider>().radius = 0.01f;

        // Every tagged aircraft within 50 units is scanned and the nearest, the launcher, sets side,
        // number and order; each must carry Ctrl_Aircraft_FA.
        Collider[] cols = Physics.OverlapSphere(transform.position, 50);
        float nearest = float.MaxValue;

        foreach (Collider o in cols)
        {
            float distance = Vector3.Distance(o.transform.position, transform.position);
            if ((o.gameObject.tag == "OurForces" || o.gameObject.tag == "Enemy") && distance < nearest)
            {
                nearest = distance;
                type_Rocket = 0;
                if (o.GetComponent<Ctrl_Aircraft_FA>().signal_IsEnemy == 0)
                {
                    aircraftNum = o.GetComponent<Ctrl_Aircraft_FA>().viewNum_OurForces;
                    aircraftOrder = o.GetComponent<Ctrl_Aircraft_FA>().flightOrder;

                    if(o.GetComponent<Ctrl_Aircraft_FA>().type_Aircraft == 2)
                    {
                        type_Rocket = 1;
                    }

                    // 1 is our forces and 2 the enemy; it picks the icon colour and which tag
                    // DetectTarget treats as hostile.
                    affiliatedGroup = 1;
                }

                if (o.GetComponent<Ctrl_Aircraft_FA>().signal_IsEnemy == 1)
                {
                    aircraftNum = o.GetComponent<Ctrl_Aircraft_FA>().viewNum_Enemy;
                    aircraftOrder = o.GetComponent<Ctrl_Aircraft_FA>().flightOrder;

                    if (o.GetComponent<Ctrl_Aircraft_FA>().type_Aircraft == 2)
                    {
                        type_Rocket = 1;
                    }

                    affiliatedGroup = 2;
                }
            }
        }

        // Upper bound on lifetime when nothing is hit.
        Destroy(this.gameObject, 50.0f);
    }

    void OnGUI()
    {
        Vector3 pos_Tag = Camera.main.WorldToScreenPoint(transform.position);

        Vector3 pos_Delta = pos_View.position - transform.position;

        // Only guided rockets ahead of the view, and inside a margin of half an icon unit, get an
        // icon; those past the margin draw nothing.
        if (type_Rocket == 1 && Vector3.Dot(pos_Delta, pos_View.forward) <= 0)
        {
            if(pos_Tag.x < size_TI/2 || pos_Tag.x > Screen.width - size_TI / 2 || pos_Tag.y < size_TI / 2 || pos_Tag.y > Screen.height - size_TI / 2)
            {

            }
            else
            {
                if (affiliatedGroup == 1)
                    GUI.DrawTexture(new Rect(pos_Tag.x - size_TI / 3, Screen.height - pos_Tag.y - size_TI / 3, size_TI / 1.5f, size_TI / 1.5f), image_TargetGreen);
                if (affiliatedGroup == 2)
                    GUI.DrawTexture(new Rect(pos_Tag.x - size_TI / 3, Screen.height - pos_Tag.y - size_TI / 3, size_TI / 1.5f, size_TI / 1.5f), image_TargetRed);
            }          
        }
    }

    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "Land")
        {
            if(signal_IsExplosion == 0)
            {
                // On physical ground contact there is one ground explosion, then the rocket stops
                // and is removed 1.5 s later.
                Instantiate(explosion, transform.position, other.transform.rotation);

                signal_IsExplosion = 1;
            }

            velocityRocket = 0;
            m_rigidbody.velocity = transform.forward * velocityRocket;

            Destroy(this.gameObject, 1.5f);
        }
    }

    /// <summary>
    /// Order 2 looks up an air target and order 3 a land unit, each by the launcher's number for
    /// its side; number 0 and other orders leave vTarget unchanged.
    /// </summary>
    void GuidedToTarget()
    {
        if (affiliatedGroup == 1)
        {
            if (aircraftOrder == 2 && aircraftNum != 0)
            {
                if (wingCommand.FindMyAirTargetTransform_OurForces(aircraftNum) != null)
                {
                    vTarget = wingCommand.FindMyAirTargetTransform_OurForces(aircraftNum).position;
                }
            }

            if (aircraftOrder == 3 && aircraftNum != 0)
            {
                if (wingCommand.FindMyLandUnitTransform_OurForces(aircraftNum) != null)
                {
                    vTarget = wingCommand.FindMyLandUnitTransform_OurForces(aircraftNum).position;
                }
            }
        }

        if (affiliatedGroup == 2)
        {
            if (aircraftOrder == 2 && aircraftNum != 0)
            {
                if (wingCommand.FindMyAirTargetTransform_Enemy(aircraftNum) != null)
                {
                    vTarget = wingCommand.FindMyAirTargetTransform_Enemy(aircraftNum).position;
                }
            }

            if (aircraftOrder == 3 && aircraftNum != 0)
            {
                if (wingCommand.FindMyLandUnitTransform_Enemy(aircraftNum) != null)
                {
                    vTarget = wingCommand.FindMyLandUnitTransform_Enemy(aircraftNum).position;
                }
            }
        }

        // Steers by comparing the target's distance to probe points 10 units either side on the
        // local up and right axes, turning 50 degrees per second toward the nearer side. At a 0.02
        // s step, that is 1 degree per step; a target above makes the +up point nearer, and the
        // negative X rotation raises the nose. Equal distances leave that axis alone.
        if (aircraftOrder == 2 || aircraftOrder == 3)
        {
            if (Vector3.Distance(vTarget, transform.TransformPoint(Vector3.up * 10)) > Vector3.Distance(vTarget, transform.TransformPoint(Vector3.up * -10)))
            {
                transform.Rotate(Time.deltaTime * 50, 0, 0);
            }

            if (Vector3.Distance(vTarget, transform.TransformPoint(Vector3.up * 10)) < Vector3.Distance(vTarget, transform.TransformPoint(Vector3.up * -10)))
            {
                transform.Rotate(Time.deltaTime * -50, 0, 0);
            }

            if (Vector3.Distance(vTarget, transform.TransformPoint(Vector3.right * 10)) < Vector3.Distance(vTarget, transform.TransformPoint(Vector3.right * -10)))
            {
                transform.Rotate(0, Time.deltaTime * 50, 0);
            }

            if (Vector3.Distance(vTarget, transform.TransformPoint(Vector3.right * 10)) > Vector3.Distance(vTarget, transform.TransformPoint(Vector3.right * -10)))
            {
                transform.Rotate(0, Time.deltaTime * -50, 0);
            }
        }
    }

    void DetectLand()
    {
        RaycastHit hitLand;

        // Five rays, 50 units ahead and 25 up, down, right and left; the || stops at the first ray
        // that hits anything, and only that hit is tested for the Land tag.
        if (Physics.Raycast(transform.position, transform.TransformDirection(Vector3.forward), out hitLand, 50) || Physics.Raycast(transform.position, transform.TransformDirection(Vector3.up), out hitLand, 25) || Physics.Raycast(transform.position, transform.TransformDirection(Vector3.up * -1), out hitLand, 25) || Physics.Raycast(transform.position, transform.TransformDirection(Vector3.right), out hitLand, 25) || Physics.Raycast(transform.position, transform.TransformDirection(Vector3.right * -1), out hitLand, 25))
        {
            if (hitLand.collider.gameObject.tag == "Land" && signal_IsExplosion == 0)
            {
                signal_IsExplosion = 1;

                gameObject.GetComponent<Collider>().isTrigger = false;

                Instantiate(explosion, transform.position, hitLand.collider.transform.rotation);

                // Zeroed once; FixedUpdate stops reapplying velocity because signal_IsExplosion is
                // now 1.
                m_rigidbody.velocity = transform.forward * 0;

                Destroy(this.gameObject, 0.1f);
            }
        }
    }

    void DetectTarget()
    {
        RaycastHit hitTarget;

        // The same five-ray probe; a hit on the opposing side's tag spawns the air explosion.
        if (Physics.Raycast(transform.position, transform.TransformDirection(Vector3.forward), out hitTarget, 50) || Physics.Raycast(transform.position, transform.TransformDirection(Vector3.up), out hitTarget, 25) || Physics.Raycast(transform.position, transform.TransformDirection(Vector3.up * -1), out hitTarget, 25) || Physics.Raycast(transform.position, transform.TransformDirection(Vector3.right), out hitTarget, 25) || Physics.Raycast(transform.position, transform.TransformDirection(Vector3.right * -1), out hitTarget, 25))
        {
            if (affiliatedGroup == 1 && hitTarget.collider.gameObject.tag == "Enemy" && signal_IsExplosion == 0)
            {
                signal_IsExplosion = 1;

                Instantiate(airExplosion, transform.position, hitTarget.collider.transform.rotation);

                Destroy(this.gameObject, 0.1f);
            }

            if (affiliatedGroup == 2 && hitTarget.collider.gameObject.tag == "OurForces" && signal_IsExplosion == 0)
            {
                signal_IsExplosion = 1;

                Instantiate(airExplosion, transform.position, hitTarget.collider.transform.rotation);

                Destroy(this.gameObject, 0.1f);
            }
        }

        // A separate 1500-unit forward ray sets signal_GenFlare on any aircraft in line, either
        // side, whether or not the rocket has exploded.
        if(Physics.Raycast(transform.position, transform.TransformDirection(Vector3.forward), out hitTarget, 1500))
        {
            if(hitTarget.collider.gameObject.tag == "OurForces" ||hitTarget.collider.gameObject.tag == "Enemy")
            {
                hitTarget.collider.gameObject.GetComponent<Ctrl_Aircraft_FA>().signal_GenFlare = 1;
            }
        }
    }

    void Update()
    {
        // Arming runs once: after waitReady seconds the collider radius grows from 0.01 to 5 and
        // guidance may begin.
        if (signal_Ready == 0)
        {
            timeReady += Time.deltaTime;

            if (timeReady > waitReady)
            {
                gameObject.GetComponent<SphereCollider>().radius = 5.0f;
                signal_Ready = 1;

                timeReady = 0;
            }
        }

        // Only guided rockets time out.
        if (type_Rocket == 1 && signal_TimeOut == 0)
        {
            timeTO += Time.deltaTime;

            if (timeTO > waitTO)
            {
                signal_IsExplosion = 1;

                signal_TimeOut = 1;

                timeTO = 0;
            }
        }
    }

    void FixedUpdate ()
    {
        if(type_Rocket == 1 && signal_Ready == 1)
        {
            GuidedToTarget();
        }

        DetectLand();
        DetectTarget();

        // Resetting velocity every step makes turns from GuidedToTarget redirect the flight and
        // keeps the speed at velocityRocket.
        if (signal_IsExplosion == 0)
        {
            m_rigidbody.velocity = transform.forward * velocityRocket;
        }
    }
}
