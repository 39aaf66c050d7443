/*
 * Plays the assigned gunfire clip as looping background audio at 0.3 volume through the
 * AudioSource on this object once the scene starts.
 */
using UnityEngine;

public class MissionEffectManager_GI : MonoBehaviour {

	// ----------------------------
	// for Effect ----------------------------

	public AudioClip clip_GunfireBGM;

	// ----------------------------					BGM
	private AudioSource source_MissionBGM;

	// ----------------------------
	// ----------------------------
	// ----------------------------
	void Start () {
		source_MissionBGM = gameObject.GetComponent<AudioSource> ();

		source_MissionBGM.clip = clip_GunfireBGM;
		source_MissionBGM.loop = true;
		source_MissionBGM.volume = 0.3f;
		source_MissionBGM.Play ();
	}
}
