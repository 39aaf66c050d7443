/*
 * Turns a mission number and a campaign flag into a scene name and loads that scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MissionSceneLoader_FFE : MonoBehaviour {

    // Loads Mission_NN_FFE, or Mission_Italy_NN_FFE when isItalyMission is 1.
    public void LoadMissionScene(int sceneNum, int isItalyMission)
    {
        if (isItalyMission == 0) {
            // The "00" format pads to two digits: 3 gives Mission_03_FFE and 12 gives
            // Mission_12_FFE.
            SceneManager.LoadScene("Mission_" + sceneNum.ToString("00") + "_FFE");
        } else {
            SceneManager.LoadScene("Mission_Italy_" + sceneNum.ToString("00") + "_FFE");
        }
    }
}
