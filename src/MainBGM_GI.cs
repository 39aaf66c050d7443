/*
 * Plays a looping music clip at volume 0.3 from wake-up, then mutes or restores it each frame from
 * the soundOn flag on the scene's MainClientManager_GI.
 */
using UnityEngine;

public class MainBGM_GI : MonoBehaviour {

    public AudioClip clip_GunfireBGM;
    AudioSource source_MissionBGM;
    MainClientManager_GI mainClient;

    private void Awake()
    {
        mainClient = GameObject.Find("MainClientManager_GI").GetComponent<MainClientManager_GI>();

        source_MissionBGM = gameObject.GetComponent<AudioSource>();
        source_MissionBGM.clip = clip_GunfireBGM;
        source_MissionBGM.loop = true;
        source_MissionBGM.volume = 0.3f;
        source_MissionBGM.Play();

    }
    private void Update()
    {
        // The volume is rewritten every frame, so any other change to it lasts only until the next
        // Update.
        if (mainClient.soundOn == true) {
            source_MissionBGM.volume = 0.3f;
        } else {
            source_MissionBGM.volume = 0.0f;
        }
    }

}
