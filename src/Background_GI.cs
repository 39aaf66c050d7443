/*
 * Seven seconds after Start it starts sinking along its own down axis, each frame by 0.065 × frame
 * time of a one-unit gap, about 1 unit in the 15 s before it is destroyed.
 */
using UnityEngine;


public class Background_GI : MonoBehaviour {

    bool delete_Background;

    void Start()
    {
        Invoke("Delete_Background", 7.0f);
    }
    void Delete_Background()
    {
        delete_Background = true;

        Destroy(gameObject, 15.0f);
    }
    void Update()
    {
        if (delete_Background == true) {
            transform.position = Vector3.Lerp(transform.position, transform.TransformPoint(Vector3.up * -1.0f), Time.deltaTime * 0.065f);
        }
    }

}
