/*
 * Holds two public flags for the unit: soldier and tank.
 */
using UnityEngine;

public class UnitInformation_GI : MonoBehaviour
{
    public bool isSoldier;
    public bool isTank;
}
