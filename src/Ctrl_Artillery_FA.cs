using UnityEngine;

public class Ctrl_Artillery_FA : MonoBehaviour {
    public float firePower;
    public int signal_GunReady;
}
