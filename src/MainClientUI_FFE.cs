/*
 * Runs a menu drawn with Unity's immediate-mode GUI that has three screens chosen by mainClient: a
 * title screen, a fifteen-mission campaign map and a six-mission Italy map. Start finds the data
 * manager, the scene loader and the main view transform by object name, and copies saved progress
 * into missionProcess and missionItalyProcess. On each map screen, OnGUI projects world anchor
 * points to screen space and draws the single mission button that matches the current progress
 * value. Clicking that button stores a scene number, and the combat-entry button then hands it to
 * LoadScene, which requests the load, hides the menu controls and turns the main view toward the
 * mission's anchor. Update resizes mission buttons once one is clicked and maps number and
 * function keys to progress values.
 */
using UnityEngine;

public class MainClientUI_FFE : MonoBehaviour {

	/// <summary>
	/// Screen selector read by OnGUI: 0 is the title screen, 1 the first campaign map, 2 the Italy
	/// map; any other value draws nothing.
	/// </summary>
	public int mainClient;

	public Texture image_CombatEntry;
	public Texture image_Back;
	public Texture image_Next;
	public Texture image_MainTitle;
	public Texture image_MissionTitle;
	public Texture image_MissionTitleWE;
	public Texture image_MissionTitleItaly;
	public Texture image_Mission;
	public Texture image_SoundOn;
	public Texture image_SoundOff;
	public Texture image_Exit;
	public Texture image_ResetButton;
	/// <summary>
	/// Reset confirmation state for the first map: 0 shows the reset button, 1 replaces it with
	/// Yes/No buttons in the same corner. The Italy map keeps its own flag, and leaving a map by
	/// Next or Back clears that map's flag.
	/// </summary>
	int signal_RequestReset;
	int signal_RequestItalyReset;
	public Texture image_Yes;
	public Texture image_No;

	/// <summary>
	/// Both references are resolved in Start by exact object name, so those objects must exist in
	/// the scene before this component starts.
	/// </summary>
	MainDataManager_FFE mainDataManager;
	MissionSceneLoader_FFE missionSceneLoader;

	/// <summary>
	/// Rotated by LoadScene to face the chosen mission's anchor point.
	/// </summary>
	Transform pos_MainView;

	/// <summary>
	/// World-space anchors for the campaign mission buttons. ViewPos_GUI reads every one of these
	/// and the Italy anchors whenever a map screen is drawn, so all 21 must be assigned.
	/// </summary>
	public Transform point_Mission_01;
	public Transform point_Mission_02;
	public Transform point_Mission_03;
	public Transform point_Mission_04;
	public Transform point_Mission_05;
	public Transform point_Mission_06;
	public Transform point_Mission_07;
	public Transform point_Mission_08;
	public Transform point_Mission_09;
	public Transform point_Mission_10;
	public Transform point_Mission_11;
	public Transform point_Mission_12;
	public Transform point_Mission_13;
	public Transform point_Mission_14;
	public Transform point_Mission_15;

	
	public Transform point_Mission_Italy_01;
	public Transform point_Mission_Italy_02;
	public Transform point_Mission_Italy_03;
	public Transform point_Mission_Italy_04;
	public Transform point_Mission_Italy_05;
	public Transform point_Mission_Italy_06;

	/// <summary>
	/// Screen-space projections of the anchors, with y measured up from the bottom of the screen.
	/// OnGUI uses Screen.height - y because GUI rects measure y down from the top: at height 1080,
	/// a projected y of 800 becomes a GUI y of 280 before half the button size is subtracted.
	/// </summary>
	Vector3 pos_Mission_01;
	Vector3 pos_Mission_02;
	Vector3 pos_Mission_03;
	Vector3 pos_Mission_04;
	Vector3 pos_Mission_05;
	Vector3 pos_Mission_06;
	Vector3 pos_Mission_07;
	Vector3 pos_Mission_08;
	Vector3 pos_Mission_09;
	Vector3 pos_Mission_10;
	Vector3 pos_Mission_11;
	Vector3 pos_Mission_12;
	Vector3 pos_Mission_13;
	Vector3 pos_Mission_14;
	Vector3 pos_Mission_15;


	Vector3 pos_Mission_Italy_01;
	Vector3 pos_Mission_Italy_02;
	Vector3 pos_Mission_Italy_03;
	Vector3 pos_Mission_Italy_04;
	Vector3 pos_Mission_Italy_05;
	Vector3 pos_Mission_Italy_06;

	/// <summary>
	/// Current step of the first campaign, expected in 1..15. It chooses which mission button is
	/// drawn, so a value outside that range shows no button.
	/// </summary>
	public int missionProcess = 1;
	public int missionItalyProcess = 1;

	/// <summary>
	/// 0 means no mission is chosen. LoadScene ignores a combat-entry click while the matching
	/// field is 0.
	/// </summary>
	public int selected_SceneNum;
	public int selected_ItalySceneNum;

	/// <summary>
	/// Shared by both maps. Set to 1 by a mission click, it shows that mission's name label and
	/// makes Update enlarge the button. Next and Back clear it.
	/// </summary>
	int signal_MissionButtonClicked;
	/// <summary>
	/// Set to 1 by LoadScene, which hides the combat-entry, navigation and reset buttons on both
	/// maps. This class does not set it back to 0.
	/// </summary>
	public int signal_HideClientImages;

