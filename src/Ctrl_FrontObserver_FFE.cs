/*
 * Runs one player-controlled front-observer unit. Each frame, Update moves the unit, keeps it on
 * the ground, handles damage, binocular zoom and firing while it is alive, and runs a one-time
 * death setup when it is not. It then places the shared mission camera for whichever view
 * opsManager.selectedPart selects. Awake registers the unit in OperationManager_FFE's unit arrays
 * under the slot it is given, and HP_Manager, Death and Revival keep isLive_US[id] in step with
 * signal_IsLive. OnGUI draws the touch buttons, which only set flags such as signal_Fire and
 * signal_BinocularsOn; Update consumes those flags on later frames.
 */
using UnityEngine;

public class Ctrl_FrontObserver_FFE : MonoBehaviour
{
 //Unit Setting
 public int signal_IsLive = 1;
 public GameObject bullet;
 
 public int id;//unit number
 /// <summary>
 /// Set in this class to 0 when ready, 6 while reloading, and a random 10–14 once dead.
 /// </summary>
 public int signal_SoldierStatus = 1;
 /// <summary>
 /// Starts at 10. A bullet removes 8–10 and any bomb, zone or armor contact removes 10, so one
 /// blast or two bullets bring it to zero.
 /// </summary>
 private int hitpoint = 10;
 
 //Movement
 public Transform point_Muzzle;
 public GameObject muzzleFlash;
 public Transform axis_UpDown;
 public Transform point_View;

//Sound
public AudioClip clip_SoundFootstep;
private AudioSource source_SoundFootstep;
 
 //GUI
 public int signal_FireReady = 1;
 public Texture image_FrontObserver;
 private Texture image_Binoculars_Selected;
 public Texture image_Binoculars;
 public Texture image_Binoculars_S;
 public Texture image_ZoomBlind;
 public Texture image_ZoomIn;
 public Texture image_ZoomOut;
 public Texture image_SetCheckpoint;
 public Texture image_Crosshair;
 private Texture image_AimOn_Selected;
 public Texture image_AimOn;
 public Texture image_AimOn_S;
 public Texture image_Trigger;
 public Texture image_UpgradeGun;
 public Texture image_FORevival;
 public Texture image_FOUp;
 public Texture image_FODown;
 public Texture image_FOLeft;
 public Texture image_FORight;
 /// <summary>
 /// Field initializers run once when the component is created, so this icon size and buttonSize
 /// below keep the resolution from that moment.
 /// </summary>
 private int size_TI = Screen.height/15;
 private string str_Binoculars = "Binoculars";
 private string str_SetCheckpoint = "Check Point";
 private string str_Fire = "Fire";
 private string str_ZoomIn = "Zoom In";
 private string str_ZoomOut = "Zoom Out";
 private float buttonSize = Screen.width / 15;
 public GameObject checkpointFlag;

 //Interface
 public int signal_IsUpgradedGun;
 private int signal_BinocularsOn;
 private int signal_Fire;
 private int signal_ZoomIn;
 private int signal_ZoomOut;
 private OperationManager_FFE opsManager;
 private Ctrl_OperationMap_FFE opsMap;
 private Transform pos_View;
 private UnityAds_FFE unityAds;
 public int signal_IsTestMode;
 /// <summary>
 /// Reused by AttachToLand each frame instead of allocating a new vector.
 /// </summary>
 private Vector3 landPosition = new Vector3();
 
