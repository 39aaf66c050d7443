/*
 * Survives scene loads via DontDestroyOnLoad, keeping four public integer signals and two public
 * ad entry points in one place.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAds_FFE : MonoBehaviour
{
    public int signal_Reinforcement = 0;
    public int signal_Revival = 0;
    public int signal_Resupply = 0;
    public int signal_UpgradeGun = 0;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    public void ShowAds()
    {
    }

    public void ShowRewardedAds()
    {
    }
}
