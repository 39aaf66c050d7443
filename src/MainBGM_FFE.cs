/*
 * Loops clip_SoundBGM at full volume on this object's AudioSource; when signal_ForIntro is 0 it
 * also looks up MainClientUI_FFE by name and mutes or unmutes each frame from its soundOn flag.
 */
using UnityEngine;

public class MainBGM_FFE : MonoBehaviour
{
    public AudioClip clip_SoundBGM;
    AudioSource source_SoundBGM;

    MainClientUI_FFE mainClientUI;
    public int signal_ForIntro;

    // Start is called before the first frame update
    void Start()
    {
        source_SoundBGM = GetComponent<AudioSource>();
        source_SoundBGM.clip = clip_SoundBGM;
        source_SoundBGM.volume = 1f;
        source_SoundBGM.loop = true;
        source_SoundBGM.Play();
        if (signal_ForIntro == 0)
        {
            mainClientUI = GameObject.Find("MainClientUI_FFE").GetComponent<MainClientUI_FFE>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Same test as in Start, since mainClientUI is only found when the signal is 0.
        if (signal_ForIntro == 0)
        {
            if (mainClientUI.soundOn == true)
            {
                source_SoundBGM.volume = 1;
            }
            else if (mainClientUI.soundOn == false)
            {
                source_SoundBGM.volume = 0;
            }
        }
    }
}