 private float value_FieldOfView = 60.0f;
 /// <summary>
 /// Target field of view while the binoculars are on. Zoom In lowers it by 1 and Zoom Out raises it
 /// by 5.
 /// </summary>
 private float value_Zoom = 10.0f;
 /// <summary>
 /// Rounds left before a reload: 8 normally and 20 after UpgradeGun.
 /// </summary>
 private int reservedBullet = 8;
 private float waitFire = 0.07f;
 private float waitFireReady = 2.0f;
 private float timeFire;
 private float timeFireReady;
 /// <summary>
 /// One-shot guard so each trigger press spawns a single bullet, even though the flash lasts
 /// several frames.
 /// </summary>
 private int COT_Fire = 1;
 /// <summary>
 /// Lets Death run its reset only once per death. Revival sets it back to 1.
 /// </summary>
 private int COT_Death = 1;

private GUIStyle styleButton;
private GUIContent contentButton1;
private GUIContent contentButton2;
private GUIContent contentButton4;
private GUIContent contentButton5;
private GUIContent contentButton6;
private Vector2 sizeButton1;
private Vector2 sizeButton2;
private Vector2 sizeButton4;
private Vector2 sizeButton5;
private Vector2 sizeButton6;
 
public bool forward = false;
public bool backward = false;
public bool moveLeft = false;
public bool moveRight = false;
public bool lookUp = false;
public bool lookDown = false;
public bool turnLeft = false;
public bool turnRight = false;

