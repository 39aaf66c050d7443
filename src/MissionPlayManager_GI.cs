/*
 * Runs one battle mission. Each frame, Update drives five things: the player's queued spawns, the
 * enemy spawner, the win and loss check, the drift of the enemy base between waypoints, and clicks
 * that command single units. OnGUI draws the unit counters, the unit and tactic buttons, and the
 * ad-funded reinforcement offer. A unit button spends no stock itself: it raises a signal flag and
 * clears a ready flag. The matching Generate_ method then spawns a fixed-size batch at the US
 * base, one unit per interval, and subtracts stock per unit, while an Invoke timer later restores
 * the ready flag. Hits on the two bases arrive through AddHitCounts_US and AddHitCounts_German,
 * and MissionStatusManager turns them into missionStatus and missionFinished.
 */
using UnityEngine;

public class MissionPlayManager_GI : MonoBehaviour 
{
	public bool isFinalMission;								//Is this last mission?
	public int thisMissionNum;								//Mission number for this page.
	/// <summary>
	/// When true, Start skips saving the mission number and EnemyCommander sends groups of
	/// zombie_Rifle every 2.5 s instead of the mixed German roster.
	/// </summary>
	public bool isZombieMission;

	private MissionClientManager_GI missionClientManager;	//Manage mission client system.
	private MainDataManager_GI mainData;					//Manageing main data.
	private Transform pos_View;								//View position.
	/// <summary>
	/// Holds 1 to 4, recomputed each frame by ProcessLevelManager from hitCount_GermanBase.
	/// AddHitCounts_German counts a hit only when the count lies in this level's band, and victory
	/// requires level 4.
	/// </summary>
	public int processLevel = 1;							//Process level for the movement of a position of German base camp.
	/// <summary>
	/// Spawn point for every player unit and the left limit of the view's panning.
	/// </summary>
	public Transform point_USBase;							//Point of US Base camp
	/// <summary>
	/// Spawn point for every enemy unit. ProcessLevelManager moves it at runtime, so where enemies
	/// appear changes as hits on the German base accumulate.
	/// </summary>
	public Transform point_GermanBase;						//Point of German Base camp
	/// <summary>
	/// The four level points are the waypoints the German spawn point eases toward once
	/// hitCount_GermanBase reaches 5, 10 and 15.
	/// </summary>
	public Transform point_Level_1;							//Movement speed will be deceler
	public Transform point_Level_2;							//Movement speed will be deceler
	public Transform point_Level_3;							//Movement speed will be deceler
	public Transform point_Level_4;							//Movement speed will be deceler

	/// <summary>
	/// Loss triggers once hitCount_USBase exceeds this value, that is, on the 16th hit.
	/// </summary>
	private int criticalCount_USBase = 15;
	/// <summary>
	/// Victory needs hitCount_GermanBase above this value, the 21st counted hit, while processLevel
	/// is 4.
	/// </summary>
	private int criticalCount_GermanBase = 20;
	/// <summary>
	/// Once total_US reaches 45, new player batches are refused, the stock labels are hidden and
	/// the US counter turns red.
	/// </summary>
	private int limitNum_US = 45;
	/// <summary>
	/// Enemy spawning pauses while total_German is at or above 30.
	/// </summary>
	private int limitNum_German = 30;

	/// <summary>
	/// Both sizes come from integer division of Screen.width before conversion to float; a
	/// 1280-pixel width gives 106 and 256. They are set when the component is created and never
	/// reassigned.
	/// </summary>
	private float unitButtonSize = Screen.width / 12;
	private float infoSize = Screen.width / 5;

	public GameObject soldier_US_Rifle;						//US rifleman prefab
	public GameObject soldier_US_Submachinegun;				//US submachine gunner prefab
	public GameObject soldier_US_Machinegun;				//US machine gunner prefab
	public GameObject soldier_US_Sniper;					//US sniper prefab

	public GameObject tank_US_Sherman;						//US Sherman tank prefab		
	public GameObject tank_US_HeavyTank;					//US Heavy tank prefab
	public GameObject tank_US_RocketTank;					//US Rocket tank prefab
	public GameObject tank_UK_ChurchillTank;				//UK Churchill tank prefab
	public GameObject tank_UK_CromwellTank;					//UK Cromwell tank prefab
	public GameObject artillery_US;							//US Artillery prefab
	public GameObject vehicle_US_Jeep;						//US Jeep prefab
	public GameObject vehicle_US_Truck;						//US Truck prefab

	public GameObject aircraft_US_P51;						//US P51 prefab
	public GameObject aircraft_US_AirbornePlane;			//US Airborne plane for paratrooper?
	public GameObject aircraft_US_B17;						//US B17
	public GameObject aircraft_UK_Spitfire;					//UK Spitfire prefab
	public GameObject closedAirSupport;						//Group of aircraft

	public GameObject soldier_German_Rifle;					//German rifleman prefab
	public GameObject soldier_German_Submachinegun;			//German submachine gunner prefab
	public GameObject soldier_German_Machinegun;			//German machine gunner prefab
	public GameObject soldier_German_Sniper;				//German sniper prefab

	public GameObject tank_German_Panzer4th;				//German Panzer4th prefab
	public GameObject tank_German_Panzer5th;				//German Panzer5th prefab
	public GameObject tank_German_Panzer6th;				//German Panzer6th prefab
	public GameObject tank_German_KingTiger;				//German KingTiger prefab
	public GameObject tank_German_JagdPanzer;				//German JagdPanzer prefab

	public GameObject vehicle_German_Halftrack;				//German Halftrack prefab
	public GameObject vehicle_German_Truck;					//German Truck prefab

	public GameObject artillery_German;						//German Artillery prefab

	public GameObject aircraft_German_Bf109;				//German Bf109 prefab
	public GameObject aircraft_German_Ju87;					//German Ju87 prefab
	public GameObject aircraft_German_Fw190;				//German Fw190 prefab
	public GameObject aircraft_German_Heinkel111;			//German Heinkel111 prefab

	public GameObject zombie_Rifle;							//Zombie Rifle prefab

	public GameObject unitGenEffect;						//Effect showing when unit generated.
	/// <summary>
	/// Set to a value from 1 to 9 just before unitGenEffect is spawned, naming what triggered it.
	/// Values 1 to 6 mark the first unit of a rifle, submachinegun, machinegun, sniper, Sherman or
	/// heavy-tank batch; 7 to 9 mark the soldier, rocket-tank and British reinforcements.
	/// </summary>
	public int unitgentype;

	public Texture image_Versus;
	public Texture button_MoveToLeft;
	public Texture button_MoveToRight;
	
	public Texture image_ReinforcementsTitle;
	public Texture image_Reinforcements;
	public Texture image_Reinforcements_Rocket;
	public Texture image_Reinforcements_Aircraft;
	public Texture image_Reinforcements_British;

	public Texture image_US_Rifle;
	public Texture image_US_Submachinegun;
	public Texture image_US_Machinegun;
	public Texture image_US_Sniper;

	public Texture image_US_ShermanTank;
	public Texture image_US_HeavyTank;
	public Texture image_US_Artillery;
	public Texture image_US_P51;
	public Texture image_US_AirbornePlane;
	public Texture image_US_B17;
	public Texture image_UK_Spitfire;

	public Texture image_Tactic;
	/// <summary>
	/// Filled by ImageConverter_GUI on each OnGUI pass before the tactic buttons are drawn.
	/// </summary>
	private Texture image_Attack_Selected;
	private Texture image_Defense_Selected;
	private Texture image_Mobile_Selected;
	public Texture image_Attack;
	public Texture image_Attack_S;
	public Texture image_Defense;
	public Texture image_Defense_S;
	public Texture image_Mobile;
	public Texture image_Mobile_S;
	
