/*
 * The gun tagged Artillery. A shell in front of it reads firePower with a backward raycast and
 * flies at about that speed; the barrel comes up while signal_GunReady is 1 and rests in its
 * holder at 0.
 */
using UnityEngine;

public class Ctrl_Artillery_FA : MonoBehaviour {

	public float firePower;

	public int signal_GunReady;
}