 void Awake()
{
 opsManager = GameObject.Find("OperationManager_FFE").GetComponent<OperationManager_FFE>();
 opsMap = GameObject.Find("OperationMap_FFE").GetComponent<Ctrl_OperationMap_FFE>();
 pos_View = GameObject.Find("MissionView_FFE").GetComponent<Transform>();
 //unity Ads
if(signal_IsTestMode==0){
 // unityAds is only looked up outside test mode, and every call on it below is guarded by the same
 // check.
 unityAds = GameObject.Find("UnityAds_FFE").GetComponent<UnityAds_FFE>();
}
//Sound
 source_SoundFootstep = GetComponent<AudioSource>();
 source_SoundFootstep.clip = clip_SoundFootstep;
 // The footstep loop starts silent. Action_Forward turns it up and TurnOffFootStepSound mutes it
 // again.
 source_SoundFootstep.volume = 0;
 source_SoundFootstep.loop = true;
 source_SoundFootstep.Play();


 muzzleFlash.SetActive(false);
 // Claims a free slot index from the manager and writes this unit's flags and transform into the
 // parallel arrays at that index.
 id = opsManager.UnregisteredNumber_US();
 opsManager.unitOn_US[id] = 1;
 opsManager.isLive_US[id] = 1;
 opsManager.unitType_US[id] = 0;
 opsManager.unitTransform_US[id] = transform;
 signal_SoldierStatus = 0;
 Init_GUI();
 System.GC.Collect();
}
void Init_GUI()
{
styleButton = new GUIStyle();
styleButton.richText = true;
// Text size scales with screen height. The CalcSize results below are used to centre each label
// over its button.
styleButton.fontSize = Screen.height/45;
styleButton.normal.textColor = Color.white;
styleButton.fontStyle = FontStyle.Bold;

contentButton1 = new GUIContent(str_Binoculars);
sizeButton1 = styleButton.CalcSize(contentButton1);
contentButton2 = new GUIContent(str_SetCheckpoint);
sizeButton2 = styleButton.CalcSize(contentButton2);
contentButton4 = new GUIContent(str_Fire);
sizeButton4 = styleButton.CalcSize(contentButton4);
contentButton5 = new GUIContent(str_ZoomIn);
sizeButton5 = styleButton.CalcSize(contentButton5);
contentButton6 = new GUIContent(str_ZoomOut);
sizeButton6 = styleButton.CalcSize(contentButton6);
}
void OnGUI()
{
 if(opsManager.selectedPart==2){
  Vector3 pos = Camera.main.WorldToScreenPoint(transform.position);
  // The dot product is at most zero when the unit is level with or ahead of the camera along its
  // facing, so units behind the view draw no icon.
  if(Vector3.Dot((pos_View.position-transform.position), pos_View.forward)<=0){
   // Off-screen units are pinned to a margin of size_TI/2 by sliding along the line from the
   // screen centre. For example, on a 1920x1080 screen, a point at (2400, 740) is pinned to x
   // 1884, and y becomes 200/1440·924+540 ≈ 668.
   if(pos.x < size_TI/2 || pos.x > Screen.width-size_TI/2 || pos.y < size_TI/2 || pos.y > Screen.height-size_TI/2){
    if(pos.x<size_TI/2){
     pos.x=size_TI/2;
     pos.y=(Camera.main.WorldToScreenPoint(transform.position).y-Screen.height/2)/(Camera.main.WorldToScreenPoint(transform.position).x-Screen.width/2)*(pos.x-Screen.width/2)+Screen.height/2;
    }
    if(pos.x>Screen.width-size_TI/2){
     pos.x=Screen.width-size_TI/2;
     pos.y=(Camera.main.WorldToScreenPoint(transform.position).y-Screen.height/2)/(Camera.main.WorldToScreenPoint(transform.position).x-Screen.width/2)*(pos.x-Screen.width/2)+Screen.height/2;
    }
    if(pos.y<size_TI/2){
     pos.y=size_TI/2;
     pos.x=(Camera.main.WorldToScreenPoint(transform.position).x-Screen.width/2)/(Camera.main.WorldToScreenPoint(transform.position).y-Screen.height/2)*(pos.y-Screen.height/2)+Screen.width/2;
    }
    if(pos.y>Screen.height-size_TI/2){
     pos.y=Screen.height-size_TI/2;
     pos.x=(Camera.main.WorldToScreenPoint(transform.position).x-Screen.width/2)/(Camera.main.WorldToScreenPoint(transform.position).y-Screen.height/2)*(pos.y-Screen.height/2)+Screen.width/2;
    }
    if(Vector3.Distance(transform.position, pos_View.position) > 150.0f){
     // GUI rectangles measure y from the top, while WorldToScreenPoint measures it from the
     // bottom, hence Screen.height - pos.y.
     GUI.DrawTexture(new Rect(pos.x-size_TI/2, (Screen.height-pos.y)-size_TI/2, size_TI, size_TI), image_FrontObserver, ScaleMode.StretchToFill, true, 0);
     }
   } else {
    // On-screen units get a half-size icon plus a text label, and only when more than 150 units
    // from the camera.
    if(Vector3.Distance(transform.position, pos_View.position) > 150.0f){
     GUI.DrawTexture(new Rect(pos.x-size_TI/4, (Screen.height-pos.y)-size_TI/4, size_TI/2, size_TI/2), image_FrontObserver, ScaleMode.StretchToFill, true, 0);
     GUI.Label(new Rect(pos.x-size_TI, (Screen.height-pos.y)-size_TI*0.7f, size_TI, size_TI), "Front Observer", styleButton);
    }  
   }
  }
 }
 if(opsManager.selectedPart==1){
 if(signal_IsLive==0){
  if(GUI.Button(new Rect(Screen.width*14/15 - buttonSize*0.5f, Screen.height*4/30, buttonSize, buttonSize), image_FORevival, styleButton)){
  if(signal_IsTestMode==0){
  unityAds.signal_Revival = 1;
  unityAds.ShowRewardedAds();
  }
  }
 }
 if(signal_IsLive==1){
 if(signal_BinocularsOn==1){
 GUI.DrawTexture(new Rect(Screen.width/2 - Screen.width*0.5f, 0, Screen.width, Screen.height), image_ZoomBlind, ScaleMode.StretchToFill);
 if(GUI.Button(new Rect(Screen.width*14/15 - buttonSize*0.5f, Screen.height*9/30, buttonSize, buttonSize), image_ZoomIn, styleButton)){
  // No lower bound here. Binoculars() eases any value below 1.5 back toward 60.
  value_Zoom --;
 }
 GUI.Label(new Rect(Screen.width*14/15 - sizeButton5.x*0.5f, Screen.height*8.5f/30f, buttonSize, buttonSize), str_ZoomIn, styleButton);
 if(GUI.Button(new Rect(Screen.width*14/15 - buttonSize*0.5f, Screen.height*14/30, buttonSize, buttonSize), image_ZoomOut, styleButton)){
  value_Zoom += 5;
 }
  GUI.Label(new Rect(Screen.width*14/15 - sizeButton6.x*0.5f, Screen.height*13.5f/30f, buttonSize, buttonSize), str_ZoomOut, styleButton);
 }
 if(GUI.Button(new Rect(Screen.width*14/15 - buttonSize*0.5f, Screen.height*19/30, buttonSize, buttonSize), image_Binoculars_Selected, styleButton)){
  if(signal_BinocularsOn==0){
  signal_BinocularsOn=1;
  } else {
  signal_BinocularsOn=0;
  }
  // Ends this GUI pass right after the toggle, so the rest of this pass does not draw buttons for
  // the old binocular state.
  return;
 }
 GUI.Label(new Rect(Screen.width*14/15 - sizeButton1.x*0.5f, Screen.height*18.5f/30f, buttonSize, buttonSize), str_Binoculars, styleButton);
 if(signal_BinocularsOn==1){
  if(GUI.Button(new Rect(Screen.width*14/15 - buttonSize*0.5f, Screen.height*24/30, buttonSize, buttonSize), image_SetCheckpoint, styleButton)){
   RaycastHit hit;
   // The ray runs from the view point along its facing, up to 35000 units. A flag is placed only
   // if something is hit, and it takes the unit's rotation.
   if(Physics.Raycast(point_View.position, point_View.forward, out hit, 35000))
   {
    Instantiate(checkpointFlag, hit.point, transform.rotation);
    opsManager.count_CheckPoint++;
    }
   }
  GUI.Label(new Rect(Screen.width*14/15 - sizeButton2.x*0.5f, Screen.height*23.5f/30f, buttonSize, buttonSize), str_SetCheckpoint, styleButton);
 }
 if(signal_IsUpgradedGun==0){
  GUI.Label(new Rect(Screen.width*8.5f/15f - sizeButton4.x*0.9f, Screen.height*23.5f/30f, buttonSize, buttonSize), "Upgrade", styleButton);
  if(GUI.Button(new Rect(Screen.width*8.5f/15f - buttonSize*0.5f, Screen.height*24/30, buttonSize, buttonSize), image_UpgradeGun, styleButton)){
  if(signal_IsTestMode==0){
  unityAds.signal_UpgradeGun = 1;
  unityAds.ShowRewardedAds();
  }
  }
 }
 // The trigger is hidden while reloading or looking through binoculars.
 if(signal_FireReady==1 && signal_BinocularsOn==0){
  if(signal_IsUpgradedGun==0){
   if(GUI.Button(new Rect(Screen.width*10f/15f - buttonSize*0.5f, Screen.height*24/30, buttonSize, buttonSize), image_Trigger, styleButton)){
    signal_Fire = 1;
   }}else{
   // After the upgrade, RepeatButton reports true on each GUI event while held, which gives
   // continuous fire. Before the upgrade, Button fires once per click.
   if(GUI.RepeatButton(new Rect(Screen.width*10f/15f - buttonSize*0.5f, Screen.height*24/30, buttonSize, buttonSize), image_Trigger, styleButton)){
    signal_Fire = 1;
   }
  }
  GUI.Label(new Rect(Screen.width*10f/15f - sizeButton4.x*0.5f, Screen.height*23.5f/30f, buttonSize, buttonSize), str_Fire, styleButton);
  GUI.Label(new Rect(Screen.width*10f/15f - sizeButton4.x*5/3f, Screen.height*24.5f/30f, buttonSize, buttonSize), reservedBullet.ToString(), styleButton);
  GUI.Label(new Rect(Screen.width*0.5f - buttonSize*0.33f, Screen.height*0.5f - buttonSize*0.33f, buttonSize*0.66f, buttonSize*0.66f), image_Crosshair);
 }
 }}
}
public void TurnOffFootStepSound(){
source_SoundFootstep.volume = 0;
}


public void Action_Forward()
{

 // Eases toward a point 45 units ahead by deltaTime·0.4 each frame, about 18 units per second at
 // any frame rate. Backward works out to about 4.2 and the strafes to about 6.
 transform.position = Vector3.Lerp(transform.position, transform.TransformPoint(Vector3.forward*45f), Time.deltaTime*0.4f);
 source_SoundFootstep.volume = 0.5f;
}
public void Action_Backward()
{
 transform.position = Vector3.Lerp(transform.position, transform.TransformPoint(Vector3.forward*-42f), Time.deltaTime*0.1f);
}
public void Action_LookUp(float angle)
{
 if(signal_BinocularsOn==0){
  axis_UpDown.Rotate((Time.deltaTime*-angle*30.0f), 0, 0);
 } else {
  axis_UpDown.Rotate((Time.deltaTime*-angle*10.0f), 0, 0);
 }
 // Soft pitch limit: past 45° from the body's facing, the axis eases back toward the body's
 // rotation. Action_LookDown uses 25°.
 if(Vector3.Angle(transform.forward, axis_UpDown.forward) > 45.0f){
  axis_UpDown.rotation = Quaternion.Lerp(axis_UpDown.rotation, transform.rotation, Time.deltaTime*1f);
 }
}
public void Action_LookDown(float angle)
{
 // Binoculars cut pitch and turn speed from 30 or 65 to 10 for finer aiming.
 if(signal_BinocularsOn==0){
  axis_UpDown.Rotate((Time.deltaTime*angle*30.0f), 0, 0);
 } 
 if(signal_BinocularsOn==1){
  axis_UpDown.Rotate((Time.deltaTime*angle*10.0f), 0, 0);
 }
 if(Vector3.Angle(transform.forward, axis_UpDown.forward) > 25.0f){
  axis_UpDown.rotation = Quaternion.Lerp(axis_UpDown.rotation, transform.rotation, Time.deltaTime*1f);
 }
}
public void Action_TurnLeft(float angle)
{
 if(signal_BinocularsOn==0){
  transform.Rotate(0, Time.deltaTime*-angle*65.0f, 0);
 } 
 if(signal_BinocularsOn==1){
  transform.Rotate(0, Time.deltaTime*-angle*10.0f, 0);
 }
}
public void Action_TurnRight(float angle)
{
 if(signal_BinocularsOn==0){
  transform.Rotate(0, Time.deltaTime*angle*65.0f, 0);
 } 
 if(signal_BinocularsOn==1){
  transform.Rotate(0, Time.deltaTime*angle*10.0f, 0);
 }
}
public void Action_MoveLeft()
{
transform.position = Vector3.Lerp(transform.position, transform.TransformPoint(Vector3.right*-60f), Time.deltaTime*0.1f);
}
public void Action_MoveRight()
{
transform.position = Vector3.Lerp(transform.position, transform.TransformPoint(Vector3.right*60f), Time.deltaTime*0.1f);
}
public void Action_Fire()
{
 signal_Fire = 1;
}
public void Action_AutoFire()
{
 signal_Fire = 1;
}


void AttachToLand()
{
 RaycastHit hit;
 // Casts down from 350 units above two points 1.5 units in front of and behind the unit. The
 // second ray is cast only if the first misses, and hit then holds whichever one struck.
 if (Physics.Raycast(transform.TransformPoint(Vector3.forward*1.5f + Vector3.up*350.0f), transform.up *-1, out hit, 1500) || Physics.Raycast(transform.TransformPoint(Vector3.forward*-1.5f + Vector3.up*350.0f), transform.up *-1, out hit, 1500))
 {
  if(hit.collider.gameObject.CompareTag("Land"))
  {
   landPosition.x = transform.position.x;
   landPosition.y = hit.point.y + 0.5f;
   landPosition.z = transform.position.z;
   // Only the height is eased, to 0.5 above the Land surface. A hit on anything without that tag
   // leaves the unit where it is.
   transform.position = Vector3.Lerp(transform.position, landPosition, Time.deltaTime * 15.0f);
  }
 }
}
/// <summary>
/// Maps the public movement flags to actions. Several flags can be true at once, and each matching
/// action runs in the same frame.
/// </summary>
void Control_Unit()
{
 if(forward){
  Action_Forward();
  }
 if(backward){
  Action_Backward();
  }
 if(moveLeft){
  Action_MoveLeft();
  }
 if(moveRight){
  Action_MoveRight();
  }
 if(lookUp){
  // The angle of 0.5 halves the base rotation rates in the Action_ methods.
  Action_LookUp(0.5f);
  }
 if(lookDown){
  Action_LookDown(0.5f);
  }
 if(turnLeft){
  Action_TurnLeft(0.5f);
  }
 if(turnRight){
  Action_TurnRight(0.5f);
  }}
void Binoculars()
{
  if(signal_BinocularsOn==1){

  // The camera eases toward value_Zoom by deltaTime each frame. value_FieldOfView stores the eased
  // value, which the off branch compares with 60.
  value_FieldOfView = Mathf.Lerp(Camera.main.fieldOfView, value_Zoom, Time.deltaTime*1.0f);
 Camera.main.fieldOfView = value_FieldOfView;
 image_Binoculars_Selected = image_Binoculars;
} else {
 if(value_FieldOfView!=60){
 Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, 60, Time.deltaTime*5.0f);
}
 image_Binoculars_Selected = image_Binoculars_S;
}
// Leaving the first-person part always drops the binoculars, so no zoom carries over into the map
// view.
if(opsManager.selectedPart!=1){
signal_BinocularsOn=0;
 image_Binoculars_Selected = image_Binoculars_S;
}
// Out-of-range values are eased back toward 60 rather than clamped.
if(value_FieldOfView>60 || value_FieldOfView<5){
 value_FieldOfView = Mathf.Lerp(value_FieldOfView, 60, Time.deltaTime*5.0f);
}
if(value_Zoom>60 || value_Zoom<1.5){
 value_Zoom = Mathf.Lerp(value_Zoom, 60, Time.deltaTime*5.0f);
}
}
public void UpgradeGun()
{
 signal_IsUpgradedGun = 1;
 reservedBullet = 20;
}
void Fire()
{
 if(signal_Fire==1 && signal_FireReady==1 && reservedBullet>0){
  muzzleFlash.SetActive(true);
  // The 60.5 field of view while the flash shows gives a slight recoil punch. It is restored when
  // timeFire passes waitFire (0.07 s) and the shot cycle resets.
  Camera.main.fieldOfView = 60.5f;
  if(COT_Fire==1){
   Instantiate(bullet, point_Muzzle.position, point_View.rotation);//Bullet
   reservedBullet --;
   COT_Fire=0;
  }
  timeFire = timeFire + Time.deltaTime;
  if(timeFire>waitFire){
   muzzleFlash.SetActive(false);
   Camera.main.fieldOfView = 60;
   COT_Fire=1;
   signal_Fire=0;
   timeFire = 0;
  }
 }
 // An empty magazine starts a reload: signal_FireReady goes to 0 and any shot in progress is
 // cancelled.
 if(reservedBullet<=0){//fire over
 signal_FireReady=0;
 if(signal_Fire==1){ Camera.main.fieldOfView = 60; }
 signal_Fire=0;
  muzzleFlash.SetActive(false);
 }
 if(signal_FireReady==0){
 signal_SoldierStatus = 6;
 timeFireReady = timeFireReady + Time.deltaTime;
  // After waitFireReady (2 s), the magazine refills to 8, or to 20 once upgraded, and firing is
  // re-enabled.
  if(timeFireReady>waitFireReady){
   if(signal_IsUpgradedGun==0){
   reservedBullet = 8;
   } else {
   reservedBullet = 20;
   }
   signal_FireReady=1;
   signal_SoldierStatus = 0;
   COT_Fire=1;
   timeFireReady = 0;
  }
 }
}
void HP_Manager()
{
 if(hitpoint<=0){

 signal_IsLive=0;
 // Mirrors death into the shared array so other code reading isLive_US sees it. Update then calls
 // Death from the next frame on.
 opsManager.isLive_US[id] = 0;
 }
}
void Death()
{
 if(COT_Death==1){
if(signal_SoldierStatus<10){
  // A status already at 10 or above is kept. Otherwise one of 10–14 is chosen at random.
  signal_SoldierStatus = Random.Range(10, 15);
  }
 signal_BinocularsOn=0;
  signal_Fire = 0;
  value_Zoom = 15.0f;
 value_FieldOfView = 60.0f;
 Camera.main.fieldOfView = value_FieldOfView;
 muzzleFlash.SetActive(false);
 COT_Death=0;
 }
}
public void Revival()
{
 signal_IsLive = 1;
 opsManager.isLive_US[id] = 1;
 signal_SoldierStatus = 0;
 // Revives with 45 hit points, which is more than the starting 10.
 hitpoint = 45;
 signal_BinocularsOn=0;
 // The unit comes back in the reloading state, so firing resumes after the 2-second timer, and
 // Fire refills the magazine at that point.
 signal_FireReady = 0;
 COT_Death = 1;
 COT_Fire = 1;}