	public bool missionFinished;
	/// <summary>
	/// Stays 0 while the mission runs, becomes -1 on loss and 1 on win. missionFinished hides the
	/// whole HUD and stops enemy spawning.
	/// </summary>
	public int missionStatus;

	/// <summary>
	/// Remaining stock per unit type, seeded by Init_Values and raised by the Reinforcements_
	/// methods. Each spawned unit subtracts one, and a unit's button is drawn only while its stock
	/// is above zero.
	/// </summary>
	private int num_US_Rifle;
	private int num_US_Submachinegun;
	private int num_US_Machinegun;
	private int num_US_Sniper;
	
	private int num_US_ShermanTank;
	private int num_US_HeavyTank;
	private int num_US_Artillery;
	private int num_US_P51;
	private int num_US_AirbornePlane;
	private int num_US_B17;
	private int num_UK_Spitfire;

	public int num_Commitment;
	public int num_ArtilleryFire;
	public int num_FlightsNumber;
	public int num_DeadSoldiers;
	public int num_DestroyedTanks;
	public int num_EnemyTroopsKilled;
	public int num_EnemyVehiclesDestroyed;

	/// <summary>
	/// The hit counts feed MissionStatusManager. This class only reads total_US and total_German,
	/// which gate player batches, enemy spawning and the enemy tactic choice.
	/// </summary>
	public int hitCount_USBase;
	public int hitCount_GermanBase;
	public int total_US;
	public int total_German;

	/// <summary>
	/// signal_Tactics is 0 for attack, 1 for defense and 2 for mobile, set by the tactic buttons.
	/// signal_EnemyTactics uses the same codes and is chosen from total_German every frame: below
	/// 15 gives 1, 15 to 29 gives 0, and 30 or more gives 2.
	/// </summary>
	public int signal_Tactics;
	public int signal_EnemyTactics;

	//Widgets style
	private GUIStyle styleButton;
	private GUIStyle styleInfo;

	//Generation signal.
	private float wait_GenRifle = 1f;
	/// <summary>
	/// Every unit type has the same four-part state: wait_ is the seconds between spawns within a
	/// batch, signal_ is true while a batch runs, time_ accumulates Time.deltaTime toward the next
	/// spawn, and count_ counts units spawned in the current batch.
	/// </summary>
	private bool signal_GenRifle;
	private float time_GenRifle;
	private int count_GenRifle;
	private float wait_GenSubmachinegun = 1f;
	private bool signal_GenSubmachinegun;
	private float time_GenSubmachinegun;
	private int count_GenSubmachinegun;
	private float wait_GenMachinegun = 1f;
	private bool signal_GenMachinegun;
	private float time_GenMachinegun;
	private int count_GenMachinegun;
	private float wait_GenSniper = 1f;
	private bool signal_GenSniper;
	private float time_GenSniper;
	private int count_GenSniper;

	private float wait_GenSherman = 1f;
	private bool signal_GenSherman;
	private float time_GenSherman;
	private int count_GenSherman;
	private float wait_GenHeavyTank = 1f;
	private bool signal_GenHeavyTank;
	private float time_GenHeavyTank;
	private int count_GenHeavyTank;
	private float wait_GenArtillery = 2f;
	private bool signal_GenArtillery;
	private float time_GenArtillery;
	private int count_GenArtillery;
	private float wait_GenP51 = 2.5f;
	private bool signal_GenP51;
	private float time_GenP51;
	private int count_GenP51;
	private float wait_GenAirborne = 2.0f;
	private bool signal_GenAirborne;
	private float time_GenAirborne;
	private int count_GenAirborne;
	private float wait_GenB17 = 1f;
	private bool signal_GenB17;
	private float time_GenB17;
	private int count_GenB17;
	private float wait_GenSpitfire = 0.2f;
	private bool signal_GenSpitfire;
	private float time_GenSpitfire;
	private int count_GenSpitfire;

	/// <summary>
	/// Cooldown flags. Each is false from a button press until its Invoke callback, such as
	/// RifleReady, fires, and the button is hidden meanwhile.
	/// </summary>
	private bool rifle_Ready = true;
	private bool submachinegun_Ready = true;
	private bool machinegun_Ready = true;
	private bool sniper_Ready = true;
	private bool shermanTank_Ready = true;
	private bool heavyTank_Ready = true;
	private bool artillery_Ready = true;
	private bool p51_Ready = true;
	private bool airbornePlane_Ready = true;
	private bool b17_Ready = true;
	private bool spitfire_Ready = true;

	/// <summary>
	/// Becomes true 5 s after Start and again 5 s after each reinforcement is granted; while true,
	/// the four reinforcement buttons are shown.
	/// </summary>
	private bool readyForReinforcement;

	//Generation time of enemy.
	private float wait_Enemy = 5.5f;
	/// <summary>
	/// time_Enemy counts toward wait_Enemy (5.5 s) between enemy waves; the zombie branch
	/// overwrites wait_Enemy with 2.5 on every frame it runs.
	/// </summary>
	private float time_Enemy;

	//Initialize.
	void Start () 
	{
		// These objects are looked up by scene name. GameObject.Find returns null for a missing
		// name, and the chained GetComponent then throws, so each object must exist when the
		// mission loads.
		missionClientManager = GameObject.Find("MissionClientManager_GI").GetComponent<MissionClientManager_GI>();
		pos_View = GameObject.Find("MissionView_GI").GetComponent<Transform>();
		mainData = GameObject.Find("MainDataManager_GI").GetComponent<MainDataManager_GI>();

		if(!isZombieMission)
		{
			// Records the mission being played and persists it; zombie missions leave the saved
			// mission number untouched.
			mainData.currentMissionNum = thisMissionNum;
			mainData.Save();
		}

		// Offers reinforcements for the first time 5 s into the mission.
		Invoke("ReinforcementsReady", 5.0f);
		
		Init_Values();
		Init_GUI();
	}

	//Initialize values.
	void Init_Values()
	{
		//Set number of units.
		num_US_Rifle = 70 + (thisMissionNum - 1) * 5;
		// Stocks grow linearly with the mission number. Mission 1 gets 70 riflemen, 65
		// submachinegunners, 55 machinegunners, 45 snipers, 35 Shermans and 70 artillery; mission
		// 4 gets 85, 80, 67, 54, 50 and 85.
		num_US_Submachinegun = 65 + (thisMissionNum - 1) * 5;
		num_US_Machinegun = 55 + (thisMissionNum - 1) * 4;
		num_US_Sniper = 45 + (thisMissionNum - 1) * 3;
		
		num_US_ShermanTank = 35 + (thisMissionNum - 1) * 5;
		// These types start at zero in mission 1, so their buttons stay hidden there until a
		// reinforcement adds stock. Mission 3 gives 16 heavy tanks, 12 P51s, 10 airborne planes, 8
		// B17s and 4 Spitfires.
		num_US_HeavyTank = (thisMissionNum - 1) * 8;
		num_US_Artillery = 70 + (thisMissionNum - 1) * 5;
		num_US_P51 = (thisMissionNum - 1) * 6;
		num_US_AirbornePlane = (thisMissionNum - 1) * 5;
		num_US_B17 = (thisMissionNum - 1) * 4;
		num_UK_Spitfire = (thisMissionNum - 1) * 2;
	}

	//Initialize widget style.
	void Init_GUI()
	{
		// Font sizes scale with screen height through integer division. At 720 pixels, 720/35
		// gives 20 for the buttons and 720/25 gives 28 for the info counters.
		styleButton = new GUIStyle();
		styleButton.richText = true;
		styleButton.fontSize = Screen.height / 35;
		styleButton.normal.textColor = Color.white;
		styleButton.fontStyle = FontStyle.BoldAndItalic;

		styleInfo = new GUIStyle();
		styleInfo.richText = true;
		styleInfo.fontSize = Screen.height / 25;
		styleInfo.normal.textColor = Color.white;
		styleInfo.fontStyle = FontStyle.Bold;	
    }
		
