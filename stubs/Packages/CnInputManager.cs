// Stand-in for the CnControls joystick package's CnInputManager: own code, written from the calls that
// src/ makes. It hands on to the engine stand-in's Input, where the host sets axes and buttons.
using UnityEngine;

namespace CnControls
{
    public static class CnInputManager
    {
        public static float GetAxis(string axisName) { return Input.GetAxis(axisName); }
        public static bool GetButtonDown(string buttonName) { return Input.GetButtonDown(buttonName); }
    }
}
