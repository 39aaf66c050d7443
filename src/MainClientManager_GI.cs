/*
 * Draws the title-screen menu with IMGUI and loads mission scenes. It also holds two flags,
 * missionStarted and soundOn, that the menu's effect, unit and music scripts poll each frame. It
 * reads and writes currentMissionNum on the MainDataManager_GI object. When currentMissionNum is 0
 * or 1 the menu shows Start and Zombie; for any other value it also shows Continue. Any menu
 * choice hides the menu and turns sound off. It also sets missionStarted, which makes the
 * background effects clear themselves, and then loads a scene by number.
 */
using System.Diagnostics;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainClientManager_GI : MonoBehaviour {

    MainDataManager_GI mainData;

    /// <summary>
    /// Button size is 20% of the screen height, e.g. 216 px when the height is 1080. All menu rects
    /// below are scaled from it.
    /// </summary>
    float buttonSize = Screen.height * 0.2f;

    GUIStyle styleButton;

    public Texture image_MainTitle;
    public Texture image_StartButton;
    public Texture image_ZombieButton;
    public Texture image_ContinueButton;
    public Texture image_Exit;

    public Texture image_SoundOn;
    public Texture image_SoundOff;

    public bool missionStarted;

    public bool soundOn;

    bool hideClientUI;

    void Awake()
    {
        mainData = GameObject.Find("MainDataManager_GI").GetComponent<MainDataManager_GI>();
        Init_GUI();
    }
    void Init_GUI()
    {
        styleButton = new GUIStyle();
        styleButton.richText = true;
        // Integer division: a 1080 px height gives a font size of 30.
        styleButton.fontSize = Screen.height / 35;
        styleButton.normal.textColor = Color.white;
        styleButton.fontStyle = FontStyle.Bold;
    }
    void OnGUI()
    {
        // Once a button sets hideClientUI, nothing more is drawn.
        if (hideClientUI == false) {

            GUI.Label(new Rect(Screen.width * 0.5f - buttonSize * 0.75f, Screen.height * 0.013f, buttonSize * 1.5f, buttonSize * 1.5f), image_MainTitle, styleButton);


            // A stored mission above 1 means there is progress, so Continue is offered.
            if (mainData.currentMissionNum != 1 && mainData.currentMissionNum != 0) {

                // Screen.height * 14 / 15 is integer math. At 1080 px it gives 1008, so this
                // button's top is 1008 - 216 * 2.3 = 511.2.
                if (GUI.Button(new Rect(Screen.width * 0.5f - buttonSize * 0.8f, Screen.height * 14 / 15 - buttonSize * 2.3f, buttonSize * 1.6f, buttonSize * 1.0f), image_ContinueButton, styleButton)) {
                    hideClientUI = true;
                    missionStarted = true;
                    soundOn = false;
                    // Resumes at the saved mission number. LoadMission loads nothing for numbers
                    // outside 1–15 and 99.
                    LoadMission(mainData.currentMissionNum);
                }

                if (GUI.Button(new Rect(Screen.width * 0.5f - buttonSize * 0.8f, Screen.height * 14 / 15 - buttonSize * 1.5f, buttonSize * 1.6f, buttonSize * 1.0f), image_StartButton, styleButton)) {
                    hideClientUI = true;
                    missionStarted = true;
                    soundOn = false;
                    // Start resets progress to mission 1 in the shared data object.
                    mainData.currentMissionNum = 1;
                    LoadMission(1);
                }
                if (GUI.Button(new Rect(Screen.width * 0.5f - buttonSize * 0.8f, Screen.height * 14 / 15 - buttonSize * 0.7f, buttonSize * 1.6f, buttonSize * 1.0f), image_ZombieButton, styleButton)) {
                    hideClientUI = true;
                    missionStarted = true;
                    soundOn = false;
                    // Zombie mode is scene number 99. In this branch the saved mission number is
                    // left unchanged.
                    LoadMission(99);
                }

            } else {

                if (GUI.Button(new Rect(Screen.width * 0.5f - buttonSize * 0.8f, Screen.height * 14 / 15 - buttonSize * 1.5f, buttonSize * 1.6f, buttonSize * 1.0f), image_StartButton, styleButton)) {
                    hideClientUI = true;
                    missionStarted = true;
                    soundOn = false;
                    mainData.currentMissionNum = 1;
                    LoadMission(1);
                }
                if (GUI.Button(new Rect(Screen.width * 0.5f - buttonSize * 0.8f, Screen.height * 14 / 15 - buttonSize * 0.7f, buttonSize * 1.6f, buttonSize * 1.0f), image_ZombieButton, styleButton)) {
                    hideClientUI = true;
                    missionStarted = true;
                    soundOn = false;
                    // In this branch the number is already 0 or 1. It is forced to 1 before zombie
                    // mode loads.
                    mainData.currentMissionNum = 1;
                    LoadMission(99);
                }

            }

            // The exit button is drawn only on Android or in the Windows editor.
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor) {
                if (GUI.Button(new Rect(Screen.width * 14 / 15 - buttonSize * 0.5f, Screen.height * 14 / 15 - buttonSize * 0.5f, buttonSize * 0.5f, buttonSize * 0.5f), image_Exit, styleButton)) {
                    // In the editor the click does nothing. In a build it ends the process at
                    // once.
                    if (Application.isEditor == false) {
                        Process.GetCurrentProcess().Kill();
                    }
                }
            }

            // Only one sound icon is meant to be drawn: the current state's icon, and clicking it
            // flips soundOn.
            if (soundOn == true) {
                if (GUI.Button(new Rect(Screen.width / 15, Screen.height * 14 / 15 - buttonSize * 0.5f, buttonSize * 0.5f, buttonSize * 0.5f), image_SoundOn, styleButton)) {
                    soundOn = false;
                }
            }
            if (soundOn == false) {
                if (GUI.Button(new Rect(Screen.width / 15, Screen.height * 14 / 15 - buttonSize * 0.5f, buttonSize * 0.5f, buttonSize * 0.5f), image_SoundOff, styleButton)) {
                    soundOn = true;
                }
            }

        }
    }
    /// <summary>
    /// Maps numbers 1–15 to the scenes Mission_01_GI to Mission_15_GI and 99 to Mission_Zombie_GI.
    /// Any other number loads no scene.
    /// </summary>
    void LoadMission(int sceneNum)
    {
        if (sceneNum == 1) {
            SceneManager.LoadScene("Mission_01_GI");
        }
        if (sceneNum == 2) {
            SceneManager.LoadScene("Mission_02_GI");
        }
        if (sceneNum == 3) {
            SceneManager.LoadScene("Mission_03_GI");
        }
        if (sceneNum == 4) {
            SceneManager.LoadScene("Mission_04_GI");
        }
        if (sceneNum == 5) {
            SceneManager.LoadScene("Mission_05_GI");
        }
        if (sceneNum == 6) {
            SceneManager.LoadScene("Mission_06_GI");
        }
        if (sceneNum == 7) {
            SceneManager.LoadScene("Mission_07_GI");
        }
        if (sceneNum == 8) {
            SceneManager.LoadScene("Mission_08_GI");
        }
        if (sceneNum == 9) {
            SceneManager.LoadScene("Mission_09_GI");
        }
        if (sceneNum == 10) {
            SceneManager.LoadScene("Mission_10_GI");
        }
        if (sceneNum == 11) {
            SceneManager.LoadScene("Mission_11_GI");
        }
        if (sceneNum == 12) {
            SceneManager.LoadScene("Mission_12_GI");
        }
        if (sceneNum == 13) {
            SceneManager.LoadScene("Mission_13_GI");
        }
        if (sceneNum == 14) {
            SceneManager.LoadScene("Mission_14_GI");
        }
        if (sceneNum == 15) {
            SceneManager.LoadScene("Mission_15_GI");
        }
        if (sceneNum == 99) {
            SceneManager.LoadScene("Mission_Zombie_GI");
        }
    }
}
