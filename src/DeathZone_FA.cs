/*
 * Removes its game object three seconds after it first becomes active.
 */
using UnityEngine;

public class DeathZone_FA : MonoBehaviour {

    void Start () {
        Destroy(this.gameObject, 3.0f);
    }

}
