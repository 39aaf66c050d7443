/*
 * Draws tutorial hints over the mission: a gold star at a fixed screen spot for each value of
 * process_Tutorial, and a shrinking target marker with a prompt over a world position. Most stars
 * appear only while OperationManager_FFE has the matching selectedPart, so changing either the
 * step or the part moves or hides the hint.
 */
using UnityEngine;

public class Tutorial_FFE : MonoBehaviour
{
    OperationManager_FFE opsManager;
    public int process_Tutorial = 0;
    public float zoomEffect = 0f;
    public Texture image_GoldStar;
    public Texture image_TutorialTarget;
    public int signal_ShowTutorialTarget = 0;
    public Transform point_MainTarget;

    GUIStyle styleButton;
    /// <summary>
    /// Integer division at field setup; size_TI is recomputed whenever the target marker is drawn.
    /// </summary>
    float buttonSize = Screen.width / 15;
    float size_TI = Screen.height / 15;

    void Start()
    {
        opsManager = GameObject.Find("OperationManager_FFE").GetComponent<OperationManager_FFE>();
        Init_GUI();
    }

    void Init_GUI()
    {
        styleButton = new GUIStyle();
        styleButton.richText = true;
        styleButton.fontSize = Screen.height / 25;
        styleButton.normal.textColor = Color.white;
        styleButton.fontStyle = FontStyle.Bold;
    }

    void OnGUI()
    {
        if (signal_ShowTutorialTarget == 1)
        {
            if (opsManager.selectedPart == 2)
            {
                // The zoom shrinks by 0.35 per OnGUI call, and IMGUI makes several calls per
                // frame. The map sets it to 13, so it goes on down to 1.45, 1.1 and 0.75 and is
                // then clamped to 1, and the prompt shows from 1.45 on.
                if (zoomEffect > 1f)
                {
                    zoomEffect -= 0.35f;
                }
                else
                {
                    zoomEffect = 1f;
                }

                size_TI = Screen.height * zoomEffect * 0.067f;

                // Screen points count y from the bottom while GUI rects count from the top, hence
                // Screen.height minus y.
                Vector3 pos_WorldToScreen = Camera.main.WorldToScreenPoint(point_MainTarget.position);
                GUI.DrawTexture(new Rect(pos_WorldToScreen.x - size_TI * 0.5f, Screen.height - pos_WorldToScreen.y - size_TI * 0.5f, size_TI, size_TI), image_TutorialTarget);
                if (zoomEffect < 1.5f)
                {
                    GUI.Label(new Rect(pos_WorldToScreen.x - size_TI * 1.5f, Screen.height - pos_WorldToScreen.y + size_TI * 0.6f, size_TI, size_TI), "Touch Here!", styleButton);                
                }
            }
        }

        // Steps 0, 5 and 8 put the star in the left column at about 6.7% of the width, whatever
        // part is selected. Steps 1 to 4 (part 2) and 6 and 7 (part 3) use the right column at
        // about 93.8%. Rows sit at 4, 9, 14 or 19 thirtieths of the height; for example, step 3 on
        // a 1080-high screen has its top at 504.
        if (process_Tutorial == 0)
        {
            GUI.Label(new Rect(Screen.width * 0.067f - buttonSize * 0.5f, Screen.height * 9 / 30, buttonSize, buttonSize), image_GoldStar, styleButton);
        }
        if (opsManager.selectedPart == 2)
        {
            if (process_Tutorial == 1)
            {
                GUI.Label(new Rect(Screen.width * 14 * 0.067f - buttonSize / 2f, Screen.height * 4 / 30, buttonSize, buttonSize), image_GoldStar, styleButton);
            }
            if (process_Tutorial == 2)
            {
                GUI.Label(new Rect(Screen.width * 14 * 0.067f - buttonSize / 2f, Screen.height * 9 / 30, buttonSize, buttonSize), image_GoldStar, styleButton);
            }
            if (process_Tutorial == 3)
            {
                GUI.Label(new Rect(Screen.width * 14 * 0.067f - buttonSize / 2f, Screen.height * 14 / 30, buttonSize, buttonSize), image_GoldStar, styleButton);
            }
            if (process_Tutorial == 4)
            {
                GUI.Label(new Rect(Screen.width * 14 * 0.067f - buttonSize / 2f, Screen.height * 19 / 30, buttonSize, buttonSize), image_GoldStar, styleButton);
            }
        }
        if (process_Tutorial == 5)
        {
            GUI.Label(new Rect(Screen.width * 0.067f - buttonSize * 0.5f, Screen.height * 14 / 30, buttonSize, buttonSize), image_GoldStar, styleButton);
        }
        if (opsManager.selectedPart == 3)
        {
            if (process_Tutorial == 6)
            {
                GUI.Label(new Rect(Screen.width * 14 * 0.067f - buttonSize * 0.5f, Screen.height * 4 / 30, buttonSize, buttonSize), image_GoldStar, styleButton);
            }
            if (process_Tutorial == 7)
            {
                GUI.Label(new Rect(Screen.width * 14 * 0.067f - buttonSize * 0.5f, Screen.height * 19 / 30, buttonSize, buttonSize), image_GoldStar, styleButton);
            }
        }
        if (process_Tutorial == 8)
        {
            GUI.Label(new Rect(Screen.width * 0.067f - buttonSize * 0.5f, Screen.height * 4 / 30, buttonSize, buttonSize), image_GoldStar, styleButton);
        }
    }
}
