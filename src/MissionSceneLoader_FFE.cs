using UnityEngine;

public class MissionSceneLoader_FFE : MonoBehaviour {
    public void LoadMissionScene(int sceneNum, int isItalyMission) { }
}
