/*
 * Keeps roster, formation, targeting and command state for two opposing air forces and a pool of
 * land units in parallel 101-entry arrays indexed by slot number. A unit claims a slot through an
 * UnregisteredNumber method. Init_FormationNumAndOrder and Init_FormationLeader then derive its
 * formation block and leadership from that number. Next and Previous methods cycle the selection,
 * and the FindMy methods pair units with targets by writing slot IDs into both sides' arrays. Each
 * frame Update forwards raised COT_Order flags to the WingCommandOrder methods, then
 * TurnOffUpdateSignals lowers each _update signal after about half a second.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;


/// <summary>
/// Relies on Unity calling Awake once and Update every frame. All cross-unit state sits in public
/// fields, so callers read and write the same arrays this class scans.
/// </summary>
public class Ctrl_WingCommander_FA : MonoBehaviour {

    public int type_Commander;
    public int view_Group;
	
    public GameObject flightPath; //sampleTest
    public int formationTypeByWingCommand; //sampleTest
    public int signal_SelectFlightPath; //sampleTest
    
    ////////////////Info of All Units/////////////////
    public int initNum_OurForces;
    public int initNum_Enemy;

    public int initNum_LandUnit_OurForces;
    public int initNum_LandUnit_Enemy;

    /// <summary>
    /// Of the code here, only WingCommander_Enemy and MissionManager read these totals, and nothing
    /// here changes them. Both must be above zero before the enemy dogfight range check runs.
    /// </summary>
    public int totalNum_OurForces;
    public int totalNum_Enemy;
    
    public int totalNum_LandUnit_OurForces;
    public int totalNum_LandUnit_Enemy;

    /// <summary>
    /// Each array has 101 entries indexed by slot. Slot 0 is never handed out: the allocators start
    /// at 1 and return 0 to mean no free slot, and every scan here starts at index 1. A value of 1
    /// in unitOn marks a claimed slot.
    /// </summary>
    public int[] unitOn_OurForces = new int[101];
    /// <summary>
    /// Status 1 and -1 count as active for leadership, leader lookup and target search. Status -2
    /// and -3 strip leadership in Init_FormationLeader. Only a unit at exactly 1 may pick a first
    /// target.
    /// </summary>
    public int[] status_OurForces = new int[101];
    public int[] type_OurForces = new int[101];
    public int[] group_OurForces = new int[101];
    public int[] isLeader_OurForces = new int[101];
    /// <summary>
    /// formationNum stores the first slot of the unit's formation block, so every member of one
    /// block shares it. formationOrder is the offset from that first slot, so it is 0 for the
    /// block's first slot.
    /// </summary>
    public int[] formationNum_OurForces = new int[101];
    public int[] formationOrder_OurForces = new int[101];
    /// <summary>
    /// flightOrder is set to 0 when a target search finds nothing. The engaging-distance checks
    /// skip leaders whose value is 3 in the dogfight check or 2 in the bombing check.
    /// </summary>
    public int[] flightOrder_OurForces = new int[101];
    /// <summary>
    /// Leader and target lookups return entries straight from these transform arrays, and the
    /// distance checks read .position from them, so each slot examined there needs a transform
    /// assigned.
    /// </summary>
    public Transform[] transform_OurForces = new Transform[101]; 
    public Vector3[] transform_FormationFlightPath_OurForces = new Vector3[101]; 

	/// <summary>
	/// Written by the Next and Previous methods. TurnOffUpdateSignals sets the formation and
	/// individual selections back to 0 when their signals expire.
	/// </summary>
	public int selectedViewNum_OurForces; 
    public int selectedFormationNum_OurForces;
    public int selectedIndividualNum_OurForces;

    public int selectedViewNum_Enemy;
    public int selectedFormationNum_Enemy;
    public int selectedIndividualNum_Enemy;

    public int selectedViewNum_LandUnit;

    public int selectedTypeAicraft_OurForces;
    public int selectedTypeLandUnit_OurForces;

    public int selectedOppositeTypeAicraft_OurForces;
    public int selectedOppositeTypeLandUnit_OurForces;

    public int selectedTypeAicraft_Enemy;
    public int selectedTypeLandUnit_Enemy;

    public int selectedOppositeTypeAicraft_Enemy;
    public int selectedOppositeTypeLandUnit_Enemy;

    public int selectedGroupAicraft_OurForces;
    public int selectedGroupLandUnit_OurForces;

    public int selectedOppositeGroupAicraft_OurForces;
    public int selectedOppositeGroupLandUnit_OurForces;

    public int selectedGroupAicraft_Enemy;
    public int selectedGroupLandUnit_Enemy;

    public int selectedOppositeGroupAicraft_Enemy;
    public int selectedOppositeGroupLandUnit_Enemy;

    public int[] haveFormationFlightPath_OurForces = new int[101];

    /// <summary>
    /// myAirTargetID holds the slot of the opposing aircraft, and haveAirTarget is 1 while a target
    /// is held. FindMyAirTarget writes both directions of a pair, while FindMyNewAirTarget updates
    /// only the searching side.
    /// </summary>
    public int[] myAirTargetID_OurForces = new int[101];
    public int[] haveAirTarget_OurForces = new int[101];

    /// <summary>
    /// myLandTargetID holds a land unit slot, and haveLandTarget is 1 while one is held.
    /// </summary>
    public int[] myLandTargetID_OurForces = new int[101];
    public int[] haveLandTarget_OurForces = new int[101];


    public int[] unitOn_Enemy = new int[101];
    public int[] status_Enemy = new int[101];
    public int[] type_Enemy = new int[101];
    public int[] group_Enemy = new int[101];
    public int[] isLeader_Enemy = new int[101];
    public int[] formationNum_Enemy = new int[101];
    public int[] formationOrder_Enemy = new int[101];
    public int[] flightOrder_Enemy = new int[101];
	public Transform[] transform_Enemy = new Transform[101];
    public Vector3[] transform_FormationFlightPath_Enemy = new Vector3[101]; 
    public int[] haveFormationFlightPath_Enemy = new int[101]; 

    public int[] myAirTargetID_Enemy = new int[101];
    public int[] haveAirTarget_Enemy = new int[101];

    public int[] myLandTargetID_Enemy = new int[101];
    public int[] haveLandTarget_Enemy = new int[101];

    public int[] unitOn_LandUnit = new int[101];
    public int[] status_LandUnit = new int[101];
    public int[] type_LandUnit = new int[101];
    public int[] group_LandUnit = new int[101];
	/// <summary>
	/// affiliatedGroup decides which air side may target a land unit, in both target search and
	/// bombing range checks: our forces look for 2 and the enemy looks for 1.
	/// </summary>
	public int[] affiliatedGroup_LandUnit = new int[101];
	public Transform[] transform_LandUnit = new Transform[101]; 

    public int[] myAirTargetID_LandUnit = new int[101];
    /// <summary>
    /// haveAirTarget_LandUnit also serves as the claim marker that air units set when they first
    /// take a land unit as target. FindMyAirTarget_LandUnit checks and sets it for land-to-land
    /// pairing.
    /// </summary>
    public int[] haveAirTarget_LandUnit = new int[101];

    public int[] myLandTargetID_LandUnit = new int[101];
    public int[] haveLandTargetID_LandUnit = new int[101];

    ////////////////Init Unit /////////////////
    int sizeOfFormation_OurForces = 4;
    /// <summary>
    /// Block sizes per aircraft type are 4 for type 0, 8 for types 1 and 2, and 5 for type 3. The
    /// type ranges start at slots 1, 26, 51 and 76, and the formation math adds those offsets to
    /// blocks of these sizes.
    /// </summary>
    int sizeOfFormation_Enemy = 4;

    int sizeOfFormationBomber_OurForces = 8;
    int sizeOfFormationBomber_Enemy = 8;

    int sizeOfFormationJet_OurForces = 8;
    int sizeOfFormationJet_Enemy = 8;

    int sizeOfFormationHel_OurForces = 5;
    int sizeOfFormationHel_Enemy = 5;

    ///////////////// Order of WingCommander /////////////////
    public int selectedMission;

    /// <summary>
    /// Each _update signal goes to 1 whenever a WingCommandOrder method writes the matching order
    /// value. TurnOffUpdateSignals returns it to 0 after its wait time.
    /// </summary>
    public int _updateAllWingCommandOrder_OurForces;
    public int _updateFormationWingCommandOrder_OurForces;
    public int _updateIndividualWingCommandOrder_OurForces;
    
    public int _updateAllWingCommandOrder_Enemy;
    public int _updateFormationWingCommandOrder_Enemy;
    public int _updateIndividualWingCommandOrder_Enemy;

    /// <summary>
    /// COT_Order flags are one-shot requests: the WingCommander methods forward each raised flag
    /// once and clear it in the same frame.
    /// </summary>
    public bool COT_Order_AllTakingOff_OurForces;
    public bool COT_Order_FormationTakingOff_OurForces;
    public bool COT_Order_IndividualTakingOff_OurForces;

    public bool COT_Order_AllTakingOff_Enemy;
    public bool COT_Order_FormationTakingOff_Enemy;
    public bool COT_Order_IndividualTakingOff_Enemy;

    public bool COT_Order_AllLanding_OurForces;
    public bool COT_Order_FormationLanding_OurForces;
    public bool COT_Order_IndividualLanding_OurForces;

    public bool COT_Order_AllLanding_Enemy;
    public bool COT_Order_FormationLanding_Enemy;
    public bool COT_Order_IndividualLanding_Enemy;

    public bool COT_Order_AllDogfight_OurForces;
    public bool COT_Order_FormationDogfight_OurForces;
    public bool COT_Order_IndividualDogfight_OurForces;

    public bool COT_Order_AllDogfight_Enemy;
    public bool COT_Order_FormationDogfight_Enemy;
    public bool COT_Order_IndividualDogfight_Enemy;

    public bool COT_Order_AllBombing_OurForces;
    public bool COT_Order_FormationBombing_OurForces;
    public bool COT_Order_IndividualBombing_OurForces;

    public bool COT_Order_AllBombing_Enemy;
    public bool COT_Order_FormationBombing_Enemy;
    public bool COT_Order_IndividualBombing_Enemy;

    public bool COT_Order_AllFormationFlight_OurForces;
    public bool COT_Order_FormationFormationFlight_OurForces;
    public bool COT_Order_IndividualFormationFlight_OurForces;

    public bool COT_Order_AllFormationFlight_Enemy;
    public bool COT_Order_FormationFormationFlight_Enemy;
    public bool COT_Order_IndividualFormationFlight_Enemy;

    public bool COT_Order_AllReturn_OurForces;
    public bool COT_Order_FormationReturn_OurForces;
    public bool COT_Order_IndividualReturn_OurForces;

    public bool COT_Order_AllReturn_Enemy;
    public bool COT_Order_FormationReturn_Enemy;
    public bool COT_Order_IndividualReturn_Enemy;

    /// <summary>
    /// Order codes written by the WingCommandOrder methods: 1 taking off, -1 landing, 2 dogfight, 0
    /// return, 3 bombing, 4 formation flight. The all, formation and individual values are
    /// separate, so writing one scope leaves the other two untouched.
    /// </summary>
    public int allOrderByWingCommander_OurForces;
    public int formationOrderByWingCommander_OurForces;
    public int individualOrderByWingCommander_OurForces;

    public int allOrderByWingCommander_Enemy;
    public int formationOrderByWingCommander_Enemy;
    public int individualOrderByWingCommander_Enemy;

    ///////////////// Basic action decline /////////////////
    float distance_AvailableEnganging_Dogfight = 8500;
    /// <summary>
    /// Range in world units, compared against Vector3.Distance between positions; it is 8500 for
    /// both the dogfight and the bombing check.
    /// </summary>
    float distance_AvailableEnganging_Bombing = 8500;

    /////////////////// Time.var ////////////////
    float timeAO;
    /// <summary>
    /// Accumulates Time.deltaTime only while the matching _update signal is 1, and resets to 0 when
    /// that signal drops.
    /// </summary>
    float timeAE;
    float timeFO;
    float timeFE;
    float timeIO;
    float timeIE;

    /// <summary>
    /// Seconds a signal stays raised. The test is strictly greater than, so a signal lasts just
    /// past 0.5 s.
    /// </summary>
    float waitAO = 0.5f;
    float waitAE = 0.5f;

    float waitFO = 0.5f;
    float waitFE = 0.5f;

    float waitIO = 0.5f;
    float waitIE = 0.5f;

    /// <summary>
    /// Selects the first claimed slot after selectedViewNum_OurForces, which means starting at slot
    /// 1 when the field is 0. If no slot is claimed yet, the selection stays as it was.
    /// </summary>
    private void Awake() {
        NextUnit_OurForces(selectedViewNum_OurForces, 0);
		
        view_Group = 1; //sampleTest

    }
	
	/// <summary>
	/// Claims the first free slot in the range reserved for the given aircraft type, marks it taken
	/// and returns its number. It returns 0 when the range is full or the type is not 0 to 3.
	/// Example: with slots 26 to 28 taken, type 1 yields 29.
	/// </summary>
	public int UnregisteredNumber_OurForces(int type_Aircraft){
		int m = 0;

        if (type_Aircraft == 0) {
            for (int j=1; j<=25; j++) {
                if (unitOn_OurForces[j] == 0){
                    unitOn_OurForces[j] = 1;
                    m = j;
                    break;
                }
            }
        }

        if (type_Aircraft == 1) {
            for (int j=26; j<=50; j++) {
                if (unitOn_OurForces[j] == 0){
                    unitOn_OurForces[j] = 1;
                    m = j;
                    break;
                }
            }
        }
        
        if (type_Aircraft == 2) {
            for (int j=51; j<=75; j++) {
                if (unitOn_OurForces[j] == 0){
                    unitOn_OurForces[j] = 1;
                    m = j;
                    break;
                }
            }
        }

        if (type_Aircraft == 3) {
            // The helicopter range stops at 99, so this method never hands out slot 100.
            for (int j=76; j<=99; j++) {
                if (unitOn_OurForces[j] == 0){
                    unitOn_OurForces[j] = 1;
                    m = j;
                    break;
                }
            }
        }

        return m;
    }
	////////////////////////////////
	public void Init_FormationNumAndOrder_OurForces(int viewNum, int type_Aircraft){
		// Type 0 blocks are 4 wide starting at slot 1: block i spans 4i-3 to 4i, and its first
		// slot becomes formationNum. Example: viewNum 7 matches i = 2 because 5 <= 7 < 9, so
		// formationNum is 5 and formationOrder becomes 2. The loop runs i up to 24, since 101/4 =
		// 25 is exclusive.
		if (type_Aircraft == 0) {
			for (int i=1; i<unitOn_OurForces.Length/sizeOfFormation_OurForces; i++){
				if (viewNum >= sizeOfFormation_OurForces*i-(sizeOfFormation_OurForces-1) && viewNum < sizeOfFormation_OurForces*(i+1)-(sizeOfFormation_OurForces-1)){
					formationNum_OurForces[viewNum] = sizeOfFormation_OurForces*i-(sizeOfFormation_OurForces-1);
				}
			}
		}

		if (type_Aircraft == 1) {
			for (int i=1; i<unitOn_OurForces.Length/sizeOfFormationBomber_OurForces; i++){
				// Bomber blocks are 8 wide and shifted by 25, so block i spans 8i+18 to 8i+25.
				// Example: viewNum 35 falls in i = 2 (34 to 41), giving formationNum 34 and order
				// 1.
				if (viewNum >= sizeOfFormationBomber_OurForces*i-(sizeOfFormationBomber_OurForces-1)+25 && viewNum < sizeOfFormationBomber_OurForces*(i+1)-(sizeOfFormationBomber_OurForces-1)+25){
					formationNum_OurForces[viewNum] = sizeOfFormationBomber_OurForces*i-(sizeOfFormationBomber_OurForces-1)+25;
				}
			}
		}

		if (type_Aircraft == 2) {
			for (int i=1; i<unitOn_OurForces.Length/sizeOfFormationJet_OurForces; i++){
				// Jet block i spans 8i+43 to 8i+50, so slots 51 to 58 form the first block.
				// Example: viewNum 60 gives formationNum 59 and order 1.
				if (viewNum >= sizeOfFormationJet_OurForces*i-(sizeOfFormationJet_OurForces-1)+50 && viewNum < sizeOfFormationJet_OurForces*(i+1)-(sizeOfFormationJet_OurForces-1)+50){
					formationNum_OurForces[viewNum] = sizeOfFormationJet_OurForces*i-(sizeOfFormationJet_OurForces-1)+50;
				}
			}
		}

		if (type_Aircraft == 3) {
			for (int i=1; i<unitOn_OurForces.Length/sizeOfFormationHel_OurForces; i++){
				// Helicopter blocks are 5 wide and shifted by 75, so block i spans 5i+71 to 5i+75.
				// Example: viewNum 83 matches i = 2 (81 to 85), giving formationNum 81 and order
				// 2.
				if (viewNum >= sizeOfFormationHel_OurForces*i-(sizeOfFormationHel_OurForces-1)+75 && viewNum < sizeOfFormationHel_OurForces*(i+1)-(sizeOfFormationHel_OurForces-1)+75){
					formationNum_OurForces[viewNum] = sizeOfFormationHel_OurForces*i-(sizeOfFormationHel_OurForces-1)+75;
				}
			}
		}

		// If no block matched, formationNum keeps whatever it held, which is 0 for a fresh slot,
		// and the order is simply viewNum minus that value.
		formationOrder_OurForces[viewNum]=viewNum-formationNum_OurForces[viewNum];
	}
	
	/// <summary>
	/// Judges leadership only for a slot that is the first slot of its block under the
	/// Init_FormationNumAndOrder formulas; other slots are left untouched. Status 1 or -1 makes it
	/// leader, -2 or -3 clears the flag, and any other status leaves the flag as it was. Example:
	/// for type 0, viewNum 9 equals 4*3-3 and is judged, while viewNum 10 is skipped.
	/// </summary>
	public void Init_FormationLeader_OurForces(int viewNum, int type_Aircraft){
		if (type_Aircraft == 0) {
			for (int i=1; i<unitOn_OurForces.Length; i++){
				if (sizeOfFormation_OurForces*i-(sizeOfFormation_OurForces-1) == viewNum){
					if (status_OurForces[viewNum] == 1 || status_OurForces[viewNum] == -1) {
						isLeader_OurForces[viewNum] = 1;
					}

					if (status_OurForces[viewNum] == -2 || status_OurForces[viewNum] == -3) {
						isLeader_OurForces[viewNum] = 0;
					}
				}
			}
		}

		if (type_Aircraft == 1) {
			for (int i=1; i<unitOn_OurForces.Length; i++){
				if (sizeOfFormationBomber_OurForces*i-(sizeOfFormationBomber_OurForces-1)+25 == viewNum){
					if (status_OurForces[viewNum] == 1 || status_OurForces[viewNum] == -1) {
						isLeader_OurForces[viewNum] = 1;
					}

					if (status_OurForces[viewNum] == -2 || status_OurForces[viewNum] == -3) {
						isLeader_OurForces[viewNum] = 0;
					}
				}
			}
		}

		if (type_Aircraft == 2) {
			for (int i=1; i<unitOn_OurForces.Length; i++){
				if (sizeOfFormationJet_OurForces*i-(sizeOfFormationJet_OurForces-1)+50 == viewNum){
					if (status_OurForces[viewNum] == 1 || status_OurForces[viewNum] == -1) {
						isLeader_OurForces[viewNum] = 1;
					}

					if (status_OurForces[viewNum] == -2 || status_OurForces[viewNum] == -3) {
						isLeader_OurForces[viewNum] = 0;
					}
				}
			}
		}

		if (type_Aircraft == 3) {
			for (int i=1; i<unitOn_OurForces.Length; i++){
				if (sizeOfFormationHel_OurForces*i-(sizeOfFormationHel_OurForces-1)+75 == viewNum){
					if (status_OurForces[viewNum] == 1 || status_OurForces[viewNum] == -1) {
						isLeader_OurForces[viewNum] = 1;
					}

					if (status_OurForces[viewNum] == -2 || status_OurForces[viewNum] == -3) {
						isLeader_OurForces[viewNum] = 0;
					}
				}
			}
		}
	}

    /// <summary>
    /// Promotes the first later member of the same block that is not a leader and has status 1 or
    /// -1, then stops. Slots before viewNum are never considered, and viewNum's own flag is not
    /// changed here. If no member qualifies, nothing changes.
    /// </summary>
    public void Init_NewFormationLeader_OurForces(int viewNum, int type_Aircraft)
    {
        if (type_Aircraft == 0)
        {
            // The bound is the block's first slot plus its size. Example: for type 0 block 5 with
            // viewNum 5, slots 6, 7 and 8 are checked in order.
            for (int i = viewNum + 1; i < formationNum_OurForces[viewNum] + sizeOfFormation_OurForces; i++)
            {
                if (isLeader_OurForces[i] == 0)
                {
                    if (status_OurForces[i] == 1 || status_OurForces[i] == -1)
                    {
                        if (formationNum_OurForces[i] == formationNum_OurForces[viewNum])
                        {
                            isLeader_OurForces[i] = 1;
                            break;
                        }
                    }
                }
            }
        }

        if (type_Aircraft == 1)
        {
            for (int i = viewNum + 1; i < formationNum_OurForces[viewNum] + sizeOfFormationBomber_OurForces; i++)
            {
                if (isLeader_OurForces[i] == 0)
                {
                    if (status_OurForces[i] == 1 || status_OurForces[i] == -1)
                    {
                        if (formationNum_OurForces[i] == formationNum_OurForces[viewNum])
                        {
                            isLeader_OurForces[i] = 1;
                            break;
                        }
                    }
                }
            }
        }

        if (type_Aircraft == 2)
        {
            for (int i = viewNum + 1; i < formationNum_OurForces[viewNum] + sizeOfFormationJet_OurForces; i++)
            {
                if (isLeader_OurForces[i] == 0)
                {
                    if (status_OurForces[i] == 1 || status_OurForces[i] == -1)
                    {
                        if (formationNum_OurForces[i] == formationNum_OurForces[viewNum])
                        {
                            isLeader_OurForces[i] = 1;
                            break;
                        }
                    }
                }
            }
        }

        if (type_Aircraft == 3)
        {
            for (int i = viewNum + 1; i < formationNum_OurForces[viewNum] + sizeOfFormationHel_OurForces; i++)
            {
                if (isLeader_OurForces[i] == 0)
                {
                    if (status_OurForces[i] == 1 || status_OurForces[i] == -1)
                    {
                        if (formationNum_OurForces[i] == formationNum_OurForces[viewNum])
                        {
                            isLeader_OurForces[i] = 1;
                            break;
                        }
                    }
                }
            }
        }
    }
	
    /// <summary>
    /// Moves the selection forward to the next claimed slot, or to the next claimed formation
    /// leader when unitOrFormation is non-zero. It also copies that slot's formationNum into
    /// selectedFormationNum_OurForces.
    /// </summary>
    public void NextUnit_OurForces(int viewNum, int unitOrFormation) {
        
        if(unitOrFormation == 0) {
            int b = 0;

            // Past the last index the search restarts at slot 1, so viewNum 100 moves to the
            // lowest claimed slot.
            int start = viewNum + 1;
            if (start >= unitOn_OurForces.Length)  {
                start = 1;
            }

            for(int w = start; w < unitOn_OurForces.Length; w++) {
                if (unitOn_OurForces[w] == 1) {
                    selectedViewNum_OurForces = w;
                    selectedFormationNum_OurForces = formationNum_OurForces[selectedViewNum_OurForces];
                    b = 1;; break;
                }
                if(b == 1) { break;}
            }

            // The wrap pass scans from slot 1 and can land back on viewNum itself when that is the
            // only match. With no match at all, the selection is left unchanged.
            if (b == 0) 
            {
                for (int w = 1; w < unitOn_OurForces.Length; w++) {
                    if (unitOn_OurForces[w] == 1) { 
                        selectedViewNum_OurForces = w;
                        selectedFormationNum_OurForces = formationNum_OurForces[selectedViewNum_OurForces];
                        b = 1;; break;
                    }
                    if (b == 1) { break;}
                }
            }
        }else{  //formation

            int b = 0;

            int start = viewNum + 1;
            if (start >= unitOn_OurForces.Length)  {
                start = 1;
            }

            for(int w = start; w < unitOn_OurForces.Length; w++) {
                if (unitOn_OurForces[w] == 1 && isLeader_OurForces[w] == 1) {
                    selectedViewNum_OurForces = w;
                    selectedFormationNum_OurForces = formationNum_OurForces[selectedViewNum_OurForces];
                    b = 1;; break;
                }
                if(b == 1) { break;}
            }

            if (b == 0) 
            {
                for (int w = 1; w < unitOn_OurForces.Length; w++) {
                    if (unitOn_OurForces[w] == 1 && isLeader_OurForces[w] == 1) { 
                        selectedViewNum_OurForces = w;
                        selectedFormationNum_OurForces = formationNum_OurForces[selectedViewNum_OurForces];
                        b = 1;; break;
                    }
                    if (b == 1) { break;}
                }
            }
        }
    }

    /// <summary>
    /// Mirror of NextUnit_OurForces running downward from viewNum-1 to 1, then wrapping down from
    /// slot 100. Example: with slots 3 and 40 claimed and viewNum 3, the first pass finds nothing
    /// below 3, and the wrap pass from 100 stops at 40.
    /// </summary>
    public void PreviousUnit_OurForces(int viewNum, int unitOrFormation) {
        
        if(unitOrFormation == 0) {
            int b = 0;
            
            int start = viewNum - 1;
            if (start < 1)  {
                start = unitOn_OurForces.Length - 1;
            }

            for(int w = start; w >= 1; w--) { //w가 1되면 for문 종료
                if (unitOn_OurForces[w] == 1) { 
                    selectedViewNum_OurForces = w;
                    selectedFormationNum_OurForces = formationNum_OurForces[selectedViewNum_OurForces];
                    b = 1;; break;
                }
                if(b == 1) { break;}
            }
            if (b == 0) {
                for (int w = unitOn_OurForces.Length - 1; w >= 1; w--) { 
                    if (unitOn_OurForces[w] == 1) { 
                        selectedViewNum_OurForces = w;
                        selectedFormationNum_OurForces = formationNum_OurForces[selectedViewNum_OurForces];
                        b = 1;; break;
                    }
                    if (b == 1) { break;}
                }
            }
        }else{
            int b = 0;
            
            int start = viewNum - 1;
            if (start < 1)  {
                start = unitOn_OurForces.Length - 1;
            }

            for(int w = start; w >= 1; w--) { //w가 1되면 for문 종료
                if (unitOn_OurForces[w] == 1 && isLeader_OurForces[w] == 1) { 
                    selectedViewNum_OurForces = w;
                    selectedFormationNum_OurForces = formationNum_OurForces[selectedViewNum_OurForces];
                    b = 1;; break;
                }
                if(b == 1) { break;}
            }
            if (b == 0) {
                for (int w = unitOn_OurForces.Length - 1; w >= 1; w--) { 
                    if (unitOn_OurForces[w] == 1 && isLeader_OurForces[w] == 1) { 
                        selectedViewNum_OurForces = w;
                        selectedFormationNum_OurForces = formationNum_OurForces[selectedViewNum_OurForces];
                        b = 1; break;
                    }
                    if (b == 1) { break;}
                }
            }
        }
    }

    /// <summary>
    /// Scanning from slot 1, returns the transform of the first active leader (status 1 or -1)
    /// whose formationNum matches. It returns null when the block has no active leader.
    /// </summary>
    public Transform FindFormationLeaderTransform_OurForces(int viewNum, int formationNum) {
		Transform tr = null;
        for (int i = 1; i < unitOn_OurForces.Length; i++) {
            if(formationNum_OurForces[i] == formationNum && isLeader_OurForces[i] == 1) {
                if (status_OurForces[i] == 1 || status_OurForces[i] == -1) {
                    tr = transform_OurForces[i];
                    break;
                }
            }
        }	return tr;
    }

	/// <summary>
	/// Pairs an aircraft at status 1 that holds no air target with the first active enemy that also
	/// holds none. The link is recorded on both sides, so a later search through this path skips
	/// that enemy. Otherwise it falls back to FindMyNewAirTarget_OurForces.
	/// </summary>
	public void FindMyAirTarget_OurForces(int viewNum) {
             
        int b = 0;
        if (b == 0) {
        if(status_OurForces[viewNum] == 1 && haveAirTarget_OurForces[viewNum] == 0) {
		    for (int j=1; j<unitOn_Enemy.Length; j++) {
                if( status_Enemy[j] == 1 || status_Enemy[j] == -1 ) {
                    // Skipping enemies already holding a target keeps pairings one-to-one on this
                    // path. An enemy engaged elsewhere can still be picked later by
                    // FindMyNewAirTarget_OurForces.
                    if (haveAirTarget_Enemy[j] == 0) {
                        myAirTargetID_OurForces[viewNum] = j;
                        haveAirTarget_OurForces[viewNum] = 1;
                        myAirTargetID_Enemy[j] = viewNum;
                        haveAirTarget_Enemy[j] = 1;
                        b = 1;
                        break;
                    }
                }
            }
        }
        }
        // Reached when the aircraft is not at status 1, already holds a target, or found no free
        // enemy. In the second case the rotation moves it on from its current target to the next
        // active enemy.
        if (b == 0) { FindMyNewAirTarget_OurForces(viewNum); }

    }

    /// <summary>
    /// Rotates to the next active enemy after the current target, wrapping to slot 1, without
    /// checking or setting that enemy's own target fields. Example: with current target 5 and
    /// enemies 2 and 7 active, it picks 7; with only 2 active, it wraps to 2; with only 5 active,
    /// it comes back to 5. Returns true when a target was set.
    /// </summary>
    public bool FindMyNewAirTarget_OurForces(int viewNum) {
        int b = 0;
        for (int j=myAirTargetID_OurForces[viewNum]+1; j<unitOn_Enemy.Length; j++) {
            if( status_Enemy[j] == 1 || status_Enemy[j] == -1 ) {
                myAirTargetID_OurForces[viewNum] = j;
                haveAirTarget_OurForces[viewNum] = 1;
                b = 1;
                return true;
            }
        }
        if (b == 0) {
		    for (int j=1; j<unitOn_Enemy.Length; j++) {
                if( status_Enemy[j] == 1 || status_Enemy[j] == -1 ) {
                    myAirTargetID_OurForces[viewNum] = j;
                    haveAirTarget_OurForces[viewNum] = 1;
                    b = 1;
                    return true;
		        }
            }
        }
        // No active enemy remains, so the target flag and flightOrder are cleared and false is
        // returned.
        if (b == 0) { 
            haveAirTarget_OurForces[viewNum] = 0;
            flightOrder_OurForces[viewNum] = 0;
            return false;
        }
        return false;
    }

    /// <summary>
    /// Reads the enemy transform at the stored target slot and returns null when that slot has
    /// none. A fresh unit's stored ID is 0, so slot 0 is read until a target is assigned.
    /// </summary>
    public Transform FindMyAirTargetTransform_OurForces(int viewNum) {
        Transform trm = null;
        if(transform_Enemy[myAirTargetID_OurForces[viewNum]] != null) {
            trm = transform_Enemy[myAirTargetID_OurForces[viewNum]];
        }
        return trm;
    }

    /// <summary>
    /// Follows the air search pattern against land units with affiliatedGroup 2 that no air unit
    /// has claimed. The chosen land unit is marked claimed, but its own target fields are not
    /// touched.
    /// </summary>
    public void FindMyLandTarget_OurForces(int viewNum) {
        int b = 0;
        if (b == 0) {
            if(status_OurForces[viewNum] == 1 && haveLandTarget_OurForces[viewNum] == 0) {
                for (int j=1; j<unitOn_LandUnit.Length; j++) {
                    // The claim marker is set just below, so a later aircraft passing this loop
                    // skips the same land unit.
                    if( status_LandUnit[j] == 1 && affiliatedGroup_LandUnit[j] == 2 && haveAirTarget_LandUnit[j] == 0) {
                        myLandTargetID_OurForces[viewNum] = j;
                        haveLandTarget_OurForces[viewNum] = 1;
                        haveAirTarget_LandUnit[j] = 1;
                        b = 1;
                        break;
                    }
                }
            }
        }
        if (b == 0) { FindMyNewLandTarget_OurForces(viewNum); }
    }

    /// <summary>
    /// Rotates through active land units of affiliatedGroup 2 after the current one, wrapping to 1
    /// and ignoring claims. If none is found, it clears the land target flag and flightOrder and
    /// returns false.
    /// </summary>
    public bool FindMyNewLandTarget_OurForces(int viewNum) {
        
        int b = 0;
        for (int j=myLandTargetID_OurForces[viewNum]+1; j<unitOn_LandUnit.Length; j++) {
            if( status_LandUnit[j] == 1 && affiliatedGroup_LandUnit[j] == 2) {
                myLandTargetID_OurForces[viewNum] = j;
                haveLandTarget_OurForces[viewNum] = 1;
                b = 1;
                return true;
            }
        }
        if (b == 0) {
		    for (int j=1; j<unitOn_LandUnit.Length; j++) {
                if( status_LandUnit[j] == 1 && affiliatedGroup_LandUnit[j] == 2) {
                    myLandTargetID_OurForces[viewNum] = j;
                    haveLandTarget_OurForces[viewNum] = 1;
                    b = 1;
                    return true;
		        }
            }
        }
        if (b == 0) { 
            haveLandTarget_OurForces[viewNum] = 0;
            flightOrder_OurForces[viewNum] = 0;
            return false;
        }
        return false;
    }

    /// <summary>
    /// Returns the land unit transform at the stored land target slot, or null when that slot has
    /// none.
    /// </summary>
    public Transform FindMyLandUnitTransform_OurForces(int viewNum) {
        Transform trm = null;
        if(transform_LandUnit[myLandTargetID_OurForces[viewNum]] != null) {
            trm = transform_LandUnit[myLandTargetID_OurForces[viewNum]];
        }
        return trm;
    }

    //////////////////////  Enemy //////////////////////////
	public int UnregisteredNumber_Enemy(int type_Aircraft){
		// Mirror of UnregisteredNumber_OurForces over unitOn_Enemy, with the same slot range per
		// type and the same 0 result when a range is full.
		int m = 0;

        if (type_Aircraft == 0) {
            for (int j=1; j<=25; j++) {
                if (unitOn_Enemy[j] == 0){
                    unitOn_Enemy[j] = 1;
                    m = j;
                    break;
                }
            }
        }

        if (type_Aircraft == 1) {
            for (int j=26; j<=50; j++) {
                if (unitOn_Enemy[j] == 0){
                    unitOn_Enemy[j] = 1;
                    m = j;
                    break;
                }
            }
        }
        
        if (type_Aircraft == 2) {
            for (int j=51; j<=75; j++) {
                if (unitOn_Enemy[j] == 0){
                    unitOn_Enemy[j] = 1;
                    m = j;
                    break;
                }
            }
        }

        if (type_Aircraft == 3) {
            for (int j=76; j<=99; j++) {
                if (unitOn_Enemy[j] == 0){
                    unitOn_Enemy[j] = 1;
                    m = j;
                    break;
                }
            }
        }

        return m;
    }
	////////////////////////////////
	public void Init_FormationNumAndOrder_Enemy(int viewNum, int type_Aircraft){
		// Uses the our-forces block formulas on the enemy arrays, with enemy block sizes that are
		// also 4, 8, 8 and 5.
		if (type_Aircraft == 0) {
			for (int i=1; i<unitOn_Enemy.Length/sizeOfFormation_Enemy; i++){
				if (viewNum >= sizeOfFormation_Enemy*i-(sizeOfFormation_Enemy-1) && viewNum < sizeOfFormation_Enemy*(i+1)-(sizeOfFormation_Enemy-1)){
					formationNum_Enemy[viewNum] = sizeOfFormation_Enemy*i-(sizeOfFormation_Enemy-1);
				}
			}
		}

		if (type_Aircraft == 1) {
			for (int i=1; i<unitOn_Enemy.Length/sizeOfFormationBomber_Enemy; i++){
				if (viewNum >= sizeOfFormationBomber_Enemy*i-(sizeOfFormationBomber_Enemy-1)+25 && viewNum < sizeOfFormationBomber_Enemy*(i+1)-(sizeOfFormationBomber_Enemy-1)+25){
					formationNum_Enemy[viewNum] = sizeOfFormationBomber_Enemy*i-(sizeOfFormationBomber_Enemy-1)+25;
				}
			}
		}

		if (type_Aircraft == 2) {
			for (int i=1; i<unitOn_Enemy.Length/sizeOfFormationJet_Enemy; i++){
				if (viewNum >= sizeOfFormationJet_Enemy*i-(sizeOfFormationJet_Enemy-1)+50 && viewNum < sizeOfFormationJet_Enemy*(i+1)-(sizeOfFormationJet_Enemy-1)+50){
					formationNum_Enemy[viewNum] = sizeOfFormationJet_Enemy*i-(sizeOfFormationJet_Enemy-1)+50;
				}
			}
		}

		if (type_Aircraft == 3) {
			for (int i=1; i<unitOn_Enemy.Length/sizeOfFormationHel_Enemy; i++){
				if (viewNum >= sizeOfFormationHel_Enemy*i-(sizeOfFormationHel_Enemy-1)+75 && viewNum < sizeOfFormationHel_Enemy*(i+1)-(sizeOfFormationHel_Enemy-1)+75){
					formationNum_Enemy[viewNum] = sizeOfFormationHel_Enemy*i-(sizeOfFormationHel_Enemy-1)+75;
				}
			}
		}

		formationOrder_Enemy[viewNum]=viewNum-formationNum_Enemy[viewNum];
	}
	
	/// <summary>
	/// Enemy copy of Init_FormationLeader_OurForces: only the first slot of a block is judged,
	/// using the same status rules.
	/// </summary>
	public void Init_FormationLeader_Enemy(int viewNum, int type_Aircraft){
		if (type_Aircraft == 0) {
			for (int i=1; i<unitOn_Enemy.Length; i++){
				if (sizeOfFormation_Enemy*i-(sizeOfFormation_Enemy-1) == viewNum){
					if (status_Enemy[viewNum] == 1 || status_Enemy[viewNum] == -1) {
						isLeader_Enemy[viewNum] = 1;
					}
					if (status_Enemy[viewNum] == -2 || status_Enemy[viewNum] == -3) {
						isLeader_Enemy[viewNum] = 0;
					}
				}
			}
		}

		if (type_Aircraft == 1) {
			for (int i=1; i<unitOn_Enemy.Length; i++){
				if (sizeOfFormationBomber_Enemy*i-(sizeOfFormationBomber_Enemy-1)+25 == viewNum){
					if (status_Enemy[viewNum] == 1 || status_Enemy[viewNum] == -1) {
						isLeader_Enemy[viewNum] = 1;
					}
					if (status_Enemy[viewNum] == -2 || status_Enemy[viewNum] == -3) {
						isLeader_Enemy[viewNum] = 0;
					}
				}
			}
		}

		if (type_Aircraft == 2) {
			for (int i=1; i<unitOn_Enemy.Length; i++){
				if (sizeOfFormationJet_Enemy*i-(sizeOfFormationJet_Enemy-1)+50 == viewNum){
					if (status_Enemy[viewNum] == 1 || status_Enemy[viewNum] == -1) {
						isLeader_Enemy[viewNum] = 1;
					}
					if (status_Enemy[viewNum] == -2 || status_Enemy[viewNum] == -3) {
						isLeader_Enemy[viewNum] = 0;
					}
				}
			}
		}

		if (type_Aircraft == 3) {
			for (int i=1; i<unitOn_Enemy.Length; i++){
				if (sizeOfFormationHel_Enemy*i-(sizeOfFormationHel_Enemy-1)+75 == viewNum){
					if (status_Enemy[viewNum] == 1 || status_Enemy[viewNum] == -1) {
						isLeader_Enemy[viewNum] = 1;
					}
					if (status_Enemy[viewNum] == -2 || status_Enemy[viewNum] == -3) {
						isLeader_Enemy[viewNum] = 0;
					}
				}
			}
		}
	}

    /// <summary>
    /// Enemy copy of Init_NewFormationLeader_OurForces: promotes the first later active non-leader
    /// in the same block.
    /// </summary>
    public void Init_NewFormationLeader_Enemy(int viewNum, int type_Aircraft) {
        if (type_Aircraft == 0) {
		    for (int i=viewNum+1; i<formationNum_Enemy[viewNum]+sizeOfFormation_Enemy; i++) {
                if (isLeader_Enemy[i] == 0) {
                    if (status_Enemy[i] == 1 || status_Enemy[i] == -1) {
                        if (formationNum_Enemy[i] == formationNum_Enemy[viewNum]) {
                            isLeader_Enemy[i] = 1;
                            break;
                        }
                    }
                }
            }
        }

        if (type_Aircraft == 1) {
		    for (int i=viewNum+1; i<formationNum_Enemy[viewNum]+sizeOfFormationBomber_Enemy; i++) {
                if (isLeader_Enemy[i] == 0) {
                    if (status_Enemy[i] == 1 || status_Enemy[i] == -1) {
                        if (formationNum_Enemy[i] == formationNum_Enemy[viewNum]) {
                            isLeader_Enemy[i] = 1;
                            break;
                        }
                    }
                }
            }
        }

        if (type_Aircraft == 2) {
		    for (int i=viewNum+1; i<formationNum_Enemy[viewNum]+sizeOfFormationJet_Enemy; i++) {
                if (isLeader_Enemy[i] == 0) {
                    if (status_Enemy[i] == 1 || status_Enemy[i] == -1) {
                        if (formationNum_Enemy[i] == formationNum_Enemy[viewNum]) {
                            isLeader_Enemy[i] = 1;
                            break;
                        }
                    }
                }
            }
        }

        if (type_Aircraft == 3) {
		    for (int i=viewNum+1; i<formationNum_Enemy[viewNum]+sizeOfFormationHel_Enemy; i++) {
                if (isLeader_Enemy[i] == 0) {
                    if (status_Enemy[i] == 1 || status_Enemy[i] == -1) {
                        if (formationNum_Enemy[i] == formationNum_Enemy[viewNum]) {
                            isLeader_Enemy[i] = 1;
                            break;
                        }
                    }
                }
            }
        }
    }
	
    /// <summary>
    /// Forward selection over the enemy arrays, with the same wrap rules as NextUnit_OurForces; a
    /// non-zero unitOrFormation restricts it to leaders.
    /// </summary>
    public void NextUnit_Enemy(int viewNum, int unitOrFormation) {
        
        if(unitOrFormation == 0) {
            int b = 0;

            int start = viewNum + 1;
            if (start >= unitOn_Enemy.Length)  {
                start = 1;
            }

            for(int w = start; w < unitOn_Enemy.Length; w++) {
                if (unitOn_Enemy[w] == 1) {
                    selectedViewNum_Enemy = w;
                    selectedFormationNum_Enemy = formationNum_Enemy[selectedViewNum_Enemy];
                    b = 1;; break;
                }
                if(b == 1) { break;}
            }

            if (b == 0) 
            {
                for (int w = 1; w < unitOn_Enemy.Length; w++) {
                    if (unitOn_Enemy[w] == 1) { 
                        selectedViewNum_Enemy = w;
                        selectedFormationNum_Enemy = formationNum_Enemy[selectedViewNum_Enemy];
                        b = 1;; break;
                    }
                    if (b == 1) { break;}
                }
            }
        }else{  //formation

            int b = 0;

            int start = viewNum + 1;
            if (start >= unitOn_Enemy.Length)  {
                start = 1;
            }

            for(int w = start; w < unitOn_Enemy.Length; w++) {
                if (unitOn_Enemy[w] == 1 && isLeader_Enemy[w] == 1) {
                    selectedViewNum_Enemy = w;
                    selectedFormationNum_Enemy = formationNum_Enemy[selectedViewNum_Enemy];
                    b = 1;; break;
                }
                if(b == 1) { break;}
            }

            if (b == 0) 
            {
                for (int w = 1; w < unitOn_Enemy.Length; w++) {
                    if (unitOn_Enemy[w] == 1 && isLeader_Enemy[w] == 1) { 
                        selectedViewNum_Enemy = w;
                        selectedFormationNum_Enemy = formationNum_Enemy[selectedViewNum_Enemy];
                        b = 1;; break;
                    }
                    if (b == 1) { break;}
                }
            }
        }
    }

    /// <summary>
    /// Backward selection over the enemy arrays, wrapping from slot 1 to slot 100.
    /// </summary>
    public void PreviousUnit_Enemy(int viewNum, int unitOrFormation) {
        
        if(unitOrFormation == 0) {
            int b = 0;
            
            int start = viewNum - 1;
            if (start < 1)  {
                start = unitOn_Enemy.Length - 1;
            }

            for(int w = start; w >= 1; w--) { //w가 1되면 for문 종료
                if (unitOn_Enemy[w] == 1) { 
                    selectedViewNum_Enemy = w;
                    selectedFormationNum_Enemy = formationNum_Enemy[selectedViewNum_Enemy];
                    b = 1;; break;
                }
                if(b == 1) { break;}
            }
            if (b == 0) {
                for (int w = unitOn_Enemy.Length - 1; w >= 1; w--) { 
                    if (unitOn_Enemy[w] == 1) { 
                        selectedViewNum_Enemy = w;
                        selectedFormationNum_Enemy = formationNum_Enemy[selectedViewNum_Enemy];
                        b = 1;; break;
                    }
                    if (b == 1) { break;}
                }
            }
        }else{
            int b = 0;
            
            int start = viewNum - 1;
            if (start < 1)  {
                start = unitOn_Enemy.Length - 1;
            }

            for(int w = start; w >= 1; w--) { //w가 1되면 for문 종료
                if (unitOn_Enemy[w] == 1 && isLeader_Enemy[w] == 1) { 
                    selectedViewNum_Enemy = w;
                    selectedFormationNum_Enemy = formationNum_Enemy[selectedViewNum_Enemy];
                    b = 1;; break;
                }
                if(b == 1) { break;}
            }
            if (b == 0) {
                for (int w = unitOn_Enemy.Length - 1; w >= 1; w--) { 
                    if (unitOn_Enemy[w] == 1 && isLeader_Enemy[w] == 1) { 
                        selectedViewNum_Enemy = w;
                        selectedFormationNum_Enemy = formationNum_Enemy[selectedViewNum_Enemy];
                        b = 1; break;
                    }
                    if (b == 1) { break;}
                }
            }
        }
    }

    /// <summary>
    /// This starts from this component's own transform, unlike the our-forces lookup. When the
    /// block has no active leader, the caller gets that transform instead of null.
    /// </summary>
    public Transform FindFormationLeaderTransform_Enemy(int viewNum, int formationNum) {
        Transform tr = transform;
        for (int i = 1; i < unitOn_Enemy.Length; i++) {
            if(formationNum_Enemy[i] == formationNum && isLeader_Enemy[i] == 1) {
                if (status_Enemy[i] == 1 || status_Enemy[i] == -1) {
                    tr = transform_Enemy[i];
                    break;
                }
            }
        }return tr;
    }

	/// <summary>
	/// Enemy side of the mutual pairing: an active enemy without a target takes the first active
	/// aircraft of ours that holds none, and both sides record the link. Otherwise it falls back to
	/// FindMyNewAirTarget_Enemy.
	/// </summary>
	public void FindMyAirTarget_Enemy(int viewNum) {
             
        int b = 0;
        if (b == 0) {
        if(status_Enemy[viewNum] == 1 && haveAirTarget_Enemy[viewNum] == 0) {
		    for (int j=1; j<unitOn_OurForces.Length; j++) {
                if( status_OurForces[j] == 1 || status_OurForces[j] == -1) {
                    if (haveAirTarget_OurForces[j] == 0) {
                        myAirTargetID_Enemy[viewNum] = j;
                        haveAirTarget_Enemy[viewNum] = 1;
                        myAirTargetID_OurForces[j] = viewNum;
                        haveAirTarget_OurForces[j] = 1;
                        b = 1;
                        break;
                    }
                }
            }
        }
        }
	if (b == 0) { FindMyNewAirTarget_Enemy(viewNum); }

    }

    /// <summary>
    /// Rotates the enemy's target through our active aircraft after the current one, wrapping to 1.
    /// If none is found, it clears the target flag and flightOrder_Enemy and returns false.
    /// </summary>
    public bool FindMyNewAirTarget_Enemy(int viewNum) {
        int b = 0;
        for (int j=myAirTargetID_Enemy[viewNum]+1; j<unitOn_OurForces.Length; j++) {
            if( status_OurForces[j] == 1 || status_OurForces[j] == -1) {
                myAirTargetID_Enemy[viewNum] = j;
                haveAirTarget_Enemy[viewNum] = 1;
                b = 1;
                return true;
            }
        }
        if (b == 0) {
		    for (int j=1; j<unitOn_OurForces.Length; j++) {
                if( status_OurForces[j] == 1 || status_OurForces[j] == -1) {
                    myAirTargetID_Enemy[viewNum] = j;
                    haveAirTarget_Enemy[viewNum] = 1;
                    b = 1;
                    return true;
		        }
            }
        }
        if (b == 0) { 
            haveAirTarget_Enemy[viewNum] = 0;
            flightOrder_Enemy[viewNum] = 0;
            return false;
        }
        return false;
    }

    /// <summary>
    /// Returns the transform of our aircraft at the enemy's stored target slot, or null.
    /// </summary>
    public Transform FindMyAirTargetTransform_Enemy(int viewNum) {
        Transform trm = null;
        if(transform_OurForces[myAirTargetID_Enemy[viewNum]] != null) {
            trm = transform_OurForces[myAirTargetID_Enemy[viewNum]];
        }
        return trm;
    }

    /// <summary>
    /// Enemy land search: takes the first active land unit of affiliatedGroup 1 that is not yet
    /// claimed and marks it claimed. Otherwise it falls back to FindMyNewLandTarget_Enemy.
    /// </summary>
    public void FindMyLandTarget_Enemy(int viewNum) {
        int b = 0;
        if (b == 0) {
            if(status_Enemy[viewNum] == 1 && haveLandTarget_Enemy[viewNum] == 0) {
                for (int j=1; j<unitOn_LandUnit.Length; j++) {
                    if( status_LandUnit[j] == 1 && haveAirTarget_LandUnit[j] == 0 && affiliatedGroup_LandUnit[j] == 1) {
                        myLandTargetID_Enemy[viewNum] = j;
                        haveLandTarget_Enemy[viewNum] = 1;
                        haveAirTarget_LandUnit[j] = 1;
                        b = 1;
                        break;
                    }
                }
            }
        }
        if (b == 0) { FindMyNewLandTarget_Enemy(viewNum); }
    }

    /// <summary>
    /// Rotates through active land units of affiliatedGroup 1 after the current one, wrapping to 1.
    /// If none is found, it clears the flag and flightOrder_Enemy.
    /// </summary>
    public bool FindMyNewLandTarget_Enemy(int viewNum) {
        
        int b = 0;
        for (int j=myLandTargetID_Enemy[viewNum]+1; j<unitOn_LandUnit.Length; j++) {
            if( status_LandUnit[j] == 1 && affiliatedGroup_LandUnit[j] == 1){
                myLandTargetID_Enemy[viewNum] = j;
                haveLandTarget_Enemy[viewNum] = 1;
                b = 1;
                return true;
            }
        }
        if (b == 0) {
		    for (int j=1; j<unitOn_LandUnit.Length; j++) {
                if( status_LandUnit[j] == 1 && affiliatedGroup_LandUnit[j] == 1) {
                    myLandTargetID_Enemy[viewNum] = j;
                    haveLandTarget_Enemy[viewNum] = 1;
                    b = 1;
                    return true;
		        }
            }
        }
        if (b == 0) { 
            haveLandTarget_Enemy[viewNum] = 0;
            flightOrder_Enemy[viewNum] = 0;
            return false;
        }
        return false;
    }

    /// <summary>
    /// Returns the land unit transform at the enemy's stored land target slot, or null.
    /// </summary>
    public Transform FindMyLandUnitTransform_Enemy(int viewNum) {
        Transform trm = null;
        if(transform_LandUnit[myLandTargetID_Enemy[viewNum]] != null) {
            trm = transform_LandUnit[myLandTargetID_Enemy[viewNum]];
        }
        return trm;
    }


    //////////////////////  LandUnit //////////////////////////
    public int UnregisteredNumber_LandUnit() {
        // Land units share one range, slots 1 to 100. Returns the first free slot after marking it
        // claimed, or 0 when all are taken.
        int y = 0;
        for (int j=1; j<unitOn_LandUnit.Length; j++) {
            if (unitOn_LandUnit[j] == 0){
                unitOn_LandUnit[j] = 1;
                y = j;
                break;
            }
        }
        return y;
    }
	
    /// <summary>
    /// Forward selection over land units with the same wrap rule. It writes only
    /// selectedViewNum_LandUnit, since land units carry no formation number.
    /// </summary>
    public void NextUnit_LandUnit(int viewNum) {
        int b = 0;

        int start = viewNum + 1;
        if (start >= unitOn_LandUnit.Length)  {
                start = 1;
            }

        for(int w = start; w < unitOn_LandUnit.Length; w++) {
            if (unitOn_LandUnit[w] == 1) {
                selectedViewNum_LandUnit = w;
                b = 1;; break;
            }
            if(b == 1) { break;}
        }

        if (b == 0) {
            for (int w = 1; w < unitOn_LandUnit.Length; w++) {
                if (unitOn_LandUnit[w] == 1) { 
                    selectedViewNum_LandUnit = w;
                    b = 1;; break;
                }
                if (b == 1) { break;}
            }
        }
    }

    /// <summary>
    /// Backward selection over land units, wrapping from slot 1 to slot 100.
    /// </summary>
    public void PreviousUnit_LandUnit(int viewNum) {
                int b = 0;
            
            int start = viewNum - 1;
            if (start < 1)  {
                start = unitOn_LandUnit.Length - 1;
            }

            for(int w = start; w >= 1; w--) { //w가 1되면 for문 종료
                if (unitOn_LandUnit[w] == 1) { 
                    selectedViewNum_LandUnit = w;
                    b = 1;; break;
                }
                if(b == 1) { break;}
            }
            if (b == 0) {
                for (int w = unitOn_LandUnit.Length - 1; w >= 1; w--) { 
                    if (unitOn_LandUnit[w] == 1) { 
                        selectedViewNum_LandUnit = w;
                        b = 1;; break;
                    }
                    if (b == 1) { break;}
                }
            }
    }



    /// <summary>
    /// For an active land unit with no claim on it, takes the first active, unclaimed land unit as
    /// its target and records both directions. affiliatedGroup is not checked here. Nothing happens
    /// when the caller is inactive or already claimed.
    /// </summary>
    public void FindMyAirTarget_LandUnit(int viewNum) {

        if (status_LandUnit[viewNum] == 1 && haveAirTarget_LandUnit[viewNum] == 0) {
            for (int j = 1; j < unitOn_LandUnit.Length; j++) {
                if (status_LandUnit[j] == 1 && haveAirTarget_LandUnit[j] == 0) {
                    myLandTargetID_LandUnit[viewNum] = j;
                    haveLandTargetID_LandUnit[viewNum] = 1;
                    myAirTargetID_LandUnit[j] = viewNum;
                    haveAirTarget_LandUnit[j] = 1;
                    break;
                }
            }
        }
    }

    public void FindMyNewAirTarget_LandUnit(int viewNum) {
        int b = 0;
        for (int j = myLandTargetID_Enemy[viewNum] + 1; j < unitOn_LandUnit.Length; j++) {
            if (status_LandUnit[j] == 1 && affiliatedGroup_LandUnit[j] == 1) {
                myLandTargetID_Enemy[viewNum] = j;
                haveLandTarget_Enemy[viewNum] = 1;
                b = 1;
                break;
            }
        }
        if (b == 0) {
            for (int j = 1; j < unitOn_LandUnit.Length; j++) {
                if (status_LandUnit[j] == 1 && affiliatedGroup_LandUnit[j] == 1) {
                    myLandTargetID_Enemy[viewNum] = j;
                    haveLandTarget_Enemy[viewNum] = 1;
                    b = 1;
                    break;
                }
            }
        }
        if (b == 0) {
            haveLandTarget_Enemy[viewNum] = 0;
            flightOrder_Enemy[viewNum] = 0;
            individualOrderByWingCommander_Enemy = 0;
            selectedIndividualNum_Enemy = viewNum;
            _updateIndividualWingCommandOrder_Enemy = 1;
        }
    }

    /// <summary>
    /// Returns the transform at the land unit's stored target slot, or null.
    /// </summary>
    public Transform FindMyLandTargetTransform_LandUnit(int viewNum) {
        Transform trm = null;
        if (transform_LandUnit[myLandTargetID_LandUnit[viewNum]] != null) {
            trm = transform_LandUnit[myLandTargetID_LandUnit[viewNum]];
        }
        return trm;
    }
    
    //////////////////// WingCommander /////////////////////
    private void EngagingDistanceIdentifier_OurForces(int order ,int aircraftGroup) {
        // Raises a single flag the first time any qualifying pair is within range, then returns.
        // With order 2, every active leader of ours not on flightOrder 3 is compared against every
        // enemy leader, and a hit raises the all-scope dogfight flag. With order 3, every active
        // leader of ours not on flightOrder 2 is compared against land units of affiliatedGroup 2.
        if (order == 2) {
            for (int i=1; i<unitOn_OurForces.Length; i++){
                for (int j=1; j<unitOn_Enemy.Length; j++) {
                    if (isLeader_OurForces[i] == 1 && isLeader_Enemy[j] == 1){
                        if (status_OurForces[i] == 1 && flightOrder_OurForces[i] != 3) {
                            // Up to 100 by 100 pairs are tested in one frame. The first pair
                            // within range ends the scan, and which pair triggered it is not
                            // recorded.
                            if (Vector3.Distance(transform_OurForces[i].position, transform_Enemy[j].position) <= distance_AvailableEnganging_Dogfight) {
                                COT_Order_AllDogfight_OurForces = true;
                                return;
                            }
                        }
                    }
                }
            }
        }

        if (order == 3) {
            for (int i=1; i<unitOn_OurForces.Length; i++){
                for(int j=1; j<unitOn_LandUnit.Length; j++) {
                    if (isLeader_OurForces[i] == 1 && status_OurForces[i] == 1 && flightOrder_OurForces[i] != 2){
                        if (affiliatedGroup_LandUnit[j] == 2) {
                            // A bombing hit raises the formation-scope flag rather than the
                            // all-scope one, so it reaches WingCommandOrder_Bombing with orderType
                            // 2.
                            if (Vector3.Distance(transform_OurForces[i].position, transform_LandUnit[j].position) <= distance_AvailableEnganging_Bombing) {
                                COT_Order_FormationBombing_OurForces = true;
                                return;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Enemy version: order 2 checks active enemy leaders not on flightOrder_Enemy 3 against every
    /// leader of ours and raises COT_Order_AllDogfight_Enemy. Order 3 checks active enemy leaders
    /// not on flightOrder_Enemy 2 against land units of affiliatedGroup 1 and raises
    /// COT_Order_FormationBombing_Enemy.
    /// </summary>
    private void EngagingDistanceIdentifier_Enemy(int order, int aircraftGroup) {
        if (order == 2) {
            for (int i=1; i<unitOn_OurForces.Length; i++){
                for (int j=1; j<unitOn_Enemy.Length; j++) {
                    if (isLeader_OurForces[i] == 1 && isLeader_Enemy[j] == 1){
                        // Only the enemy leader's status and flightOrder are tested here; our side
                        // only has to be flagged as a leader.
                        if (status_Enemy[j] == 1 && flightOrder_Enemy[j] != 3) {
                            if (Vector3.Distance(transform_OurForces[i].position, transform_Enemy[j].position) <= distance_AvailableEnganging_Dogfight) {
                                COT_Order_AllDogfight_Enemy = true;
                                return;
                            }
                        }
                    }
                }
            }
        }

        if (order == 3) {
            for (int i=1; i<unitOn_Enemy.Length; i++){
                for(int j=1; j<unitOn_LandUnit.Length; j++) {
                    if (isLeader_Enemy[i] == 1 && status_Enemy[i] == 1 && flightOrder_Enemy[i] != 2){
                        if (affiliatedGroup_LandUnit[j] == 1) {
                            if (Vector3.Distance(transform_Enemy[i].position, transform_LandUnit[j].position) <= distance_AvailableEnganging_Bombing) {
                                COT_Order_FormationBombing_Enemy = true;
                                return;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Forwards each raised our-forces COT flag to the matching WingCommandOrder method with
    /// groupType 2, then clears it. The fixed check order is return, taking off, landing, dogfight,
    /// bombing, formation flight, so when two flags of one scope are up in one frame the later one
    /// wins. Example: All Return plus All Dogfight leaves allOrderByWingCommander_OurForces at 2.
    /// </summary>
    public void WingCommander_OurForces() {

        //////////////////Return/////////////////
        if (COT_Order_AllReturn_OurForces) {
            WingCommandOrder_Return(1, 2);
            COT_Order_AllReturn_OurForces = false;
        }

        if (COT_Order_FormationReturn_OurForces) {
            WingCommandOrder_Return(2, 2);
            COT_Order_FormationReturn_OurForces = false; 
        }

        if (COT_Order_IndividualReturn_OurForces) {
            WingCommandOrder_Return(3, 2);
            COT_Order_IndividualReturn_OurForces = false;
        }


        //////////////////TakingOff/////////////////
        if (COT_Order_AllTakingOff_OurForces) {
            WingCommandOrder_TakingOff(1, 2);
            COT_Order_AllTakingOff_OurForces = false;
        }

        if (COT_Order_FormationTakingOff_OurForces) {
            WingCommandOrder_TakingOff(2, 2);
            COT_Order_FormationTakingOff_OurForces = false; 
        }

        if (COT_Order_IndividualTakingOff_OurForces) {
            WingCommandOrder_TakingOff(3, 2);
            COT_Order_IndividualTakingOff_OurForces = false;
        }

         //////////////////Landing/////////////////
        if (COT_Order_AllLanding_OurForces) {
            WingCommandOrder_Landing(1, 2);
            COT_Order_AllLanding_OurForces = false;
        }

        if (COT_Order_FormationLanding_OurForces) {
            WingCommandOrder_Landing(2, 2);
            COT_Order_FormationLanding_OurForces = false; 
        }

        if (COT_Order_IndividualLanding_OurForces) {
            WingCommandOrder_Landing(3, 2);
            COT_Order_IndividualLanding_OurForces = false;
        }

        //////////////////Dogfight/////////////////
        if (COT_Order_AllDogfight_OurForces) {
            WingCommandOrder_Dogfight(1, 2);
            COT_Order_AllDogfight_OurForces = false;
        }

        if (COT_Order_FormationDogfight_OurForces) {
            WingCommandOrder_Dogfight(2, 2);
            COT_Order_FormationDogfight_OurForces = false; 
        }

        if (COT_Order_IndividualDogfight_OurForces) {
            WingCommandOrder_Dogfight(3, 2);
            COT_Order_IndividualDogfight_OurForces = false;
        }

         //////////////////Bombing/////////////////
        if (COT_Order_AllBombing_OurForces) {
            WingCommandOrder_Bombing(1, 2);
            COT_Order_AllBombing_OurForces = false;
        }

        if (COT_Order_FormationBombing_OurForces) {
            WingCommandOrder_Bombing(2, 2);
            COT_Order_FormationBombing_OurForces = false; 
        }

        if (COT_Order_IndividualBombing_OurForces) {
            WingCommandOrder_Bombing(3, 2);
            COT_Order_IndividualBombing_OurForces = false;
        }

        //////////////////FormationFlight/////////////////
        if (COT_Order_AllFormationFlight_OurForces) {
            WingCommandOrder_FormationFlight(1, 2);
            COT_Order_AllFormationFlight_OurForces = false;
        }

        if (COT_Order_FormationFormationFlight_OurForces) {
            WingCommandOrder_FormationFlight(2, 2);
            COT_Order_FormationFormationFlight_OurForces = false; 
        }

        if (COT_Order_IndividualFormationFlight_OurForces) {
            WingCommandOrder_FormationFlight(3, 2);
            COT_Order_IndividualFormationFlight_OurForces = false;
        }

    }

    public void WingCommander_Enemy() {
        // Detection runs before the flags are read, so a detected contact is dispatched in the
        // same frame. Because dogfight comes after return, taking off and landing, it overrides
        // any of those set for the all scope that frame.
        if (totalNum_OurForces > 0 && totalNum_Enemy > 0){
            EngagingDistanceIdentifier_Enemy(2, 0);
        }

        //////////////////Return/////////////////
        if (COT_Order_AllReturn_Enemy) {
            WingCommandOrder_Return(1, 3);
            COT_Order_AllReturn_Enemy = false;
        }

        if (COT_Order_FormationReturn_Enemy) {
            WingCommandOrder_Return(2, 3);
            COT_Order_FormationReturn_Enemy = false; 
        }

        if (COT_Order_IndividualReturn_Enemy) {
            WingCommandOrder_Return(3, 3);
            COT_Order_IndividualReturn_Enemy = false;
        }
        

        //////////////////TakingOff/////////////////
        if (COT_Order_AllTakingOff_Enemy) {
            WingCommandOrder_TakingOff(1, 3);
            COT_Order_AllTakingOff_Enemy = false;
        }

        if (COT_Order_FormationTakingOff_Enemy) {
            WingCommandOrder_TakingOff(2, 3);
            COT_Order_FormationTakingOff_Enemy = false; 
        }

        if (COT_Order_IndividualTakingOff_Enemy) {
            WingCommandOrder_TakingOff(3, 3);
            COT_Order_IndividualTakingOff_Enemy = false;
        }

         //////////////////Landing/////////////////
        if (COT_Order_AllLanding_Enemy) {
            WingCommandOrder_Landing(1, 3);
            COT_Order_AllLanding_Enemy = false;
        }

        if (COT_Order_FormationLanding_Enemy) {
            WingCommandOrder_Landing(2, 3);
            COT_Order_FormationLanding_Enemy = false; 
        }

        if (COT_Order_IndividualLanding_Enemy) {
            WingCommandOrder_Landing(3, 3);
            COT_Order_IndividualLanding_Enemy = false;
        }

        //////////////////Dogfight/////////////////
        if (COT_Order_AllDogfight_Enemy) {
            WingCommandOrder_Dogfight(1, 3);
            COT_Order_AllDogfight_Enemy = false;
        }

        if (COT_Order_FormationDogfight_Enemy) {
            WingCommandOrder_Dogfight(2, 3);
            COT_Order_FormationDogfight_Enemy = false; 
        }

        if (COT_Order_IndividualDogfight_Enemy) {
            WingCommandOrder_Dogfight(3, 3);
            COT_Order_IndividualDogfight_Enemy = false;
        }

         //////////////////Bombing/////////////////
        if (COT_Order_AllBombing_Enemy) {
            WingCommandOrder_Bombing(1, 3);
            COT_Order_AllBombing_Enemy = false;
        }

        if (COT_Order_FormationBombing_Enemy) {
            WingCommandOrder_Bombing(2, 3);
            COT_Order_FormationBombing_Enemy = false; 
        }

        if (COT_Order_IndividualBombing_Enemy) {
            WingCommandOrder_Bombing(3, 3);
            COT_Order_IndividualBombing_Enemy = false;
        }

        //////////////////FormationFlight/////////////////
        if (COT_Order_AllFormationFlight_Enemy) {
            WingCommandOrder_FormationFlight(1, 3);
            COT_Order_AllFormationFlight_Enemy = false;
        }

        if (COT_Order_FormationFormationFlight_Enemy) {
            WingCommandOrder_FormationFlight(2, 3);
            COT_Order_FormationFormationFlight_Enemy = false; 
        }

        if (COT_Order_IndividualFormationFlight_Enemy) {
            WingCommandOrder_FormationFlight(3, 3);
            COT_Order_IndividualFormationFlight_Enemy = false;
        }
    }

    /////////////////Easiy for call Order By Button ////////////////////
    public void WingCommandOrder_TakingOff(int orderType, int groupType) {  
        // groupType 1 with orderType 1 sets the all order on both sides at once. groupType 2
        // addresses our forces and groupType 3 the enemy, with orderType 1, 2 or 3 choosing the
        // all, formation or individual scope. Other combinations, including groupType 1 with
        // orderType 2 or 3, change nothing. Taking off writes code 1.
        if (groupType == 1 && orderType == 1) { allOrderByWingCommander_OurForces = 1; allOrderByWingCommander_Enemy = 1; 
            _updateAllWingCommandOrder_OurForces = 1; _updateAllWingCommandOrder_Enemy = 1; }
        if (groupType == 2) {
            if (orderType == 1) { allOrderByWingCommander_OurForces = 1;
                _updateAllWingCommandOrder_OurForces = 1; }
            if (orderType == 2) { formationOrderByWingCommander_OurForces = 1;
                _updateFormationWingCommandOrder_OurForces = 1; }
            if (orderType == 3) { individualOrderByWingCommander_OurForces = 1;
                _updateIndividualWingCommandOrder_OurForces = 1; }
        }
        if (groupType == 3) {
            if (orderType == 1) { allOrderByWingCommander_Enemy = 1;
                _updateAllWingCommandOrder_Enemy = 1; }
            if (orderType == 2) { formationOrderByWingCommander_Enemy = 1;
                _updateFormationWingCommandOrder_Enemy = 1; }
            if (orderType == 3) { individualOrderByWingCommander_Enemy = 1;
                _updateIndividualWingCommandOrder_Enemy = 1; }
        }
    }

    /// <summary>
    /// Same dispatch as WingCommandOrder_TakingOff, writing code -1.
    /// </summary>
    public void WingCommandOrder_Landing(int orderType, int groupType) {
        if (groupType == 1 && orderType == 1) { allOrderByWingCommander_OurForces = -1; allOrderByWingCommander_Enemy = -1; 
            _updateAllWingCommandOrder_OurForces = 1; _updateAllWingCommandOrder_Enemy = 1; }
        if (groupType == 2) {
            if (orderType == 1) { allOrderByWingCommander_OurForces = -1;
                _updateAllWingCommandOrder_OurForces = 1; }
            if (orderType == 2) { formationOrderByWingCommander_OurForces = -1;
                _updateFormationWingCommandOrder_OurForces = 1; }
            if (orderType == 3) { individualOrderByWingCommander_OurForces = -1;
                _updateIndividualWingCommandOrder_OurForces = 1; }
        }
        if (groupType == 3) {
            if (orderType == 1) { allOrderByWingCommander_Enemy = -1;
                _updateAllWingCommandOrder_Enemy = 1; }
            if (orderType == 2) { formationOrderByWingCommander_Enemy = -1;
                _updateFormationWingCommandOrder_Enemy = 1; }
            if (orderType == 3) { individualOrderByWingCommander_Enemy = -1;
                _updateIndividualWingCommandOrder_Enemy = 1; }
        }
    }

    /// <summary>
    /// Same dispatch as WingCommandOrder_TakingOff, writing code 2.
    /// </summary>
    public void WingCommandOrder_Dogfight(int orderType, int groupType) {
        if (groupType == 1 && orderType == 1) { allOrderByWingCommander_OurForces = 2; allOrderByWingCommander_Enemy = 2; 
            _updateAllWingCommandOrder_OurForces = 1; _updateAllWingCommandOrder_Enemy = 1; }
        if (groupType == 2) {
            if (orderType == 1) { allOrderByWingCommander_OurForces = 2;
                _updateAllWingCommandOrder_OurForces = 1; }
            if (orderType == 2) { formationOrderByWingCommander_OurForces = 2;
                _updateFormationWingCommandOrder_OurForces = 1; }
            if (orderType == 3) { individualOrderByWingCommander_OurForces = 2;
                _updateIndividualWingCommandOrder_OurForces = 1; }
        }
        if (groupType == 3) {
            if (orderType == 1) { allOrderByWingCommander_Enemy = 2;
                _updateAllWingCommandOrder_Enemy = 1; }
            if (orderType == 2) { formationOrderByWingCommander_Enemy = 2;
                _updateFormationWingCommandOrder_Enemy = 1; }
            if (orderType == 3) { individualOrderByWingCommander_Enemy = 2;
                _updateIndividualWingCommandOrder_Enemy = 1; }
        }
    }

    /// <summary>
    /// Same dispatch as WingCommandOrder_TakingOff, writing code 0, which is also the default value
    /// of these order fields.
    /// </summary>
    public void WingCommandOrder_Return(int orderType, int groupType) {
        if (groupType == 1 && orderType == 1) { allOrderByWingCommander_OurForces = 0; allOrderByWingCommander_Enemy = 0; 
            _updateAllWingCommandOrder_OurForces = 1; _updateAllWingCommandOrder_Enemy = 1; }
        if (groupType == 2) {
            if (orderType == 1) { allOrderByWingCommander_OurForces = 0;
                _updateAllWingCommandOrder_OurForces = 1; }
            if (orderType == 2) { formationOrderByWingCommander_OurForces = 0;
                _updateFormationWingCommandOrder_OurForces = 1; }
            if (orderType == 3) { individualOrderByWingCommander_OurForces = 0;
                _updateIndividualWingCommandOrder_OurForces = 1; }
        }
        if (groupType == 3) {
            if (orderType == 1) { allOrderByWingCommander_Enemy = 0;
                _updateAllWingCommandOrder_Enemy = 1; }
            if (orderType == 2) { formationOrderByWingCommander_Enemy = 0;
                _updateFormationWingCommandOrder_Enemy = 1; }
            if (orderType == 3) { individualOrderByWingCommander_Enemy = 0;
                _updateIndividualWingCommandOrder_Enemy = 1; }
        }
    }

    /// <summary>
    /// Same dispatch as WingCommandOrder_TakingOff, writing code 3.
    /// </summary>
    public void WingCommandOrder_Bombing(int orderType, int groupType) {
        if (groupType == 1 && orderType == 1) { allOrderByWingCommander_OurForces = 3; allOrderByWingCommander_Enemy = 3; 
            _updateAllWingCommandOrder_OurForces = 1; _updateAllWingCommandOrder_Enemy = 1; }
        if (groupType == 2) {
            if (orderType == 1) { allOrderByWingCommander_OurForces = 3;
                _updateAllWingCommandOrder_OurForces = 1; }
            if (orderType == 2) { formationOrderByWingCommander_OurForces = 3;
                _updateFormationWingCommandOrder_OurForces = 1; }
            if (orderType == 3) { individualOrderByWingCommander_OurForces = 3;
                _updateIndividualWingCommandOrder_OurForces = 1; }
        }
        if (groupType == 3) {
            if (orderType == 1) { allOrderByWingCommander_Enemy = 3;
                _updateAllWingCommandOrder_Enemy = 1; }
            if (orderType == 2) { formationOrderByWingCommander_Enemy = 3;
                _updateFormationWingCommandOrder_Enemy = 1; }
            if (orderType == 3) { individualOrderByWingCommander_Enemy = 3;
                _updateIndividualWingCommandOrder_Enemy = 1; }
        }
    }

    /// <summary>
    /// Same dispatch as WingCommandOrder_TakingOff, writing code 4.
    /// </summary>
    public void WingCommandOrder_FormationFlight(int orderType, int groupType) {
               
        if (groupType == 1 && orderType == 1) { allOrderByWingCommander_OurForces = 4; allOrderByWingCommander_Enemy = 4; 
            _updateAllWingCommandOrder_OurForces = 1; _updateAllWingCommandOrder_Enemy = 1; }
        if (groupType == 2) {
            if (orderType == 1) { allOrderByWingCommander_OurForces = 4;
                _updateAllWingCommandOrder_OurForces = 1; }
            if (orderType == 2) { formationOrderByWingCommander_OurForces = 4;
                _updateFormationWingCommandOrder_OurForces = 1; }
            if (orderType == 3) { individualOrderByWingCommander_OurForces = 4;
                _updateIndividualWingCommandOrder_OurForces = 1; }
        }
        if (groupType == 3) {
            if (orderType == 1) { allOrderByWingCommander_Enemy = 4;
                _updateAllWingCommandOrder_Enemy = 1; }
            if (orderType == 2) { formationOrderByWingCommander_Enemy = 4;
                _updateFormationWingCommandOrder_Enemy = 1; }
            if (orderType == 3) { individualOrderByWingCommander_Enemy = 4;
                _updateIndividualWingCommandOrder_Enemy = 1; }
        }
    }

	private void MissionManager(){
		if(selectedMission==0){
			
		}else if(selectedMission==1){
			
		}else if(selectedMission==2 && totalNum_OurForces >= 3 && totalNum_Enemy <3){
			
		}else if(selectedMission==3){
			
		}
    }
	
    /// <summary>
    /// Lowers each raised _update signal once its timer passes the wait, then resets the timer.
    /// Re-issuing an order while a signal is already 1 does not restart its timer, so the signal
    /// drops on the first order's schedule.
    /// </summary>
    private void TurnOffUpdateSignals() {

        if (_updateAllWingCommandOrder_OurForces == 1) {
            timeAO += Time.deltaTime;
            // Example: at a steady 60 frames per second, each frame adds about 0.0167 s, so the
            // signal drops on roughly the 31st frame, once the sum exceeds 0.5.
            if (timeAO > waitAO) {
                _updateAllWingCommandOrder_OurForces = 0;
                timeAO = 0;
            }
        }

        if (_updateAllWingCommandOrder_Enemy == 1) {
            timeAE += Time.deltaTime;
            if (timeAE > waitAE) {
                _updateAllWingCommandOrder_Enemy = 0;
                timeAE = 0;
            }
        }

        if (_updateFormationWingCommandOrder_OurForces == 1) {
            timeFO += Time.deltaTime;
            if (timeFO > waitFO) {
                _updateFormationWingCommandOrder_OurForces = 0;
                // The selected formation returns to 0 together with the signal, so a number chosen
                // for one order does not carry over to the next.
                selectedFormationNum_OurForces = 0;
                timeFO = 0;
            }
        }

        if (_updateFormationWingCommandOrder_Enemy == 1) {
            timeFE += Time.deltaTime;
            if (timeFE > waitFE) {
                _updateFormationWingCommandOrder_Enemy = 0;
                selectedFormationNum_Enemy = 0;
                timeFE = 0;
            }
        }

        if (_updateIndividualWingCommandOrder_OurForces == 1) {
            timeIO += Time.deltaTime;
            if (timeIO > waitIO) {
                _updateIndividualWingCommandOrder_OurForces = 0;
                selectedIndividualNum_OurForces = 0;
                timeIO = 0;
            }
        }

        if (_updateIndividualWingCommandOrder_Enemy == 1) {
            timeIE += Time.deltaTime;
            if (timeIE > waitIE) {
                _updateIndividualWingCommandOrder_Enemy = 0;
                selectedIndividualNum_Enemy = 0;
                timeIE = 0;
            }
        }
    }

    /// <summary>
    /// Command dispatch for both sides runs before TurnOffUpdateSignals, so a signal raised this
    /// frame already gets this frame's deltaTime added.
    /// </summary>
    private void Update() {
        WingCommander_OurForces();
        WingCommander_Enemy();
		MissionManager();

        TurnOffUpdateSignals();
        
    }
    
}
