/*
 * Plays the explosion sound when spawned and removes the object after 30 seconds; a type 0
 * explosion also leaves a scorch decal and a death zone at the same position and rotation.
 */
using UnityEngine;

public class Explosion_FA : MonoBehaviour {
    public AudioClip explosionSoundClip;
    private AudioSource explosionSoundSource;

    public GameObject decal;
    public GameObject deathZone;

    public int typeExplosion;

    void Awake () {
        explosionSoundSource = gameObject.AddComponent<AudioSource>();
        explosionSoundSource.clip = explosionSoundClip;
        explosionSoundSource.Play();

        Destroy(this.gameObject, 30.0f);

        if (typeExplosion == 0)
        {
            Instantiate(decal, transform.position, transform.rotation);
            Instantiate(deathZone, transform.position, transform.rotation);
        }
    }
}
