// The rules the GI jobs rest on: stock, ready timers and the unit cap; the German base's levels and
// the win and loss counts; the saved mission; the ad callback; damage by tag and tactic; the mends.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using static GITests;

public class GIRulesTests
{
    /// <summary>
    /// Mission 1 is expected to hide the heavy-tank button, and mission 3 to open with the stock
    /// read back below. A sniper batch is then spent, and total_US is pushed up, so the ready timer
    /// and the unit cap are checked through the private fields the buttons use.
    /// </summary>
    [Fact]
    public void StockReadyTimersAndTheUnitCap()
    {
        Play.Start("Mission_01_GI");
        Play.Frames(1);
        Assert.False(Drawn("image_US_HeavyTank"));

        Play.Start("Mission_03_GI");
        Play.Frames(1);
        // F reads the private stock fields by reflection; these are mission 3's opening counts,
        // one frame after load.
        Assert.Equal(80, F<int>(M, "num_US_Rifle"));
        Assert.Equal(16, F<int>(M, "num_US_HeavyTank"));
        Assert.Equal(4, F<int>(M, "num_UK_Spitfire"));
        Play.Click("image_US_Sniper");
        // After 250 frames, four units are expected out and 47 snipers left in stock. By then
        // signal_GenSniper is cleared, and the sniper button is still hidden by its ready timer.
        Play.Frames(250);
        Assert.Equal(4, M.total_US);
        Assert.Equal(47, F<int>(M, "num_US_Sniper"));
        Assert.False(F<bool>(M, "signal_GenSniper"));
        Assert.False(Drawn("image_US_Sniper"));
        // The next 260 frames cover the rest of the ready timer, so the sniper button must be
        // drawn again.
        Play.Frames(260);
        Assert.True(Drawn("image_US_Sniper"));

        // At 45 US units the cap is reached: the rifle stock label "80" is hidden, and a rifle
        // click leaves signal_GenRifle false while rifle_Ready stays true, so no batch starts.
        M.total_US = 45;
        Play.Frames(1);
        Assert.False(Drawn("80"));
        Play.Click("image_US_Rifle");
        Assert.False(F<bool>(M, "signal_GenRifle"));
        Assert.True(F<bool>(M, "rifle_Ready"));
    }

    [Fact]
    public void GermanBaseLevelsAndTheWinAndLossCounts()
    {
        Play.Start("Mission_01_GI");
        Play.Frames(1);
        // Each level gets six hits, yet the count must land on 5 × level, so hits past a level's
        // cap are dropped until the next frame raises processLevel. At level 1, six calls leave 5
        // and processLevel becomes 2; after three rounds the count is 15 and processLevel is 4.
        for (int level = 1; level <= 3; level++)
        {
            for (int i = 0; i < 6; i++) M.AddHitCounts_German();
            Assert.Equal(5 * level, M.hitCount_GermanBase);
            Play.Frames(1);
            Assert.Equal(level + 1, M.processLevel);
        }
        // With the last level reached, 150 frames let the German base point move past x = 319.
        Play.Frames(150);
        Assert.True(M.point_GermanBase.position.x > 319f);
        // From 15, five more hits (20) do not end the mission; the sixth does, as a win with
        // missionStatus 1.
        for (int i = 0; i < 5; i++) M.AddHitCounts_German();
        Play.Frames(1);
        Assert.False(M.missionFinished);
        M.AddHitCounts_German();
        Play.Frames(1);
        Assert.Equal(1, M.missionStatus);
        Assert.True(M.missionFinished);

        Play.Start("Mission_01_GI");
        Play.Frames(1);
        // The US base gives the loss the same way: 15 hits leave the mission running, and the 16th
        // sets missionStatus to -1.
        for (int i = 0; i < 15; i++) M.AddHitCounts_US();
        Play.Frames(1);
        Assert.False(M.missionFinished);
        M.AddHitCounts_US();
        Play.Frames(1);
        Assert.Equal(-1, M.missionStatus);
    }

