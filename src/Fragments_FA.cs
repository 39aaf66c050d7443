/*
 * Gives a debris piece a random spin of up to 10 rad/s, a random scale of 0.09 to 0.25 per axis,
 * and a tilt under one degree per axis, then removes it after 5 seconds.
 */
using UnityEngine;

public class Fragments_FA : MonoBehaviour {

    private Rigidbody m_rigidBody;
	
	void Start () {
        m_rigidBody = gameObject.GetComponent<Rigidbody>();

        m_rigidBody.angularVelocity = Random.insideUnitSphere * 10.0f;

        Vector3 localScale = new Vector3(Random.Range(0.03f, 0.05f), Random.Range(0.03f, 0.05f), Random.Range(0.03f, 0.05f));

        transform.localScale = localScale * Random.Range(3.0f, 5.0f);

        Vector3 vt = new Vector3(Random.value, Random.value, Random.value);

        transform.Rotate(vt);

        Destroy(this.gameObject, 5.0f);
    }

}
