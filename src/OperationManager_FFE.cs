/*
 * Acts as the shared blackboard for the battle: units write their registration, liveness, type,
 * transform and target slots into fixed 350-entry per-side arrays, and they read group rally
 * points and reinforcement signals back from here. It also draws the left-hand IMGUI command
 * column, whose selected part drives the button images, the air support button and the
 * reinforcement offer. Update swaps images, runs the timers that close reinforcement windows,
 * opens the enemy reinforcement once, and counts down the air support cooldown.
 */
using UnityEngine;


public class OperationManager_FFE : MonoBehaviour
{
    public int operation_Status;//作戦段階（戦闘行動中０、任務完了時１）
    public int selectedPart;//選択したパート（指示なし：０、前方観測員１、作戦地図２、野戦砲部隊３、空支援４）
    public bool tutorialOn;
    Tutorial_FFE tutorial;
    UnityAds_FFE unityAds;
    public int signal_IsAvailableCASinThisMission;//この作戦で空支援を募集するか（０は募集しない、１は募集する）
    public GameObject aircraftCAS;//航空支援のプレハブ
    Transform point_USBase;//アメリカ軍基地のトランスフォーム
    /// <summary>
    /// Counts air support calls; the GUI button shows only while it is 2 or less, so three calls
    /// through the button (counts 0, 1 and 2).
    /// </summary>
    public int isLimitedCAS;//航空支援の要請回数
    public int signal_TargetAllocated;//指令所がターゲットを割り振ったか（ターゲット未割当０、ターゲット割当１）
    public int signal_1stInfantryAllocated;//指令所が第１歩兵部隊を割り振ったか（第１歩兵部隊未割当０、第１歩兵部隊割当１）
    public int signal_2ndInfantryAllocated;//指令所が第２歩兵部隊を割り振ったか（第２歩兵部隊未割当０、第２歩兵部隊割当１）
    public int signal_3rdTankAllocated;//指令所が第３戦車部隊を割り振ったか（戦車部隊未割当０、戦車部隊割当１）
    public int signal_QF_Selected;//QFが選択されたか（未選択０、選択時１）
    public int signal_TF_Selected;//TFが選択されたか（未選択０、選択時１）
    public int signal_Reinforcement;//援軍要請のシグナル（援軍要請無し０、援軍要請時１）
    public int signal_LimitedReinforcement;//援軍要請のシグナル（一回しか送らないでフラグ０、援軍要請時１）
    public int signal_EnemyReinforcement;//敵援軍要請のシグナル（敵援軍要請無し０、敵援軍要請時１）
    public int signal_LimitedEnemyReinforcement;//敵援軍要請のシグナル（一回しか送らないでフラグ０、敵援軍要請時１）
    public int total_1stInfantryNum;//第１歩兵部隊の生存数
    public int init_1stInfantryNum;//第１歩兵部隊の初期数
    public int total_2ndInfantryNum;//第２歩兵部隊の生存数
    public int init_2ndInfantryNum;//第２歩兵部隊の初期数
    public int total_3rdTankNum;//第３戦車部隊の生存数
    public int init_3rdTankNum;//第３戦車部隊の初期数
    public int total_EnemyNum;//敵軍の生存数
    public int init_EnemyNum;//敵軍の初期数
    public Vector3 selectedTargetPosition;//指令所が選択したターゲットの座標
    public Vector3 selected1stInfantryPosition;//指令所が選択した第１歩兵部隊の座標
    public Vector3 selected2ndInfantryPosition;//指令所が選択した第２歩兵部隊の座標
    public Vector3 selected3rdTankPosition;//指令所が選択した第３戦車部隊の座標
    public int count_CheckPoint = 1;//現在の作戦地図上にセットされているチェックポイント数（初期数は１）
    public float operationMapZoom = 5000f;//作戦地図の図郭ズーム値
    public int signal_ShowTimeOfFlight;//機器への飛翔時間の提示（非表示０、表示１）
    public int signal_IsTestMode;//テストモードか否か（テストモードでない：０、テストモード：１）
    public int num_AvailableQF = 30;//QFの搭載可能数（初期数は３０発）
    public int num_AvailableTF = 12;//TFの搭載可能数（初期数は１２発）
    public Texture image_FrontObserver;//GUI前方観測員のイメージ
    public Texture image_OperationMap;//GUI作戦地図のイメージ
    public Texture image_FieldArtillery;//GUI野戦砲部隊のイメージ
    public Texture image_Reinforcements;//GUI敵の援軍要請のイメージ
    public Texture image_CAS;//GUI空支援のイメージ
    public Texture image_FrontObserver_S;//GUI選択時の前方観測員のイメージ
    public Texture image_OperationMap_S;//GUI選択時の作戦地図のイメージ
    public Texture image_FieldArtillery_S;//GUI選択時の野戦砲部隊のイメージ
    Texture image_FrontObserver_Selected;//GUI選択時の前方観測員のイメージ代入用
    Texture image_OperationMap_Selected;//GUI選択時の作戦地図のイメージ代入用
    Texture image_FieldArtillery_Selected;//GUI選択時の野戦砲部隊のイメージ代入用
    GUIStyle styleButton;//文字のテキストスタイル
    GUIContent contentButton1;//文字の配置
    GUIContent contentButton2;//文字の配置
    GUIContent contentButton3;//文字の配置
    Vector2 sizeButton1;//文字の配置
    Vector2 sizeButton2;//文字の配置
    Vector2 sizeButton3;//文字の配置

