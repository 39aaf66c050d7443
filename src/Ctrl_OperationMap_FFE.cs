/*
 * Lets the player on the operation map screen (opsManager.selectedPart 2) pick one of four
 * placement modes and then click the terrain to set that unit's position in OperationManager_FFE.
 * The modes are the 1st and 2nd infantry company, the 3rd tank company and the main target. OnGUI
 * draws the column of buttons and unit counts and switches modes, keeping at most one active.
 * Update then runs PositionSelection, which takes the next valid click, and ImageConverter_GUI,
 * which picks the highlighted or plain texture for each button. When tutorialOn is set, each
 * placement also moves Tutorial_FFE on, from step 1 through 5.
 */
using UnityEngine;

public class Ctrl_OperationMap_FFE : MonoBehaviour
{
	public bool tutorialOn = false;
	/// <summary>
	/// Looked up only when tutorialOn is set before Awake; every use is guarded by the same flag.
	/// </summary>
	private Tutorial_FFE tutorial;
	private OperationManager_FFE opsManager;
	private Transform pos_View;
	public Transform point_View;
	/// <summary>
	/// The private textures are filled each Update by ImageConverter_GUI from the public ones
	/// below, and OnGUI draws them.
	/// </summary>
	private Texture image_TargetPositionSelection_Selected;
	public Texture image_TargetPositionSelection;
	public Texture image_TargetPositionSelection_S;
	private Texture image_ZoomTarget_Selected;
	public Texture image_ZoomTarget;
	public Texture image_ZoomTarget_S;
	private Texture image_1stInfantry;
	private Texture image_2ndInfantry;
	private Texture image_3rdTank;
	public Texture image_Infantry;
	public Texture image_Infantry_S;
	public Texture image_Tank;
	public Texture image_Tank_S;
	/// <summary>
	/// Placement modes: the button handling sets one to 1 and the rest to 0, and PositionSelection
	/// clears it once a click lands.
	/// </summary>
	private int signal_TargetPositionSelectionOn;
	private int signal_1stInfantrySelectionOn;
	private int signal_2ndInfantrySelectionOn;
	private int signal_3rdTankSelectionOn;
	/// <summary>
	/// Toggled by the zoom button; when 1, MissionView_Manager moves the camera over the selected
	/// target.
	/// </summary>
	public int signal_ZoomTarget;
	private GUIStyle styleButton;
	private GUIStyle styleNum;
	/// <summary>
	/// Integer division runs before the conversion, so a 1920-wide screen gives exactly 128;
	/// evaluated once at creation.
	/// </summary>
	private float buttonSize = Screen.width / 15;
	private GUIContent contentButton1;
	private GUIContent contentButton2;
	private GUIContent contentButton3;
	private Vector2 sizeButton1;
	private Vector2 sizeButton2;
	private Vector2 sizeButton3;
	private string str_1stInfantry = "1st Company";
	private string str_2ndInfantry = "2nd Company";
	private string str_3rdTank = "3rd Company";
	private string str_TPS = "Main Target";
	private string str_ZoomTarget = "Zoom Target";


	void Awake ()
	{
		if (tutorialOn == true) {
			tutorial = GameObject.Find ("Tutorial_FFE").GetComponent<Tutorial_FFE> ();
		}
		opsManager = GameObject.Find ("OperationManager_FFE").GetComponent<OperationManager_FFE> ();
		pos_View = GameObject.Find ("MissionView_FFE").GetComponent<Transform> ();

		Init_GUI ();
	}

	private void Init_GUI ()
	{
		styleButton = new GUIStyle ();
		styleButton.richText = true;
		// Font sizes follow the screen height at Awake: 1080 pixels gives 24 for labels and 43 for
		// counts.
		styleButton.fontSize = Screen.height / 45;
		styleButton.normal.textColor = Color.white;
		styleButton.fontStyle = FontStyle.Bold;

		styleNum = new GUIStyle ();
		styleNum.richText = true;
		styleNum.fontSize = Screen.height / 25;
		styleNum.normal.textColor = Color.white;
		styleNum.fontStyle = FontStyle.Bold;

		contentButton1 = new GUIContent (str_TPS);
		sizeButton1 = styleButton.CalcSize (contentButton1);

		// The 1st company width also centres the 2nd company label, and the 3rd company width
		// centres all three unit counts.
		contentButton2 = new GUIContent (str_1stInfantry);
		sizeButton2 = styleButton.CalcSize (contentButton2);

		contentButton3 = new GUIContent (str_3rdTank);
		sizeButton3 = styleButton.CalcSize (contentButton3);
	}

