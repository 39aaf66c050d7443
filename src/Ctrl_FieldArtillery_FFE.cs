/*
 * Drives one gun of a field battery. The gun marked as base gun draws a screen marker and the
 * fuze, resupply and fire buttons. Its fire order reaches the other guns through six flags on the
 * parent FieldBattery_FFE, one per gun slot. Each frame Update runs FireMission, in which every
 * gun reads its slot flag, spawns a shell of the selected fuze from its muzzle, takes one round
 * from the counts kept on the shared OperationManager_FFE, recoils the barrel and then waits out a
 * reload. The same pass turns the gun toward the allocated target and settles it onto land; for
 * the base gun it also steers the mission view.
 */
using UnityEngine;

public class Ctrl_FieldArtillery_FFE : MonoBehaviour
{
	
	public bool tutorialOn = false;
	private Tutorial_FFE tutorial;
	
	/// <summary>
	/// 1 marks the gun that owns the GUI, the mission view and the fire button; other guns only
	/// react to battery flags.
	/// </summary>
	public int isBaseGun = 0;
	/// <summary>
	/// Slot number of a non-base gun, matched to fireOrderOn_1 through fireOrderOn_6; FireMission
	/// reads and clears slots 1, 2, 4, 5 and 6 this way.
	/// </summary>
	public int orderArtillery = 0;
	
	private OperationManager_FFE opsManager;
	private FieldBattery_FFE fieldBattery;
	
	private Vector3 targetPosition;
	/// <summary>
	/// Traverse speed in degrees per second, scaled by Time.deltaTime.
	/// </summary>
	private float rotateAngle_AT = 75f;
	
	/// <summary>
	/// Integer division, fixed when the component is created; a 1080-pixel-high screen gives
	/// 72-pixel marker icons.
	/// </summary>
	private int size_TI = Screen.height/15;
	private Transform pos_View;
	
	private UnityAds_FFE unityAds;
	
	
	// HighExplosive_QF, HighExplosive_TF
	public GameObject highExplosive_QF;
	public GameObject highExplosive_TF;
	
	public Transform point_View;
	public Transform point_Muzzle;
	public Transform point_Left;
	public Transform point_Right;
	public Transform point_GunReady;
	public Transform point_GunFire;
	public Transform point_Gun;
	public Transform point_GunSmoke;   
	
	public Texture image_FieldArtillery;
	
	private Texture image_QuickFuze_Selected;
	private Texture image_TimeFuze_Selected;
	
	public Texture image_QuickFuze;
	public Texture image_TimeFuze;
	public Texture image_QuickFuze_S;
	public Texture image_TimeFuze_S;
	public Texture image_ShellResupply;
	
	private Texture image_FireToTarget_Selected;
	public Texture image_FireToTarget;
	public Texture image_FireToTarget_S;
	
	/// <summary>
	/// 1 while a fire order is active for this gun; FireMission clears it 0.1 s later or at the end
	/// of reload.
	/// </summary>
	public int signal_FireToTargetOn = 0;
	/// <summary>
	/// When not 0, no ads component is looked up and the resupply button does nothing.
	/// </summary>
	public int signal_IsTestMode = 0;
	
	private GUIStyle styleButton;
	private GUIContent contentButton1;
	private Vector2 sizeButton1;
	private GUIStyle styleNum;   
		
	/// <summary>
	/// Screen.width/15 is integer division before conversion to float, so a 1000-pixel width gives
	/// 66, not 66.67.
	/// </summary>
	private float buttonSize = Screen.width/15;
	
	private string str_Fire = "Fire";
	
	/// <summary>
	/// 1 pulls the barrel quickly toward point_GunFire; 0 lets it ease back to point_GunReady.
	/// </summary>
	private int signal_BarrelAction = 0;
	
	/// <summary>
	/// 0 during the 3.5 s reload; the fire button is drawn only while this is 1.
	/// </summary>
	private int signal_ProjectileLoaded = 1;
	/// <summary>
	/// Gate allowing one shell per order: cleared when a shell is spawned, restored by reload or by
	/// a new order from the button.
	/// </summary>
	private int COT_Fire = 1;
	
