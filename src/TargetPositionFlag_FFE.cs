/*
 * Marks the manager's selected main target: Update moves this object onto selectedTargetPosition
 * while a target is allocated, and OnGUI draws a flag texture with a white "Main Target" label
 * while part 1 or 2 is selected, the point is not behind the mission view and it lies inside the
 * screen margins.
 */
using UnityEngine;

public class TargetPositionFlag_FFE : MonoBehaviour
{
	OperationManager_FFE opsManager;
	Transform pos_View;

	public Texture image_TargetPositionFlag;

	string str_TargetPositionFlag = "#";
	/// <summary>
	/// Fixed at creation to a twentieth of the screen height.
	/// </summary>
	int size_TI = Screen.height / 20;


	void Awake()
	{
		opsManager = GameObject.Find ("OperationManager_FFE").GetComponent<OperationManager_FFE> ();
		pos_View = GameObject.Find ("MissionView_FFE").GetComponent<Transform> ();
	}


	void OnGUI()
	{
		if (opsManager.selectedPart == 1 || opsManager.selectedPart == 2) 
		{
			GUIStyle style = new GUIStyle ();
			style.richText = true;
			style.fontSize = Screen.height / 45;
			style.fontStyle = FontStyle.Bold;
			style.normal.textColor = Color.white;

			GUIContent content = new GUIContent (str_TargetPositionFlag);
			Vector2 size = style.CalcSize (content);


			Vector3 screenPosition = Camera.main.WorldToScreenPoint (transform.position);

			Vector3 relativePostion = pos_View.position - transform.position;

			if (Vector3.Dot (relativePostion, pos_View.forward) <= 0) {

				if (screenPosition.x >= size_TI * 0.5f && screenPosition.x <= Screen.width - size_TI * 0.5f && 
					screenPosition.y >= size_TI * 0.5f && screenPosition.y <= Screen.height - size_TI * 0.5f) {

					// The label sits one icon size left of and above the flag centre, shifted
					// further left by half the width of "#".
					GUI.Label (new Rect (screenPosition.x - size.x * 0.5f - size_TI * 1f, 
						Screen.height - screenPosition.y - size_TI * 1f, size_TI, size_TI),
						"Main Target", style);

					GUI.DrawTexture (new Rect (screenPosition.x - size_TI * 0.5f, 
						Screen.height - screenPosition.y - size_TI * 0.5f, size_TI, size_TI), image_TargetPositionFlag);
				}
			}
		}
	}

	void Update () 
	{
		if (opsManager.signal_TargetAllocated == 1) {
			transform.position = opsManager.selectedTargetPosition;
		}
	}
}
