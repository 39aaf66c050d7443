/*
 * Sweeps a detection point. While the parent tank or flak has no target, each frame it turns to a
 * random yaw up to 75 degrees either side and tips slightly down: up to 1 degree for a tank and 3
 * for flak, since a positive x angle turns forward downward. Once a target is held it points
 * straight ahead. An aircraft's point always sweeps, pitching from 15 up to 5 down.
 */
using UnityEngine;

public class AdvancedDetection_GI : MonoBehaviour {

    public bool isFlak;
    public bool isAircraft;

    Ctrl_Tank_GI tank;
    Ctrl_Flak_GI flak;

    Transform m_transform;

    void Awake()
    {
        m_transform = transform;

        if (isAircraft == false) {
            if (isFlak == false) {
                // Awake looks the parent up once, and Update reads its haveMyTarget every frame.
                tank = gameObject.GetComponentInParent<Ctrl_Tank_GI>();
            } else {
                flak = gameObject.GetComponentInParent<Ctrl_Flak_GI>();
            }
        }
    }
    void Update()
    {
        if (isAircraft == false) {
            if (isFlak == false) {
                if (tank.haveMyTarget == false) {
                    m_transform.localEulerAngles = new Vector3(Random.Range(0.0f, 1.0f), Random.Range(-75.0f, 75.0f), 0.0f);
                } else {
                    m_transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
                }
            } else {
                if (flak.haveMyTarget == false) {
                    m_transform.localEulerAngles = new Vector3(Random.Range(0.0f, 3.0f), Random.Range(-75.0f, 75.0f), 0.0f);
                } else {
                    m_transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
                }
            }
        } else {
            m_transform.localEulerAngles = new Vector3(Random.Range(-15.0f, 5.0f), Random.Range(-75.0f, 75.0f), 0.0f);
        }
    }

}