	/// <summary>
	/// Time since the order turned on; after waitOffFM seconds the order, recoil and zoom are
	/// reset.
	/// </summary>
	private float timeOffFM = 0f;
	private float waitOffFM = 0.1f;
	
	private float timeProjectileLoaded = 0f;
	private float waitProjectileLoaded = 3.5f;
	
	private Vector3 landPosition;
	
	// MissionView_Manager
	private Vector3 viewPosition;

	void Awake()
	{	
		// Scene objects are found by name, so OperationManager_FFE, MissionView_FFE and, when
		// enabled, Tutorial_FFE and UnityAds_FFE must exist when Awake runs.
		if (tutorialOn) {tutorial = GameObject.Find("Tutorial_FFE").GetComponent<Tutorial_FFE>();}
		
		opsManager = GameObject.Find("OperationManager_FFE").GetComponent<OperationManager_FFE>();
		// Searches this object and its ancestors, so the gun must sit under its battery.
		fieldBattery = gameObject.GetComponentInParent<FieldBattery_FFE>();
		
		pos_View = GameObject.Find("MissionView_FFE").GetComponent<Transform>();
		
		if (signal_IsTestMode == 0)
		{unityAds = GameObject.Find("UnityAds_FFE").GetComponent<UnityAds_FFE>();}
		
		Init_GUI();
	}
	
	void Init_GUI()
	{		
		styleButton = new GUIStyle();
		styleButton.richText = true;	
		styleButton.fontSize = Screen.height/45;
		styleButton.normal.textColor = Color.white;
		styleButton.fontStyle = FontStyle.Bold;
		
		contentButton1 = new GUIContent(str_Fire);
		// Measured size of "Fire" in this style; the labels below are offset by multiples of its
		// width.
		sizeButton1 = styleButton.CalcSize(contentButton1);
		
		styleNum = new GUIStyle();
		styleNum.richText = true;	
		styleNum.fontSize = Screen.height/25;
		styleNum.normal.textColor = Color.white;
		styleNum.fontStyle = FontStyle.Bold;	
	}
	