	GUIStyle styleTitle;
	GUIStyle styleButton;
	GUIStyle styleInfo;

	/// <summary>
	/// Flipped only by the title screen's speaker button. The flag also chooses which speaker image
	/// is drawn.
	/// </summary>
	public bool soundOn = true;

	/// <summary>
	/// Derived from the screen height when the component is created. At height 1080, titleSize is
	/// 360 (integer division), buttonSize is 216 and missionButtonSize is 108. Update recomputes
	/// missionButtonSize every frame, but the other two stay fixed.
	/// </summary>
	int titleSize = Screen.height/3;
	float buttonSize = Screen.height*0.2f;
	float missionButtonSize = Screen.height*0.1f;

	/// <summary>
	/// The three lookups must finish before any progress is read, because mainDataManager is
	/// dereferenced right after them.
	/// </summary>
	void Start () {

		mainDataManager = GameObject.Find ("MainDataManager_FFE").GetComponent<MainDataManager_FFE> ();
		missionSceneLoader = GameObject.Find ("MissionSceneLoader_FFE").GetComponent<MissionSceneLoader_FFE> ();
		pos_MainView = GameObject.Find ("MainView_FFE").GetComponent<Transform> ();
		Init_GUI ();

		// A stored 0 is treated as step 1 so that the first mission button is shown. Any other
		// stored value is used as it is.
		if (mainDataManager.currentMissionNum == 0) {
			missionProcess = 1;
		}
		else {
			missionProcess = mainDataManager.currentMissionNum;
		}

		if (mainDataManager.currentMissionItalyNum == 0) {
			missionItalyProcess = 1;
		}
		else {
			missionItalyProcess = mainDataManager.currentMissionItalyNum;
		}
	}
	
	/// <summary>
	/// Builds the three text styles, all sized at Screen.height/45 by integer division (24 at
	/// height 1080). Button and title text is white bold and info labels are green italic. Rich
	/// text lets tags inside the label strings change formatting.
	/// </summary>
	void Init_GUI(){
		styleTitle = new GUIStyle ();
		styleTitle.richText = true;
		styleTitle.fontSize = Screen.height/45;
		styleTitle.normal.textColor = Color.white;
		styleTitle.fontStyle = FontStyle.Bold;

		styleButton = new GUIStyle ();
		styleButton.richText = true;
		styleButton.fontSize = Screen.height/45;
		styleButton.normal.textColor = Color.white;
		styleButton.fontStyle = FontStyle.Bold;

		styleInfo = new GUIStyle ();
		styleInfo.richText = true;
		styleInfo.fontSize = Screen.height/45;
		styleInfo.normal.textColor = Color.green;
		styleInfo.fontStyle = FontStyle.Italic;
	}

	/// <summary>
	/// Camera.main is the camera tagged MainCamera. This runs on every OnGUI pass of a map screen,
	/// so the buttons stay on their anchors when the camera or view moves, for example after LookAt
	/// in LoadScene.
	/// </summary>
	void ViewPos_GUI(){
		pos_Mission_01 = Camera.main.WorldToScreenPoint (point_Mission_01.position);
		pos_Mission_02 = Camera.main.WorldToScreenPoint (point_Mission_02.position);
		pos_Mission_03 = Camera.main.WorldToScreenPoint (point_Mission_03.position);
		pos_Mission_04 = Camera.main.WorldToScreenPoint (point_Mission_04.position);
		pos_Mission_05 = Camera.main.WorldToScreenPoint (point_Mission_05.position);
		pos_Mission_06 = Camera.main.WorldToScreenPoint (point_Mission_06.position);
		pos_Mission_07 = Camera.main.WorldToScreenPoint (point_Mission_07.position);
		pos_Mission_08 = Camera.main.WorldToScreenPoint (point_Mission_08.position);
		pos_Mission_09 = Camera.main.WorldToScreenPoint (point_Mission_09.position);
		pos_Mission_10 = Camera.main.WorldToScreenPoint (point_Mission_10.position);
		pos_Mission_11 = Camera.main.WorldToScreenPoint (point_Mission_11.position);
		pos_Mission_12 = Camera.main.WorldToScreenPoint (point_Mission_12.position);
		pos_Mission_13 = Camera.main.WorldToScreenPoint (point_Mission_13.position);
		pos_Mission_14 = Camera.main.WorldToScreenPoint (point_Mission_14.position);
		pos_Mission_15 = Camera.main.WorldToScreenPoint (point_Mission_15.position);

		pos_Mission_Italy_01 = Camera.main.WorldToScreenPoint (point_Mission_Italy_01.position);
		pos_Mission_Italy_02 = Camera.main.WorldToScreenPoint (point_Mission_Italy_02.position);
		pos_Mission_Italy_03 = Camera.main.WorldToScreenPoint (point_Mission_Italy_03.position);
		pos_Mission_Italy_04 = Camera.main.WorldToScreenPoint (point_Mission_Italy_04.position);
		pos_Mission_Italy_05 = Camera.main.WorldToScreenPoint (point_Mission_Italy_05.position);
		pos_Mission_Italy_06 = Camera.main.WorldToScreenPoint (point_Mission_Italy_06.position);
	}