    string str_FrontObserver = "Front Observer";
    string str_OperationMap = "Operation Map";
    string str_FieldArtillery = "Field Artillery";
    string str_Reinforcements = "Reinforcements";
    string str_CAS = "Air Support";
    /// <summary>
    /// Screen.width / 15 is integer division before the float conversion; at 1920 pixels wide this
    /// gives 128.
    /// </summary>
    float buttonSize = Screen.width / 15;
    int signal_AvailableCAS = 1;//空支援が呼び出し可能か（１は空支援送れる、０は空支援送れない）
    float waitCAS = 60f;//航空支援要請のインターバル
    Vector3 OnUSBase;//航空支援を指定の座標に置く処理
    /// <summary>
    /// Indexed by a unit's id. Registration starts at 1, so slot 0 is never handed out and each
    /// side has 349 usable slots.
    /// </summary>
    public int[] unitOn_US = new int[350];//ユニットのアクティベート
    public int[] isLive_US = new int[350];//ユニットの生存状態（生存１、死亡０）
    public int[] unitType_US = new int[350];//ユニットの種別（歩兵０、戦車１）
    public int[] myTargetID_US = new int[350];//自身のターゲットID
    public Transform[] unitTransform_US = new Transform[350];//ユニットのトランスフォーム取得

    public int[] unitOn_German = new int[350];//ユニットのアクティベート
    public int[] isLive_German = new int[350];//ユニットの生存状態（生存１、死亡０）
    public int[] unitType_German = new int[350];//ユニットの種別（歩兵０、戦車１）
    public int[] myTargetID_German = new int[350];//自身のターゲットID
    public Transform[] unitTransform_German = new Transform[350];//ユニットのトランスフォーム取得
    float waitReinforcement = 5.0f;//援軍要請の維持時間
    float timeCAS;//航空支援要請の時差カウント
    float timeReinforcement;
    float timeEnemyReinforcement;
    float waitEnemyReinforcement = 5.0f;//援軍要請の維持時間
    int COT_EnemyReinforcement = 1;//敵援軍要請の準備完了ワンチャン

