/*
 * Keeps one MainDataManager_GI alive across scene loads and stores the current mission number in
 * playerInfo.dat under the persistent data path. Load runs once, when the first instance wakes.
 * Update turns a value of 0 into 1 and saves it, and pressing F12 also resets the value to 1.
 */
using UnityEngine;

using System.IO;

public class MainDataManager_GI : MonoBehaviour {

    public static MainDataManager_GI mainDataManager;

    public int currentMissionNum = 1;

    void Awake()
    {
        // The first instance survives scene changes and loads the save. Later copies, e.g. from
        // reloading the title scene, destroy themselves.
        if (mainDataManager == null) {
            DontDestroyOnLoad(gameObject);
            mainDataManager = this;
            Load();
        } else if (mainDataManager != this) {
            Destroy(gameObject);
        }
    }
    public void Save()
    {
        // File.Create overwrites any old file, so the file always holds just one 4-byte int.
        FileStream file = File.Create(Application.persistentDataPath + "/playerInfo.dat");
        BinaryWriter writer = new BinaryWriter(file);
        writer.Write(currentMissionNum);
        writer.Close();
    }
    public void Load()
    {
        if (File.Exists(Application.persistentDataPath + "/playerInfo.dat")) {
            FileStream file = File.Open(Application.persistentDataPath + "/playerInfo.dat", FileMode.Open);
            MissionData_GI data = new MissionData_GI();
            // Reads only a file of exactly 4 bytes. Any other size leaves the value at 0, and
            // Update then turns 0 into 1.
            if (file.Length == sizeof(int)) {
                BinaryReader reader = new BinaryReader(file);
                data.missionNumInfo_GI = reader.ReadInt32();
            }
            file.Close();

            currentMissionNum = data.missionNumInfo_GI;
        }
    }
    void Update()
    {
        // A 0 from a bad file or a blank save becomes mission 1 and is written back.
        if (currentMissionNum == 0) {
            currentMissionNum = 1;
            Save();
        }

        if (Input.GetKeyDown(KeyCode.F12)) {
            currentMissionNum = 1;
            Save();
        }
    }
}
[System.Serializable]
class MissionData_GI {
    public int missionNumInfo_GI;
}
