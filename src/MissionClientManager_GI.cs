/*
 * Draws the in-mission pause menu and the end-of-mission results screen with immediate-mode GUI,
 * and loads scenes from them. It reads the shared MissionPlayManager_GI: while missionFinished is
 * false it offers a menu button whose menu pauses play, and once finished it shows victory or
 * defeat, counts each statistic up toward the manager's value, and lets a confirm button pick the
 * next scene. OnGUI only sets flags for going home or quitting; Update acts on them and keeps
 * Time.timeScale at 0 while the menu is open and at 1 otherwise.
 */
using UnityEngine;
using System.Diagnostics;
using UnityEngine.SceneManagement;

public class MissionClientManager_GI : MonoBehaviour {
	public bool menuOn;
	private bool moveToMainMenu;
	private bool exitGame;

	public Texture image_Menu;
	public Texture image_MainTitle;
	public Texture image_ReturnButton;
	public Texture image_RestartButton;
	public Texture image_HomeButton;
	public Texture image_ExitButton;
	public Texture image_ConfirmButton;

	public Texture image_Victory;
	public Texture image_Defeat;

	/// <summary>
	/// Displayed copies that climb one step per OnGUI call until they reach the manager's totals,
	/// giving an animated count.
	/// </summary>
	private int num_Commitment;
	private int num_ArtilleryFire;
	private int num_FlightsNumber;
	private int num_DeadSoldiers;
	private int num_DestroyedTanks;
	private int num_EnemyTroopsKilled;
	private int num_EnemyVehiclesDestroyed;

	private MissionPlayManager_GI missionPlayManager;

	GUIStyle styleButton;

	/// <summary>
	/// Screen.width / 15 is integer division before conversion to float: 1920 gives 128, 1000 gives
	/// 66.
	/// </summary>
	float menuButtonSize = Screen.width / 15;
	float buttonSize = Screen.width / 7;
	/// <summary>
	/// Grows from 0 toward 1 to scale the confirm button in.
	/// </summary>
	float confirmButtonEffect = 0;

	// ------------------------------
	// ------------------------------
	// ------------------------------

	void Awake () {
		missionPlayManager = GameObject.Find ("MissionPlayManager_GI").GetComponent<MissionPlayManager_GI> ();
		Init_GUI ();
		// Restart loads a scene while the menu has time paused, so the new scene's Awake sets the
		// scale back to 1.
		Time.timeScale = 1.0f;
	}

	void Init_GUI () {
		styleButton = new GUIStyle ();
		styleButton.richText = true;
		styleButton.fontSize = Screen.height / 45;
		styleButton.normal.textColor = Color.white;
		styleButton.fontStyle = FontStyle.BoldAndItalic;
	}

