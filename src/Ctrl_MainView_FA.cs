/*
 * Holds the main view's camera position mode, which the view's followers read: at 55 the gun's
 * barrel follows signal_GunReady (Ctrl_MainBarrel_FA), and at 66 the view trails a flying shell
 * (Ctrl_HE_FA). Other values leave both alone.
 */
using UnityEngine;

public class Ctrl_MainView_FA : MonoBehaviour {

	public int camPos;
}