	/// <summary>
	/// OnGUI can run more than once per frame for different events, and GUI.Button returns true
	/// only on the event that completes a click. The screen blocks are separate ifs checked in
	/// order 0, 1, 2, so a button that moves to a later screen lets that screen's block draw in the
	/// same pass.
	/// </summary>
	void OnGUI () {

		if (mainClient == 0) {
			// Centred horizontally with width 2*titleSize. The vertical centre is 10% of the
			// height down from the top, since Screen.height - 0.9*Screen.height is
			// 0.1*Screen.height.
			GUI.DrawTexture (new Rect (Screen.width * 0.5f - titleSize, Screen.height - Screen.height * 0.9f - titleSize * 0.5f, titleSize * 2, titleSize), image_MainTitle);

			// Centred 10% of the screen height above the bottom edge. Setting mainClient to 1 lets
			// the campaign-map block below draw in this same pass.
			if (GUI.Button (new Rect (Screen.width * 0.5f - buttonSize, Screen.height - Screen.height * 0.1f - buttonSize * 0.5f, buttonSize * 2, buttonSize), image_CombatEntry, styleButton)) {
				mainClient = 1;
			}
			// The on and off speaker buttons share one rect in the lower left, so the image shown
			// reflects the current value of soundOn.
			if (soundOn) {
				if (GUI.Button (new Rect (Screen.width / 15 - buttonSize * 0.25f, Screen.height - Screen.height / 30 - buttonSize * 0.5f, buttonSize * 0.5f, buttonSize * 0.5f), image_SoundOn, styleButton)) {
					soundOn = false;
				}
			}
			if (!soundOn) {
				if (GUI.Button (new Rect (Screen.width / 15 - buttonSize * 0.25f, Screen.height - Screen.height / 30 - buttonSize * 0.5f, buttonSize * 0.5f, buttonSize * 0.5f), image_SoundOff, styleButton)) {
					soundOn = true;
				}
			}

			// The exit button appears only in a Windows player or in the Windows editor. In the
			// editor a click does nothing, because Quit is skipped there.
			if(Application.platform == RuntimePlatform.WindowsPlayer||Application.platform == RuntimePlatform.WindowsEditor){
				if(GUI.Button (new Rect (Screen.width * 14 / 15 - buttonSize * 0.25f, Screen.height - Screen.height / 30 - buttonSize * 0.5f, buttonSize * 0.5f, buttonSize * 0.5f), image_Exit, styleButton)){
					if(!Application.isEditor){
						Application.Quit();
					}
				}
			}
		}

		if (mainClient == 1) {

			// Anchors are projected before any mission button is placed, so this pass uses current
			// screen positions.
			ViewPos_GUI ();
			GUI.DrawTexture (new Rect (Screen.width * 0.5f - titleSize, Screen.height - Screen.height * 0.9f - titleSize * 0.5f, titleSize * 2, titleSize), image_MissionTitleWE);

			// Each block runs only when missionProcess equals its number, so at most one mission
			// button is drawn. The name label appears in the same pass as the click and is shifted
			// left of the button's centre by one full button width.
			if(missionProcess == 1){
				if (GUI.Button (new Rect (pos_Mission_01.x - missionButtonSize * 0.5f, Screen.height - pos_Mission_01.y - missionButtonSize * 0.5f, missionButtonSize, missionButtonSize), image_Mission, styleButton)) {
					selected_SceneNum = 1;
					signal_MissionButtonClicked = 1;
				}
				if(signal_MissionButtonClicked == 1){
					GUI.Label (new Rect (pos_Mission_01.x - missionButtonSize, Screen.height - pos_Mission_01.y - missionButtonSize * 0.5f, 
					                     missionButtonSize, missionButtonSize), "1. First Engagement", styleInfo);
				}
			}
			if(missionProcess == 2){
				if (GUI.Button (new Rect (pos_Mission_02.x - missionButtonSize * 0.5f, Screen.height - pos_Mission_02.y - missionButtonSize * 0.5f, missionButtonSize, missionButtonSize), image_Mission, styleButton)) {
					selected_SceneNum = 2;
					signal_MissionButtonClicked = 1;
				}
				if(signal_MissionButtonClicked == 1){
					GUI.Label (new Rect (pos_Mission_02.x - missionButtonSize, Screen.height - pos_Mission_02.y - missionButtonSize * 0.5f, 
					                     missionButtonSize, missionButtonSize), "2. Deadly Surprise Attack", styleInfo);
				}
			}
			if(missionProcess == 3){
				if (GUI.Button (new Rect (pos_Mission_03.x - missionButtonSize * 0.5f, Screen.height - pos_Mission_03.y - missionButtonSize * 0.5f, missionButtonSize, missionButtonSize), image_Mission, styleButton)) {
					selected_SceneNum = 3;
					signal_MissionButtonClicked = 1;
				}
				if(signal_MissionButtonClicked == 1){
					GUI.Label (new Rect (pos_Mission_03.x - missionButtonSize, Screen.height - pos_Mission_03.y - missionButtonSize * 0.5f, 
					                     missionButtonSize, missionButtonSize), "3. Enemies' Counterattack", styleInfo);
				}
			}
			if(missionProcess == 4){
				if (GUI.Button (new Rect (pos_Mission_04.x - missionButtonSize * 0.5f, Screen.height - pos_Mission_04.y - missionButtonSize * 0.5f, missionButtonSize, missionButtonSize), image_Mission, styleButton)) {
					selected_SceneNum = 4;
					signal_MissionButtonClicked = 1;
				}
				if(signal_MissionButtonClicked == 1){
					GUI.Label (new Rect (pos_Mission_04.x - missionButtonSize, Screen.height - pos_Mission_04.y - missionButtonSize * 0.5f, 
					                     missionButtonSize, missionButtonSize), "4. Block the Enemies' Supply", styleInfo);
				}
			}


			if(missionProcess == 5){
				if (GUI.Button (new Rect (pos_Mission_05.x - missionButtonSize * 0.5f, Screen.height - pos_Mission_05.y - missionButtonSize * 0.5f, missionButtonSize, missionButtonSize), image_Mission, styleButton)) {
					selected_SceneNum = 5;
					signal_MissionButtonClicked = 1;
				}
				if(signal_MissionButtonClicked == 1){
					GUI.Label (new Rect (pos_Mission_05.x - missionButtonSize, Screen.height - pos_Mission_05.y - missionButtonSize * 0.5f, 
					                     missionButtonSize, missionButtonSize), "5. Main line of defense", styleInfo);
				}
			}
			if(missionProcess == 6){
				if (GUI.Button (new Rect (pos_Mission_06.x - missionButtonSize * 0.5f, Screen.height - pos_Mission_06.y - missionButtonSize * 0.5f, missionButtonSize, missionButtonSize), image_Mission, styleButton)) {
					selected_SceneNum = 6;
					signal_MissionButtonClicked = 1;
				}
				if(signal_MissionButtonClicked == 1){
					GUI.Label (new Rect (pos_Mission_06.x - missionButtonSize, Screen.height - pos_Mission_06.y - missionButtonSize * 0.5f, 
					                     missionButtonSize, missionButtonSize), "6. Late Night Attack", styleInfo);
				}
			}
			if(missionProcess == 7){
				if (GUI.Button (new Rect (pos_Mission_07.x - missionButtonSize * 0.5f, Screen.height - pos_Mission_07.y - missionButtonSize * 0.5f, missionButtonSize, missionButtonSize), image_Mission, styleButton)) {
					selected_SceneNum = 7;
					signal_MissionButtonClicked = 1;
				}
				if(signal_MissionButtonClicked == 1){
					GUI.Label (new Rect (pos_Mission_07.x - missionButtonSize, Screen.height - pos_Mission_07.y - missionButtonSize * 0.5f, 
					                     missionButtonSize, missionButtonSize), "7. Heavy Counterattack", styleInfo);
				}
			}
			if(missionProcess == 8){
				if (GUI.Button (new Rect (pos_Mission_08.x - missionButtonSize * 0.5f, Screen.height - pos_Mission_08.y - missionButtonSize * 0.5f, missionButtonSize, missionButtonSize), image_Mission, styleButton)) {
					selected_SceneNum = 8;
					signal_MissionButtonClicked = 1;
				}
				if(signal_MissionButtonClicked == 1){
					GUI.Label (new Rect (pos_Mission_08.x - missionButtonSize, Screen.height - pos_Mission_08.y - missionButtonSize * 0.5f, 
					                     missionButtonSize, missionButtonSize), "8. Endless Counterattack", styleInfo);
				}
			}

			if(missionProcess == 9){
				if (GUI.Button (new Rect (pos_Mission_09.x - missionButtonSize * 0.5f, Screen.height - pos_Mission_09.y - missionButtonSize * 0.5f, missionButtonSize, missionButtonSize), image_Mission, styleButton)) {
					selected_SceneNum = 9;
					signal_MissionButtonClicked = 1;
				}
				if(signal_MissionButtonClicked == 1){
					GUI.Label (new Rect (pos_Mission_09.x - missionButtonSize, Screen.height - pos_Mission_09.y - missionButtonSize * 0.5f, 
					                     missionButtonSize, missionButtonSize), "9. High Speed Deployment", styleInfo);
				}
			}
			if(missionProcess == 10){
				if (GUI.Button (new Rect (pos_Mission_10.x - missionButtonSize * 0.5f, Screen.height - pos_Mission_10.y - missionButtonSize * 0.5f, missionButtonSize, missionButtonSize), image_Mission, styleButton)) {
					selected_SceneNum = 10;
					signal_MissionButtonClicked = 1;
				}
				if(signal_MissionButtonClicked == 1){
					GUI.Label (new Rect (pos_Mission_10.x - missionButtonSize, Screen.height - pos_Mission_10.y - missionButtonSize * 0.5f, 
					                     missionButtonSize, missionButtonSize), "10. Unavoidable Combat", styleInfo);
				}
			}
			if(missionProcess == 11){
				if (GUI.Button (new Rect (pos_Mission_11.x - missionButtonSize * 0.5f, Screen.height - pos_Mission_11.y - missionButtonSize * 0.5f, missionButtonSize, missionButtonSize), image_Mission, styleButton)) {
					selected_SceneNum = 11;
					signal_MissionButtonClicked = 1;
				}
				if(signal_MissionButtonClicked == 1){
					GUI.Label (new Rect (pos_Mission_11.x - missionButtonSize, Screen.height - pos_Mission_11.y - missionButtonSize * 0.5f, 
					                     missionButtonSize, missionButtonSize), "11. Heavy Breakthrough", styleInfo);
				}
			}
			if(missionProcess == 12){
				if (GUI.Button (new Rect (pos_Mission_12.x - missionButtonSize * 0.5f, Screen.height - pos_Mission_12.y - missionButtonSize * 0.5f, missionButtonSize, missionButtonSize), image_Mission, styleButton)) {
					selected_SceneNum = 12;
					signal_MissionButtonClicked = 1;
				}
				if(signal_MissionButtonClicked == 1){
					GUI.Label (new Rect (pos_Mission_12.x - missionButtonSize, Screen.height - pos_Mission_12.y - missionButtonSize * 0.5f, 
					                     missionButtonSize, missionButtonSize), "12. Annihilation Operation", styleInfo);
				}
			}


			if(missionProcess == 13){
				if (GUI.Button (new Rect (pos_Mission_13.x - missionButtonSize * 0.5f, Screen.height - pos_Mission_13.y - missionButtonSize * 0.5f, missionButtonSize, missionButtonSize), image_Mission, styleButton)) {
					selected_SceneNum = 13;
					signal_MissionButtonClicked = 1;
				}
				if(signal_MissionButtonClicked == 1){
					GUI.Label (new Rect (pos_Mission_13.x - missionButtonSize, Screen.height - pos_Mission_13.y - missionButtonSize * 0.5f, 
					                     missionButtonSize, missionButtonSize), "13. Unexpected Engagement", styleInfo);
				}
			}
			if(missionProcess == 14){
				if (GUI.Button (new Rect (pos_Mission_14.x - missionButtonSize * 0.5f, Screen.height - pos_Mission_14.y - missionButtonSize * 0.5f, missionButtonSize, missionButtonSize), image_Mission, styleButton)) {
					selected_SceneNum = 14;
					signal_MissionButtonClicked = 1;
				}
				if(signal_MissionButtonClicked == 1){
					GUI.Label (new Rect (pos_Mission_14.x - missionButtonSize, Screen.height - pos_Mission_14.y - missionButtonSize * 0.5f, 
					                     missionButtonSize, missionButtonSize), "14. Road to Berlin", styleInfo);
				}
			}
			if(missionProcess == 15){
				if (GUI.Button (new Rect (pos_Mission_15.x - missionButtonSize * 0.5f, Screen.height - pos_Mission_15.y - missionButtonSize * 0.5f, missionButtonSize, missionButtonSize), image_Mission, styleButton)) {
					selected_SceneNum = 15;
					signal_MissionButtonClicked = 1;
				}
				if(signal_MissionButtonClicked == 1){
					GUI.Label (new Rect (pos_Mission_15.x - missionButtonSize, Screen.height - pos_Mission_15.y - missionButtonSize * 0.5f, 
					                     missionButtonSize, missionButtonSize), "15. Last Battle", styleInfo);
				}
			}

			// The bottom controls disappear once LoadScene has started a mission load.
			if (signal_HideClientImages == 0) {
				if (GUI.Button (new Rect (Screen.width * 0.5f - buttonSize, Screen.height - Screen.height * 0.1f - buttonSize * 0.5f, buttonSize * 2, buttonSize), image_CombatEntry, styleButton)) {
					// A full garbage collection is forced before the scene load is requested.
					// nowPlayingItaly is set to 0 and passed to LoadScene, so the data manager
					// also records which campaign was entered. If no mission was selected, the
					// flag is still set but LoadScene does nothing.
					System.GC.Collect();
					mainDataManager.nowPlayingItaly = 0;
					LoadScene(mainDataManager.nowPlayingItaly);
				}
				// Goes to the title screen and clears the selection, the click flag and any
				// pending reset confirmation, so nothing is carried over from this map.
				if (GUI.Button (new Rect (Screen.width * 0.7f - buttonSize * 0.5f, Screen.height - Screen.height * 0.1f - buttonSize * 0.5f, buttonSize, buttonSize), image_Next, styleButton)) {
					mainClient = 0;
					signal_MissionButtonClicked = 0;
					selected_SceneNum = 0;
					signal_RequestReset = 0;
				}
				// Goes to the Italy map with the same clearing. Because block 2 comes later in
				// OnGUI, it draws in this same pass.
				if (GUI.Button (new Rect (Screen.width * 0.3f - buttonSize * 0.5f, Screen.height - Screen.height * 0.1f - buttonSize * 0.5f, buttonSize, buttonSize), image_Back, styleButton)) {
					mainClient = 2;
					signal_MissionButtonClicked = 0;
					selected_SceneNum = 0;
					signal_RequestReset = 0;
				}

				// Reset takes two clicks: the first shows Yes and No. At width 1920 and height
				// 1080, No sits at 1920*14/15 - 54 = 1738 px, where the reset button was, and Yes
				// sits at 1920*13/15 - 54 = 1610 px. Both corner x values use integer arithmetic.
				if (signal_RequestReset == 0) {
					if (GUI.Button (new Rect (Screen.width * 14 / 15 - buttonSize * 0.25f, Screen.height - Screen.height / 30 - buttonSize * 0.5f, buttonSize * 0.5f, buttonSize * 0.5f), image_ResetButton, styleButton)) {
						signal_RequestReset = 1;
					}
				} else {
					if (GUI.Button (new Rect (Screen.width * 13 / 15 - buttonSize * 0.25f, Screen.height - Screen.height / 30 - buttonSize * 0.5f, buttonSize * 0.5f, buttonSize * 0.5f), image_Yes, styleButton)) {

						// Yes sets both the local step and the data manager's value back to 1
						// before calling Save. Save gets 0 here and 1 in the Italy reset, the same
						// values used for nowPlayingItaly.
						missionProcess = 1;
						mainDataManager.currentMissionNum = 1;
						mainDataManager.Save(0);

						signal_RequestReset = 0;
					}
					if (GUI.Button (new Rect (Screen.width * 14 / 15 - buttonSize * 0.25f, Screen.height - Screen.height / 30 - buttonSize * 0.5f, buttonSize * 0.5f, buttonSize * 0.5f), image_No, styleButton)) {
						signal_RequestReset = 0;
					}
				}
			}
		}

		// Works like the campaign map but uses the Italy progress, selection and reset fields, and
		// draws six missions instead of fifteen.
		if (mainClient == 2) {
			
			ViewPos_GUI ();
			GUI.DrawTexture (new Rect (Screen.width * 0.5f - titleSize, Screen.height - Screen.height * 0.9f - titleSize * 0.5f, titleSize * 2, titleSize), image_MissionTitleItaly);



			// The horizontal label offset is 0.7 of a button width for missions 1, 2 and 6, and a
			// full width for missions 3, 4 and 5.
			if(missionItalyProcess == 1){
				if (GUI.Button (new Rect (pos_Mission_Italy_01.x - missionButtonSize * 0.5f, Screen.height - pos_Mission_Italy_01.y - missionButtonSize * 0.5f, missionButtonSize, missionButtonSize), image_Mission, styleButton)) {
					selected_ItalySceneNum = 1;
					signal_MissionButtonClicked = 1;
				}
				if(signal_MissionButtonClicked == 1){
					GUI.Label (new Rect (pos_Mission_Italy_01.x - missionButtonSize * 0.7f, Screen.height - pos_Mission_Italy_01.y - missionButtonSize * 0.5f, 
					                     missionButtonSize, missionButtonSize), "1. Rapid Advance", styleInfo);
				}
			}
			if(missionItalyProcess == 2){
				if (GUI.Button (new Rect (pos_Mission_Italy_02.x - missionButtonSize * 0.5f, Screen.height - pos_Mission_Italy_02.y - missionButtonSize * 0.5f, missionButtonSize, missionButtonSize), image_Mission, styleButton)) {
					selected_ItalySceneNum = 2;
					signal_MissionButtonClicked = 1;
				}
				if(signal_MissionButtonClicked == 1){
					GUI.Label (new Rect (pos_Mission_Italy_02.x - missionButtonSize * 0.7f, Screen.height - pos_Mission_Italy_02.y - missionButtonSize * 0.5f, 
					                     missionButtonSize, missionButtonSize), "2. Road to Rome", styleInfo);
				}
			}
			if(missionItalyProcess == 3){
				if (GUI.Button (new Rect (pos_Mission_Italy_03.x - missionButtonSize * 0.5f, Screen.height - pos_Mission_Italy_03.y - missionButtonSize * 0.5f, missionButtonSize, missionButtonSize), image_Mission, styleButton)) {
					selected_ItalySceneNum = 3;
					signal_MissionButtonClicked = 1;
				}
				if(signal_MissionButtonClicked == 1){
					GUI.Label (new Rect (pos_Mission_Italy_03.x - missionButtonSize, Screen.height - pos_Mission_Italy_03.y - missionButtonSize * 0.5f, 
					                     missionButtonSize, missionButtonSize), "3. Desperate Mountain", styleInfo);
				}
			}
			if(missionItalyProcess == 4){
				if (GUI.Button (new Rect (pos_Mission_Italy_04.x - missionButtonSize * 0.5f, Screen.height - pos_Mission_Italy_04.y - missionButtonSize * 0.5f, missionButtonSize, missionButtonSize), image_Mission, styleButton)) {
					selected_ItalySceneNum = 4;
					signal_MissionButtonClicked = 1;
				}
				if(signal_MissionButtonClicked == 1){
					GUI.Label (new Rect (pos_Mission_Italy_04.x - missionButtonSize, Screen.height - pos_Mission_Italy_04.y - missionButtonSize * 0.5f, 
					                     missionButtonSize, missionButtonSize), "4. New Possibility for Win", styleInfo);
				}
			}
			if(missionItalyProcess == 5){
				if (GUI.Button (new Rect (pos_Mission_Italy_05.x - missionButtonSize * 0.5f, Screen.height - pos_Mission_Italy_05.y - missionButtonSize * 0.5f, missionButtonSize, missionButtonSize), image_Mission, styleButton)) {
					selected_ItalySceneNum = 5;
					signal_MissionButtonClicked = 1;
				}
				if(signal_MissionButtonClicked == 1){
					GUI.Label (new Rect (pos_Mission_Italy_05.x - missionButtonSize, Screen.height - pos_Mission_Italy_05.y - missionButtonSize * 0.5f, 
					                     missionButtonSize, missionButtonSize), "5. Last line of defense", styleInfo);
				}
			}
			if(missionItalyProcess == 6){
				if (GUI.Button (new Rect (pos_Mission_Italy_06.x - missionButtonSize * 0.5f, Screen.height - pos_Mission_Italy_06.y - missionButtonSize * 0.5f, missionButtonSize, missionButtonSize), image_Mission, styleButton)) {
					selected_ItalySceneNum = 6;
					signal_MissionButtonClicked = 1;
				}
				if(signal_MissionButtonClicked == 1){
					GUI.Label (new Rect (pos_Mission_Italy_06.x - missionButtonSize * 0.7f, Screen.height - pos_Mission_Italy_06.y - missionButtonSize * 0.5f, 
					                     missionButtonSize, missionButtonSize), "6. Last Attack", styleInfo);
				}
			}



			if (signal_HideClientImages == 0) {
				// nowPlayingItaly is set to 1 here, so LoadScene reads selected_ItalySceneNum.
				if (GUI.Button (new Rect (Screen.width * 0.5f - buttonSize, Screen.height - Screen.height * 0.1f - buttonSize * 0.5f, buttonSize * 2, buttonSize), image_CombatEntry, styleButton)) {
					System.GC.Collect();
					mainDataManager.nowPlayingItaly = 1;
					LoadScene(mainDataManager.nowPlayingItaly);
				}
				// Returns to the campaign map and clears the Italy selection and confirmation.
				// This screen has no Back button.
				if (GUI.Button (new Rect (Screen.width * 0.7f - buttonSize * 0.5f, Screen.height - Screen.height * 0.1f - buttonSize * 0.5f, buttonSize, buttonSize), image_Next, styleButton)) {
					mainClient = 1;
					signal_MissionButtonClicked = 0;
					selected_ItalySceneNum = 0;
					signal_RequestItalyReset = 0;
				}

				// Same two-step confirmation as the first map, using signal_RequestItalyReset so
				// the two maps' states do not mix.
				if (signal_RequestItalyReset == 0) {
					if (GUI.Button (new Rect (Screen.width * 14 / 15 - buttonSize * 0.25f, Screen.height - Screen.height / 30 - buttonSize * 0.5f, buttonSize * 0.5f, buttonSize * 0.5f), image_ResetButton, styleButton)) {
						signal_RequestItalyReset = 1;
					}
				} else {
					if (GUI.Button (new Rect (Screen.width * 13 / 15 - buttonSize * 0.25f, Screen.height - Screen.height / 30 - buttonSize * 0.5f, buttonSize * 0.5f, buttonSize * 0.5f), image_Yes, styleButton)) {

						missionItalyProcess = 1;
						mainDataManager.currentMissionItalyNum = 1;
						mainDataManager.Save(1);
						
						signal_RequestItalyReset = 0;
					}
					if (GUI.Button (new Rect (Screen.width * 14 / 15 - buttonSize * 0.25f, Screen.height - Screen.height / 30 - buttonSize * 0.5f, buttonSize * 0.5f, buttonSize * 0.5f), image_No, styleButton)) {
						signal_RequestItalyReset = 0;
					}
				}
			}
		}
	}