	void OnGUI () {
		if (missionPlayManager.missionFinished == false) {
			if (menuOn == false) {
				// Anchored near the top right: at 1920 wide, x is 1792 - 64 = 1728 and the button
				// is 256 by 128.
				if (GUI.Button (new Rect (Screen.width * 14 / 15 - menuButtonSize * 0.5f, 
					(Screen.height / 30), menuButtonSize * 2, menuButtonSize), image_Menu, styleButton)) {
					menuOn = true;
				}
			}

			else {
				GUI.DrawTexture (new Rect (Screen.width * 0.5f - buttonSize * 0.65f,
					Screen.height * 0.045f,
					buttonSize * 1.3f, buttonSize * 1.3f),
					image_MainTitle, ScaleMode.StretchToFill);

				if (GUI.Button (new Rect (Screen.width * 0.5f - buttonSize * 0.75f, 
					Screen.height * 0.22f, buttonSize * 1.5f, buttonSize * 0.75f), image_ReturnButton, styleButton)) {
					// Resumes at once; Update would also restore the scale on the next frame.
					Time.timeScale = 1.0f;
					menuOn = false;
				}

				if (GUI.Button (new Rect (Screen.width * 0.5f - buttonSize * 0.75f, 
					Screen.height * 0.37f, buttonSize * 1.5f, buttonSize * 0.75f), image_RestartButton, styleButton)) {
					// restart mission
					if (!missionPlayManager.isZombieMission) {
						// Zombie missions restart through scene code -99, all others by their own
						// mission number.
						LoadMissionScene (missionPlayManager.thisMissionNum);
					} else {
						LoadMissionScene (-99);
					}
				}

				if (GUI.Button (new Rect (Screen.width * 0.5f - buttonSize * 0.75f, 
					Screen.height * 0.52f, buttonSize * 1.5f, buttonSize * 0.75f), image_HomeButton, styleButton)) {
					menuOn = false;
					// Scene loading is deferred to Update through this flag.
					moveToMainMenu = true;
				}

				// The exit button also shows in the Windows editor, but Update only ends the
				// process on an Android device.
				if ((Application.platform == RuntimePlatform.Android) || 
					(Application.platform == RuntimePlatform.WindowsEditor)) {
					if (GUI.Button (new Rect (Screen.width * 0.5f - buttonSize * 0.75f, 
						Screen.height * 0.67f, buttonSize * 1.5f, buttonSize * 0.75f), image_ExitButton, styleButton)) {
						exitGame = true;
					}
				}
			}
		}

		// Mission Ending screen
		else {
			if (missionPlayManager.missionStatus == 1) {
				GUI.DrawTexture (new Rect (Screen.width * 0.5f - buttonSize * 1.5f,
					Screen.height * 0.1f, buttonSize * 3f, buttonSize * 3f), image_Victory);

			} else {
				GUI.DrawTexture (new Rect (Screen.width * 0.5f - buttonSize * 1.5f,
					Screen.height * 0.1f, buttonSize * 3f, buttonSize * 3f), image_Defeat);
			}

			// Show Results
			GUI.Label (new Rect (Screen.width * 0.6f - buttonSize * 1.2f, 
				Screen.height * 0.35f, buttonSize * 3f, buttonSize * 3f), "Commitment: " + num_Commitment, styleButton);

			GUI.Label (new Rect (Screen.width * 0.6f - buttonSize * 1.2f, 
				Screen.height * 0.385f, buttonSize * 3f, buttonSize * 3f), "Artillery Fire: " + num_ArtilleryFire, styleButton);

			GUI.Label (new Rect (Screen.width * 0.6f - buttonSize * 1.2f, 
				Screen.height * 0.42f, buttonSize * 3f, buttonSize * 3f), "Flight Number: " + num_FlightsNumber, styleButton);

			GUI.Label (new Rect (Screen.width * 0.6f - buttonSize * 1.2f, 
				Screen.height * 0.49f, buttonSize * 3f, buttonSize * 3f), "Dead Soldiers: " + num_DeadSoldiers, styleButton);

			GUI.Label (new Rect (Screen.width * 0.6f - buttonSize * 1.2f, 
				Screen.height * 0.525f, buttonSize * 3f, buttonSize * 3f), "Tanks Destroyed: " + num_DestroyedTanks, styleButton);

			GUI.Label (new Rect (Screen.width * 0.6f - buttonSize * 1.2f, 
				Screen.height * 0.595f, buttonSize * 3f, buttonSize * 3f), "Enemy Troops Killed: " + num_EnemyTroopsKilled, styleButton);

			GUI.Label (new Rect (Screen.width * 0.6f - buttonSize * 1.2f, 
				Screen.height * 0.63f, buttonSize * 3f, buttonSize * 3f), "Enemy Vehicles Destroyed: " + num_EnemyVehiclesDestroyed, styleButton);

			// OnGUI can run several times per frame, once per GUI event, so the counts advance by
			// one per event rather than per frame.
			if (num_Commitment < missionPlayManager.num_Commitment) {
				num_Commitment++;
			}
			if (num_ArtilleryFire < missionPlayManager.num_ArtilleryFire) {
				num_ArtilleryFire++;
			}
			if (num_FlightsNumber < missionPlayManager.num_FlightsNumber) {
				num_FlightsNumber++;
			}
			if (num_DeadSoldiers < missionPlayManager.num_DeadSoldiers) {
				num_DeadSoldiers++;
			}
			if (num_DestroyedTanks < missionPlayManager.num_DestroyedTanks) {
				num_DestroyedTanks++;
			}
			if (num_EnemyTroopsKilled < missionPlayManager.num_EnemyTroopsKilled) {
				num_EnemyTroopsKilled++;
			}
			if (num_EnemyVehiclesDestroyed < missionPlayManager.num_EnemyVehiclesDestroyed) {
				num_EnemyVehiclesDestroyed++;
			}

			// ButtonEffect
			if (confirmButtonEffect < 1f) {
				// Reaches 1 after about 0.4 seconds; the last step can go slightly past 1.
				confirmButtonEffect += Time.deltaTime * 2.5f;
			}
			if (GUI.Button (new Rect (Screen.width * 0.5f - buttonSize * 0.5f * confirmButtonEffect, 
				Screen.height * 0.7f, buttonSize * confirmButtonEffect, buttonSize * confirmButtonEffect),
				image_ConfirmButton, styleButton)) {
				// Victory leads to the ending scene after the final mission, to the main menu
				// after a zombie mission, and otherwise to the next numbered mission; defeat
				// returns to the main menu.
				if (missionPlayManager.missionStatus == 1) {
					if (missionPlayManager.isFinalMission) {
						LoadMissionScene (-1);
					} else {
						
						if (!missionPlayManager.isZombieMission) {
							LoadMissionScene (missionPlayManager.thisMissionNum + 1);
						} else {
							LoadMissionScene (0);
						}
					}
				}

				if (missionPlayManager.missionStatus == -1) {
					LoadMissionScene (0);
				}
			}
		}
	}

