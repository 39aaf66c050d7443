using UnityEngine;

public class Ctrl_Aircraft_FA : MonoBehaviour {
    public float angleFlap, angleAileronL, angleAileronR, angleElevator, angleRudder;
    public int type_Aircraft, signal_IsEnemy, viewNum_OurForces, viewNum_Enemy, flightOrder, signal_GenFlare;
}