    //初期化処理
    void Awake()
    {
        // The ads object is only looked up outside test mode, matching the only place it is used
        // in the reinforcement button.
        if (signal_IsTestMode == 0)
        {
            unityAds = GameObject.Find("UnityAds_FFE").GetComponent<UnityAds_FFE>();
        }

        if (tutorialOn == true)
        {
            tutorial = GameObject.Find("Tutorial_FFE").GetComponent<Tutorial_FFE>();
        }

        point_USBase = GameObject.Find("point_USBase").GetComponent<Transform>();
        Init_GUI();
    }

    /// <summary>
    /// Font size scales with screen height (1080 gives 24); the measured text sizes are used to
    /// centre the labels under the buttons.
    /// </summary>
    void Init_GUI()
    {
        styleButton = new GUIStyle();
        styleButton.richText = true;
        styleButton.fontSize = Screen.height / 45;
        styleButton.normal.textColor = Color.white;
        styleButton.fontStyle = FontStyle.Bold;

        contentButton1 = new GUIContent(str_FrontObserver);
        sizeButton1 = styleButton.CalcSize(contentButton1);

        contentButton2 = new GUIContent(str_OperationMap);
        sizeButton2 = styleButton.CalcSize(contentButton2);

        contentButton3 = new GUIContent(str_FieldArtillery);
        sizeButton3 = styleButton.CalcSize(contentButton3);
    }

    void OnGUI()
    {
        // Buttons share one column centred at Screen.width/15, with rows at 4/30, 9/30, 14/30,
        // 19/30 and 24/30 of the screen height and labels half a row above. A click advances the
        // tutorial only when it sits at the exact expected step: 8→9 here, 0→1 for the map, 5→6
        // for artillery.
        if (GUI.Button(new Rect(Screen.width / 15 - buttonSize * 0.5f,
                Screen.height * 4 / 30,
                buttonSize, buttonSize), image_FrontObserver_Selected, styleButton))
        {
            selectedPart = 1;

            if (tutorialOn == true)
            {
                if (tutorial.process_Tutorial == 8)
                {
                    tutorial.process_Tutorial = 9;
                }
            }
        }

        GUI.Label(new Rect(Screen.width * 9 / 120 - sizeButton1.x * 0.5f, Screen.height * 3.5f / 30f,
                buttonSize, buttonSize), str_FrontObserver,
            styleButton);

        if (GUI.Button(new Rect(Screen.width / 15 - buttonSize * 0.5f,
                Screen.height * 9 / 30,
                buttonSize, buttonSize), image_OperationMap_Selected, styleButton))
        {
            selectedPart = 2;
            if (tutorialOn == true)
            {
                if (tutorial.process_Tutorial == 0)
                {
                    tutorial.process_Tutorial = 1;
                }
            }
        }

        GUI.Label(new Rect(Screen.width * 9 / 120 - sizeButton2.x * 0.5f, Screen.height * 8.5f / 30f, buttonSize,
            buttonSize), str_OperationMap,
            styleButton);

        if (GUI.Button(new Rect(Screen.width / 15 - buttonSize * 0.5f, Screen.height * 14 / 30,
                buttonSize, buttonSize), image_FieldArtillery_Selected, styleButton))
        {
            selectedPart = 3;
            if (tutorialOn == true)
            {
                if (tutorial.process_Tutorial == 5)
                {
                    tutorial.process_Tutorial = 6;
                }
            }
        }

        GUI.Label(new Rect(Screen.width * 9 / 120 - sizeButton3.x * 0.5f, Screen.height * 13.5f / 30f, buttonSize,
            buttonSize), str_FieldArtillery,
            styleButton);

        // Air support is offered only on the map part, in missions that allow it, off cooldown and
        // below the call limit. A click sets part 4, which hides the button on the next draw.
        if (signal_IsAvailableCASinThisMission == 1)
        {
            if (signal_AvailableCAS == 1)
            {
                if (isLimitedCAS <= 2)
                {
                    if (selectedPart == 2)
                    {
                        if (GUI.Button(new Rect(Screen.width / 15 - buttonSize * 0.5f, Screen.height * 19 / 30,
                                buttonSize, buttonSize), image_CAS, styleButton))
                        {
                            selectedPart = 4;
                            GenCAS();
                            isLimitedCAS++;
                        }

                        GUI.Label(new Rect(Screen.width * 9 / 120 - sizeButton3.x * 0.5f, Screen.height * 18.5f / 30f,
                                buttonSize, buttonSize),
                            str_CAS,
                            styleButton);
                    }
                }
            }
        }

        // Shown when the map is selected, no reinforcement is active, and living US units have
        // fallen below 70% of the initial count; with 30 initial units it appears at 20 or fewer.
        // A click outside test mode flags the ads object, reopens the limit flag and shows a
        // rewarded ad, but does not set signal_Reinforcement itself.
        if (selectedPart == 2)
        {
            if (signal_Reinforcement == 0)
            {
                if (total_1stInfantryNum + total_2ndInfantryNum + total_3rdTankNum <
                    (init_1stInfantryNum + init_2ndInfantryNum + init_3rdTankNum) * 0.7)
                {
                    if (GUI.Button(new Rect(Screen.width / 15 - buttonSize * 0.5f, Screen.height * 24 / 30,
                            buttonSize, buttonSize), image_Reinforcements, styleButton))
                    {
                        if (signal_IsTestMode == 0)
                        {
                            unityAds.signal_Reinforcement = 1;
                            signal_LimitedReinforcement = 0;
                            unityAds.ShowRewardedAds();
                        }
                    }

                    GUI.Label(new Rect(Screen.width * 9 / 120 - sizeButton3.x * 0.5f, Screen.height * 23.5f / 30f,
                            buttonSize, buttonSize),
                        str_Reinforcements,
                        styleButton);
                }
            }
        }
    }

