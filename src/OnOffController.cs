/*
 * Each frame shows JL and JR while OperationManager_FFE has selectedPart 1 and hides them for any
 * other value; the manager is found by object name in Awake.
 */
using UnityEngine;

public class OnOffController : MonoBehaviour {

    public GameObject JL;
    public GameObject JR;
    OperationManager_FFE opsManager;

    void Awake()
    {
        opsManager = GameObject.Find("OperationManager_FFE").GetComponent<OperationManager_FFE>();
    }
	
	void Update () {
        if (opsManager.selectedPart == 1)
        {
            JL.SetActive(true);
            JR.SetActive(true);
        }
        else
        {
            JL.SetActive(false);
            JR.SetActive(false);
        }
	}
}
