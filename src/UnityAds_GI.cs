/*
 * Initializes Unity Ads with a platform-specific game ID and hands out reinforcements once an ad
 * ends. Callers set inMission and one or more add flags, then call ShowAds (or ShowRewardedAds).
 * The shared callback grants every flagged reinforcement on Finished, all but the British tank on
 * Skipped, and none on Failed. It clears the flags and inMission in each case.
 */
using UnityEngine;
using UnityEngine.Advertisements;
public class UnityAds_GI : MonoBehaviour
{
   private string mstrAdsID = "YOUR_ANDROID_GAME_ID";
   
   public bool inMission;
   public bool addReinforcements;
   public bool addRocketTank;
   public bool addAircraft;
   public bool addBritish;
   
   ShowOptions _ShowOpt = new ShowOptions();
   
   // Use this for initialization
   void Start ()
   {
      // Survives scene loads, so the flags and the ad callback outlive the scene that requested
      // the ad.
      DontDestroyOnLoad(this.gameObject);
      
      if (Application.platform == RuntimePlatform.Android)
      {
         mstrAdsID = ("YOUR_ANDROID_GAME_ID");
      }
      else if (Application.platform == RuntimePlatform.IPhonePlayer)
      {
         mstrAdsID = ("YOUR_IOS_GAME_ID");
      }
      else
      {
         mstrAdsID = ("YOUR_ANDROID_GAME_ID");
      }
      
      // The second argument turns test mode off, so real ads are requested.
      Advertisement.Initialize(mstrAdsID , false);
      
      // Both ShowAds and ShowRewardedAds pass this same options object, so any shown ad can
      // trigger reinforcements while inMission is set.
      _ShowOpt.resultCallback = OnAdsShowResultCallBack;
   }
    
   void OnAdsShowResultCallBack(ShowResult result)
   {
      // Without inMission nothing is granted and the add flags stay set for the next completed ad.
      if(result == ShowResult.Finished && inMission)
      {
         if(addReinforcements)
         {
            GameObject.Find("MissionPlayManager_GI").GetComponent<MissionPlayManager_GI>().Reinforcements_Soldiers();
            addReinforcements = false;
         }

         if(addRocketTank)
         {
            GameObject.Find("MissionPlayManager_GI").GetComponent<MissionPlayManager_GI>().Reinforcements_RocketTank();
            addRocketTank = false;
         }

         if(addAircraft)
         {
            GameObject.Find("MissionPlayManager_GI").GetComponent<MissionPlayManager_GI>().Reinforcements_Aircraft();
            addAircraft = false;
         }

         if(addBritish)
         {
            GameObject.Find("MissionPlayManager_GI").GetComponent<MissionPlayManager_GI>().Reinforcements_BritishTank();
            addBritish = false;
         }
         
         inMission = false;
      }
      
      // Skipping still grants soldiers, rocket tank and aircraft, but the British tank flag is
      // only cleared.
      if(result == ShowResult.Skipped && inMission)
      {
         if(addReinforcements)
         {
            GameObject.Find("MissionPlayManager_GI").GetComponent<MissionPlayManager_GI>().Reinforcements_Soldiers();
            addReinforcements = false;
         }

         if(addRocketTank)
         {
            GameObject.Find("MissionPlayManager_GI").GetComponent<MissionPlayManager_GI>().Reinforcements_RocketTank();
            addRocketTank = false;
         }

         if(addAircraft)
         {
            GameObject.Find("MissionPlayManager_GI").GetComponent<MissionPlayManager_GI>().Reinforcements_Aircraft();
            addAircraft = false;
         }

         if(addBritish)
         {
            addBritish = false;
         }
         
         inMission = false;
      }
      
      // A failed ad grants nothing and discards every pending request.
      if(result == ShowResult.Failed && inMission)
      {
         if(addReinforcements)
         {
            addReinforcements = false;
         }

         if(addRocketTank)
         {
            addRocketTank = false;
         }

         if(addAircraft)
         {
            addAircraft = false;
         }

         if(addBritish)
         {
            addBritish = false;
         }

         inMission = false;
      }
   }
   
   public void ShowAds()
   {
      // Passing null shows the project's default placement.
      Advertisement.Show(null,_ShowOpt);
   }
   
   public void ShowRewardedAds()
   {
      // Uses the placement with ID "rewardedVideo"; it must exist in the Unity Ads project
      // settings.
      Advertisement.Show("rewardedVideo",_ShowOpt);
   }
  
}