	/// <summary>
	/// Maps a scene code to a scene: 0 main menu, 1 to 15 numbered missions, -99 zombie mission, -1
	/// ending; any other value loads nothing.
	/// </summary>
	public void LoadMissionScene (int sceneNum) {
		if (sceneNum == 0) {
			SceneManager.LoadScene ("MainMenu_GI");
		}
		if (sceneNum == 1) {
			SceneManager.LoadScene ("Mission_01_GI");
		}
		if (sceneNum == 2) {
			SceneManager.LoadScene ("Mission_02_GI");
		}
		if (sceneNum == 3) {
			SceneManager.LoadScene ("Mission_03_GI");
		}
		if (sceneNum == 4) {
			SceneManager.LoadScene ("Mission_04_GI");
		}
		if (sceneNum == 5) {
			SceneManager.LoadScene ("Mission_05_GI");
		}
		if (sceneNum == 6) {
			SceneManager.LoadScene ("Mission_06_GI");
		}
		if (sceneNum == 7) {
			SceneManager.LoadScene ("Mission_07_GI");
		}
		if (sceneNum == 8) {
			SceneManager.LoadScene ("Mission_08_GI");
		}
		if (sceneNum == 9) {
			SceneManager.LoadScene ("Mission_09_GI");
		}
		if (sceneNum == 10) {
			SceneManager.LoadScene ("Mission_10_GI");
		}
		if (sceneNum == 11) {
			SceneManager.LoadScene ("Mission_11_GI");
		}
		if (sceneNum == 12) {
			SceneManager.LoadScene ("Mission_12_GI");
		}
		if (sceneNum == 13) {
			SceneManager.LoadScene ("Mission_13_GI");
		}
		if (sceneNum == 14) {
			SceneManager.LoadScene ("Mission_14_GI");
		}
		if (sceneNum == 15) {
			SceneManager.LoadScene ("Mission_15_GI");
		}
		if (sceneNum == -99) {
			SceneManager.LoadScene ("Mission_Zombie_GI");
		}

		if (sceneNum == -1) {
			SceneManager.LoadScene ("MissionEnding_GI");
		}
	}

	// ------------------------------
	// ------------------------------
	// ------------------------------

	void Update () {
		if (moveToMainMenu) {
			Time.timeScale = 1.0f;
			SceneManager.LoadScene ("MainMenu_GI");
			moveToMainMenu = false;
		}


		if (menuOn) {
			// Checked every frame, so the pause holds as long as menuOn stays true, including when
			// it is set from outside.
			Time.timeScale = 0;
		} else {
			if (Time.timeScale != 1) {
				Time.timeScale = 1;
			}
		}

		if (exitGame) {
			exitGame = false;

			if (Application.platform == RuntimePlatform.Android && !Application.isEditor) {
				// Ends the app by killing its own process.
				Process.GetCurrentProcess ().Kill ();
			}
		}
	}
}
