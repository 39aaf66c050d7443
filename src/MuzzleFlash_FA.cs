/*
 * Makes a muzzle flash flicker each frame with a random uniform scale and roll.
 */
using UnityEngine;

public class MuzzleFlash_FA : MonoBehaviour {
	
	void Start () {
	
	}
	
	void Update () {
        transform.localScale = Vector3.one * Random.Range(5.0f, 30.0f);

        transform.Rotate(0, 0, Random.Range(15.0f, 70.0f));
    }
}
