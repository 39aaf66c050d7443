using UnityEngine;

public class MissionIntro_GI : MonoBehaviour
{
    //Текстовая информаци для игрока
    public string str_MissionIntro;     //текст

    //Доступ к другим скриптам
    MissionPlayManager_GI missionPlay;
    MissionClientManager_GI missionClient;
    //=====================
    //Стили для текста на экране
    GUIStyle styleInfo;
    GUIContent contentInfo;
    Vector2 sizeInfo;
    float infoSize = Screen.height/10;

    //==========================================================
    // Use this for initialization
    void Start()
    {
        //Получить доступ к другим скриптам
        missionPlay = GameObject.Find("MissionPlayManager_GI").GetComponent<MissionPlayManager_GI>();
        missionClient = GameObject.Find("MissionClientManager_GI").GetComponent<MissionClientManager_GI>();

        //Инициализацция
        Init_GUI();
    }


    //Инициализация
    //==================================================
    void Init_GUI()
    {
        //Внешний вид текста
        styleInfo = new GUIStyle();
        styleInfo.richText = true;
        styleInfo.fontSize = Screen.height/40;
        styleInfo.normal.textColor = Color.white;
        styleInfo.fontStyle = FontStyle.Bold;
        //Подготовка текста
        contentInfo = new GUIContent(str_MissionIntro);
        sizeInfo = styleInfo.CalcSize(contentInfo);
    }



    //==================================================================
    // OnGUI is called for rendering and handling GUI events.
    void OnGUI()
    {
        //Вывести информацию о задании
        if (!missionPlay.missionFinished && !missionClient.menuOn)
        {
            GUI.Label(new Rect(Screen.width * 0.515f - sizeInfo.x * 0.5f, Screen.height * 0.16f,
                infoSize, infoSize), str_MissionIntro, styleInfo);
        }
    }
}
