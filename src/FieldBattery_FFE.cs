/*
 * Holds six fire-order integers and one target point as public data, with no behaviour.
 */
using UnityEngine;

public class FieldBattery_FFE : MonoBehaviour
{
    public int fireOrderOn_1;
    public int fireOrderOn_2;
    public int fireOrderOn_3;
    public int fireOrderOn_4;
    public int fireOrderOn_5;
    public int fireOrderOn_6;

    public Vector3 mainTarget;
}