	void OnGUI()
	{	
		// Part 2 shows the base gun's marker on screen.
		if (opsManager.selectedPart == 2 && isBaseGun == 1)
		{	
			Vector3 screenPosition = Camera.main.WorldToScreenPoint(transform.position);	
			Vector3 relativeVector = pos_View.position - transform.position;
			
			// The marker is drawn only when the gun lies on or ahead of the plane through the view
			// pivot facing its forward direction.
			if (Vector3.Dot(relativeVector, pos_View.forward) <= 0)
			{
				// for off screen view
				if (screenPosition.x < size_TI*0.5f || screenPosition.x > Screen.width - size_TI*0.5f || screenPosition.y < size_TI*0.5f || screenPosition.y > Screen.height - size_TI*0.5f)
				{
					if (screenPosition.x < size_TI*0.5f)
					{
						screenPosition.x = size_TI*0.5f;
						screenPosition.y = (Camera.main.WorldToScreenPoint(transform.position).y - Screen.height*0.5f)/(Camera.main.WorldToScreenPoint(transform.position).x - Screen.width*0.5f)*(screenPosition.x - Screen.width*0.5f) + Screen.height*0.5f;
					}
					
					if (screenPosition.x > Screen.width - size_TI*0.5f)
					{
						screenPosition.x = Screen.width - size_TI*0.5f;
						screenPosition.y = (Camera.main.WorldToScreenPoint(transform.position).y - Screen.height*0.5f)/(Camera.main.WorldToScreenPoint(transform.position).x - Screen.width*0.5f)*(screenPosition.x - Screen.width*0.5f) + Screen.height*0.5f;
					}
					
					if (screenPosition.y < size_TI*0.5f)
					{
						screenPosition.y = size_TI*0.5f;
						screenPosition.x = (Camera.main.WorldToScreenPoint(transform.position).x - Screen.width*0.5f)/(Camera.main.WorldToScreenPoint(transform.position).y - Screen.height*0.5f)*(screenPosition.y - Screen.height*0.5f) + Screen.width*0.5f;
					}
					
					if (screenPosition.y > Screen.height - size_TI*0.5f)
					{
						screenPosition.y = Screen.height - size_TI*0.5f;
						screenPosition.x = (Camera.main.WorldToScreenPoint(transform.position).x - Screen.width*0.5f)/(Camera.main.WorldToScreenPoint(transform.position).y - Screen.height*0.5f)*(screenPosition.y - Screen.height*0.5f) + Screen.width*0.5f;
					}		
					
					// GUI rectangles measure y from the top while screen points measure it from
					// the bottom, hence Screen.height minus y.
					GUI.DrawTexture(new Rect(screenPosition.x - size_TI*0.5f, Screen.height - screenPosition.y - size_TI*0.5f, size_TI, size_TI), image_FieldArtillery, ScaleMode.StretchToFill, true, 0f);
				}
				else
				{
					GUI.DrawTexture(new Rect(screenPosition.x - size_TI*0.5f, Screen.height - screenPosition.y - size_TI*0.5f, size_TI, size_TI), image_FieldArtillery, ScaleMode.StretchToFill, true, 0f);	
					GUI.Label(new Rect(screenPosition.x - size_TI, Screen.height - screenPosition.y - size_TI*0.7f, size_TI, size_TI), "Field Artillery", styleButton);	
				}
			}			
		}
			
		// Part 3 is the base gun's fire-control panel.
		if (opsManager.selectedPart == 3 && isBaseGun == 1)
		{			
			// Quick Fuze
			if (GUI.RepeatButton(new Rect(Screen.width*14/15 - buttonSize*0.5f, Screen.height*4/30, buttonSize, buttonSize), image_QuickFuze_Selected, styleButton))
			{	
				opsManager.signal_QF_Selected = 1;
				opsManager.signal_TF_Selected = 0;
				
				// Tutorial step 6 advances to 7 when quick fuze is chosen.
				if (tutorialOn && tutorial.process_Tutorial == 6)
				{tutorial.process_Tutorial = 7;}
			}
			GUI.Label(new Rect(Screen.width*14/15 - sizeButton1.x*1f, Screen.height*3.5f/30, buttonSize, buttonSize), "Quick Fuze", styleButton);	
			GUI.Label(new Rect(Screen.width*14/15 - sizeButton1.x*1.5f, Screen.height*4.5f/30, buttonSize, buttonSize), opsManager.num_AvailableQF.ToString(), styleNum);
			
			// Time Fuze
			if (GUI.RepeatButton(new Rect(Screen.width*14/15 - buttonSize*0.5f, Screen.height*9/30, buttonSize, buttonSize), image_TimeFuze_Selected, styleButton))
			{	
				opsManager.signal_TF_Selected = 1;
				opsManager.signal_QF_Selected = 0;	
			}		
			GUI.Label(new Rect(Screen.width*14/15 - sizeButton1.x*1f, Screen.height*8.5f/30, buttonSize, buttonSize), "Time Fuze", styleButton);	
			GUI.Label(new Rect(Screen.width*14/15 - sizeButton1.x*1.5f, Screen.height*9.5f/30, buttonSize, buttonSize), opsManager.num_AvailableTF.ToString(), styleNum);
			 
			// Shell Resupply
			if (opsManager.num_AvailableQF <= 12)
			{
				if (GUI.RepeatButton(new Rect(Screen.width*14/15 - buttonSize*0.5f, Screen.height*14/30, buttonSize, buttonSize), image_ShellResupply, styleButton))
				{
					if (signal_IsTestMode == 0)
					{
						unityAds.signal_Resupply = 1;
						unityAds.ShowAds();
					}
				}
				GUI.Label(new Rect(Screen.width*14/15 - sizeButton1.x*1f, Screen.height*13.5f/30, buttonSize, buttonSize), "Resupply", styleButton);
			}
			
			// Fire To Target
			if (signal_ProjectileLoaded == 1)
			{
				if (opsManager.signal_QF_Selected == 1 || opsManager.signal_TF_Selected == 1 )
				{
					if (GUI.Button(new Rect(Screen.width*14/15 - buttonSize*0.5f, Screen.height*19/30, buttonSize, buttonSize), image_FireToTarget_Selected, styleButton))
					{
						// The button toggles: a first press starts the order and schedules the
						// battery's slots; a press while the order is still on cancels it and
						// closes the one-shell gate.
						if (signal_FireToTargetOn == 0)
						{
							signal_FireToTargetOn = 1;
							DeliverFireOrder();
							COT_Fire = 1;
							
							if (tutorialOn && tutorial.process_Tutorial == 7)
							{tutorial.process_Tutorial = 8;}
						}
						else
						{			
							signal_FireToTargetOn = 0;	
							COT_Fire = 0;
						}
						// Leaves OnGUI for this pass right after the click, so the Fire label is
						// skipped in that pass.
						return;
					}		
					GUI.Label(new Rect(Screen.width*14/15 - sizeButton1.x*0.5f, Screen.height*18.5f/30, buttonSize, buttonSize), str_Fire, styleButton);
				}  
			}
		}
	}

