/*
 * Spins this object about its local z axis at 1600 degrees per second.
 */
using UnityEngine;

public class Propeller_GI : MonoBehaviour
{
    private int Speed = 1600;

    void Update()
    {
        this.transform.Rotate(new Vector3(0, 0, 1) * Time.deltaTime * Speed);
    }
}