	void OnGUI()
	{
		// Draws nothing while the mission is finished or the client menu is open. IMGUI calls
		// OnGUI several times per frame, so the buttons here only set flags or call short methods.
		if(!missionFinished && !missionClientManager.menuOn)
		{		
			//Show information.
			//Warning : total US units > limitNum_US ===> Color = Red
			if(total_US >= limitNum_US)
				styleInfo.normal.textColor = Color.red;
			else
				styleInfo.normal.textColor = Color.white;
			
			// The versus image sits centred at the top, with the US total to its left and the
			// German total to its right, offset by fractions of the screen height.
			GUI.Label(new Rect(Screen.width * 0.5f - infoSize * 0.5f, Screen.height * 1f/20, infoSize, infoSize),
				image_Versus, styleInfo);
			GUI.Label(new Rect(
				Screen.width * 0.5f - Screen.height * 0.12f, Screen.height * 1f/15,
				infoSize, infoSize), total_US.ToString(), styleInfo);
			GUI.Label(new Rect(
				Screen.width * 0.5f + Screen.height * 0.08f, Screen.height * 1f/15,
				infoSize, infoSize), total_German.ToString(), styleInfo);
			
			//Move view to left side.
			if(GUI.RepeatButton(new Rect(
				Screen.width * 0.7f/20 - unitButtonSize * 0.5f, Screen.height * 10f/15,
				unitButtonSize, unitButtonSize), button_MoveToLeft, styleButton))
			{
				// RepeatButton reports true on every GUI pass while it is held, so the view keeps
				// panning for as long as the button is pressed.
				MoveToLeft();
			}
			
			//Move view to right side.
			if(GUI.RepeatButton(new Rect(
				Screen.width * 19.3f/20 - unitButtonSize * 0.5f, Screen.height * 10f/15,
				unitButtonSize, unitButtonSize), button_MoveToRight, styleButton))
			{
				MoveToRight();
			}
			
			//Rifle. icon
			if(num_US_Rifle > 0 && rifle_Ready)
			{
				// The stock number shows only while under the unit cap. The icon itself stays
				// visible, but presses are ignored until total_US drops below 45.
				if(total_US < limitNum_US)
				{
					GUI.Label(new Rect (
						Screen.width/15 - unitButtonSize * 0.5f, Screen.height * 12.7f/15,
						unitButtonSize, unitButtonSize), num_US_Rifle.ToString(), styleButton);
				}
				
				if(GUI.Button(new Rect(Screen.width/15 - unitButtonSize * 0.5f, Screen.height * 12.5f/15,
					unitButtonSize, unitButtonSize), image_US_Rifle, styleButton))
				{
					//add 3 or more soldier.
					if(total_US < limitNum_US)
					{
						// A valid press starts a 12-rifleman batch run by Generate_Rifle and hides
						// the button for 7 s.
						signal_GenRifle = true;
						rifle_Ready = false;
						// Invoke finds RifleReady by its name string, so renaming that method
						// stops the cooldown from ever ending without any compile error.
						Invoke("RifleReady", 7.0f);
					}
				}
			}

			//Submachinegun. icon
			if(num_US_Submachinegun > 0 && submachinegun_Ready)
			{
				if(total_US < limitNum_US)
				{
					GUI.Label(new Rect (
						Screen.width * 2/15 - unitButtonSize * 0.5f, Screen.height * 12.7f/15,
						unitButtonSize, unitButtonSize), num_US_Submachinegun.ToString(), styleButton);
				}
				
				if(GUI.Button(new Rect(Screen.width * 2/15 - unitButtonSize * 0.5f, Screen.height * 12.5f/15,
					unitButtonSize, unitButtonSize), image_US_Submachinegun, styleButton))
				{
					//add 2 or more soldier.
					if(total_US < limitNum_US)
					{
						// Starts a 9-unit batch with an 8 s cooldown.
						signal_GenSubmachinegun = true;
						submachinegun_Ready = false;
						
						Invoke("SubmachinegunReady", 8.0f);
					}
				}
			}

			//Machine gun. icon
			if(num_US_Machinegun > 0 && machinegun_Ready)
			{
				if(total_US < limitNum_US)
				{
					GUI.Label(new Rect (
						Screen.width * 3/15 - unitButtonSize * 0.5f, Screen.height * 12.7f/15,
						unitButtonSize, unitButtonSize), num_US_Machinegun.ToString(), styleButton);
				}
				
				if(GUI.Button(new Rect(Screen.width * 3/15 - unitButtonSize * 0.5f, Screen.height * 12.5f/15,
					unitButtonSize, unitButtonSize), image_US_Machinegun, styleButton))
				{
					//add 1 or more soldier.
					if(total_US < limitNum_US)
					{
						// Starts a 6-unit batch with a 9 s cooldown.
						signal_GenMachinegun = true;
						machinegun_Ready = false;
						
						Invoke("MachinegunReady", 9.0f);
					}
				}
			}

			//Sniper. icon
			if(num_US_Sniper > 0 && sniper_Ready)
			{
				if(total_US < limitNum_US)
				{
					GUI.Label(new Rect (
						Screen.width * 4/15 - unitButtonSize * 0.5f, Screen.height * 12.7f/15,
						unitButtonSize, unitButtonSize), num_US_Sniper.ToString(), styleButton);
				}
				
				if(GUI.Button(new Rect(Screen.width * 4/15 - unitButtonSize * 0.5f, Screen.height * 12.5f/15,
					unitButtonSize, unitButtonSize), image_US_Sniper, styleButton))
				{
					//add 1 or more soldier.
					if(total_US < limitNum_US)
					{
						// Starts a 4-sniper batch with a 10 s cooldown.
						signal_GenSniper = true;
						sniper_Ready = false;
						
						Invoke("SniperReady", 10.0f);
					}
				}
			}

			//Sherman Tank. icon
			if(num_US_ShermanTank > 0 && shermanTank_Ready)
			{
				if(total_US < limitNum_US)
				{
					// Button columns sit at n/15 of the screen width. Columns 5, 9 and 13 are
					// empty, leaving gaps between the infantry, the ground vehicles, the American
					// aircraft and the Spitfire.
					GUI.Label(new Rect (
						Screen.width * 6/15 - unitButtonSize * 0.5f, Screen.height * 12.7f/15,
						unitButtonSize, unitButtonSize), num_US_ShermanTank.ToString(), styleButton);
				}
				
				if(GUI.Button(new Rect(Screen.width * 6/15 - unitButtonSize * 0.5f, Screen.height * 12.5f/15,
					unitButtonSize, unitButtonSize), image_US_ShermanTank, styleButton))
				{
					//add 1 or more vehicle.
					if(total_US < limitNum_US)
					{
						// Starts a 5-Sherman batch with an 11 s cooldown.
						signal_GenSherman = true;
						shermanTank_Ready = false;
						
						Invoke("ShermanTankReady", 11.0f);
					}
				}
			}
			
			//Heavy Tank. icon
			if(num_US_HeavyTank > 0 && heavyTank_Ready)
			{
				if(total_US < limitNum_US)
				{
					GUI.Label(new Rect (
						Screen.width * 7/15 - unitButtonSize * 0.5f, Screen.height * 12.7f/15,
						unitButtonSize, unitButtonSize), num_US_HeavyTank.ToString(), styleButton);
				}
				
				if(GUI.Button(new Rect(Screen.width * 7/15 - unitButtonSize * 0.5f, Screen.height * 12.5f/15,
					unitButtonSize, unitButtonSize), image_US_HeavyTank, styleButton))
				{
					//add 1 or more vehicle.
					if(total_US < limitNum_US)
					{
						// Starts a 5-heavy-tank batch with an 11 s cooldown.
						signal_GenHeavyTank = true;
						heavyTank_Ready = false;
						
						Invoke("HeavyTankReady", 11.0f);
					}
				}
			}
			
			//Artillery. icon
			if(num_US_Artillery > 0 && artillery_Ready)
			{
				if(total_US < limitNum_US)
				{
					GUI.Label(new Rect (
						Screen.width * 8/15 - unitButtonSize * 0.5f, Screen.height * 12.7f/15,
						unitButtonSize, unitButtonSize), num_US_Artillery.ToString(), styleButton);
				}
				
				if(GUI.Button(new Rect(Screen.width * 8/15 - unitButtonSize * 0.5f, Screen.height * 12.5f/15,
					unitButtonSize, unitButtonSize), image_US_Artillery, styleButton))
				{
					//add 1 or more vehicle.
					if(total_US < limitNum_US)
					{
						// Starts a 20-piece artillery batch with a 12 s cooldown.
						signal_GenArtillery = true;
						artillery_Ready = false;
						
						Invoke("ArtilleryReady", 12.0f);
					}
				}
			}
			
			//P51. icon
			if(num_US_P51 > 0 && p51_Ready)
			{
				if(total_US < limitNum_US)
				{
					GUI.Label(new Rect (
						Screen.width * 10/15 - unitButtonSize * 0.5f, Screen.height * 12.7f/15,
						unitButtonSize, unitButtonSize), num_US_P51.ToString(), styleButton);
				}
				
				if(GUI.Button(new Rect(Screen.width * 10/15 - unitButtonSize * 0.5f, Screen.height * 12.5f/15,
					unitButtonSize, unitButtonSize), image_US_P51, styleButton))
				{
					//add 1 or more vehicle.
					if(total_US < limitNum_US)
					{
						// Starts a 4-P51 batch with a 30 s cooldown.
						signal_GenP51 = true;
						p51_Ready = false;
						
						Invoke("P51Ready", 30.0f);
					}
				}
			}
			
			//AirbornePlane. icon
			if(num_US_AirbornePlane > 0 && airbornePlane_Ready)
			{
				if(total_US < limitNum_US)
				{
					GUI.Label(new Rect (
						Screen.width * 11/15 - unitButtonSize * 0.5f, Screen.height * 12.7f/15,
						unitButtonSize, unitButtonSize), num_US_AirbornePlane.ToString(), styleButton);
				}
				
				if(GUI.Button(new Rect(Screen.width * 11/15 - unitButtonSize * 0.5f, Screen.height * 12.5f/15,
					unitButtonSize, unitButtonSize), image_US_AirbornePlane, styleButton))
				{
					//add 1 or more vehicle.
					if(total_US < limitNum_US)
					{
						// Starts a 3-plane airborne batch with a 45 s cooldown.
						signal_GenAirborne = true;
						airbornePlane_Ready = false;
						
						Invoke("AirbornePlaneReady", 45.0f);
					}
				}
			}
			
			//B17. icon
			if(num_US_B17 > 0 && b17_Ready)
			{
				if(total_US < limitNum_US)
				{
					GUI.Label(new Rect (
						Screen.width * 12/15 - unitButtonSize * 0.5f, Screen.height * 12.7f/15,
						unitButtonSize, unitButtonSize), num_US_B17.ToString(), styleButton);
				}
				
				if(GUI.Button(new Rect(Screen.width * 12/15 - unitButtonSize * 0.5f, Screen.height * 12.5f/15,
					unitButtonSize, unitButtonSize), image_US_B17, styleButton))
				{
					//add 1 or more vehicle.
					if(total_US < limitNum_US)
					{
						// Starts a 2-B17 batch with a 60 s cooldown.
						signal_GenB17 = true;
						b17_Ready = false;
						
						Invoke("B17Ready", 60.0f);
					}
				}
			}
			
			//Spitfire. icon
			if(num_UK_Spitfire > 0 && spitfire_Ready)
			{
				if(total_US < limitNum_US)
				{
					GUI.Label(new Rect (
						Screen.width * 14/15 - unitButtonSize * 0.5f, Screen.height * 12.7f/15,
						unitButtonSize, unitButtonSize), num_UK_Spitfire.ToString(), styleButton);
				}
				
				if(GUI.Button(new Rect(Screen.width * 14/15 - unitButtonSize * 0.5f, Screen.height * 12.5f/15,
					unitButtonSize, unitButtonSize), image_UK_Spitfire, styleButton))
				{
					//add 1 or more aircraft.
					if(total_US < limitNum_US)
					{
						// Starts a 2-Spitfire batch with a 60 s cooldown.
						signal_GenSpitfire = true;
						spitfire_Ready = false;
						
						Invoke("SpitfireReady", 60.0f);
					}
				}
			}
			
			//Reinforcements.
			if(readyForReinforcement)
			{ 
				// Each of the four buttons marks the UnityAds_GI component as in-mission, sets the
				// flag for one reinforcement kind and shows an ad. Nothing is granted here. The
				// offer stays visible until one of the public Reinforcements_ methods below clears
				// readyForReinforcement.
				GUI.Label(new Rect(
					Screen.width * 12/15 - unitButtonSize * 1.5f, Screen.height * 1f/15,
					unitButtonSize * 3.0f, unitButtonSize * 3.0f),
					image_ReinforcementsTitle, styleButton);
				
				if(GUI.Button(new Rect(Screen.width * 10.5f/15 - unitButtonSize * 0.5f, Screen.height * 2.4f/15,
					unitButtonSize, unitButtonSize), image_Reinforcements, styleButton))
				{
					GameObject.Find("UnityAds_GI").GetComponent<UnityAds_GI>().inMission = true;
					GameObject.Find("UnityAds_GI").GetComponent<UnityAds_GI>().addReinforcements = true;
					GameObject.Find("UnityAds_GI").GetComponent<UnityAds_GI>().ShowAds();
				}
				
				if(GUI.Button(new Rect(Screen.width * 11.5f/15 - unitButtonSize * 0.5f, Screen.height * 2.4f/15,
					unitButtonSize, unitButtonSize), image_Reinforcements_Rocket, styleButton))
				{
					GameObject.Find("UnityAds_GI").GetComponent<UnityAds_GI>().inMission = true;
					GameObject.Find("UnityAds_GI").GetComponent<UnityAds_GI>().addRocketTank = true;
					GameObject.Find("UnityAds_GI").GetComponent<UnityAds_GI>().ShowAds();
				}
				
				if(GUI.Button(new Rect(Screen.width * 12.5f/15 - unitButtonSize * 0.5f, Screen.height * 2.4f/15,
					unitButtonSize, unitButtonSize), image_Reinforcements_Aircraft, styleButton))
				{
					GameObject.Find("UnityAds_GI").GetComponent<UnityAds_GI>().inMission = true;
					GameObject.Find("UnityAds_GI").GetComponent<UnityAds_GI>().addAircraft = true;
					GameObject.Find("UnityAds_GI").GetComponent<UnityAds_GI>().ShowAds();
				}

				if(GUI.Button(new Rect(Screen.width * 13.5f/15 - unitButtonSize * 0.5f, Screen.height * 2.4f/15,
					unitButtonSize, unitButtonSize), image_Reinforcements_British, styleButton))
				{
					GameObject.Find("UnityAds_GI").GetComponent<UnityAds_GI>().inMission = true;
					GameObject.Find("UnityAds_GI").GetComponent<UnityAds_GI>().addBritish = true;
					GameObject.Find("UnityAds_GI").GetComponent<UnityAds_GI>().ShowAds();
				}
			}
			
			//Select tatic.
			ImageConverter_GUI();
			
			// ImageConverter_GUI has just chosen the textures, so the selected tactic's button
			// shows its normal image and the other two show their _S variants.
			GUI.Label(new Rect(Screen.width * 2/15 - unitButtonSize * 1.5f, Screen.height * 1f/15,
				unitButtonSize * 3.0f, unitButtonSize * 3.0f), image_Tactic, styleButton);
			if(GUI.Button(new Rect(Screen.width/15 - unitButtonSize * 0.5f, Screen.height * 2.4f/15,
				unitButtonSize, unitButtonSize), image_Attack_Selected, styleButton))
			{
				// Only the stored code changes here; the values 0, 1 and 2 are read elsewhere as
				// attack, defense and mobile.
				signal_Tactics = 0;
			}
			
			if(GUI.Button(new Rect(Screen.width * 2/15 - unitButtonSize * 0.5f, Screen.height * 2.4f/15,
				unitButtonSize, unitButtonSize), image_Defense_Selected, styleButton))
			{
				signal_Tactics = 1;
			}
			
			if(GUI.Button(new Rect(Screen.width * 3/15 - unitButtonSize * 0.5f, Screen.height * 2.4f/15,
				unitButtonSize, unitButtonSize), image_Mobile_Selected, styleButton))
			{
				signal_Tactics = 2;
			}    
		}
	}
	
