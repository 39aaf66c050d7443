/*
 * Shows a deployed unit's icon gliding from its button slot near the bottom of the screen toward
 * the top centre. Start reads the unit type from MissionPlayManager_GI, precomputes a start and
 * end point for every type, and schedules its own destruction after 5 s. Each OnGUI call draws
 * only the icon matching the type and moves it a fraction closer.
 */
using UnityEngine;

public class UnitGenEffect_MCR : MonoBehaviour {


	int unitGenerated;
	
	public Texture image_Player_Rifle;
	public Texture image_Player_Submachinegun;
	public Texture image_Player_Machinegun;
	public Texture image_Player_Sniper;
	public Texture image_Player_Sherman;
	public Texture image_Player_HeavyTank;
	public Texture image_Player_Jeep;
	public Texture image_Player_RocketTank;
	public Texture image_Player_BritishTank;

	float posRifle_x;
	float posRifle_y;
	float desRifle_x;
	float desRifle_y;
	
	float posSubmachinegun_x;
	float posSubmachinegun_y;
	float desSubmachinegun_x;
	float desSubmachinegun_y;
	
	float posMachinegun_x;
	float posMachinegun_y;
	float desMachinegun_x;
	float desMachinegun_y;
	
	float posSniper_x;
	float posSniper_y;
	float desSniper_x;
	float desSniper_y;
	
	float posSherman_x;
	float posSherman_y;
	float desSherman_x;
	float desSherman_y;
	
	float posHeavyTank_x;
	float posHeavyTank_y;
	float desHeavyTank_x;
	float desHeavyTank_y;
	
	float posJeep_x;
	float posJeep_y;
	float desJeep_x;
	float desJeep_y;

	float posRocketTank_x;
	float posRocketTank_y;
	float desRocketTank_x;
	float desRocketTank_y;

	float posBritishTank_x;
	float posBritishTank_y;
	float desBritishTank_x;
	float desBritishTank_y;


	//info Image
	float infoSize = Screen.width * 2 / 5;
	/// <summary>
	/// Read when the component is created, so icon size follows the screen width at that moment.
	/// For example, 1920 px wide gives 96 px icons.
	/// </summary>
	float unitButtonSize = Screen.width / 20;
	/// <summary>
	/// Each OnGUI call closes Time.deltaTime × 1.5 of the remaining gap. At 0.016 s that is 2.4%.
	/// OnGUI can run several times per frame (layout and repaint events), so the glide is faster
	/// than one step per frame.
	/// </summary>
	float moveScale = 1.5f;
	/// <summary>
	/// infoSize is stepped down by 25 per OnGUI call until it is no longer above this half-size
	/// floor.
	/// </summary>
	float initInfoSize;

	MissionPlayManager_GI missionPlay;
	MissionClientManager_GI missionClient;

	GUIStyle styleInfo;

	void Start () {

		// Both objects must exist under exactly these names when Start runs, or the chained
		// GetComponent throws.
		missionPlay = GameObject.Find("MissionPlayManager_GI").GetComponent<MissionPlayManager_GI>();
		missionClient = GameObject.Find("MissionClientManager_GI").GetComponent<MissionClientManager_GI>();

		unitGenerated = missionPlay.unitgentype;
		
		// A type of 0 is shown as the rifle icon.
		if(unitGenerated == 0){unitGenerated = 1;}

		Init_GUI();
		// Ends the effect after 5 s whether or not the icon has arrived.
		Destroy(gameObject , 5);
	}

	void Init_GUI(){

		styleInfo = new GUIStyle();
		styleInfo.richText = true;
		styleInfo.fontSize = Screen.height / 25;
		styleInfo.normal.textColor = Color.white;
		styleInfo.fontStyle = FontStyle.Bold;

		initInfoSize = infoSize * 0.5f;

		//implement_image_position
		posRifle_x = Screen.width * 1f / 15 - unitButtonSize * 0.5f;
		// The start x is the button column (k/15 of width) minus half an icon, which centres the
		// icon on the button. For a 1920×1080 screen the rifle starts at x = 128 − 48 = 80, y =
		// 900.
		posRifle_y = Screen.height * 12.5f / 15;
		//destination_image_position
		desRifle_x = Screen.width * 0.425f;
		// All types share one destination. On 1920×1080 that is (816, 72).
		desRifle_y = Screen.height * 1f / 15;
		
		//implement_image_position
		posSubmachinegun_x = Screen.width * 2f / 15 - unitButtonSize * 0.5f;
		posSubmachinegun_y = Screen.height * 12.5f / 15;
		//destination_image_position
		desSubmachinegun_x = Screen.width * 0.425f;
		desSubmachinegun_y = Screen.height * 1f / 15;
		
		//implement_image_position
		posMachinegun_x = Screen.width * 3f / 15 - unitButtonSize * 0.5f;
		posMachinegun_y = Screen.height * 12.5f / 15;
		//destination_image_position
		desMachinegun_x = Screen.width * 0.425f;
		desMachinegun_y = Screen.height * 1f / 15;
		
		//implement_image_position
		posSniper_x = Screen.width * 4f / 15 - unitButtonSize * 0.5f;
		posSniper_y = Screen.height * 12.5f / 15;
		//destination_image_position
		desSniper_x = Screen.width * 0.425f;
		desSniper_y = Screen.height * 1f / 15;
		
		//implement_image_position
		posSherman_x = Screen.width * 6f / 15 - unitButtonSize * 0.5f;
		posSherman_y = Screen.height * 12.5f / 15;
		//destination_image_position
		desSherman_x = Screen.width * 0.425f;
		desSherman_y = Screen.height * 1f / 15;
		
		//implement_image_position
		posHeavyTank_x = Screen.width * 7f / 15 - unitButtonSize * 0.5f;
		posHeavyTank_y = Screen.height * 12.5f / 15;
		//destination_image_position
		desHeavyTank_x = Screen.width * 0.425f;
		desHeavyTank_y = Screen.height * 1f / 15;
		
		//implement_image_position
		posJeep_x = Screen.width * 10.5f / 15 - unitButtonSize * 0.5f;
		posJeep_y = Screen.height * 12.5f / 15;
		//destination_image_position
		desJeep_x = Screen.width * 0.425f;
		desJeep_y = Screen.height * 1f / 15;

		//implement_image_position
		posRocketTank_x = Screen.width * 11.5f / 15 - unitButtonSize * 0.5f;
		posRocketTank_y = Screen.height * 12.5f / 15;
		//destination_image_position
		desRocketTank_x = Screen.width * 0.425f;
		desRocketTank_y = Screen.height * 1f / 15;

		//implement_image_position
		posBritishTank_x = Screen.width * 13.5f / 15 - unitButtonSize * 0.5f;
		posBritishTank_y = Screen.height * 12.5f / 15;
		//destination_image_position
		desBritishTank_x = Screen.width * 0.425f;
		desBritishTank_y = Screen.height * 1f / 15;
	}

