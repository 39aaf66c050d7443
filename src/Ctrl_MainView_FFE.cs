/*
 * Eases this camera toward one of three preset view points, chosen each frame from the mainClient
 * value on the MainClientUI_FFE object that Start finds. The camera moves only while that object's
 * signal_HideClientImages is 0.
 */
using UnityEngine;

public class Ctrl_MainView_FFE : MonoBehaviour
{
    public Transform point_MainClientView;
    public Transform point_MissionSelectionClientView;
    public Transform point_MissionSelectionItalyClientView;

    private MainClientUI_FFE mainClientUI;


    void Start()
    {
        // The lookup is by exact object name, and Update reads the result every frame, so that
        // object must exist when Start runs.
        mainClientUI = GameObject.Find("MainClientUI_FFE").GetComponent<MainClientUI_FFE>();
    }


    void Update()
    {
        // Any nonzero value freezes the camera wherever the last easing left it.
        if(mainClientUI.signal_HideClientImages == 0)
        {
            // A Lerp factor of deltaTime * 3 closes about 5% of the remaining gap per frame at 60
            // fps, so the camera slows as it nears the point.
            if(mainClientUI.mainClient == 0)
            {
                //main client
                this.transform.position = Vector3.Lerp(this.transform.position, point_MainClientView.position, Time.deltaTime * 3f);
                this.transform.rotation = Quaternion.Lerp(this.transform.rotation, point_MainClientView.rotation, Time.deltaTime * 3f);

            }
            if (mainClientUI.mainClient == 1)
            {

                //north africa client
                this.transform.position = Vector3.Lerp(this.transform.position, point_MissionSelectionClientView.position, Time.deltaTime * 3f);
                this.transform.rotation = Quaternion.Lerp(this.transform.rotation, point_MissionSelectionClientView.rotation, Time.deltaTime * 3f);
                
            }
            // A mainClient value other than 0, 1 or 2 leaves the camera where it is.
            if (mainClientUI.mainClient == 2)
            {

                //italy client
                this.transform.position = Vector3.Lerp(this.transform.position, point_MissionSelectionItalyClientView.position, Time.deltaTime * 3f);
                this.transform.rotation = Quaternion.Lerp(this.transform.rotation, point_MissionSelectionItalyClientView.rotation, Time.deltaTime * 3f);
            }

        }
    }
}
