/*
 * Fires rockets from a tank at intervals. Each frame while the parent Ctrl_Tank_GI reports isLive
 * and haveMyTarget, Update calls Fire. Fire adds frame time and, once the total exceeds waitFire
 * (0.9 s), spawns one rocket prefab and restarts the count. Time only accumulates while firing is
 * allowed, so a tank that regains a target resumes from its leftover count.
 */
using UnityEngine;

public class RocketLauncher_GI : MonoBehaviour
{
    
	public GameObject rocket;
	
	
	public Transform point_GenRocket1;
	public Transform point_GenRocket2;
	public Transform point_GenRocket3;
	public Transform point_GenRocket4;
	public Transform point_GenRocket5;
	public Transform point_GenRocket6;
	public Transform point_GenRocket7;
	public Transform point_GenRocket8;
	
	Ctrl_Tank_GI tank;
	
	float timeFire;
	float waitFire = 0.9f;
	
	void Start () {
	   
	   // Looked up once among parents; Update dereferences it every frame, so a Ctrl_Tank_GI must
	   // sit on this object or an ancestor.
	   tank = gameObject.GetComponentInParent<Ctrl_Tank_GI>();
	}
	
	void Fire () {
	   
	   timeFire += Time.deltaTime;
	   
	   if(timeFire > waitFire){
	      
	      // The integer Random.Range excludes its upper bound, giving 1 to 8.
	      int dirRocket = Random.Range(1,9);
	      
	      if(dirRocket == 1){Instantiate(rocket,point_GenRocket1.position,point_GenRocket1.rotation);}
	      if(dirRocket == 2){Instantiate(rocket,point_GenRocket2.position,point_GenRocket2.rotation);}
	      if(dirRocket == 3){Instantiate(rocket,point_GenRocket3.position,point_GenRocket3.rotation);}
	      if(dirRocket == 4){Instantiate(rocket,point_GenRocket4.position,point_GenRocket4.rotation);}
	      if(dirRocket == 5){Instantiate(rocket,point_GenRocket5.position,point_GenRocket5.rotation);}
	      if(dirRocket == 6){Instantiate(rocket,point_GenRocket6.position,point_GenRocket6.rotation);}
	      if(dirRocket == 7){Instantiate(rocket,point_GenRocket7.position,point_GenRocket7.rotation);}
	      if(dirRocket == 8){Instantiate(rocket,point_GenRocket8.position,point_GenRocket8.rotation);}
	      
	      // Resetting to zero drops any overshoot, so at 60 fps the gap is 0.9 s plus up to one
	      // frame.
	      timeFire = 0;
	   }
	}
	
	void Update () {
	   
	   if(tank.isLive && tank.haveMyTarget){
	      
	      Fire();
	   }
	}
}