    [Fact]
    public void SavedMissionMissingOrShortStartsAtOne()
    {
        Play.Start("MainMenu_GI");
        // A fresh world has no save file, and the mission number falls back to 1.
        Assert.False(File.Exists(SaveFile));
        Assert.Equal(1, MainDataManager_GI.mainDataManager.currentMissionNum);

        // Two bytes are too short for an int. Right after loading the number reads 0; one frame
        // later it is 1, written back as four bytes, and the continue button stays hidden.
        File.WriteAllBytes(SaveFile, new byte[] { 9, 0 });
        World.Reset();
        World.LoadScene("MainMenu_GI");
        Assert.Equal(0, MainDataManager_GI.mainDataManager.currentMissionNum);
        Play.Frames(1);
        Assert.Equal(1, MainDataManager_GI.mainDataManager.currentMissionNum);
        Assert.Equal(1, BitConverter.ToInt32(File.ReadAllBytes(SaveFile)));
        Assert.False(Drawn("image_ContinueButton"));

        // Loading the zombie mission must leave a saved 5 untouched.
        File.WriteAllBytes(SaveFile, BitConverter.GetBytes(5));
        World.Reset();
        World.LoadScene("Mission_Zombie_GI");
        Play.Frames(1);
        Assert.Equal(5, BitConverter.ToInt32(File.ReadAllBytes(SaveFile)));
    }

    [Fact]
    public void AdCallbackFinishedSkippedAndFailed()
    {
        Play.Start("Mission_01_GI");
        Play.Frames(1);
        UnityAds_GI ads = Play.Get<UnityAds_GI>("UnityAds_GI");
        // The result callback is private, so it is fetched and invoked by reflection.
        MethodInfo answer = typeof(UnityAds_GI).GetMethod("OnAdsShowResultCallBack", BindingFlags.Instance | BindingFlags.NonPublic);
        // ask raises all five flags, answers with one result, expects every flag cleared, then
        // runs a frame so the granted units appear.
        Action<ShowResult> ask = result =>
        {
            ads.inMission = ads.addReinforcements = ads.addRocketTank = ads.addAircraft = ads.addBritish = true;
            answer.Invoke(ads, new object[] { result });
            Assert.False(ads.inMission || ads.addReinforcements || ads.addRocketTank || ads.addAircraft || ads.addBritish);
            Play.Frames(1);
        };

        // Counts add up across the three answers. Failed grants nothing (70 rifles, no US
        // vehicles). Skipped lifts rifles to 120 and vehicles to 7 and adds one air support.
        // Finished lifts rifles to 220 (100 more) and vehicles to 22 (15 more).
        ask(ShowResult.Failed);
        Assert.Equal(70, F<int>(M, "num_US_Rifle"));
        Assert.Equal(0, USVehicles());

        ask(ShowResult.Skipped);
        Assert.Equal(120, F<int>(M, "num_US_Rifle"));
        Assert.Equal(30, F<int>(M, "num_US_P51"));
        Assert.Equal(7, USVehicles());
        Assert.Equal(1, Count<ClosedAirSupport_GI>());

        ask(ShowResult.Finished);
        Assert.Equal(220, F<int>(M, "num_US_Rifle"));
        Assert.Equal(22, USVehicles());
        Assert.True(Drawn("image_Player_BritishTank"));

        // With inMission still false from the last answer, a Finished result must leave addBritish
        // set and add no vehicle.
        ads.addBritish = true;
        answer.Invoke(ads, new object[] { ShowResult.Finished });
        Assert.True(ads.addBritish);
        Assert.Equal(22, USVehicles());
    }

    /// <summary>
    /// Hit points are set to 1000 first, so the return value is what this one hit took. The struck
    /// object gets the tag as both its name and its tag, and signal_Tactics is set before the hit
    /// because the results below differ by tactic.
    /// </summary>
    static int Damage(Component unit, string hp, string tag, int tactic)
    {
        M.signal_Tactics = tactic;
        GameObject other = new GameObject(tag);
        other.tag = tag;
        other.SetActive(false);
        Set(unit, hp, 1000);
        unit.GetType().GetMethod("OnTriggerEnter", BindingFlags.Instance | BindingFlags.NonPublic)
            .Invoke(unit, new object[] { other.AddComponent<BoxCollider>() });
        return 1000 - F<int>(unit, hp);
    }