	void OnGUI ()
	{
		// Every button sits in a column centred at 0.938 of the screen width (14 * 0.067), five
		// thirtieths of the height apart. Each name label sits half a thirtieth above its button's
		// top and each count half a thirtieth below it.
		if (opsManager.selectedPart == 2) {

			// RepeatButton reports true on every frame the button is held, so the mode switch only
			// runs when this mode was off; holding the button still keeps clearing zoom.
			if (GUI.RepeatButton (new Rect (Screen.width * 14 * 0.067f - buttonSize / 2.0f, (Screen.height * 4) / 30, buttonSize, buttonSize), image_1stInfantry, styleButton)) {
				if (signal_1stInfantrySelectionOn == 0) {
					signal_1stInfantrySelectionOn = 1;
					signal_2ndInfantrySelectionOn = 0;
					signal_3rdTankSelectionOn = 0;
					signal_TargetPositionSelectionOn = 0;
				}
				// Choosing a company turns zoom off, so the camera eases back to the preset map
				// view.
				signal_ZoomTarget = 0;
				if (tutorialOn == true) {
					// At tutorial step 1 the 1st company button shows the tutorial highlight with
					// zoomEffect 13; steps 2, 3 and 4 do the same for the following buttons.
					if (tutorial.process_Tutorial == 1) {
						tutorial.signal_ShowTutorialTarget = 1;
						tutorial.zoomEffect = 13.0f;
					}
				}
			}

			GUI.Label (new Rect (Screen.width * 14 * 0.067f - sizeButton2.x / 2.0f, Screen.height * 3.5f / 30.0f, buttonSize, buttonSize), str_1stInfantry, styleButton);
			GUI.Label (new Rect (Screen.width * 14 * 0.067f - sizeButton3.x / 2.0f, Screen.height * 4.5f / 30.0f, buttonSize, buttonSize), opsManager.total_1stInfantryNum.ToString (), styleNum);

			if (GUI.RepeatButton (new Rect (Screen.width * 14 * 0.067f - buttonSize / 2.0f, (Screen.height * 9) / 30, buttonSize, buttonSize), image_2ndInfantry, styleButton)) {
				if (signal_2ndInfantrySelectionOn == 0) {
					signal_1stInfantrySelectionOn = 0;
					signal_2ndInfantrySelectionOn = 1;
					signal_3rdTankSelectionOn = 0;
					signal_TargetPositionSelectionOn = 0;
				}
				signal_ZoomTarget = 0;
				if (tutorialOn == true) {
					if (tutorial.process_Tutorial == 2) {
						tutorial.signal_ShowTutorialTarget = 1;
						tutorial.zoomEffect = 13.0f;
					}
				}
			}

			GUI.Label (new Rect (Screen.width * 14 * 0.067f - sizeButton2.x / 2.0f, Screen.height * 8.5f / 30.0f, buttonSize, buttonSize), str_2ndInfantry, styleButton);
			GUI.Label (new Rect (Screen.width * 14 * 0.067f - sizeButton3.x / 2.0f, Screen.height * 9.5f / 30.0f, buttonSize, buttonSize), opsManager.total_2ndInfantryNum.ToString (), styleNum);

			if (GUI.RepeatButton (new Rect (Screen.width * 14 * 0.067f - buttonSize / 2.0f, (Screen.height * 14) / 30, buttonSize, buttonSize), image_3rdTank, styleButton)) {
				if (signal_3rdTankSelectionOn == 0) {
					signal_1stInfantrySelectionOn = 0;
					signal_2ndInfantrySelectionOn = 0;
					signal_3rdTankSelectionOn = 1;
					signal_TargetPositionSelectionOn = 0;
				}
				signal_ZoomTarget = 0;
				if (tutorialOn == true) {
					if (tutorial.process_Tutorial == 3) {
						tutorial.signal_ShowTutorialTarget = 1;
						tutorial.zoomEffect = 13.0f;
					}
				}
			}

			GUI.Label (new Rect (Screen.width * 14 * 0.067f - sizeButton3.x / 2.0f, Screen.height * 13.5f / 30.0f, buttonSize, buttonSize), str_3rdTank, styleButton);
			GUI.Label (new Rect (Screen.width * 14 * 0.067f - sizeButton3.x / 2.0f, Screen.height * 14.5f / 30.0f, buttonSize, buttonSize), opsManager.total_3rdTankNum.ToString (), styleNum);

			// Main target uses a plain Button, which fires once per click, and unlike the company
			// buttons it leaves zoom as it was.
			if (GUI.Button (new Rect (Screen.width * 14 * 0.067f - buttonSize / 2.0f, (Screen.height * 19) / 30, buttonSize, buttonSize), image_TargetPositionSelection_Selected, styleButton)) {
				if (signal_TargetPositionSelectionOn == 0) {
					signal_1stInfantrySelectionOn = 0;
					signal_2ndInfantrySelectionOn = 0;
					signal_3rdTankSelectionOn = 0;
					signal_TargetPositionSelectionOn = 1;
				}
				if (tutorialOn == true) {
					if (tutorial.process_Tutorial == 4) {
						tutorial.signal_ShowTutorialTarget = 1;
						tutorial.zoomEffect = 13.0f;
					}
				}
			}

			GUI.Label (new Rect (Screen.width * 14 * 0.067f - sizeButton1.x / 2.0f, Screen.height * 18.5f / 30.0f, buttonSize, buttonSize), str_TPS, styleButton);
			GUI.Label (new Rect (Screen.width * 14 * 0.067f - sizeButton1.x / 2.0f, Screen.height * 23.5f / 30.0f, buttonSize, buttonSize), str_ZoomTarget, styleButton);

			if (GUI.Button (new Rect (Screen.width * 14 * 0.067f - buttonSize / 2.0f, (Screen.height * 24) / 30, buttonSize, buttonSize), image_ZoomTarget_Selected, styleButton)) {
				// Zoom toggles only after a main target has been placed; before that the button
				// does nothing.
				if (opsManager.signal_TargetAllocated == 1) {
					if (signal_ZoomTarget == 0) {
						signal_ZoomTarget = 1;
					} else {
						signal_ZoomTarget = 0;
					}
				}
			}
		}
	}

