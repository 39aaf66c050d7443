/*
 * Snaps the object's height to Land-tagged ground below it, once at Start, keeping its x and z.
 */
using UnityEngine;

public class Points_FFE : MonoBehaviour
{
    void Start()
    {
        Vector3 temp;
        temp = new Vector3();
        RaycastHit hit;

        // The rear ray runs only if the front one misses, and a hit on anything not tagged Land
        // leaves the object unmoved.
        if (Physics.Raycast(transform.TransformPoint(Vector3.forward*1.5f + Vector3.up * 7500), transform.up * -1, out hit, 8500)
            || Physics.Raycast(transform.TransformPoint(Vector3.forward*-1.5f + Vector3.up * 7500), transform.up * -1, out hit, 8500))
        {
            if (hit.collider.gameObject.CompareTag("Land"))
            {
                temp.x = transform.position.x;
                temp.y = hit.point.y;
                temp.z = transform.position.z;
                transform.position = temp;
            }
        }
    }
}
