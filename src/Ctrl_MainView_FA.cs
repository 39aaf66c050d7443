using UnityEngine;

public class Ctrl_MainView_FA : MonoBehaviour {
    public int camPos;
}