    //航空支援管理スクリプト
    void CASManager()
    {
        // Once GenCAS has marked air support unavailable, this counts 60 seconds and then makes it
        // available again.
        if (signal_AvailableCAS == 0)
        {
            timeCAS += Time.deltaTime;
            if (timeCAS > waitCAS)
            {
                timeCAS = 0;
                signal_AvailableCAS = 1;
            }
        }
    }

    //航空支援のプレハブを生成する
    void GenCAS()
    {
        // Two aircraft spawn 1500 units above the US base with the base's rotation, and the
        // cooldown starts immediately.
        signal_AvailableCAS = 0;
        OnUSBase.x = point_USBase.position.x;
        OnUSBase.y = point_USBase.position.y + 1500f;
        OnUSBase.z = point_USBase.position.z;
        Instantiate(aircraftCAS, OnUSBase, point_USBase.rotation);
        Instantiate(aircraftCAS, OnUSBase, point_USBase.rotation);
    }

    //GUIの画像切り替え処理
    void ImageConverter_GUI()
    {
        //操作系GUIで使用する画像を切り替える処理
        if (selectedPart == 0)
        {
            //操作系GUIで使用する画像を切り替える処理
            image_FrontObserver_Selected = image_FrontObserver_S;
            // The selected part shows its normal image and the others their _S variant; parts 0
            // and 4 show every button as _S. Update runs this, so OnGUI draws with the textures
            // chosen that frame.
            image_OperationMap_Selected = image_OperationMap_S;
            image_FieldArtillery_Selected = image_FieldArtillery_S;
        }

        if (selectedPart == 1)
        {
            //前方観測員選択時の画像
            image_FrontObserver_Selected = image_FrontObserver;
            image_OperationMap_Selected = image_OperationMap_S;
            image_FieldArtillery_Selected = image_FieldArtillery_S;
        }

        if (selectedPart == 2)
        {
            //作戦地図選択時の画像
            image_FrontObserver_Selected = image_FrontObserver_S;
            image_OperationMap_Selected = image_OperationMap;
            image_FieldArtillery_Selected = image_FieldArtillery_S;
        }

        if (selectedPart == 3)
        {
            //野戦砲部隊選択時の画像
            image_FrontObserver_Selected = image_FrontObserver_S;
            image_OperationMap_Selected = image_OperationMap_S;
            image_FieldArtillery_Selected = image_FieldArtillery;
        }

        if (selectedPart == 4)
        {
            //空支援選択時の画像
            image_FrontObserver_Selected = image_FrontObserver_S;
            image_OperationMap_Selected = image_OperationMap_S;
            image_FieldArtillery_Selected = image_FieldArtillery_S;
        }
    }

