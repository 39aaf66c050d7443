/*
 * Every frame sets a random uniform scale of 21 to 25 and adds a random roll of up to 5 degrees,
 * which accumulates.
 */
using UnityEngine;

public class MuzzleFlash_FFE : MonoBehaviour
{

    void Update()
    {
        transform.localScale = Vector3.one * Random.Range(21f, 25f);
        transform.Rotate(0f, 0f, Random.Range(-5f, 5f));
    }
}
