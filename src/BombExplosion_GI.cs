/*
 * On spawn, turns on the shake of the MissionView_GI object found by name and shakes it upward by
 * 0.5. It then plays the explosion clip at full volume on its own AudioSource and destroys itself
 * after 5 s.
 */
using UnityEngine;

public class BombExplosion_GI : MonoBehaviour
{
    public AudioClip clip_Explosion;
    private AudioSource source_Explosion;

    private MissionView_GI missionView;

    void Start()
    {
        missionView = GameObject.Find("MissionView_GI").GetComponent<MissionView_GI>();

        missionView.shakeOn = true;
        missionView.Shake(Vector3.up * 0.5f);

        source_Explosion = gameObject.GetComponent<AudioSource>();
        source_Explosion.clip = clip_Explosion;
        source_Explosion.volume = 1f;
        source_Explosion.Play();

        Object.Destroy(gameObject, 5f);
    }
}