	//US's force commander.
	void OurForcesCommander()
	{
		//US Rifleman generation.
		Generate_Rifle();
		
		//US Submachinegunner generation.
		Generate_Submachinegun();
		
		//US Machinegunner generation.
		Generate_Machinegun();
		
		//US Sniper generation.
		Generate_Sniper();
		
		//US Sherman Tank generation.
		Generate_Sherman();
		
		//US Heavy Tank generation.
		Generate_HeavyTank();
		
		//US Artillery generation.
		Generate_Artillery();
		
		//P51 generation.
		Generate_P51();
		
		//Paratrooper generation.
		Generate_Airborne();
		
		//B17 generation.
		Generate_B17();
		
		//Spitfire generation.
		Generate_Spitfire();
	}

	//Generate US Rifle.
	void Generate_Rifle()
	{
		//Generation.
		if(signal_GenRifle)
		{
			// Time accumulates only while a batch runs. The first rifleman therefore appears just
			// over 1 s after the press, and each later one after another full second.
			time_GenRifle += Time.deltaTime;
			if(time_GenRifle > wait_GenRifle)
			{
				// Each spawn subtracts one from num_US_Rifle; stock is checked only where the
				// button is drawn.
				Instantiate(soldier_US_Rifle, point_USBase.position, point_USBase.rotation);
				num_US_Rifle--;
				count_GenRifle++;
				
				// Only the first unit of a batch gets the spawn effect.
				if(count_GenRifle == 1)
				{
					unitgentype = 1;
					Instantiate(unitGenEffect, point_USBase.position, point_USBase.rotation);
				}
				
				time_GenRifle = 0.0f;
			}
			
			// This check runs after the spawn in the same frame. The 12th rifleman raises
			// count_GenRifle to 12, which exceeds 11, so a batch holds 12 units and the counter is
			// reset for the next press.
			if(count_GenRifle > 11)
			{
				count_GenRifle = 0;
				signal_GenRifle = false;
			}
		}				
	}