void MissionView_Manager()
{
 if(opsManager.selectedPart==1){
 if(signal_IsLive==1){
  pos_View.position = point_View.position;
  pos_View.rotation = point_View.rotation;
 } else {
 // When dead, the camera sits 20 units behind and 5 above the view point.
 pos_View.position = point_View.TransformPoint(Vector3.forward*-20f + Vector3.up*5f);
 pos_View.rotation = point_View.rotation;
 }}
 if(opsManager.selectedPart==2){
  if(opsMap.signal_ZoomTarget==0){
    // Map view: when opsMap.signal_ZoomTarget is 0, the camera hovers operationMapZoom above the
    // unit and looks down at it. Otherwise it sits 3500 above the selected target.
    pos_View.position = transform.TransformPoint((Vector3.up*(opsManager.operationMapZoom)) + (Vector3.forward*-1));
    pos_View.LookAt(transform.position);
  } else {
   pos_View.position = opsManager.selectedTargetPosition + (new Vector3(0, 3500.0f, 0));
   pos_View.LookAt(opsManager.selectedTargetPosition);
  }
 }
 if(opsManager.selectedPart==4){
 pos_View.position = point_View.position;
 pos_View.rotation = point_View.rotation;
 }
}
void OnTriggerEnter(Collider other)
{
 if(other.gameObject.CompareTag("Bullet") && signal_IsLive==1 && hitpoint>0)
 { 
  // Random.Range with ints excludes the upper bound, so a bullet deals 8, 9 or 10.
  hitpoint -= Random.Range(8, 11);
 }
 // These tags are checked separately from the bullet check, so one contact can match both and take
 // both deductions.
 if(other.gameObject.CompareTag("Bomb") || other.gameObject.CompareTag("BombZone") || other.gameObject.CompareTag("DeathZone") || other.gameObject.CompareTag("Armor"))
 {
  if(signal_IsLive==1 && hitpoint>0)
  {
   hitpoint -= 10;
  }
  }
}
// Update is called once per frame
void Update()
{
if(signal_IsLive==1){
 if(opsManager.selectedPart==1){
  // Movement and ground snapping run only in the first-person part. Health, zoom and firing update
  // in every part.
  Control_Unit();
  AttachToLand();
 }
 HP_Manager();
 Binoculars();
 Fire();
 } else {
  Death();
  }
// The camera is placed every frame whether the unit is alive or dead.
MissionView_Manager(); 
// The F5 key revives the unit directly.
if(Input.GetKeyDown(KeyCode.F5)){
 Revival();
}
}
}
