/*
 * Spins a part every frame at angularVelocity degrees per second: type 0 about local Z, type 3
 * about local Y or X as type_Axis selects (0 or 1). Other types stay still.
 */
using UnityEngine;

public class Propeller_FA : MonoBehaviour {

    public int angularVelocity;

    public int type_Propeller;
    public int type_Axis;

    void Update () {
        if (type_Propeller == 0)
        {
            transform.Rotate(Vector3.forward * Time.deltaTime * angularVelocity);
        }

        if(type_Propeller == 3)
        {
            if (type_Axis == 0)
            {
                transform.Rotate(Vector3.up * Time.deltaTime * angularVelocity);
            }

            if (type_Axis == 1)
            {
                transform.Rotate(Vector3.right * Time.deltaTime * angularVelocity);
            }
        }
    }
}
