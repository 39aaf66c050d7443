/*
 * Keeps a marker at the third tank's allocated position and draws it on screen as a flag with a
 * "3rd C." label. Update copies the position from OperationManager_FFE while allocation is on,
 * then AttachToLand eases it down onto Land. OnGUI draws only while part 1 or 2 is selected, with
 * a different texture for each.
 */
using UnityEngine;

public class Tank_3rd_PositionFlag_FFE : MonoBehaviour
{
	OperationManager_FFE opsManager;
	Transform pos_View;

	public Texture image_3rdTankFlag;
	public Texture image_Flag;
	Vector3 landPosition;

	string str_TargetPositionFlag = "#XXXX";
	/// <summary>
	/// Computed once when the component is created, so later screen size changes do not resize the
	/// icon; at 1000 pixels high it is 50.
	/// </summary>
	int size_TI = Screen.height / 20;


	void Awake()
	{
		opsManager = GameObject.Find ("OperationManager_FFE").GetComponent<OperationManager_FFE> ();
		pos_View = GameObject.Find ("MissionView_FFE").GetComponent<Transform> ();
	}


	void AttachToLand()
	{
		RaycastHit hit;
		// Casts down 1500 units from 350 above points 1.5 ahead and behind; the second cast runs
		// only if the first misses, and hit holds whichever succeeded.
		if (Physics.Raycast (transform.TransformPoint (Vector3.forward * 1.5f + Vector3.up * 350), transform.up * -1, out hit, 1500) ||
		    Physics.Raycast (transform.TransformPoint (Vector3.forward * -1.5f + Vector3.up * 350), transform.up * -1, out hit, 1500)) {

			if (hit.collider.gameObject.CompareTag ("Land")) {

				landPosition.x = transform.position.x;
				landPosition.y = hit.point.y;
				landPosition.z = transform.position.z;

				// Only the height changes, eased by deltaTime*5 each frame.
				transform.position = Vector3.Lerp (transform.position, landPosition, Time.deltaTime * 5);
			}
		}
	}


	void OnGUI()
	{
		if (opsManager.selectedPart == 1 || opsManager.selectedPart == 2) 
		{
			GUIStyle style = new GUIStyle ();
			style.richText = true;
			style.fontSize = Screen.height / 45;
			style.fontStyle = FontStyle.Bold;
			style.normal.textColor = Color.green;

			GUIContent content = new GUIContent (str_TargetPositionFlag);
			Vector2 size = style.CalcSize (content);


			Vector3 screenPosition = Camera.main.WorldToScreenPoint (transform.position);

			Vector3 relativePostion = pos_View.position - transform.position;

			// A non-positive dot means the flag lies ahead of or beside pos_View's facing; flags
			// behind it are not drawn.
			if (Vector3.Dot (relativePostion, pos_View.forward) <= 0) {
				
				// Skips the flag when its centre is within half an icon of a screen edge; GUI y
				// runs down from the top, hence Screen.height - screenPosition.y.
				if (screenPosition.x >= size_TI * 0.5f && screenPosition.x <= Screen.width - size_TI * 0.5f && 
					screenPosition.y >= size_TI * 0.5f && screenPosition.y <= Screen.height - size_TI * 0.5f) {

					GUI.Label (new Rect (screenPosition.x - size.x * 0.5f, 
						Screen.height - screenPosition.y - size_TI * 0.8f, size_TI, size_TI),
						"3rd C.", style);


					if(opsManager.selectedPart == 1)
					{
						GUI.DrawTexture (new Rect (screenPosition.x - size_TI * 0.5f, 
							Screen.height - screenPosition.y - size_TI * 0.5f, size_TI, size_TI), image_Flag);
					}

					if(opsManager.selectedPart == 2)
					{
						GUI.DrawTexture (new Rect (screenPosition.x - size_TI * 0.5f, 
							Screen.height - screenPosition.y - size_TI * 0.5f, size_TI, size_TI), image_3rdTankFlag);
					}
				}
			}
		}
	}


	void Update () 
	{
		// The allocated position is reapplied every frame before the land snap, so AttachToLand
		// eases from it each time.
		if (opsManager.signal_3rdTankAllocated == 1) {
			transform.position = opsManager.selected3rdTankPosition;
		}


		AttachToLand ();
	}
}
