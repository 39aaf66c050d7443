/*
 * Survives scene loads via DontDestroyOnLoad, keeping four public integer signals and two public
 * ad entry points in one place. Callers set a signal and show an ad; a finished ad grants what each
 * raised signal asks, and any result clears the signals.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAds_FFE : MonoBehaviour
{
    public int signal_Reinforcement = 0;
    public int signal_Revival = 0;
    public int signal_Resupply = 0;
    public int signal_UpgradeGun = 0;

    private string mstrAdsID = "YOUR_ANDROID_GAME_ID";

    ShowOptions _ShowOpt = new ShowOptions();

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            mstrAdsID = ("YOUR_IOS_GAME_ID");
        }

        Advertisement.Initialize(mstrAdsID, false);

        _ShowOpt.resultCallback = OnAdsShowResultCallBack;
    }

    void OnAdsShowResultCallBack(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            if (signal_Reinforcement == 1)
            {
                GameObject.Find("OperationManager_FFE").GetComponent<OperationManager_FFE>().signal_Reinforcement = 1;
            }
            if (signal_Revival == 1)
            {
                GameObject.Find("FrontObserver_FFE").GetComponent<Ctrl_FrontObserver_FFE>().Revival();
            }
            if (signal_UpgradeGun == 1)
            {
                GameObject.Find("FrontObserver_FFE").GetComponent<Ctrl_FrontObserver_FFE>().UpgradeGun();
            }
            if (signal_Resupply == 1)
            {
                OperationManager_FFE opsManager = GameObject.Find("OperationManager_FFE").GetComponent<OperationManager_FFE>();
                opsManager.num_AvailableQF = 30;
                opsManager.num_AvailableTF = 12;
            }
        }

        signal_Reinforcement = 0;
        signal_Revival = 0;
        signal_Resupply = 0;
        signal_UpgradeGun = 0;
    }

    public void ShowAds()
    {
        Advertisement.Show(null, _ShowOpt);
    }

    public void ShowRewardedAds()
    {
        Advertisement.Show("rewardedVideo", _ShowOpt);
    }
}
