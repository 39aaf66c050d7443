/*
 * Moves this object forward along its own facing at a steady 150 × 0.025 = 3.75 units per second.
 */
using UnityEngine;

public class EndingGroup_FFE : MonoBehaviour
{

    void Update()
    {
        this.transform.position = Vector3.Lerp(this.transform.position, this.transform.TransformPoint(Vector3.forward * 150f), Time.deltaTime * 0.025f);
    }
}