	/// <summary>
	/// With zoom off the camera eases toward point_View; with zoom on it eases to 30 units above
	/// the selected target while keeping point_View's rotation. At 60 frames per second the factor
	/// of four times the frame time covers about 6.7% of the remaining gap each call.
	/// </summary>
	void MissionView_Manager ()
	{
		if (opsManager.selectedPart == 2) {
			if (signal_ZoomTarget == 0) {
				pos_View.position = Vector3.Lerp (pos_View.position, point_View.position, Time.deltaTime * 4f);
				pos_View.rotation = Quaternion.Lerp (pos_View.rotation, point_View.rotation, Time.deltaTime * 4f);
			} else {
				if (opsManager.signal_TargetAllocated == 1) {
					pos_View.position = Vector3.Lerp (pos_View.position, opsManager.selectedTargetPosition + new Vector3 (0f, 30f, 0f), Time.deltaTime * 4f);
					pos_View.rotation = Quaternion.Lerp (pos_View.rotation, point_View.rotation, Time.deltaTime * 4f);
				}
			}
		}
	}

	/// <summary>
	/// Each mode block takes the first left click that falls inside the map band and whose camera
	/// ray hits a collider. A click outside the band or on empty sky leaves the mode waiting.
	/// </summary>
	void PositionSelection ()
	{
		if (signal_TargetPositionSelectionOn == 1) {
			if (Input.GetMouseButtonDown (0)) {
				// The band runs from 0.067 of the width plus one button to the column minus two
				// thirds of a button. At 1920 wide with 128-pixel buttons that is 256.64 < x <
				// 1715.63.
				if (Input.mousePosition.x < Screen.width * 14 * 0.067f - buttonSize * 2.0f / 3.0f) {
					if (Input.mousePosition.x > Screen.width * 0.067f + buttonSize) {
						RaycastHit hit;
						var ray = Camera.main.ScreenPointToRay (Input.mousePosition);

						if (Physics.Raycast (ray, out hit)) {
							// The point and the allocated flag are written together, which is what
							// the zoom button and newly fired shells check; the mode ends here so
							// the next click does not move the target.
							opsManager.selectedTargetPosition = hit.point;
							opsManager.signal_TargetAllocated = 1;
							signal_TargetPositionSelectionOn = 0;

							if (tutorialOn == true) {
								if (tutorial.process_Tutorial == 4) {
									tutorial.signal_ShowTutorialTarget = 0;
									// The tutorial advances only from the matching step: placing
									// the target at step 4 hides the highlight and moves to step
									// 5.
									tutorial.process_Tutorial = 5;
								}
							}
						}
					}
				}
			}
		}

		if (signal_1stInfantrySelectionOn == 1) {
			if (Input.GetMouseButtonDown (0)) {
				if (Input.mousePosition.x < Screen.width * 14 * 0.067f - buttonSize * 2.0f / 3.0f) {
					if (Input.mousePosition.x > Screen.width * 0.067f + buttonSize) {
						RaycastHit hit;
						var ray = Camera.main.ScreenPointToRay (Input.mousePosition);

						if (Physics.Raycast (ray, out hit)) {
							opsManager.selected1stInfantryPosition = hit.point;
							opsManager.signal_1stInfantryAllocated = 1;
							signal_1stInfantrySelectionOn = 0;

							if (tutorialOn == true) {
								if (tutorial.process_Tutorial == 1) {
									tutorial.signal_ShowTutorialTarget = 0;
									// Placing the 1st company moves step 1 to 2; the blocks below
									// move 2 to 3 and 3 to 4.
									tutorial.process_Tutorial = 2;
								}
							}
						}
					}
				}
			}
		}

		if (signal_2ndInfantrySelectionOn == 1) {
			if (Input.GetMouseButtonDown (0)) {
				if (Input.mousePosition.x < Screen.width * 14 * 0.067f - buttonSize * 2.0f / 3.0f) {
					if (Input.mousePosition.x > Screen.width * 0.067f + buttonSize) {
						RaycastHit hit;
						var ray = Camera.main.ScreenPointToRay (Input.mousePosition);

						if (Physics.Raycast (ray, out hit)) {
							opsManager.selected2ndInfantryPosition = hit.point;
							opsManager.signal_2ndInfantryAllocated = 1;
							signal_2ndInfantrySelectionOn = 0;

							if (tutorialOn == true) {
								if (tutorial.process_Tutorial == 2) {
									tutorial.signal_ShowTutorialTarget = 0;
									tutorial.process_Tutorial = 3;
								}
							}
						}
					}
				}
			}
		}

		if (signal_3rdTankSelectionOn == 1) {
			if (Input.GetMouseButtonDown (0)) {
				if (Input.mousePosition.x < Screen.width * 14 * 0.067f - buttonSize * 2.0f / 3.0f) {
					if (Input.mousePosition.x > Screen.width * 0.067f + buttonSize) {
						RaycastHit hit;
						var ray = Camera.main.ScreenPointToRay (Input.mousePosition);

						if (Physics.Raycast (ray, out hit)) {
							opsManager.selected3rdTankPosition = hit.point;
							opsManager.signal_3rdTankAllocated = 1;
							signal_3rdTankSelectionOn = 0;

							if (tutorialOn == true) {
								if (tutorial.process_Tutorial == 3) {
									tutorial.signal_ShowTutorialTarget = 0;
									tutorial.process_Tutorial = 4;
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Active modes show the plain texture and idle ones the _S texture; the zoom icon follows
	/// signal_ZoomTarget.
	/// </summary>
	void ImageConverter_GUI ()
	{
		if (signal_TargetPositionSelectionOn == 1) {
			image_TargetPositionSelection_Selected = image_TargetPositionSelection;
		} else {
			image_TargetPositionSelection_Selected = image_TargetPositionSelection_S;
		}

		if (signal_1stInfantrySelectionOn == 1) {
			image_1stInfantry = image_Infantry;
		} else {
			image_1stInfantry = image_Infantry_S;
		}

		if (signal_2ndInfantrySelectionOn == 1) {
			image_2ndInfantry = image_Infantry;
		} else {
			image_2ndInfantry = image_Infantry_S;
		}

		if (signal_3rdTankSelectionOn == 1) {
			image_3rdTank = image_Tank;
		} else {
			image_3rdTank = image_Tank_S;
		}

		if (signal_ZoomTarget == 1) {
			image_ZoomTarget_Selected = image_ZoomTarget;
		} else {
			image_ZoomTarget_Selected = image_ZoomTarget_S;
		}
	}

    /// <summary>
    /// Placement runs before the texture swap, so a mode closed by a click is already drawn
    /// unhighlighted by the same frame's OnGUI.
    /// </summary>
    void Update () {
        PositionSelection ();
        ImageConverter_GUI ();
	}
}
