/*
 * Keeps the camera rig about 10 units above ground tagged "Land", easing toward that height each
 * frame. While shakeOn is set, it instead jitters around the last settled position with a decaying
 * offset. Shake sets that offset and ends the shake 0.5 s later, so shakeOn must also be set for it
 * to show.
 */
using UnityEngine;

public class MissionView_GI : MonoBehaviour {

	public bool shakeOn;
	public Vector3 Power = Vector3.up;
	Vector3 positionTemp;
	Transform m_transform;
	
	Vector3 forcePower;

	Vector3 landPosition = new Vector3();
	RaycastHit hitLand;
	
	void Start () {
	
		m_transform = transform;
		Camera.main.fieldOfView = 42;
	}

	public void Shake(Vector3 power){
		
		forcePower = -power;
		Invoke("Release_ShakeOn",0.5f);
	}

	void AttachToLand(){

		// The ray starts 550 units up and 2 back in local space and casts along local down for up
		// to 3500 units; non-Land hits leave the height unchanged.
		if(Physics.Raycast(transform.TransformPoint(Vector3.forward * -2 + Vector3.up * 550) , transform.up*-1 , out hitLand , 3500) && hitLand.collider.gameObject.CompareTag("Land")){

			landPosition.x = transform.position.x;
			landPosition.y = hitLand.point.y + 10;
			landPosition.z = transform.position.z;

			transform.position = Vector3.Lerp(transform.position,landPosition,Time.deltaTime * 15);
		}

		// Stores the settled position that the shake oscillates around.
		positionTemp = transform.position;
	}

	void Release_ShakeOn(){

		shakeOn = false;
	}
	
	void Update () {
	
		if(shakeOn){

			forcePower = Vector3.Lerp(forcePower,Vector3.zero,Time.deltaTime * 5);

			transform.position = positionTemp + new Vector3 (
												Mathf.Cos(Time.time * 80) * forcePower.x,
												Mathf.Cos(Time.time * 80) * forcePower.y,
												Mathf.Cos(Time.time * 80) * forcePower.z
												 );

		}else{

			AttachToLand();
		}

		if(Input.GetKeyDown(KeyCode.V)){
			shakeOn = true;
			Shake(Vector3.up * 0.5f);
		}
	}
}
