/*
 * Decides when a combat mission is won or lost, draws the result image, spawns the mission intro
 * and records campaign progress. Start waits 1.7 seconds before arming both the status check and
 * the intro. After that, each FixedUpdate checks unit counts from OperationManager_FFE, spawns the
 * intro once and, on the first result, writes the mission reached into MainDataManager_FFE: the
 * next one after a victory, this one after a defeat.
 * MissionClientUI_FFE reads the finished and status flags to offer its confirm button.
 */
using UnityEngine;

public class MissionManager_FFE : MonoBehaviour
{
    OperationManager_FFE opsManager;
    MainDataManager_FFE mainDataManager;
    public int thisMissionNum = 0;
    public int thisMissionIsFinal = 0; // 0:false, 1:true
    public int signal_IsTestMode = 0; // 0:false, 1:true
    public int missionType = 0; // 0:Combat
    int signal_MSIReady = 0; // 0:false, 1:true
    public int signal_MissionIntroduction = 0; // 0:false, 1:true
    public int signal_MissionFinished = 0; // 0:false, 1:true
    public GameObject missionIntro;
    public int signal_MissionStatus = 0; // 0:not finished, 1:victory, -1:defeat
    public Texture image_Victory;
    public Texture image_Defeat;
    /// <summary>
    /// One-shot guard: progress is written for the first result only, then this drops to 0.
    /// </summary>
    int COT_MissionStatus = 1;
    Vector2 sizeVictory;
    Vector2 sizeDefeat;
    GUIStyle styleStatus;
    GUIContent contentVictory;
    GUIContent contentDefeat;
    /// <summary>
    /// Integer division; for example, 1920 wide gives a 384-pixel result image.
    /// </summary>
    float statusSize = Screen.width / 5;

    void Start()
    {
        opsManager = GameObject.Find("OperationManager_FFE").GetComponent<OperationManager_FFE>();
        if (signal_IsTestMode == 0)
        {
            mainDataManager = GameObject.Find("MainDataManager_FFE").GetComponent<MainDataManager_FFE>();
        }
        // Until this fires, MissionStatusIdentifier does nothing and no intro is spawned.
        Invoke("MissionStatusIdentifierReady", 1.7f);

        Init_GUI();
    }

    void Init_GUI()
    {
        styleStatus = new GUIStyle();
        styleStatus.richText = true;
        styleStatus.fontSize = Screen.height / 25;
        styleStatus.fontStyle = FontStyle.Bold;
    }

    void OnGUI()
    {
        if (signal_MissionFinished == 1)
        {
            if (signal_MissionStatus == 1)
            {
                GUI.Label(new Rect(Screen.width * 0.5f - statusSize * 0.5f, Screen.height * 0.2f, statusSize, statusSize), image_Victory, styleStatus);
            }
            if (signal_MissionStatus == -1)
            {
                GUI.Label(new Rect(Screen.width * 0.5f - statusSize * 0.5f, Screen.height * 0.2f, statusSize, statusSize), image_Defeat, styleStatus);
            }
        }
    }

    void MissionStatusIdentifierReady()
    {
        signal_MSIReady = 1;
        signal_MissionIntroduction = 1;
    }

    void MissionIntroduction()
    {
        if (signal_MissionIntroduction == 1)
        {
            Instantiate(missionIntro, transform.position, transform.rotation);
            signal_MissionIntroduction = 0;
        }
    }

    void MissionStatusIdentifier()
    {
        if (signal_MSIReady == 1)
        {
            if (signal_MissionFinished == 0)
            {
                if (missionType == 0) // Combat
                {
                    // Victory needs fewer than 7 enemies with the limited-reinforcement flag at 1,
                    // and defeat needs fewer than 9 units across the three friendly counts. Both
                    // are tested in the same call, so if both hold at once defeat overwrites
                    // victory; for example, 5 enemies and 8 friendly units end as defeat.
                    if (opsManager.total_EnemyNum < 7 && opsManager.signal_LimitedEnemyReinforcement == 1)
                    {
                        signal_MissionStatus = 1;// Victory
                        signal_MissionFinished = 1;
                    }
                    if (opsManager.total_1stInfantryNum + opsManager.total_2ndInfantryNum + opsManager.total_3rdTankNum < 9 && signal_MissionStatus != -1)
                    {
                        signal_MissionStatus = -1;// Defeat
                        signal_MissionFinished = 1;
                    }
                }
            }
        }
    }

    void MissionStatus()
    {
        // Victory moves progress past this mission and defeat keeps it here: mission 4 writes 5 on
        // a win and 4 on a loss, into the Italy counter when nowPlayingItaly is nonzero. Final
        // missions and test mode, which has no data manager, write nothing but still clear the guard.
        if (signal_MissionStatus == 1 && COT_MissionStatus == 1)
        {
            if (thisMissionIsFinal == 0 && signal_IsTestMode == 0)
            {
                if (mainDataManager.nowPlayingItaly == 0)
                {
                    mainDataManager.currentMissionNum = 1 + thisMissionNum;
                }
                else
                {
                    mainDataManager.currentMissionItalyNum = 1 + thisMissionNum;
                }
            }
            COT_MissionStatus = 0;
        }

        if (signal_MissionStatus == -1 && COT_MissionStatus == 1)
        {
            if (thisMissionIsFinal == 0 && signal_IsTestMode == 0)
            {
                if (mainDataManager.nowPlayingItaly == 0)
                {
                    mainDataManager.currentMissionNum = thisMissionNum;
                }
                else
                {
                    mainDataManager.currentMissionItalyNum = thisMissionNum;
                }
            }
            COT_MissionStatus = 0;
        }
    }

    void FixedUpdate()
    {
        // Order matters: a result found by the identifier is recorded by MissionStatus in the same
        // step.
        MissionStatusIdentifier();
        MissionIntroduction();
        MissionStatus();

        // F9 and F10 force victory or defeat, and exactly seven touches force victory. These run
        // after MissionStatus, so their result is recorded on the next step.
        if (Input.GetKeyDown(KeyCode.F9)) // Test Key
        {
            signal_MissionStatus = 1;
            signal_MissionFinished = 1;
        }

        if (Input.GetKeyDown(KeyCode.F10)) // Test Key
        {
            signal_MissionStatus = -1;
            signal_MissionFinished = 1;
        }

        if (Input.touchCount == 7)
        {
            signal_MissionStatus = 1;
            signal_MissionFinished = 1;
        }
    }
}