	/// <summary>
	/// The argument picks which selection to use: 0 uses selected_SceneNum, and any other value
	/// uses selected_ItalySceneNum. A selection of 0 makes the method do nothing. Otherwise the
	/// load is requested, the menu controls are hidden, and the main view is turned toward the
	/// matching anchor. A number with no matching anchor is still passed to the loader but does not
	/// turn the view.
	/// </summary>
	void LoadScene(int isItalyMission){

		if (isItalyMission == 0) {
			
			if (selected_SceneNum != 0) {
				missionSceneLoader.LoadMissionScene (selected_SceneNum, isItalyMission);
				signal_HideClientImages = 1;

				if (selected_SceneNum == 1) {
					pos_MainView.LookAt (point_Mission_01.position);
				}
				if (selected_SceneNum == 2) {
					pos_MainView.LookAt (point_Mission_02.position);
				}
				if (selected_SceneNum == 3) {
					pos_MainView.LookAt (point_Mission_03.position);
				}
				if (selected_SceneNum == 4) {
					pos_MainView.LookAt (point_Mission_04.position);
				}
				if (selected_SceneNum == 5) {
					pos_MainView.LookAt (point_Mission_05.position);
				}
				if (selected_SceneNum == 6) {
					pos_MainView.LookAt (point_Mission_06.position);
				}
				if (selected_SceneNum == 7) {
					pos_MainView.LookAt (point_Mission_07.position);
				}
				if (selected_SceneNum == 8) {
					pos_MainView.LookAt (point_Mission_08.position);
				}
				if (selected_SceneNum == 9) {
					pos_MainView.LookAt (point_Mission_09.position);
				}
				if (selected_SceneNum == 10) {
					pos_MainView.LookAt (point_Mission_10.position);
				}
				if (selected_SceneNum == 11) {
					pos_MainView.LookAt (point_Mission_11.position);
				}
				if (selected_SceneNum == 12) {
					pos_MainView.LookAt (point_Mission_12.position);
				}
				if (selected_SceneNum == 13) {
					pos_MainView.LookAt (point_Mission_13.position);
				}
				if (selected_SceneNum == 14) {
					pos_MainView.LookAt (point_Mission_14.position);
				}
				if (selected_SceneNum == 15) {
					pos_MainView.LookAt (point_Mission_15.position);
				}
			}
		} else {

			if (selected_ItalySceneNum != 0) {
				missionSceneLoader.LoadMissionScene (selected_ItalySceneNum, isItalyMission);
				signal_HideClientImages = 1;

				if (selected_ItalySceneNum == 1) {
					pos_MainView.LookAt (point_Mission_Italy_01.position);
				}
				if (selected_ItalySceneNum == 2) {
					pos_MainView.LookAt (point_Mission_Italy_02.position);
				}
				if (selected_ItalySceneNum == 3) {
					pos_MainView.LookAt (point_Mission_Italy_03.position);
				}
				if (selected_ItalySceneNum == 4) {
					pos_MainView.LookAt (point_Mission_Italy_04.position);
				}
				if (selected_ItalySceneNum == 5) {
					pos_MainView.LookAt (point_Mission_Italy_05.position);
				}
				if (selected_ItalySceneNum == 6) {
					pos_MainView.LookAt (point_Mission_Italy_06.position);
				}
			}
		}
	}

