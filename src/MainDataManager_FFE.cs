using UnityEngine;

public class MainDataManager_FFE : MonoBehaviour {
    public int currentMissionNum = 1;
    public int currentMissionItalyNum = 1;
    public int nowPlayingItaly = 0;
    public void Save(int isItaly) { }
}
