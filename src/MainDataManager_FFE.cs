/*
 * Keeps the mission reached in each of two campaigns, and survives scene loads. Each campaign is
 * stored as one 32-bit integer in its own file under Application.persistentDataPath. The first
 * instance to wake becomes the static mainDataManager and loads both files, and any later copy
 * destroys itself. Save writes one campaign's number, and Load reads both.
 */
using UnityEngine;
using System.IO;

public class MainDataManager_FFE : MonoBehaviour {

    public static MainDataManager_FFE mainDataManager;

    public int currentMissionNum = 1;
    public int currentMissionItalyNum = 1;
    public int nowPlayingItaly = 0;

    void Awake()
    {
        if (mainDataManager == null) {
            DontDestroyOnLoad(gameObject);
            mainDataManager = this;
            Load();
        } else if (mainDataManager != this) {
            // This destroys the whole duplicate GameObject, including any other components on it.
            Destroy(gameObject);
        }
    }

    // isItaly 0 keeps the North Africa campaign's mission reached, 1 the Italy campaign's.
    public void Save(int isItaly)
    {
        // File.Create truncates an earlier file, so the file ends up holding only the four bytes
        // written below.
        FileStream file = File.Create(Application.persistentDataPath + FileName(isItaly));
        BinaryWriter writer = new BinaryWriter(file);
        if (isItaly == 0) {
            writer.Write(currentMissionNum);
        } else {
            writer.Write(currentMissionItalyNum);
        }
        writer.Close();
    }

    public void Load()
    {
        currentMissionNum = Read(0, currentMissionNum);
        currentMissionItalyNum = Read(1, currentMissionItalyNum);
    }

    int Read(int isItaly, int missionNum)
    {
        if (File.Exists(Application.persistentDataPath + FileName(isItaly))) {
            FileStream file = File.Open(Application.persistentDataPath + FileName(isItaly), FileMode.Open);
            // A file of any other length is ignored and missionNum is returned unchanged. For
            // example, a missing or empty file leaves currentMissionNum at its initial 1.
            if (file.Length == sizeof(int)) {
                BinaryReader reader = new BinaryReader(file);
                missionNum = reader.ReadInt32();
            }
            file.Close();
        }
        return missionNum;
    }

    string FileName(int isItaly)
    {
        if (isItaly == 0) {
            return "/missionInfo_FFE.dat";
        }
        return "/missionItalyInfo_FFE.dat";
    }
}