	void OnGUI(){

		// Drawing and movement are both skipped while the mission is finished or the menu is open,
		// so the icon freezes in place rather than resetting.
		if(!missionPlay.missionFinished && !missionClient.menuOn){
			
			// The step of 25 can overshoot the floor by up to 24, because it only checks before
			// subtracting.
			if(initInfoSize < infoSize){
				
				infoSize -= 25;
			}

			if(unitGenerated == 1){

				GUI.Label(new Rect(posRifle_x , posRifle_y , unitButtonSize , unitButtonSize), image_Player_Rifle); 
				// Lerp toward a fixed target is an exponential approach, so the icon slows near
				// the destination and never lands exactly on it before the 5 s destroy.
				posRifle_x = Mathf.Lerp(posRifle_x,desRifle_x,Time.deltaTime * moveScale);
				posRifle_y = Mathf.Lerp(posRifle_y,desRifle_y,Time.deltaTime * moveScale);
			}

			if(unitGenerated == 2){

				GUI.Label(new Rect(posSubmachinegun_x , posSubmachinegun_y , unitButtonSize , unitButtonSize), image_Player_Submachinegun); 
				posSubmachinegun_x = Mathf.Lerp(posSubmachinegun_x,desSubmachinegun_x,Time.deltaTime * moveScale);
				posSubmachinegun_y = Mathf.Lerp(posSubmachinegun_y,desSubmachinegun_y,Time.deltaTime * moveScale);
			}

			if(unitGenerated == 3){

				GUI.Label(new Rect(posMachinegun_x , posMachinegun_y , unitButtonSize , unitButtonSize), image_Player_Machinegun); 
				posMachinegun_x = Mathf.Lerp(posMachinegun_x,desMachinegun_x,Time.deltaTime * moveScale);
				posMachinegun_y = Mathf.Lerp(posMachinegun_y,desMachinegun_y,Time.deltaTime * moveScale);
			}

			if(unitGenerated == 4){

				GUI.Label(new Rect(posSniper_x , posSniper_y , unitButtonSize , unitButtonSize), image_Player_Sniper); 
				posSniper_x = Mathf.Lerp(posSniper_x,desSniper_x,Time.deltaTime * moveScale);
				posSniper_y = Mathf.Lerp(posSniper_y,desSniper_y,Time.deltaTime * moveScale);
			}

			if(unitGenerated == 5){

				GUI.Label(new Rect(posSherman_x , posSherman_y , unitButtonSize , unitButtonSize), image_Player_Sherman); 
				posSherman_x = Mathf.Lerp(posSherman_x,desSherman_x,Time.deltaTime * moveScale);
				posSherman_y = Mathf.Lerp(posSherman_y,desSherman_y,Time.deltaTime * moveScale);
			}

			if(unitGenerated == 6){

				GUI.Label(new Rect(posHeavyTank_x , posHeavyTank_y , unitButtonSize , unitButtonSize), image_Player_HeavyTank); 
				posHeavyTank_x = Mathf.Lerp(posHeavyTank_x,desHeavyTank_x,Time.deltaTime * moveScale);
				posHeavyTank_y = Mathf.Lerp(posHeavyTank_y,desHeavyTank_y,Time.deltaTime * moveScale);
			}

			if(unitGenerated == 7){

				GUI.Label(new Rect(posJeep_x , posJeep_y , unitButtonSize , unitButtonSize), image_Player_Jeep); 
				posJeep_x = Mathf.Lerp(posJeep_x,desJeep_x,Time.deltaTime * moveScale);
				posJeep_y = Mathf.Lerp(posJeep_y,desJeep_y,Time.deltaTime * moveScale);
			}

			if(unitGenerated == 8){

				GUI.Label(new Rect(posRocketTank_x , posRocketTank_y , unitButtonSize , unitButtonSize), image_Player_RocketTank); 
				posRocketTank_x = Mathf.Lerp(posRocketTank_x,desRocketTank_x,Time.deltaTime * moveScale);
				posRocketTank_y = Mathf.Lerp(posRocketTank_y,desRocketTank_y,Time.deltaTime * moveScale);
			}

			if(unitGenerated == 9){

				GUI.Label(new Rect(posBritishTank_x , posBritishTank_y , unitButtonSize , unitButtonSize), image_Player_BritishTank); 
				posBritishTank_x = Mathf.Lerp(posBritishTank_x,desBritishTank_x,Time.deltaTime * moveScale);
				posBritishTank_y = Mathf.Lerp(posBritishTank_y,desBritishTank_y,Time.deltaTime * moveScale);
			}



		}
	}
}