	/// <summary>
	/// Each of the six slots gets its flag after its own random delay of 0 to 0.9 s, so the battery
	/// fires as a ragged volley rather than all at once.
	/// </summary>
	void DeliverFireOrder()
	{
		Invoke("Fire_1", Random.Range(0f, 0.9f));
		Invoke("Fire_2", Random.Range(0f, 0.9f));
		Invoke("Fire_3", Random.Range(0f, 0.9f));
		Invoke("Fire_4", Random.Range(0f, 0.9f));
		Invoke("Fire_5", Random.Range(0f, 0.9f));
		Invoke("Fire_6", Random.Range(0f, 0.9f));
	}
	
	void Fire_1()
	{
		// As in each Fire_n below, the slot flag is set only if the chosen fuze still has rounds;
		// with none left, that slot gets no order.
		if (opsManager.signal_QF_Selected == 1 && opsManager.num_AvailableQF > 0)
		{fieldBattery.fireOrderOn_1 = 1;}
		if (opsManager.signal_TF_Selected == 1 && opsManager.num_AvailableTF > 0)
		{fieldBattery.fireOrderOn_1 = 1;}
	}
	
	void Fire_2()
	{
		if (opsManager.signal_QF_Selected == 1 && opsManager.num_AvailableQF > 0)
		{fieldBattery.fireOrderOn_2 = 1;}
		if (opsManager.signal_TF_Selected == 1 && opsManager.num_AvailableTF > 0)
		{fieldBattery.fireOrderOn_2 = 1;}
	}
	
	void Fire_3()
	{
		if (opsManager.signal_QF_Selected == 1 && opsManager.num_AvailableQF > 0)
		{fieldBattery.fireOrderOn_3 = 1;}
		if (opsManager.signal_TF_Selected == 1 && opsManager.num_AvailableTF > 0)
		{fieldBattery.fireOrderOn_3 = 1;}
	}
	
	void Fire_4()
	{
		if (opsManager.signal_QF_Selected == 1 && opsManager.num_AvailableQF > 0)
		{fieldBattery.fireOrderOn_4 = 1;}
		if (opsManager.signal_TF_Selected == 1 && opsManager.num_AvailableTF > 0)
		{fieldBattery.fireOrderOn_4 = 1;}
	}
	
	void Fire_5()
	{
		if (opsManager.signal_QF_Selected == 1 && opsManager.num_AvailableQF > 0)
		{fieldBattery.fireOrderOn_5 = 1;}
		if (opsManager.signal_TF_Selected == 1 && opsManager.num_AvailableTF > 0)
		{fieldBattery.fireOrderOn_5 = 1;}
	}
	
	void Fire_6()
	{
		if (opsManager.signal_QF_Selected == 1 && opsManager.num_AvailableQF > 0)
		{fieldBattery.fireOrderOn_6 = 1;}
		if (opsManager.signal_TF_Selected == 1 && opsManager.num_AvailableTF > 0)
		{fieldBattery.fireOrderOn_6 = 1;}
	}
	
