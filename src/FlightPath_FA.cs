/*
 * Draws an on-screen marker for a world point: a flag with a caption chosen by type_FlightPath
 * when the point is ahead of the main view and inside the screen margin. OnGUI projects the point
 * with the main camera on every GUI pass and uses the MainView_FA transform to tell ahead from
 * behind. For points outside the margin or behind the view, it works out where the line from
 * screen center meets the margin rectangle. Start looks up the two scene controllers by object
 * name and takes the wing commander's selected number, which type 1 markers show.
 */
using UnityEngine;

public class FlightPath_FA : MonoBehaviour {

    Ctrl_WingCommander_FA wingCommand;
    Ctrl_MainView_FA view;

    /// <summary>
    /// Picks the caption and lifetime: -1 enemy return point, 0 own return point, 1 numbered
    /// formation path removed after 5 s, 2 TOL path, 3 field center; any other value draws the bare
    /// flag.
    /// </summary>
    public int type_FlightPath;

    public Texture image_FlightPathFlag;

    /// <summary>
    /// Taken once at Start, so later changes to the wing commander's selection don't renumber an
    /// existing marker.
    /// </summary>
    int pathNum;

    //Prame
    int size_TI = Screen.height / 15;

    void Start () {
        // Both lookups need scene objects with exactly these names, and GetComponent on a missing
        // one throws.
        wingCommand = GameObject.Find("WingCommander_FA").GetComponent<Ctrl_WingCommander_FA>();

        view = GameObject.Find("MainView_FA").GetComponent<Ctrl_MainView_FA>();

        pathNum = wingCommand.selectedViewNum_OurForces;

        if (type_FlightPath == 1)
        {
            Destroy(this.gameObject, 5.0f);
        }
    }
    