	//Generate US Submachinegun.
	void Generate_Submachinegun()
	{
		//Generation.
		if(signal_GenSubmachinegun)
		{
			time_GenSubmachinegun += Time.deltaTime;
			if(time_GenSubmachinegun > wait_GenSubmachinegun)
			{
				Instantiate(soldier_US_Submachinegun, point_USBase.position, point_USBase.rotation);
				num_US_Submachinegun--;
				count_GenSubmachinegun++;
				
				if(count_GenSubmachinegun == 1)
				{
					unitgentype = 2;
					Instantiate(unitGenEffect, point_USBase.position, point_USBase.rotation);
				}
				
				time_GenSubmachinegun = 0.0f;
			}
			
			// Ends after the 9th unit, since 9 is the first count above 8.
			if(count_GenSubmachinegun > 8)
			{
				count_GenSubmachinegun = 0;
				signal_GenSubmachinegun = false;
			}
		}				
	}

	//Generate US Machinegun.
	void Generate_Machinegun()
	{
		//Generation.
		if(signal_GenMachinegun)
		{
			time_GenMachinegun += Time.deltaTime;
			if(time_GenMachinegun > wait_GenMachinegun)
			{
				Instantiate(soldier_US_Machinegun, point_USBase.position, point_USBase.rotation);
				num_US_Machinegun--;
				count_GenMachinegun++;
				
				if(count_GenMachinegun == 1)
				{
					unitgentype = 3;
					Instantiate(unitGenEffect, point_USBase.position, point_USBase.rotation);
				}
				
				time_GenMachinegun = 0.0f;
			}
			
			// Ends after 6 units.
			if(count_GenMachinegun > 5)
			{
				count_GenMachinegun = 0;
				signal_GenMachinegun = false;
			}
		}			
	}

	//Generate US Sniper.
	void Generate_Sniper()
	{
		//Generation.
		if(signal_GenSniper)
		{
			time_GenSniper += Time.deltaTime;
			if(time_GenSniper > wait_GenSniper)
			{
				Instantiate(soldier_US_Sniper, point_USBase.position, point_USBase.rotation);
				num_US_Sniper--;
				count_GenSniper++;
				
				if(count_GenSniper == 1)
				{
					unitgentype = 4;
					Instantiate(unitGenEffect, point_USBase.position, point_USBase.rotation);
				}
				
				time_GenSniper = 0.0f;
			}
			
			// Ends after 4 units.
			if(count_GenSniper > 3)
			{
				count_GenSniper = 0;
				signal_GenSniper = false;
			}
		}			
	}

	//Generate US Sherman Tank.
	void Generate_Sherman()
	{
		//Generation.
		if(signal_GenSherman)
		{
			time_GenSherman += Time.deltaTime;
			if(time_GenSherman > wait_GenSherman)
			{
				Instantiate(tank_US_Sherman, point_USBase.position, point_USBase.rotation);
				num_US_ShermanTank--;
				count_GenSherman++;
				
				if(count_GenSherman == 1)
				{
					unitgentype = 5;
					Instantiate(unitGenEffect, point_USBase.position, point_USBase.rotation);
				}
				
				time_GenSherman = 0.0f;
			}
			
			// Ends after 5 tanks.
			if(count_GenSherman > 4)
			{
				count_GenSherman = 0;
				signal_GenSherman = false;
			}
		}				
	}
	//Generate US Heavy Tank.
	void Generate_HeavyTank()
	{
		//Generation.
		if(signal_GenHeavyTank)
		{
			time_GenHeavyTank += Time.deltaTime;
			if(time_GenHeavyTank > wait_GenHeavyTank)
			{
				Instantiate(tank_US_HeavyTank, point_USBase.position, point_USBase.rotation);
				num_US_HeavyTank--;
				count_GenHeavyTank++;
				
				if(count_GenHeavyTank == 1)
				{
					unitgentype = 6;
					Instantiate(unitGenEffect, point_USBase.position, point_USBase.rotation);
				}
				
				time_GenHeavyTank = 0.0f;
			}
			
			// Ends after 5 tanks.
			if(count_GenHeavyTank > 4)
			{
				count_GenHeavyTank = 0;
				signal_GenHeavyTank = false;
			}
		}				
	}
	