	/// <summary>
	/// Called every frame from Update.
	/// </summary>
	void FireMission()
	{
		// if it's not base gun
		if (isBaseGun == 0)
		{
			if (orderArtillery == 1 && fieldBattery.fireOrderOn_1 == 1)
			{signal_FireToTargetOn = fieldBattery.fireOrderOn_1;}
			if (orderArtillery == 2 && fieldBattery.fireOrderOn_2 == 1)
			{signal_FireToTargetOn = fieldBattery.fireOrderOn_2;}
			if (orderArtillery == 4 && fieldBattery.fireOrderOn_4 == 1)
			{signal_FireToTargetOn = fieldBattery.fireOrderOn_4;}
			if (orderArtillery == 5 && fieldBattery.fireOrderOn_5 == 1)
			{signal_FireToTargetOn = fieldBattery.fireOrderOn_5;}
			if (orderArtillery == 6 && fieldBattery.fireOrderOn_6 == 1)
			{signal_FireToTargetOn = fieldBattery.fireOrderOn_6;}
		}
		
		// fire to target master's command
		if (signal_FireToTargetOn == 1)
		{
			// A shell leaves only once per order. Each fuze branch spawns at the muzzle, spends
			// one round from the shared count, starts recoil, zooms in to 65 and begins reload.
			if (COT_Fire == 1)
			{
				if (opsManager.signal_QF_Selected == 1 && opsManager.num_AvailableQF > 0)
				{
					Instantiate(highExplosive_QF, point_Muzzle.position, point_Muzzle.rotation);		
					opsManager.num_AvailableQF = opsManager.num_AvailableQF - 1;
					signal_BarrelAction = 1;		
					
					Camera.main.fieldOfView = 65f;									
					
					signal_ProjectileLoaded = 0;	
					COT_Fire = 0;
				}
				
				if (opsManager.signal_TF_Selected == 1 && opsManager.num_AvailableTF > 0)
				{
					Instantiate(highExplosive_TF, point_Muzzle.position, point_Muzzle.rotation);
					opsManager.num_AvailableTF = opsManager.num_AvailableTF - 1;
					signal_BarrelAction = 1;		
					
					Camera.main.fieldOfView = 65f;		
					
					signal_ProjectileLoaded = 0;	
					COT_Fire = 0;
				}
			}
			
			// Texture shown on the fire button while an order is active.
			image_FireToTarget_Selected = image_FireToTarget;
			
			// The order stays on for waitOffFM, 0.1 s, even when no shell was spawned for lack of
			// rounds.
			timeOffFM = timeOffFM + Time.deltaTime;		
			if (timeOffFM > waitOffFM)
			{
				timeOffFM = 0f;
				
				signal_FireToTargetOn = 0;
				signal_BarrelAction = 0;
				
				// Writing 0 back to the battery slot stops a non-base gun from reading the same
				// order next frame; the base gun clears slot 3.
				if (isBaseGun == 1)
				{fieldBattery.fireOrderOn_3 = signal_FireToTargetOn;}
				
				else
				{			
					if (orderArtillery == 1)
					{fieldBattery.fireOrderOn_1 = signal_FireToTargetOn;}
					if (orderArtillery == 2)
					{fieldBattery.fireOrderOn_2 = signal_FireToTargetOn;}
					if (orderArtillery == 4)
					{fieldBattery.fireOrderOn_4 = signal_FireToTargetOn;}
					if (orderArtillery == 5)
					{fieldBattery.fireOrderOn_5 = signal_FireToTargetOn;}
					if (orderArtillery == 6)
					{fieldBattery.fireOrderOn_6 = signal_FireToTargetOn;}
				}
				
				// Restores the field of view that was narrowed at launch.
				Camera.main.fieldOfView = 60f;
			}	
		}    
		
		else
		{
			image_FireToTarget_Selected = image_FireToTarget_S;
		}
		
		// fire & off barrel gun action
		if (signal_BarrelAction == 1)
		{
			// A rate of 75 per second makes the recoil nearly instant, while the return at 3 per
			// second eases back more slowly.
			point_Gun.position = Vector3.Lerp(point_Gun.position, point_GunFire.position, Time.deltaTime * 75f);		
		}
		
		else
		{
			point_Gun.position = Vector3.Lerp(point_Gun.position, point_GunReady.position, Time.deltaTime * 3f);	
		}
		
		// artillery firing cycle
		if (signal_ProjectileLoaded == 0)
		{
			timeProjectileLoaded = timeProjectileLoaded + Time.deltaTime;		
			if (timeProjectileLoaded > waitProjectileLoaded)
			{
				signal_ProjectileLoaded = 1;
				timeProjectileLoaded = 0f;
				signal_FireToTargetOn = 0;
				COT_Fire = 1;
			}
		}
		
		// target allocation
		if (opsManager.signal_TargetAllocated == 1)
		{
			targetPosition = opsManager.selectedTargetPosition;
			
			// A gun within 550 units of the target does not traverse.
			if (Vector3.Distance(transform.position, targetPosition) > 550f)
			{
				// Distances are scaled by 15 and rounded, so differences under about 1/15 unit
				// count as equal and stop the turn. Right 600.00 and left 600.05 round to 9000 and
				// 9001, so the gun yaws positive at 75 degrees per second.
				if (Mathf.Round(Vector3.Distance(targetPosition, point_Right.position)*15f) < Mathf.Round(Vector3.Distance(targetPosition, point_Left.position)*15f))
				{
					transform.Rotate(0f, Time.deltaTime * rotateAngle_AT, 0f);
				}
				
				if (Mathf.Round(Vector3.Distance(targetPosition, point_Right.position)*15f) > Mathf.Round(Vector3.Distance(targetPosition, point_Left.position)*15f))
				{
					transform.Rotate(0f, Time.deltaTime * rotateAngle_AT*-1f, 0f);
				}			
			}		
		}	
	}
	