    //ユニットの番号登録用（アメリカ軍）
    public int UnregisteredNumber_US()
    {
        // Claims the first free slot from index 1 upward and marks it taken before returning it;
        // with slots 1 to 3 taken it returns 4. When every slot is taken it returns 0.
        int returnInt;
        returnInt = 0;
        for (int i = 1; i < unitOn_US.Length; i++)
        {
            if (unitOn_US[i] == 0)
            {
                unitOn_US[i] = 1;
                returnInt = i;
                break;
            }
        }

        return returnInt;
    }

    //ユニットの番号登録用（ドイツ）
    public int UnregisteredNumber_German()
    {
        // Same search as the US version over the German table, also returning 0 when no slot is
        // free.
        int returnInt;
        returnInt = 0;
        for (int i = 1; i < unitOn_German.Length; i++)
        {
            if (unitOn_German[i] == 0)
            {
                unitOn_German[i] = 1;
                returnInt = i;
                break;
            }
        }

        return returnInt;
    }

    //援軍要請のシグナルを解除する
    void TurnOffSignals()
    {
        // While a US reinforcement is active and unlimited, a 5-second timer runs and then sets
        // the limit flag. signal_Reinforcement stays 1, but revivals in Ctrl_Vehicle_FFE require
        // the limit flag to be 0, so the window shuts.
        if (signal_Reinforcement == 1)
        {
            if (signal_LimitedReinforcement == 0)
            {
                timeReinforcement += Time.deltaTime;
                if (timeReinforcement > waitReinforcement)
                {
                    signal_LimitedReinforcement = 1;
                    timeReinforcement = 0;
                }
            }
        }

        // The enemy window also lasts 5 seconds, after which both the signal and the limit flag
        // close it. After that, EnemyRevival's limit check keeps it from reopening.
        if (signal_EnemyReinforcement == 1)
        {
            if (signal_LimitedEnemyReinforcement == 0)
            {
                timeEnemyReinforcement += Time.deltaTime;
                if (timeEnemyReinforcement > waitEnemyReinforcement)
                {
                    signal_EnemyReinforcement = 0;
                    signal_LimitedEnemyReinforcement = 1;
                    timeEnemyReinforcement = 0;
                }
            }
        }
    }

    //敵軍の援軍信号
    void EnemyRevival()
    {
        // Opens the enemy reinforcement window once, when 7 or fewer enemies are alive; the
        // one-shot counter stops any repeat.
        if (total_EnemyNum <= 7)
        {
            if (signal_LimitedEnemyReinforcement == 0)
            {
                if (COT_EnemyReinforcement == 1)
                {
                    signal_EnemyReinforcement = 1;
                    COT_EnemyReinforcement = 0;
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Images are chosen before OnGUI draws, and the window timers run before EnemyRevival, so
        // a newly opened enemy window starts timing on the next frame.
        ImageConverter_GUI();
        TurnOffSignals();
        EnemyRevival();



        if (signal_IsAvailableCASinThisMission == 1)
        {
            CASManager();
        }

        // The C key calls air support directly, without the mission, cooldown and call-limit
        // checks the GUI button applies, though it still starts the cooldown and adds to the
        // count.
        if (Input.GetKeyDown(KeyCode.C))
        {
            selectedPart = 4;
            GenCAS();
            isLimitedCAS++;
        }
    }
}
