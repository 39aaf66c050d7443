/*
 * Shows a mission briefing: a tappable intro image at the top centre and four red bold text lines,
 * then removes itself. The object lives at most 15 seconds, and a tap shortens that to about 1.5
 * seconds.
 */
using UnityEngine;

public class Mission_Intro_FFE : MonoBehaviour
{
    public Texture image_MissionIntro;
    GUIStyle styleIntro;
    /// <summary>
    /// Integer division at field setup. For example, a 1080-pixel-high screen gives 72, so the
    /// image button is 504 pixels square.
    /// </summary>
    int size_Intro = Screen.height / 15;
    public string str_1stLine = string.Empty;
    public string str_2ndLine = string.Empty;
    public string str_3rdLine = string.Empty;
    public string str_4thLine = string.Empty;

    void Awake()
    {
        Init_GUI();
        Destroy(gameObject, 15f);
    }

    void Init_GUI()
    {
        styleIntro = new GUIStyle();
        styleIntro.richText = true;
        styleIntro.fontSize = Screen.height / 35;
        styleIntro.normal.textColor = Color.red;
        styleIntro.fontStyle = FontStyle.Bold;
    }

    void OnGUI()
    {
        if (GUI.Button(new Rect(Screen.width * 0.5f - size_Intro * 3.5f, Screen.height * 0f, size_Intro * 7f, size_Intro * 7f), image_MissionIntro, styleIntro))
        {
            // Waits 0.5 s, then RemoveIntro destroys the object 1 s later; repeated taps just
            // schedule it again.
            Invoke("RemoveIntro", 0.5f);
        }
        GUI.Label(new Rect(Screen.width * 0.35f, Screen.height * 0.35f, size_Intro, size_Intro), str_1stLine, styleIntro);
        GUI.Label(new Rect(Screen.width * 0.35f, Screen.height * 0.4f, size_Intro, size_Intro), str_2ndLine, styleIntro);
        GUI.Label(new Rect(Screen.width * 0.35f, Screen.height * 0.45f, size_Intro, size_Intro), str_3rdLine, styleIntro);
        GUI.Label(new Rect(Screen.width * 0.35f, Screen.height * 0.5f, size_Intro, size_Intro), str_4thLine, styleIntro);
    }

    void RemoveIntro()
    {
        Destroy(gameObject, 1f);
    }
}
