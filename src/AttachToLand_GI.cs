/*
 * At 0.5, 1 and 1.5 s it casts a ray down its own axis from 2500 above itself, 8500 long. If the
 * first hit is tagged Land it moves to that height and keeps x and z; any other hit leaves it in
 * place.
 */
using UnityEngine;


public class AttachToLand_GI : MonoBehaviour {

    RaycastHit hitLand;
    Vector3 landPosition = new Vector3();

    void Awake()
    {
        Invoke("AttachToLand", 0.5f);
        Invoke("AttachToLand", 1.0f);
        Invoke("AttachToLand", 1.5f);
    }
    void AttachToLand()
    {
        if (Physics.Raycast(transform.TransformPoint(Vector3.up * 2500.0f), transform.up * -1.0f, out hitLand, 8500.0f)) {
            if (hitLand.collider.gameObject.CompareTag("Land")) {
                landPosition.x = transform.position.x;
                landPosition.y = hitLand.point.y;
                landPosition.z = transform.position.z;
                transform.position = landPosition;
            }

        }
    }

}
