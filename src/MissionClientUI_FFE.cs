/*
 * Draws the in-mission menu and the end-of-mission confirm button, and turns presses into scene
 * loads. While MissionManager_FFE reports the mission unfinished, a corner button opens a panel
 * with return, restart, home and, on Android or the Windows editor, exit. Once it reports
 * finished, the only button saves progress through MainDataManager_FFE and moves on to the mission
 * menu or the ending. Home and exit presses only set flags, which FixedUpdate acts on, while
 * restart and confirm load scenes straight from OnGUI.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MissionClientUI_FFE : MonoBehaviour
{
    MissionManager_FFE missionManager;
    MainDataManager_FFE mainDataManager;
    /// <summary>
    /// 0 shows only the corner button, and 1 shows the menu panel instead.
    /// </summary>
    public int signal_MenuOn = 0;
    int signal_MoveToMainMenu = 0;
    int signal_Exit = 0;
    public Texture image_Menu;
    public Texture image_MainTitle;
    public Texture image_ReturnButton;
    public Texture image_RestartButton;
    public Texture image_HomeButton;
    public Texture image_ExitButton;
    public Texture image_ConfirmButton;
    public int signal_IsTestMode = 0;

    GUIStyle styleButton;
    /// <summary>
    /// Both sizes use integer division before becoming floats: a 1920-pixel-wide screen gives 128
    /// and 274 (1920/7 = 274.28, truncated).
    /// </summary>
    float menuButtonSize = Screen.width / 15;
    float buttonSize = Screen.width / 7;
    void Awake()
    {
        // Both managers are found by exact object name in the loaded scene; in test mode the data
        // manager is not looked up and stays null.
        missionManager = GameObject.Find("MissionManager_FFE").GetComponent<MissionManager_FFE>();
        if (signal_IsTestMode == 0)
        {
            mainDataManager = GameObject.Find("MainDataManager_FFE").GetComponent<MainDataManager_FFE>();
        }
        Init_GUI();
        System.GC.Collect();
    }

    void Init_GUI()
    {
        styleButton = new GUIStyle();
        styleButton.richText = true;
        styleButton.fontSize = Screen.height / 45;
        styleButton.normal.textColor = Color.white;
        styleButton.fontStyle = FontStyle.Bold;
    }

    void OnGUI()
    {
        // Keys off the manager's finished flag, which it sets on victory, defeat or a test
        // trigger.
        if (missionManager.signal_MissionFinished == 0)
        {
            if (signal_MenuOn == 0)
            {
                if (GUI.Button(new Rect(Screen.width * 14 / 15 - menuButtonSize * 0.5f, Screen.height / 30, menuButtonSize, menuButtonSize * 0.5f), image_Menu, styleButton))
                {
                    signal_MenuOn = 1;
                }
            }
            else
            {
                GUI.DrawTexture(new Rect(Screen.width * 0.5f - buttonSize * 1.5f, Screen.height * 0.01f, buttonSize * 3f, buttonSize * 1.5f), image_MainTitle);
                if (GUI.Button(new Rect(Screen.width * 0.5f - buttonSize * 0.5f, Screen.height * 0.3f, buttonSize, buttonSize * 0.5f), image_ReturnButton, styleButton))
                {
                    signal_MenuOn = 0;
                }
                if (GUI.Button(new Rect(Screen.width * 0.5f - buttonSize * 0.5f, Screen.height * 0.45f, buttonSize, buttonSize * 0.5f), image_RestartButton, styleButton))
                {
                    // Reloads the current mission by its number through the same lookup used for
                    // every mission of the running campaign.
                    LoadMissionScene(missionManager.thisMissionNum);
                }
                if (GUI.Button(new Rect(Screen.width * 0.5f - buttonSize * 0.5f, Screen.height * 0.6f, buttonSize, buttonSize * 0.5f), image_HomeButton, styleButton))
                {
                    // The load is deferred to FixedUpdate through this flag instead of happening
                    // inside the GUI event.
                    signal_MoveToMainMenu = 1;
                }
                // The button is drawn on Android and in the Windows editor, but FixedUpdate only
                // quits in an Android player build, so in the editor the press is cleared and
                // nothing else happens.
                if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor)
                {
                    if (GUI.Button(new Rect(Screen.width * 0.5f - buttonSize * 0.5f, Screen.height * 0.75f, buttonSize, buttonSize * 0.5f), image_ExitButton, styleButton))
                    {
                        signal_Exit = 1;
                    }
                }
            }
        }
        else
        {
            if (GUI.Button(new Rect(Screen.width * 0.5f - buttonSize * 0.5f, Screen.height * 0.6f, buttonSize, buttonSize * 0.5f), image_ConfirmButton, styleButton))
            {
                // Saves the progress that MissionManager_FFE writes into the data manager when the
                // mission ends, passing the current campaign flag.
                mainDataManager.Save(mainDataManager.nowPlayingItaly);
                // Non-final missions always return to the mission menu; a final mission goes to
                // the ending on victory and back to the menu on defeat.
                if (missionManager.thisMissionIsFinal == 0)
                {
                    LoadMissionScene(0);
                }
                else
                {
                    if (missionManager.signal_MissionStatus == 1)
                    {
                        LoadMissionScene(-1);
                    }
                    if (missionManager.signal_MissionStatus == -1)
                    {
                        LoadMissionScene(0);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Maps a number to a scene: -1 is the ending, 0 is the mission menu of the current campaign, 1
    /// to 15 are regular missions, and 1 to 6 are Italy missions when nowPlayingItaly is nonzero.
    /// Any other number loads nothing; for example, 7 with nowPlayingItaly 1 loads nothing because
    /// the Italy list stops at 6. The checks are separate ifs, but -1 and 0 match none of the
    /// numbered cases, so at most one load is requested.
    /// </summary>
    public void LoadMissionScene(int sceneNum)
    {
        if (sceneNum == -1)  // Ending Scene
        {
            SceneManager.LoadScene("MissionEnding_FFE");
        }
        if (sceneNum == 0)  // Mission Menu
        {
            if (mainDataManager.nowPlayingItaly == 0)
            {
                SceneManager.LoadScene("MissionMenu_FFE");
            }
            else
            {
                SceneManager.LoadScene("MissionMenuItaly_FFE");
            }
        }
        if (mainDataManager.nowPlayingItaly == 0)
        {
            if (sceneNum == 1) // Mission_01_FFE
            {
                SceneManager.LoadScene("Mission_01_FFE");
            }
            if (sceneNum == 2) // Mission_02_FFE
            {
                SceneManager.LoadScene("Mission_02_FFE");
            }
            if (sceneNum == 3) // Mission_03_FFE
            {
                SceneManager.LoadScene("Mission_03_FFE");
            }
            if (sceneNum == 4) // Mission_04_FFE
            {
                SceneManager.LoadScene("Mission_04_FFE");
            }
            if (sceneNum == 5) // Mission_05_FFE
            {
                SceneManager.LoadScene("Mission_05_FFE");
            }
            if (sceneNum == 6) // Mission_06_FFE
            {
                SceneManager.LoadScene("Mission_06_FFE");
            }
            if (sceneNum == 7) // Mission_07_FFE
            {
                SceneManager.LoadScene("Mission_07_FFE");
            }
            if (sceneNum == 8) // Mission_08_FFE
            {
                SceneManager.LoadScene("Mission_08_FFE");
            }
            if (sceneNum == 9) // Mission_09_FFE
            {
                SceneManager.LoadScene("Mission_09_FFE");
            }
            if (sceneNum == 10) // Mission_10_FFE
            {
                SceneManager.LoadScene("Mission_10_FFE");
            }
            if (sceneNum == 11) // Mission_11_FFE
            {
                SceneManager.LoadScene("Mission_11_FFE");
            }
            if (sceneNum == 12) // Mission_12_FFE
            {
                SceneManager.LoadScene("Mission_12_FFE");
            }
            if (sceneNum == 13) // Mission_13_FFE
            {
                SceneManager.LoadScene("Mission_13_FFE");
            }
            if (sceneNum == 14) // Mission_14_FFE
            {
                SceneManager.LoadScene("Mission_14_FFE");
            }
            if (sceneNum == 15) // Mission_15_FFE
            {
                SceneManager.LoadScene("Mission_15_FFE");
            }
        }
        else
        {
            if (sceneNum == 1) // Mission_Italy_01_FFE
            {
                SceneManager.LoadScene("Mission_Italy_01_FFE");
            }
            if (sceneNum == 2) // Mission_Italy_02_FFE
            {
                SceneManager.LoadScene("Mission_Italy_02_FFE");
            }
            if (sceneNum == 3) // Mission_Italy_03_FFE
            {
                SceneManager.LoadScene("Mission_Italy_03_FFE");
            }
            if (sceneNum == 4) // Mission_Italy_04_FFE
            {
                SceneManager.LoadScene("Mission_Italy_04_FFE");
            }
            if (sceneNum == 5) // Mission_Italy_05_FFE
            {
                SceneManager.LoadScene("Mission_Italy_05_FFE");
            }
            if (sceneNum == 6) // Mission_Italy_06_FFE
            {
                SceneManager.LoadScene("Mission_Italy_06_FFE");
            }
        }
    }

    void FixedUpdate()
    {
        // The flag is cleared after requesting the load so later steps before the scene changes do
        // not request it again.
        if (signal_MoveToMainMenu == 1)
        {
            SceneManager.LoadScene("MainMenu_FFE");
            signal_MoveToMainMenu = 0;
        }
        // The frame count is tested in FixedUpdate, which can run zero or several times per
        // rendered frame, so the collection may run more than once or be skipped for a given
        // multiple of 30.
        if (Time.frameCount % 30 == 0)
        {
            System.GC.Collect();
        }
        if (signal_Exit == 1)
        {
            // Cleared first so one press is handled only once.
            signal_Exit = 0;
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor)
            {
                if (Application.platform == RuntimePlatform.Android && !Application.isEditor)
                {
                    Application.Quit();
                }
            }
        }
    }
}