	//Generate US Artillery.
	void Generate_Artillery()
	{
		//Generation.
		if(signal_GenArtillery)
		{
			time_GenArtillery += Time.deltaTime;
			if(time_GenArtillery > wait_GenArtillery)
			{
				// Each artillery piece spawns at a random spot 5 to 150 units behind the base
				// along its local forward axis, and artillery gets no spawn effect.
				Instantiate(artillery_US, point_USBase.TransformPoint(Vector3.forward * Random.Range(-150.0f, -5.0f)), point_USBase.rotation);
				num_US_Artillery--;
				count_GenArtillery++;

				time_GenArtillery = 0.0f;
			}
			
			// Uses >= so a batch is exactly 20 pieces spawned about 2 s apart, roughly 40 s in
			// all.
			if(count_GenArtillery >= 20)
			{
				count_GenArtillery = 0;
				signal_GenArtillery = false;
			}
		}				
	}

	//Generate US P51.
	void Generate_P51()
	{
		//Generation.
		if(signal_GenP51)
		{
			time_GenP51 += Time.deltaTime;
			if(time_GenP51 > wait_GenP51)
			{
				Instantiate(aircraft_US_P51, point_USBase.position, point_USBase.rotation);
				num_US_P51--;
				count_GenP51++;
				
				time_GenP51 = 0.0f;
			}
			
			// A count above 3 ends the batch after 4 aircraft, spawned 2.5 s apart.
			if(count_GenP51 > 3)
			{
				count_GenP51 = 0;
				signal_GenP51 = false;
			}
		}				
	}
	//Generate US AirbornePlane.
	void Generate_Airborne()
	{
		//Generation.
		if(signal_GenAirborne)
		{
			time_GenAirborne += Time.deltaTime;
			if(time_GenAirborne > wait_GenAirborne)
			{
				Instantiate(aircraft_US_AirbornePlane, point_USBase.position, point_USBase.rotation);
				num_US_AirbornePlane--;
				count_GenAirborne++;
				
				time_GenAirborne = 0.0f;
			}
			
			// Ends after 3 planes, spawned 2 s apart.
			if(count_GenAirborne >= 3)
			{
				count_GenAirborne = 0;
				signal_GenAirborne = false;
			}
		}			
	}

	//Generate US B17.
	void Generate_B17()
	{
		//Generation.
		if(signal_GenB17)
		{
			time_GenB17 += Time.deltaTime;
			if(time_GenB17 > wait_GenB17)
			{
				Instantiate(aircraft_US_B17, point_USBase.position, point_USBase.rotation);
				num_US_B17--;
				count_GenB17++;
				
				time_GenB17 = 0.0f;
			}
			
			// Ends after 2 bombers, spawned 1 s apart.
			if(count_GenB17 >= 2)
			{
				count_GenB17 = 0;
				signal_GenB17 = false;
			}
		}			
	}

	//Generate UK Spitfire.
	void Generate_Spitfire()
	{
		//Generation.
		if(signal_GenSpitfire)
		{
			time_GenSpitfire += Time.deltaTime;
			if(time_GenSpitfire > wait_GenSpitfire)
			{
				Instantiate(aircraft_UK_Spitfire, point_USBase.position, point_USBase.rotation);
				num_UK_Spitfire--;
				count_GenSpitfire++;
				
				time_GenSpitfire = 0.0f;
			}
			
			// Ends after 2 Spitfires, spawned 0.2 s apart.
			if(count_GenSpitfire >= 2)
			{
				count_GenSpitfire = 0;
				signal_GenSpitfire = false;
			}
		}			
	}

	/// <summary>
	/// These callbacks are the targets of the Invoke timers set in OnGUI; each one re-shows a
	/// single unit button.
	/// </summary>
	void RifleReady()
	{
		rifle_Ready = true;
	}
	void SubmachinegunReady()
	{
		submachinegun_Ready = true;
	}
	void MachinegunReady()
	{
		machinegun_Ready = true;
	}
	void SniperReady()
	{
		sniper_Ready = true;
	}
	
	void ShermanTankReady()
	{
		shermanTank_Ready = true;
	}
	void HeavyTankReady()
	{
		heavyTank_Ready = true;
	}
	void ArtilleryReady()
	{
		artillery_Ready = true;
	}
	void P51Ready()
	{
		p51_Ready = true;
	}
	void AirbornePlaneReady()
	{
		airbornePlane_Ready = true;
	}
	void B17Ready()
	{
		b17_Ready = true;
	}
	void SpitfireReady()
	{
		spitfire_Ready = true;
	}
	
	/// <summary>
	/// Scheduled from Start and again from each Reinforcements_ method.
	/// </summary>
	void ReinforcementsReady()
	{
		readyForReinforcement = true;
	}
	
	/// <summary>
	/// Soldier reinforcement: adds 50, 45, 40 and 35 to the four infantry stocks and sends a jeep
	/// and two trucks at once. It shows the effect with type 7 and withdraws the offer for 5 s. The
	/// R key also calls it.
	/// </summary>
	public void Reinforcements_Soldiers()
	{
		//Reinforcements.
		num_US_Rifle += 50;
		num_US_Submachinegun += 45;
		num_US_Machinegun += 40;
		num_US_Sniper += 35;
		Instantiate(vehicle_US_Jeep, point_USBase.position, point_USBase.rotation);
		Instantiate(vehicle_US_Truck, point_USBase.position, point_USBase.rotation);
		Instantiate(vehicle_US_Truck, point_USBase.position, point_USBase.rotation);
		unitgentype = 7;
		Instantiate(unitGenEffect, point_USBase.position, point_USBase.rotation);
		readyForReinforcement = false;
		Invoke("ReinforcementsReady", 5.0f);
	}
	
	/// <summary>
	/// Adds 30 Shermans, 25 heavy tanks and 30 artillery to stock and spawns four rocket tanks
	/// immediately; these spawns do not check total_US.
	/// </summary>
	public void Reinforcements_RocketTank()
	{
		//Reinforcements.
		num_US_ShermanTank += 30;
		num_US_HeavyTank += 25;
		num_US_Artillery += 30;

		Instantiate(tank_US_RocketTank, point_USBase.position, point_USBase.rotation);
		Instantiate(tank_US_RocketTank, point_USBase.position, point_USBase.rotation);
		Instantiate(tank_US_RocketTank, point_USBase.position, point_USBase.rotation);
		Instantiate(tank_US_RocketTank, point_USBase.position, point_USBase.rotation);
		unitgentype = 8;
		Instantiate(unitGenEffect, point_USBase.position, point_USBase.rotation);
		readyForReinforcement = false;
		Invoke("ReinforcementsReady", 5.0f);
	}
	
	/// <summary>
	/// Adds 30 P51s, 20 airborne planes, 16 B17s and 5 Spitfires to stock and spawns the
	/// closedAirSupport group. This kind sets no unitgentype and spawns no effect.
	/// </summary>
	public void Reinforcements_Aircraft()
	{
		//Reinforcements.
		num_US_P51 += 30;
		num_US_AirbornePlane += 20;
		num_US_B17 += 16;
		num_UK_Spitfire += 5;
		Instantiate(closedAirSupport, point_USBase.position, point_USBase.rotation);
		readyForReinforcement = false;
		Invoke("ReinforcementsReady", 5.0f);
	}

	/// <summary>
	/// Gives the same stock increases as the soldier and rocket-tank reinforcements together,
	/// without their vehicles, and spawns eight Churchill tanks with effect type 9.
	/// </summary>
	public void Reinforcements_BritishTank()
	{
		//Reinforcements.
		num_US_Rifle += 50;
		num_US_Submachinegun += 45;
		num_US_Machinegun += 40;
		num_US_Sniper += 35;
		num_US_ShermanTank += 30;
		num_US_HeavyTank += 25;
		num_US_Artillery += 30;

		Instantiate(tank_UK_ChurchillTank, point_USBase.position, point_USBase.rotation);
		Instantiate(tank_UK_ChurchillTank, point_USBase.position, point_USBase.rotation);
		Instantiate(tank_UK_ChurchillTank, point_USBase.position, point_USBase.rotation);
		Instantiate(tank_UK_ChurchillTank, point_USBase.position, point_USBase.rotation);
		Instantiate(tank_UK_ChurchillTank, point_USBase.position, point_USBase.rotation);
		Instantiate(tank_UK_ChurchillTank, point_USBase.position, point_USBase.rotation);
		Instantiate(tank_UK_ChurchillTank, point_USBase.position, point_USBase.rotation);
		Instantiate(tank_UK_ChurchillTank, point_USBase.position, point_USBase.rotation);
		unitgentype = 9;
		Instantiate(unitGenEffect, point_USBase.position, point_USBase.rotation);
		readyForReinforcement = false;
		Invoke("ReinforcementsReady", 5.0f);
	}

