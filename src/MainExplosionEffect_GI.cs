/*
 * Plays an explosion sound at a random spot within ±100 units on x and z of its spawn point. It
 * removes itself after 3.5 s, or 0.1 s after a mission starts.
 */
using UnityEngine;

public class MainExplosionEffect_GI : MonoBehaviour {

    public AudioClip clip_Explosion;
    AudioSource source_Explosion;

    MainClientManager_GI mainClient;

    bool COT_Destroy;

    void Start()
    {
        mainClient = GameObject.Find("MainClientManager_GI").GetComponent<MainClientManager_GI>();

        source_Explosion = gameObject.GetComponent<AudioSource>();
        source_Explosion.clip = clip_Explosion;
        source_Explosion.volume = 1.0f;
        source_Explosion.Play();

        // Setting the lifetime first means the object is removed even if the mission never starts.
        Destroy(gameObject, 3.5f);

        transform.position += new Vector3(Random.Range(-100.0f, 100.0f), 0.0f, Random.Range(-100.0f, 100.0f));
    }
    void Update()
    {
        // The flag makes the short Destroy run only once.
        if (mainClient.missionStarted == true && COT_Destroy == false) {
            Destroy(gameObject, 0.1f);
            COT_Destroy = true;
        }
    }

}
