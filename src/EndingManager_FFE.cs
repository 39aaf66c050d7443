/*
 * Shows one image button near the bottom-right of an ending screen. Clicking it loads the main
 * menu, resets the active campaign's mission number to 1 and saves that campaign's slot. Start
 * finds the data manager by object name, so that object must be in the scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EndingManager_FFE : MonoBehaviour
{
    private MainDataManager_FFE mainDataManager;

    public int isItalyMission;
    public Texture image_Exit;

    GUIStyle styleButton;
    private float buttonSize = Screen.height * 0.09f;

    // Start is called before the first frame update
    void Start()
    {
        
        mainDataManager = GameObject.Find("MainDataManager_FFE").GetComponent<MainDataManager_FFE>();

        Init_GUI();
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

        // At a height of 1080 the button is 97.2 px square, with its top at 1080 - 108 - 48.6 =
        // 923.4, so it is centred 10% above the bottom edge.
        if (GUI.Button(new Rect(Screen.width * 0.9f, (Screen.height - (Screen.height * 0.1f)) - (buttonSize * 0.5f), buttonSize, buttonSize), image_Exit, styleButton))
        {
            LoadScene();
        }
    }

    void LoadScene()
    {
        SceneManager.LoadScene("MainMenu_FFE");
        // Scene loading takes effect later, so this reset and save still run. A value of 0 resets
        // the main campaign in slot 0; any other value resets the Italy campaign in slot 1.
        if (mainDataManager.nowPlayingItaly == 0)
        {
            mainDataManager.currentMissionNum = 1;
            mainDataManager.Save(0);
        }
        else
        {
            mainDataManager.currentMissionItalyNum = 1;
            mainDataManager.Save(1);
        }

        
    }




    // Update is called once per frame
    void Update()
    {
        
    }
}