	//German's force commander.
	void EnemyCommander()
	{
		// Two spawners share time_Enemy. Normal missions roll for a unit group every wait_Enemy
		// seconds, and zombie missions spawn zombies. Both pause once missionFinished is set or
		// total_German reaches 30, and the timer stops growing while paused.
		if(!isZombieMission)
		{
			if(!missionFinished && total_German < limitNum_German)
			{
				time_Enemy += Time.deltaTime;
				if(time_Enemy > wait_Enemy)
				{
					// Random.Range with int arguments excludes the upper bound, so rand runs from
					// 1 to 15, each value about 7% likely.
					int rand = Random.Range(1, 16);
					
					// Each roll maps to one unit group gated by a minimum mission number. A roll
					// whose gate fails falls through to the final else; for example, mission 1
					// rolling 6 gets two riflemen and a submachinegunner.
					if(rand == 1 && thisMissionNum >= 1)
					{
						//Rifleman.
						Instantiate(soldier_German_Rifle, point_GermanBase.position, point_GermanBase.rotation);
						Instantiate(soldier_German_Rifle, point_GermanBase.position, point_GermanBase.rotation);
						Instantiate(soldier_German_Rifle, point_GermanBase.position, point_GermanBase.rotation);
					}
					else if(rand == 2 && thisMissionNum >= 1)
					{
						//Submachinegunner.
						Instantiate(soldier_German_Submachinegun, point_GermanBase.position, point_GermanBase.rotation);
						Instantiate(soldier_German_Submachinegun, point_GermanBase.position, point_GermanBase.rotation);
					}
					else if(rand == 3 && thisMissionNum >= 1)
					{
						//Machinegunner.
						Instantiate(soldier_German_Machinegun, point_GermanBase.position, point_GermanBase.rotation);
					}
					else if(rand == 4 && thisMissionNum >= 1)
					{
						//Sniper.
						Instantiate(soldier_German_Sniper, point_GermanBase.position, point_GermanBase.rotation);
					}
					else if(rand == 5 && thisMissionNum >= 2)
					{
						//Vehicle for mobile troops.
						Instantiate(vehicle_German_Halftrack, point_GermanBase.position, point_GermanBase.rotation);
					}
					else if(rand == 6 && thisMissionNum >= 3)
					{
						//Tank.
						Instantiate(tank_German_Panzer4th, point_GermanBase.position, point_GermanBase.rotation);
						// Rolling 6 from mission 3 onward sends a Panzer IV together with an
						// artillery piece.
						Instantiate(artillery_German, point_GermanBase.position, point_GermanBase.rotation);
					}
					else if(rand == 7 && thisMissionNum >= 6)
					{
						Instantiate(tank_German_Panzer5th, point_GermanBase.position, point_GermanBase.rotation);
					}
					else if(rand == 8 && thisMissionNum >= 7)
					{
						Instantiate(tank_German_Panzer6th, point_GermanBase.position, point_GermanBase.rotation);
					}
					else if(rand == 9 && thisMissionNum >= 9)
					{
						// King Tigers appear only from mission 9 onward.
						Instantiate(tank_German_KingTiger, point_GermanBase.position, point_GermanBase.rotation);
					}
					else if(rand == 10 && thisMissionNum >= 2)
					{
						//Aircraft.
						Instantiate(aircraft_German_Bf109, point_GermanBase.position, point_GermanBase.rotation);
					}
					else if(rand == 15 && thisMissionNum >= 3)
					{
						Instantiate(tank_German_JagdPanzer, point_GermanBase.position, point_GermanBase.rotation);
					}
					else if(rand == 11 && thisMissionNum >= 7)
					{
						Instantiate(aircraft_German_Fw190, point_GermanBase.position, point_GermanBase.rotation);
					}
					else if(rand == 12 && thisMissionNum >= 4)
					{
						Instantiate(aircraft_German_Ju87, point_GermanBase.position, point_GermanBase.rotation);
					}
					else if(rand == 13 && thisMissionNum >= 1)
					{
						// Roll 13 is open from mission 1 and sends artillery plus a truck.
						Instantiate(artillery_German, point_GermanBase.position, point_GermanBase.rotation);
						Instantiate(vehicle_German_Truck, point_GermanBase.position, point_GermanBase.rotation);
					}
					else if(rand == 14 && thisMissionNum >= 5)
					{
						Instantiate(aircraft_German_Heinkel111, point_GermanBase.position, point_GermanBase.rotation);
					}
					else
					{
						//Exceptional time.
						Instantiate(soldier_German_Rifle, point_GermanBase.position, point_GermanBase.rotation);
						Instantiate(soldier_German_Rifle, point_GermanBase.position, point_GermanBase.rotation);
						Instantiate(soldier_German_Submachinegun, point_GermanBase.position, point_GermanBase.rotation);
					}
					
					// The timer resets only after a wave. While the cap holds, it keeps its
					// partial progress, and the next wave comes once total_German falls below 30
					// and the remaining time has passed.
					time_Enemy = 0.0f;
				}
			}
		}
		//For zombie mission.
		else
		{
			if(!missionFinished && total_German < limitNum_German)
			{
				// Assigned on every frame of a zombie mission, so zombie missions always wait 2.5
				// s between waves.
				wait_Enemy = 2.5f;
				time_Enemy += Time.deltaTime;
				
				if(time_Enemy > wait_Enemy)
				{
					// Each wave is 1 to 4 zombies, all spawned at the same point.
					int rand_zombie = Random.Range(1, 5);
					
					for(int k=1; k<= rand_zombie; k++)
					{
						Instantiate(zombie_Rifle, point_GermanBase.position, point_GermanBase.rotation);
					}
					time_Enemy = 0.0f;
				}
			}
		}
		
		//Select tactics.
		if(total_German < 15)
			signal_EnemyTactics = 1;			//Defensive tactics		
		else if(total_German >= 15 && total_German < 30)
			signal_EnemyTactics = 0;			//Offensive tactics
		else
			signal_EnemyTactics = 2;			//Mobile tactics
	}
	
	//Control process level.
	//1.Process level 1 : German camp movement speed will be Fast.
	//2.Process level 2 : German camp movement speed will be Medium.
	//3.Process level 3: German camp movement speed will be Slow.
	//4.Process level 4: German camp movement speed will be Extra slow.
	void ProcessLevelManager()
	{
		// The four bands do not overlap, so exactly one branch runs per frame. Lerp with t =
		// Time.deltaTime × 2 moves the point a fixed share of the remaining gap each frame, about
		// 3.3% at 60 fps, so it eases toward the waypoint instead of jumping.
		if(hitCount_GermanBase >= 0 && hitCount_GermanBase < 5)
		{
			point_GermanBase.position = Vector3.Lerp(point_GermanBase.position, point_Level_1.position, Time.deltaTime * 2.0f);
			processLevel = 1;
		}
		if(hitCount_GermanBase >= 5 && hitCount_GermanBase < 10)
		{
			point_GermanBase.position = Vector3.Lerp(point_GermanBase.position, point_Level_2.position, Time.deltaTime * 2.0f);
			processLevel = 2;
		}
		if(hitCount_GermanBase >= 10 && hitCount_GermanBase < 15)
		{
			point_GermanBase.position = Vector3.Lerp(point_GermanBase.position, point_Level_3.position, Time.deltaTime * 2.0f);
			processLevel = 3;
		}
		if(hitCount_GermanBase >= 15)
		{
			point_GermanBase.position = Vector3.Lerp(point_GermanBase.position, point_Level_4.position, Time.deltaTime * 2.0f);
			processLevel = 4;
		}
		
		//FOR TEST.
		if(Input.GetKeyDown(KeyCode.P))
		{
			// Jumps straight to level 4. On the next frame the band checks set processLevel from
			// hitCount_GermanBase again, so with fewer than 15 hits the point eases back.
			processLevel = 4;
			point_GermanBase.position = point_Level_4.position;
		}
	}
	