	void AttachToLand()
	{	
		RaycastHit hit;
		// Casts along the gun's own down axis from 150 units above a point 3 units ahead of it,
		// reaching up to 1500 units.
		if (Physics.Raycast(transform.TransformPoint(Vector3.forward * 3f + Vector3.up * 150f), transform.up * -1f, out hit, 1500f))
		{
			// Only objects tagged Land move the gun: x and z stay, and y eases toward 0.75 above
			// the hit point.
			if (hit.collider.gameObject.CompareTag("Land"))
			{
				landPosition.x = transform.position.x;
				landPosition.y = hit.point.y + 0.75f;
				landPosition.z = transform.position.z;
				transform.position = Vector3.Lerp(transform.position, landPosition, Time.deltaTime * 5f);			
			}
		}
	}
	
	/// <summary>
	/// Picks the lit or the _S texture for each fuze button from the shared selection; Update runs
	/// this only for the base gun while part 3 is shown.
	/// </summary>
	void ImageConverter_GUI()
	{		
		if (opsManager.signal_QF_Selected == 1)
		{
			image_QuickFuze_Selected = image_QuickFuze;
		}
		else
		{
			image_QuickFuze_Selected = image_QuickFuze_S;
		}
		
		if (opsManager.signal_TF_Selected == 1)
		{
			image_TimeFuze_Selected = image_TimeFuze;
		}
		else
		{
			image_TimeFuze_Selected = image_TimeFuze_S;
		}
	}
	
	void MissionView_Manager()
	{		
		if (opsManager.selectedPart == 3 && isBaseGun == 1)
		{			
			// Beyond 370 units the view pivot flies at the faster rate to 350 units above the gun;
			// once close it settles onto point_View.
			if (Vector3.Distance(transform.position, pos_View.position) > 370f)
			{
				viewPosition.x = transform.position.x;
				viewPosition.y = transform.position.y + 350f;
				viewPosition.z = transform.position.z;
				
				pos_View.position = Vector3.Lerp(pos_View.position, viewPosition, Time.deltaTime * 8f);
				pos_View.rotation = Quaternion.Lerp(pos_View.rotation, point_View.rotation, Time.deltaTime * 8f);
			}
			else
			{
				pos_View.position = Vector3.Lerp(pos_View.position, point_View.position, Time.deltaTime * 4f);
				pos_View.rotation = Quaternion.Lerp(pos_View.rotation, point_View.rotation, Time.deltaTime * 4f);
			}
		}
	}

	void Update()
	{	
		// Fuze textures are refreshed here before OnGUI draws them later in the frame.
		if (opsManager.selectedPart == 3 && isBaseGun == 1)
		{ImageConverter_GUI();}
		
		FireMission();
		
		AttachToLand();
		
		MissionView_Manager();
	}	

        
}