    [Fact]
    public void DamageByTagAndTactic()
    {
        Play.Start("Mission_01_GI");
        Play.Frames(1);
        Ctrl_Soldier_GI us = Spawn(M.soldier_US_Rifle, -150f, 0f).GetComponent<Ctrl_Soldier_GI>();
        Ctrl_Soldier_GI german = Spawn(M.soldier_German_Rifle, 150f, 0f, false).GetComponent<Ctrl_Soldier_GI>();
        Ctrl_Tank_GI tank = Spawn(M.tank_US_Sherman, -150f, 30f).GetComponent<Ctrl_Tank_GI>();
        Play.Frames(1);

        // Ranges allow for random damage. The same German bullet does 1 to 4 under tactic 0 but
        // exactly 1 under tactic 1; tactic 2 is the value the mobile button sets in GI7.
        Assert.InRange(Damage(us, "hitpoint", "GermanBullet", 0), 1, 4);
        Assert.Equal(1, Damage(us, "hitpoint", "GermanBullet", 1));
        Assert.InRange(Damage(us, "hitpoint", "Enemy", 2), 4, 8);
        Assert.InRange(Damage(us, "hitpoint", "GermanHE", 2), 11, 14);
        Assert.InRange(Damage(us, "hitpoint", "Bomb", 1), 35, 44);
        // A side's own bullets and shells do no damage to it: USBullet on the US soldier, GermanHE
        // on the German one.
        Assert.Equal(0, Damage(us, "hitpoint", "USBullet", 0));
        Assert.InRange(Damage(german, "hitpoint", "USBullet", 1), 1, 4);
        Assert.InRange(Damage(german, "hitpoint", "USHE", 1), 10, 14);
        Assert.Equal(0, Damage(german, "hitpoint", "GermanHE", 0));
        Assert.InRange(Damage(tank, "hitpoint", "GermanHE", 0), 35, 44);
        Assert.InRange(Damage(tank, "hitpoint", "GermanBullet", 2), 4, 8);

        // A lost flak gun of our own counts no enemy kill.
        Ctrl_Flak_GI flak = Play.Get<Ctrl_Flak_GI>("Flak_GI");
        flak.isEnemy = false;
        // The count is read before hit points drop to 0, so a kill credited in the next frame
        // would show as a change.
        int killed = M.num_EnemyTroopsKilled;
        Set(flak, "hitpoint", 0);
        Play.Frames(1);
        Assert.False(flak.isLive);
        Assert.Equal(killed, M.num_EnemyTroopsKilled);
    }

    [Fact]
    public void EnemyDetectionTakesTheEnemyTactic()
    {
        Play.Start("Mission_01_GI");
        Play.Frames(1);
        Spawn(M.soldier_US_Rifle, -20f, 0f);
        Ctrl_Soldier_GI german = Spawn(M.soldier_German_Rifle, 20f, 0f, false).GetComponent<Ctrl_Soldier_GI>();
        Spawn(M.soldier_US_Rifle, -20f, 20f);
        Ctrl_Zombie_GI zombie = Spawn(M.zombie_Rifle, 30f, 20f, false).GetComponent<Ctrl_Zombie_GI>();
        Play.Frames(1);
        // The zombie's range is widened to 200, well over the 50-unit gap to the US soldier at
        // (-20, 20).
        Set(zombie, "detectionRange", 200f);
        Play.Frames(59);
        Assert.Equal(0, M.signal_Tactics);
        Assert.Equal(1, M.signal_EnemyTactics);
        Assert.True(F<bool>(german, "haveMyTarget") && F<bool>(german, "activated_DefenseTactic"));
        Assert.True(F<bool>(zombie, "haveMyTarget") && F<bool>(zombie, "activated_DefenseTactic"));
    }

    [Fact]
    public void RocketsLeaveFromAllEightLaunchPoints()
    {
        Play.Start("Mission_01_GI");
        Play.Frames(1);
        Ctrl_Tank_GI tank = Spawn(M.tank_US_RocketTank, -150f, 0f).GetComponent<Ctrl_Tank_GI>();
        Play.Frames(1);
        HashSet<Ctrl_Bomb_GI> seen = new HashSet<Ctrl_Bomb_GI>();
        HashSet<float> heights = new HashSet<float>();
        // The loop runs for up to 600 frames and stops once four launch heights are seen. The seen
        // set counts each rocket once, and heights above the tank are rounded to two decimals so
        // float noise does not split one height into two.
        for (int i = 0; i < 600 && heights.Count < 4; i++)
        {
            // The flag is set again before every frame, so the tank holds a target for the whole
            // loop.
            tank.haveMyTarget = true;
            Play.Frames(1);
            foreach (Ctrl_Bomb_GI rocket in World.SceneObjects().Select(g => g.GetComponent<Ctrl_Bomb_GI>()).Where(b => b != null && b.isRocket))
                if (seen.Add(rocket)) heights.Add((float)Math.Round(rocket.transform.position.y - tank.transform.position.y, 2));
        }
        Assert.Equal(4, heights.Count);
        Assert.All(heights, h => Assert.InRange(h, 4f, 5.75f));
    }
}