    void OnGUI()
    {
        // Built anew on every GUI pass; font height is screen height / 55, about 19 px at 1080.
        GUIStyle guiStyle = new GUIStyle();

        guiStyle.richText = true;
        guiStyle.fontSize = Screen.height / 55;
        guiStyle.normal.textColor = Color.white;

        // Screen coordinates count y up from the bottom, so the draw calls below flip y with
        // Screen.height - y for GUI's top-down space.
        Vector3 pos_Tag = Camera.main.WorldToScreenPoint(transform.position);

        Vector3 pos_Delta = view.transform.position - transform.position;

        // The dot of (view minus marker) with the view's forward is zero or negative when the
        // marker is ahead of or level with the view, and positive when it is behind.
        if (Vector3.Dot(pos_Delta, view.transform.forward) <= 0)
        {
            // Outside the margin, the four checks run in order, and each moves the point along the
            // line through screen center, so a later check can correct an earlier one and the
            // point ends on the margin rectangle. Example at 1920x1080: projected (-100, 700)
            // gives slope 160 / -1060 ≈ -0.151; x becomes 36 and y ≈ -0.151 × (36 - 960) + 540 ≈
            // 679.
            if(pos_Tag.x < size_TI / 2 || pos_Tag.x > Screen.width - size_TI / 2 || pos_Tag.y < size_TI / 2 || pos_Tag.y > Screen.height - size_TI / 2)
            {
                if (pos_Tag.x < size_TI / 2)
                {
                    pos_Tag.x = size_TI / 2;
                    pos_Tag.y = ((Camera.main.WorldToScreenPoint(transform.position).y - Screen.height / 2) / (Camera.main.WorldToScreenPoint(transform.position).x - Screen.width / 2)) * (pos_Tag.x - Screen.width / 2) + Screen.height / 2;
                }
                
                if (pos_Tag.x > Screen.width - size_TI / 2)
                {
                    pos_Tag.x = Screen.width - size_TI / 2;
                    pos_Tag.y = ((Camera.main.WorldToScreenPoint(transform.position).y - Screen.height / 2) / (Camera.main.WorldToScreenPoint(transform.position).x - Screen.width / 2)) * (pos_Tag.x - Screen.width / 2) + Screen.height / 2;
                }
                
                if (pos_Tag.y < size_TI / 2)
                {
                    pos_Tag.y = size_TI / 2;
                    pos_Tag.x = ((Camera.main.WorldToScreenPoint(transform.position).x - Screen.width / 2) / (Camera.main.WorldToScreenPoint(transform.position).y - Screen.height / 2)) * (pos_Tag.y - Screen.height / 2) + Screen.width / 2;
                }

                if (pos_Tag.y > Screen.height - size_TI / 2)
                {
                    pos_Tag.y = Screen.height - size_TI / 2;
                    pos_Tag.x = ((Camera.main.WorldToScreenPoint(transform.position).x - Screen.width / 2) / (Camera.main.WorldToScreenPoint(transform.position).y - Screen.height / 2)) * (pos_Tag.y - Screen.height / 2) + Screen.width / 2;
                }
            }
            else
            {
                // The flag is a size_TI/2 square centered on the point; most captions sit a
                // quarter unit higher than the flag.
                GUI.DrawTexture(new Rect(pos_Tag.x - size_TI / 4, Screen.height - pos_Tag.y - size_TI / 4, size_TI / 2, size_TI / 2), image_FlightPathFlag);

                if (type_FlightPath == 0)
                {
                    GUI.Label(new Rect(pos_Tag.x - size_TI / 4, Screen.height - pos_Tag.y - size_TI / 2, size_TI / 2, size_TI / 2), "OurForces Return Point", guiStyle);
                }

                if (type_FlightPath == -1)
                {
                    GUI.Label(new Rect(pos_Tag.x - size_TI / 4, Screen.height - pos_Tag.y - size_TI / 2, size_TI / 2, size_TI / 2), "Enemy Return Point", guiStyle);
                }

                if (type_FlightPath == 1)
                {
                    // The path number lies exactly over the flag; the caption below is shifted a
                    // further quarter unit left and up.
                    GUI.Label(new Rect(pos_Tag.x - size_TI / 4, Screen.height - pos_Tag.y - size_TI / 4, size_TI / 2, size_TI / 2), "" + pathNum, guiStyle);
                    GUI.Label(new Rect(pos_Tag.x - size_TI / 2, Screen.height - pos_Tag.y - size_TI / 2, size_TI / 2, size_TI / 2), "Formation Flight Path", guiStyle);
                }
                
                if(type_FlightPath == 2)
                {
                    GUI.Label(new Rect(pos_Tag.x - size_TI / 4, Screen.height - pos_Tag.y - size_TI / 2, size_TI / 2, size_TI / 2), "TOL Path", guiStyle);
                    GUI.Label(new Rect(pos_Tag.x - size_TI / 4, Screen.height - pos_Tag.y - size_TI / 4, size_TI / 2, size_TI / 2), image_FlightPathFlag);
                }
                
                if(type_FlightPath == 3)
                {
                    GUI.Label(new Rect(pos_Tag.x - size_TI / 4, Screen.height - pos_Tag.y - size_TI / 2, size_TI / 2, size_TI / 2), "Field Center", guiStyle);
                }
            }
        }
        else
        {
            // Behind the view, the same edge projection is applied whenever the projected point
            // lies outside the margin.
            if (pos_Tag.x < size_TI/2 || pos_Tag.x > Screen.width - size_TI/2 || pos_Tag.y < size_TI/2 || pos_Tag.y > Screen.height - size_TI/2)
            {
                if (pos_Tag.x < size_TI / 2)
                {
                    pos_Tag.x = size_TI / 2;
                    pos_Tag.y = ((Camera.main.WorldToScreenPoint(transform.position).y - Screen.height / 2) / (Camera.main.WorldToScreenPoint(transform.position).x - Screen.width / 2)) * (pos_Tag.x - Screen.width / 2) + Screen.height / 2;
                }
                
                if (pos_Tag.x > Screen.width - size_TI / 2 )
                {
                    pos_Tag.x = Screen.width - size_TI / 2;
                    pos_Tag.y = ((Camera.main.WorldToScreenPoint(transform.position).y - Screen.height / 2) / (Camera.main.WorldToScreenPoint(transform.position).x - Screen.width / 2)) * (pos_Tag.x - Screen.width / 2) + Screen.height / 2;
                }
                
                if (pos_Tag.y < size_TI / 2)
                {
                    pos_Tag.y = size_TI / 2;
                    pos_Tag.x = ((Camera.main.WorldToScreenPoint(transform.position).x - Screen.width / 2) / (Camera.main.WorldToScreenPoint(transform.position).y - Screen.height / 2)) * (pos_Tag.y - Screen.height / 2) + Screen.width / 2;
                }
                
                if (pos_Tag.y > Screen.height - size_TI / 2)
                {
                    pos_Tag.y = Screen.height-size_TI/2;
                    pos_Tag.x = ((Camera.main.WorldToScreenPoint(transform.position).x - Screen.width / 2) / (Camera.main.WorldToScreenPoint(transform.position).y - Screen.height / 2)) * (pos_Tag.y - Screen.height / 2) + Screen.width / 2;
                }
            }
            else
            {
                // Inside the margin but behind: the point is first pushed to the left or right
                // edge, then to the top or bottom edge along the center line, and finally x is
                // clamped into the margin, so it always ends on the top or bottom border.
                if (pos_Tag.x <= Screen.width / 2)
                {
                    pos_Tag.x = size_TI / 2;
                    pos_Tag.y = ((Camera.main.WorldToScreenPoint(transform.position).y - Screen.height / 2) / (Camera.main.WorldToScreenPoint(transform.position).x - Screen.width / 2)) * (pos_Tag.x - Screen.width / 2) + Screen.height / 2;
                }
                
                if (pos_Tag.x > Screen.width / 2)
                {
                    pos_Tag.x = Screen.width - size_TI / 2;
                    pos_Tag.y = ((Camera.main.WorldToScreenPoint(transform.position).y - Screen.height / 2) / (Camera.main.WorldToScreenPoint(transform.position).x - Screen.width / 2)) * (pos_Tag.x - Screen.width / 2) + Screen.height / 2;
                }
                
                if (pos_Tag.y <= Screen.height / 2)
                {
                    pos_Tag.y = size_TI / 2;
                    pos_Tag.x = ((Camera.main.WorldToScreenPoint(transform.position).x - Screen.width / 2) / (Camera.main.WorldToScreenPoint(transform.position).y - Screen.height / 2)) * (pos_Tag.y - Screen.height / 2) + Screen.width / 2;
                }

                if (pos_Tag.y > Screen.height / 2)
                {
                    pos_Tag.y = Screen.height - size_TI / 2;
                    pos_Tag.x = ((Camera.main.WorldToScreenPoint(transform.position).x - Screen.width / 2) / (Camera.main.WorldToScreenPoint(transform.position).y - Screen.height / 2)) * (pos_Tag.y - Screen.height / 2) + Screen.width / 2;
                }

                if(pos_Tag.x < size_TI / 2)
                {
                    pos_Tag.x = size_TI / 2;
                }
                
                if(pos_Tag.x > Screen.width - size_TI / 2)
                {
                    pos_Tag.x = Screen.width - size_TI / 2;
                }
            }
        }
    }
}