	/// <summary>
	/// Recomputed every frame from the current screen height. OnGUI subtracts half this size from
	/// the anchor position, so a button grows around the same centre: at height 1080 it goes from
	/// 108 to 129.6 px once clicked.
	/// </summary>
	void Update () {

		if (signal_MissionButtonClicked == 0) {
			missionButtonSize = Screen.height*0.1f;
		} else {
			missionButtonSize = Screen.height*0.12f;
		}



		// Keys set progress directly in the data manager and in the local field without calling
		// Save. Keys 1 to 6 set both campaigns to the same step. Keys 7 to 9, 0 (step 10) and F1
		// to F5 (steps 11 to 15) set only the first campaign, since the Italy map has six
		// missions.
		if (Input.GetKeyDown (KeyCode.Alpha1)) {
			mainDataManager.currentMissionNum = 1;
			mainDataManager.currentMissionItalyNum = 1;
			missionItalyProcess = 1;
			missionProcess = 1;
		}
		if (Input.GetKeyDown (KeyCode.Alpha2)) {
			mainDataManager.currentMissionNum = 2;
			mainDataManager.currentMissionItalyNum = 2;
			missionItalyProcess = 2;
			missionProcess = 2;
		}
		if (Input.GetKeyDown (KeyCode.Alpha3)) {
			mainDataManager.currentMissionNum = 3;
			mainDataManager.currentMissionItalyNum = 3;
			missionItalyProcess = 3;
			missionProcess = 3;
		}
		if (Input.GetKeyDown (KeyCode.Alpha4)) {
			mainDataManager.currentMissionNum = 4;
			mainDataManager.currentMissionItalyNum = 4;
			missionItalyProcess = 4;
			missionProcess = 4;
		}
		if (Input.GetKeyDown (KeyCode.Alpha5)) {
			mainDataManager.currentMissionNum = 5;
			mainDataManager.currentMissionItalyNum = 5;
			missionItalyProcess = 5;
			missionProcess = 5;
		}
		if (Input.GetKeyDown (KeyCode.Alpha6)) {
			mainDataManager.currentMissionNum = 6;
			mainDataManager.currentMissionItalyNum = 6;
			missionItalyProcess = 6;
			missionProcess = 6;
		}
		if (Input.GetKeyDown (KeyCode.Alpha7)) {
			mainDataManager.currentMissionNum = 7;
			missionProcess = 7;
		}
		if (Input.GetKeyDown (KeyCode.Alpha8)) {
			mainDataManager.currentMissionNum = 8;
			missionProcess = 8;
		}
		if (Input.GetKeyDown (KeyCode.Alpha9)) {
			mainDataManager.currentMissionNum = 9;
			missionProcess = 9;
		}
		if (Input.GetKeyDown (KeyCode.Alpha0)) {
			mainDataManager.currentMissionNum = 10;
			missionProcess = 10;
		}
		if (Input.GetKeyDown (KeyCode.F1)) {
			mainDataManager.currentMissionNum = 11;
			missionProcess = 11;
		}
		if (Input.GetKeyDown (KeyCode.F2)) {
			mainDataManager.currentMissionNum = 12;
			missionProcess = 12;
		}
		if (Input.GetKeyDown (KeyCode.F3)) {
			mainDataManager.currentMissionNum = 13;
			missionProcess = 13;
		}
		if (Input.GetKeyDown (KeyCode.F4)) {
			mainDataManager.currentMissionNum = 14;
			missionProcess = 14;
		}
		if (Input.GetKeyDown (KeyCode.F5)) {
			mainDataManager.currentMissionNum = 15;
			missionProcess = 15;
		}
	}
}