	//Raise the count of attack for US.
	public void AddHitCounts_US()
	{
		// Every call counts; the mission is lost once the count passes 15.
		hitCount_USBase++;
	}
	
	//Raise the count of attack for German.
	public void AddHitCounts_German()
	{
		// A hit counts only when hitCount_GermanBase lies in the band of the current processLevel.
		// ProcessLevelManager derives processLevel from the same bands, so the two normally agree.
		// After the P key forces level 4 with fewer than 15 hits, hits are dropped until the next
		// frame resets the level.
		if(processLevel == 1)
		{
			if(hitCount_GermanBase >= 0 && hitCount_GermanBase < 5)
				hitCount_GermanBase++;
		}
		if(processLevel == 2)
		{
			if(hitCount_GermanBase >= 5 && hitCount_GermanBase < 10)
				hitCount_GermanBase++;
		}
		if(processLevel == 3)
		{
			if(hitCount_GermanBase >= 10 && hitCount_GermanBase < 15)
				hitCount_GermanBase++;
		}
		if(processLevel == 4)
		{
			if(hitCount_GermanBase >= 15)
				hitCount_GermanBase++;
		}
	}
	
	//Control those status.
	void MissionStatusManager()
	{
		//If mission failed. ex) ==> hitCounts of US over critical count.
		if(hitCount_USBase > criticalCount_USBase)
		{
			// Loss and win are checked in this order every frame; if both hold in one frame, the
			// win check runs last and missionStatus ends at 1. missionFinished stops the enemy
			// spawner and the HUD, but the player's running batches keep spawning.
			missionStatus = -1;
			missionFinished = true;
		}
		
		//If mission is successed. ex) ==>hitCounts of German over critical count.
		if(hitCount_GermanBase > criticalCount_GermanBase && processLevel == 4)
		{
			// processLevel here is the value ProcessLevelManager set in the previous frame,
			// because Update calls this method first.
			missionStatus = 1;
			missionFinished = true;
		}
		
		//FOR TEST.
		if(Input.GetKeyDown(KeyCode.F1))
		{
			// F1 and F2 force an immediate win or loss.
			missionStatus = 1;
			missionFinished = true;
		}
		if(Input.GetKeyDown(KeyCode.F2))
		{
			missionStatus = -1;
			missionFinished = true;
		}
	}
	
	//Move to left position.
	void MoveToLeft()
	{
		//If you want to stop the move, distance should be 84.0f.
		if(Vector3.Distance(pos_View.position, point_USBase.position) >= 84.0f)
		{
			// Moves only while the view is at least 84 units from the US base. Each call lerps
			// toward a point 150 units to the left in the view's own space with t = Time.deltaTime
			// × 1.2, so panning halts once the view comes closer than 84 units.
			pos_View.position = Vector3.Lerp(pos_View.position, pos_View.TransformPoint(Vector3.right * -150.0f), Time.deltaTime * 1.2f);
		}
	}
	
	//Move to right position.
	void MoveToRight()
	{
		//If you want to stop the move, distance should be 84.0f.
		if(Vector3.Distance(pos_View.position, point_GermanBase.position) >= 84.0f)
		{
			// Same rule toward the German base. point_GermanBase moves with processLevel, so how
			// far right the view can pan shifts as the enemy base drifts.
			pos_View.position = Vector3.Lerp(pos_View.position, pos_View.TransformPoint(Vector3.right * 150.0f), Time.deltaTime * 1.2f);
		}
	}
	
	//Control US unit.
	void UnitController()
	{
		//Casting for unit.
		//If you choose unit. it will be work by your command.
		if(Input.GetMouseButtonDown(0))
		{
			// The mouse position becomes a ray from the main camera, which must be tagged
			// MainCamera for Camera.main to find it.
			Vector3 rayPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f);
			Ray ray = Camera.main.ScreenPointToRay(rayPos);
			
			RaycastHit hit;
			
			// Only the first collider hit within 50000 units counts, so a unit behind another
			// collider cannot be picked.
			if(Physics.Raycast(ray, out hit, 50000.0f))
			{
				//PLAYER'S UNIT.
				if(hit.collider.CompareTag("OurForces"))
				{
					//casting of soldier
					if(hit.collider.gameObject.GetComponent<UnitInformation_GI>().isSoldier)
					{
						// Objects tagged OurForces must carry UnitInformation_GI; soldiers also
						// need Ctrl_Soldier_GI and tanks Ctrl_Tank_GI. The two checks are
						// independent, so an object flagged as both gets both calls.
						hit.collider.gameObject.GetComponent<Ctrl_Soldier_GI>().Do_SoloMission();
					}
					//casting of tank
					if(hit.collider.gameObject.GetComponent<UnitInformation_GI>().isTank)
					{
						hit.collider.gameObject.GetComponent<Ctrl_Tank_GI>().Do_SoloMission();
					}
				}
			}
		}		
	}
	
	//Change to selection image.
	void ImageConverter_GUI()
	{
		//Attack mode is selected.
		if(signal_Tactics == 0)
		{
			// A signal_Tactics value outside 0 to 2 leaves the textures from the last valid value
			// in place.
			image_Attack_Selected = image_Attack;
			image_Defense_Selected = image_Defense_S;
			image_Mobile_Selected = image_Mobile_S;
		}
		
		//Defense mode is selected.
		if(signal_Tactics == 1)
		{
			image_Attack_Selected = image_Attack_S;
			image_Defense_Selected = image_Defense;
			image_Mobile_Selected = image_Mobile_S;
		}
		
		//Mobile mode is selected.
		if(signal_Tactics == 2)
		{
			image_Attack_Selected = image_Attack_S;
			image_Defense_Selected = image_Defense_S;
			image_Mobile_Selected = image_Mobile;
		}
	}
	
	//Execute control manager.
	void Update () 
	{
		//Control all systems.
		OurForcesCommander();
		// Enemy waves run after the player's batches, then the status check, which reads the
		// processLevel set by the previous frame's ProcessLevelManager, then the base drift and
		// click handling.
		EnemyCommander();
		MissionStatusManager();
		ProcessLevelManager();
		UnitController();

		//FOR DEVELOP.
		if(Input.GetKeyDown(KeyCode.R))
		{
			// R, T and C grant the soldier, rocket-tank and aircraft reinforcements without an ad;
			// S spawns a single Spitfire without touching its stock.
			Reinforcements_Soldiers();
		}
		//FOR DEVELOP.
		if(Input.GetKeyDown(KeyCode.T))
		{
			Reinforcements_RocketTank();
		}
		//FOR DEVELOP.
		if(Input.GetKeyDown(KeyCode.C))
		{
			Reinforcements_Aircraft();
		}
		//FOR DEVELOP.
		if(Input.GetKeyDown(KeyCode.S))
		{
			Instantiate(aircraft_UK_Spitfire, point_USBase.position, point_USBase.rotation);
		}
	}
}
