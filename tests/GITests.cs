// The GI jobs GI1 to GI15, each played from its scene through the player's builders.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class GITests
{
    /// <summary>
    /// M is looked up by name on every access, so after a restart it returns the new scene's
    /// manager; GI10 relies on this when it asserts a different instance.
    /// </summary>
    internal static MissionPlayManager_GI M { get { return Play.Get<MissionPlayManager_GI>("MissionPlayManager_GI"); } }

    /// <summary>
    /// F reads a public or private instance field by name. A wrong name makes GetField return null
    /// and the call throws, a static field is not found, and a T that doesn't match the stored type
    /// fails the cast.
    /// </summary>
    internal static T F<T>(object o, string field)
    {
        return (T)o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(o);
    }

    /// <summary>
    /// Set writes a field found the same way, and the boxed value must match the field's type: the
    /// int 1000 for hitpoint, but 200f for detectionRange.
    /// </summary>
    internal static void Set(object o, string field, object value)
    {
        o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(o, value);
    }

    /// <summary>
    /// True when any current control has exactly this label, whether an image name or drawn text
    /// such as a stock count.
    /// </summary>
    internal static bool Drawn(string label) { return World.Controls.Exists(c => c.Label == label); }

    /// <summary>
    /// The save holds the mission number as a four-byte int, written and read in these tests with
    /// BitConverter.
    /// </summary>
    internal static string SaveFile { get { return Path.Combine(Application.persistentDataPath, "playerInfo.dat"); } }

    // A copy of a unit prefab placed where the test wants it (crew soldiers are not moved back on Start).
    internal static GameObject Spawn(GameObject prefab, float x, float z, bool towardGermans = true)
    {
        // A yaw of 90 turns the prefab's forward axis to +x, and -90 turns it to -x; only a
        // soldier component is marked as crew.
        GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab, new Vector3(x, 0f, z), Quaternion.Euler(0f, towardGermans ? 90f : -90f, 0f));
        Ctrl_Soldier_GI soldier = go.GetComponent<Ctrl_Soldier_GI>();
        if (soldier != null) soldier.isCrew = true;
        return go;
    }

    internal static int Count<T>() where T : Component { return World.Count(typeof(T)); }

    /// <summary>
    /// US vehicles are scene objects with a Ctrl_Tank_GI not marked as enemy; the reinforcement
    /// tests compare this total after each grant.
    /// </summary>
    internal static int USVehicles() { return World.SceneObjects().Count(g => g.GetComponent<Ctrl_Tank_GI>() is Ctrl_Tank_GI t && !t.isEnemy); }

    [Fact]
    public void GI1_MenuStartsContinuesAndTogglesSound()
    {
        Play.Start("MainMenu_GI");
        Play.Frames(1);
        // Before any save and without the Android setting, neither continue nor exit is drawn.
        Assert.False(Drawn("image_ContinueButton"));
        Assert.False(Drawn("image_Exit"));
        Play.Click("image_SoundOff");
        Play.Frames(1);
        Assert.True(Drawn("image_SoundOn"));
        Play.Click("image_StartButton");
        Assert.Equal("Mission_01_GI", World.SceneName);

        // World.Reset leaves the save file in place, so the menu reads the 3 written here and
        // continue loads mission 3.
        File.WriteAllBytes(SaveFile, BitConverter.GetBytes(3));
        World.Reset();
        World.LoadScene("MainMenu_GI");
        Play.Frames(1);
        Play.Click("image_ContinueButton");
        Assert.Equal("Mission_03_GI", World.SceneName);

        World.LoadScene("MainMenu_GI");
        // Under Android the exit button is expected to appear. The finally clears the variable
        // even when the assert throws, so later tests run without it.
        Environment.SetEnvironmentVariable("UNITY_PLATFORM", "Android");
        try
        {
            Play.Frames(1);
            Assert.True(Drawn("image_Exit"));
        }
        finally { Environment.SetEnvironmentVariable("UNITY_PLATFORM", null); }
        Play.Click("image_ZombieButton");
        Assert.Equal("Mission_Zombie_GI", World.SceneName);
        World.LoadScene("MainMenu_GI");
        Play.Frames(1);
        // After the zombie mission the menu is expected to offer continue again.
        Assert.True(Drawn("image_ContinueButton"));
    }

    [Fact]
    public void GI2_MissionReachedIsKeptAcrossRunsAndF12ResetsIt()
    {
        Play.Start("Mission_04_GI");
        Play.Frames(1);
        // Playing mission 4 for one frame stores 4; continue in the reset world returns to it, and
        // F12 rewrites the save to 1.
        Assert.Equal(4, BitConverter.ToInt32(File.ReadAllBytes(SaveFile)));

        World.Reset();
        World.LoadScene("MainMenu_GI");
        Play.Frames(1);
        Play.Click("image_ContinueButton");
        Assert.Equal("Mission_04_GI", World.SceneName);
        World.PressKey(KeyCode.F12);
        Play.Frames(1);
        Assert.Equal(1, BitConverter.ToInt32(File.ReadAllBytes(SaveFile)));
    }

    [Fact]
    public void GI3_MenuBackdropSpawnsFollowsSoundAndClears()
    {
        Play.Start("MainMenu_GI");
        MainEffectManager_GI effects = Play.Get<MainEffectManager_GI>("MainEffectManager_GI");
        // With count_Bullet preset, 100 frames yield ten bullet effects, and a further 100 bring
        // one unit and one explosion.
        Set(effects, "count_Bullet", 340);
        Play.Frames(100);
        Assert.Equal(10, Count<MainBulletEffect_GI>());
        Play.Frames(100);
        Assert.Equal(1, Count<MainUnit_GI>());
        Assert.Equal(1, Count<MainExplosionEffect_GI>());
        AudioSource music = Play.Get<AudioSource>("MainBGM_GI");
        Assert.True(music.loop && music.playing);
        // Menu music loops from the start at volume 0. Turning sound on sets music to 0.3 and the
        // effect source to 1.
        Assert.Equal(0f, music.volume);
        Play.Click("image_SoundOff");
        Play.Frames(1);
        Assert.Equal(0.3f, music.volume);
        Assert.Equal(1f, Play.Get<AudioSource>("MainEffectManager_GI").volume);

        // Once missionStarted is set, ten frames must clear every backdrop unit and effect and
        // show the loading image.
        Play.Get<MainClientManager_GI>("MainClientManager_GI").missionStarted = true;
        Play.Frames(10);
        Assert.Equal(0, Count<MainUnit_GI>() + Count<MainBulletEffect_GI>() + Count<MainExplosionEffect_GI>());
        Assert.True(World.Find("loadingImage").activeSelf);
    }

    [Fact]
    public void GI4_UnitButtonSendsItsBatchOneAtATime()
    {
        Play.Start("Mission_01_GI");
        Play.Frames(1);
        Play.Click("image_US_Rifle");
        Play.Frames(1);
        Assert.False(Drawn("image_US_Rifle"));
        // The rifle button hides as soon as the batch starts; 55 frames in, one rifleman is out
        // and the stock is 69.
        Play.Frames(54);
        Assert.Equal(1, M.total_US);
        Assert.Equal(69, F<int>(M, "num_US_Rifle"));
        float y = World.Controls.Find(c => c.Label == "image_Player_Rifle").Rect.y;
        Play.Frames(50);
        Assert.Equal(2, M.total_US);
        // Before the second unit leaves, the player's rifle icon has risen by more than 50 pixels,
        // which is a smaller Rect.y.
        Assert.True(World.Controls.Find(c => c.Label == "image_Player_Rifle").Rect.y < y - 50);
        Play.Frames(250);
        Assert.True(Drawn("image_US_Rifle"));
        // After the ready time the button returns with 64 drawn, six below the 70 implied by 69
        // after the first unit.
        Assert.True(Drawn("64"));
    }

    [Fact]
    public void GI5_GermanGroupsArriveAndTacticFollowsTheirNumber()
    {
        Play.Start("Mission_01_GI");
        Play.Frames(280);
        Assert.True(M.total_German >= 1);
        Assert.Contains(World.SceneObjects(), g => g.CompareTag("Enemy") && g.transform.position.x > 200f);
        // By frame 280 a German unit is past x = 200 and the enemy tactic is 1; at 20 German units
        // it switches to 0 on the next frame.
        Assert.Equal(1, M.signal_EnemyTactics);
        M.total_German = 20;
        Play.Frames(1);
        Assert.Equal(0, M.signal_EnemyTactics);

        Play.Start("Mission_Zombie_GI");
        Play.Frames(130);
        Assert.True(Count<Ctrl_Zombie_GI>() >= 1);

        Play.Start("Mission_03_GI");
        // For up to 100 frames, each pass presets time_Enemy to 10 and total_German to 0 before
        // the frame, until a JagdPanzer appears in mission 3.
        for (int i = 0; i < 100 && !World.SceneObjects().Any(g => g.name.StartsWith("German_JagdPanzer_GI")); i++)
        {
            Set(M, "time_Enemy", 10f);
            M.total_German = 0;
            Play.Frames(1);
        }
        Assert.Contains(World.SceneObjects(), g => g.name.StartsWith("German_JagdPanzer_GI"));
    }

    [Fact]
    public void GI6_UnitsReachingTheBasesCountHitsUntilTheResult()
    {
        Play.Start("Mission_01_GI");
        Play.Frames(1);
        Spawn(M.soldier_US_Rifle, 185f, 0f);
        Spawn(M.soldier_German_Rifle, -185f, 0f, false);
        Play.Frames(2);
        // Soldiers placed at x = 185 and -185 give each base one hit within two frames. From 15 US
        // base hits, one more German arrival makes 16, which is the loss count, so the defeat
        // image is drawn.
        Assert.Equal(1, M.hitCount_GermanBase);
        Assert.Equal(1, M.hitCount_USBase);
        M.hitCount_USBase = 15;
        Spawn(M.soldier_German_Rifle, -190f, 5f, false);
        Play.Frames(2);
        Assert.Equal(-1, M.missionStatus);
        Assert.True(Drawn("image_Defeat"));
    }

    [Fact]
    public void GI7_TacticButtonsChangeHowUnitsAdvance()
    {
        Play.Start("Mission_01_GI");
        Play.Frames(1);
        Transform soldier = Spawn(M.soldier_US_Rifle, -150f, 0f).transform;
        Play.Click("image_Mobile_S");
        Assert.Equal(2, M.signal_Tactics);
        float x = soldier.position.x;
        Play.Frames(20);
        Assert.True(Drawn("image_Mobile") && Drawn("image_Attack_S") && Drawn("image_Defense_S"));
        float mobile = soldier.position.x - x;
        Play.Click("image_Defense_S");
        x = soldier.position.x;
        Play.Frames(20);
        // Under defense, a soldier covers 0.6 of its mobile distance over the same 20 frames,
        // compared to two decimal places.
        Assert.Equal(0.6f, (soldier.position.x - x) / mobile, 2);
    }

    [Fact]
    public void GI8_ClickedSoldierOrTankGoesOnAlone()
    {
        Play.Start("Mission_01_GI");
        Play.Frames(1);
        Ctrl_Soldier_GI soldier = Spawn(M.soldier_US_Rifle, -160f, 0f).GetComponent<Ctrl_Soldier_GI>();
        Ctrl_Tank_GI tank = Spawn(M.tank_US_Sherman, -120f, 0f).GetComponent<Ctrl_Tank_GI>();
        Play.Frames(1);
        tank.transform.position = new Vector3(-120f, 0f, 0f);
        foreach (Component unit in new Component[] { soldier, tank })
        {
            // Each unit is clicked 1.5 units above its position, one frame apart; after 150 frames
            // both have left solo mode.
            Vector3 p = Camera.main.WorldToScreenPoint(unit.transform.position + Vector3.up * 1.5f);
            World.ClickScreen(p.x, p.y);
            Play.Frames(1);
            Assert.True(F<bool>(unit, "do_SoloMission"));
        }
        Play.Frames(150);
        Assert.False(F<bool>(soldier, "do_SoloMission"));
        Assert.False(F<bool>(tank, "do_SoloMission"));
    }

    [Fact]
    public void GI9_ViewPansBetweenTheBasesAndShakes()
    {
        Play.Start("Mission_01_GI");
        Play.Frames(5);
        Transform view = World.Find("MissionView_GI").transform;
        Assert.Equal(42f, Camera.main.fieldOfView);
        float x = view.position.x;
        Play.Click("button_MoveToRight");
        // One click right moves the view more than 3 units. Ten clicks left put it left of its
        // start yet still more than 80 units from the US base point.
        Assert.True(view.position.x > x + 3f);
        for (int i = 0; i < 10; i++) Play.Click("button_MoveToLeft");
        Assert.True(view.position.x < x);
        Assert.True(Vector3.Distance(view.position, M.point_USBase.position) > 80f);

        // An explosion effect placed at the origin turns the shake on within two frames, and it is
        // off again 30 frames later.
        UnityEngine.Object.Instantiate(M.tank_US_Sherman.GetComponent<Ctrl_Tank_GI>().explosionEffect, Vector3.zero, Quaternion.identity);
        Play.Frames(2);
        Assert.True(Play.Get<MissionView_GI>("MissionView_GI").shakeOn);
        Play.Frames(30);
        Assert.False(Play.Get<MissionView_GI>("MissionView_GI").shakeOn);
    }

    [Fact]
    public void GI10_MenuPausesAndResultLeadsOn()
    {
        Play.Start("Mission_01_GI");
        Play.Frames(1);
        Play.Click("image_Menu");
        Play.Frames(1);
        // The menu sets timeScale to 0 and hides unit buttons, and return restores 1; restart
        // reloads the scene with a new manager.
        Assert.Equal(0f, Time.timeScale);
        Assert.False(Drawn("image_US_Rifle"));
        Play.Click("image_ReturnButton");
        Play.Frames(1);
        Assert.Equal(1f, Time.timeScale);
        MissionPlayManager_GI before = M;
        Play.Click("image_Menu");
        Play.Frames(1);
        Play.Click("image_RestartButton");
        Assert.Equal("Mission_01_GI", World.SceneName);
        Assert.NotSame(before, M);
        Play.Frames(1);
        Play.Click("image_Menu");
        Play.Frames(1);
        Play.Click("image_HomeButton");
        Play.Frames(1);
        Assert.Equal("MainMenu_GI", World.SceneName);

        Play.Start("Mission_15_GI");
        Play.Frames(1);
        M.num_EnemyTroopsKilled = 5;
        World.PressKey(KeyCode.F1);
        Play.Frames(3);
        // On mission 15, F1 shows victory at once, but the kill text appears only some 25 frames
        // later; confirming then loads the ending scene.
        Assert.True(Drawn("image_Victory") && !Drawn("Enemy Troops Killed: 5"));
        Play.Frames(25);
        Assert.True(Drawn("Enemy Troops Killed: 5"));
        Play.Click("image_ConfirmButton");
        Assert.Equal("MissionEnding_GI", World.SceneName);

        Play.Start("Mission_03_GI");
        World.PressKey(KeyCode.F2);
        Play.Frames(30);
        Play.Click("image_ConfirmButton");
        Assert.Equal("MainMenu_GI", World.SceneName);
    }

    [Fact]
    public void GI11_ReinforcementOfferShowsAnAdAndSends()
    {
        Play.Start("Mission_01_GI");
        Play.Frames(1);
        Assert.False(Drawn("image_Reinforcements"));
        Play.Frames(250);
        Play.Click("image_Reinforcements");
        // The first offer adds 50 rifles (120) and three vehicles; the rocket offer 250 frames
        // later brings vehicles to 7, the same totals a Skipped ad gives in GIRulesTests.
        Assert.Equal(120, F<int>(M, "num_US_Rifle"));
        Play.Frames(1);
        Assert.Equal(3, USVehicles());
        Assert.False(Drawn("image_Reinforcements"));
        Assert.True(Drawn("image_Player_Jeep"));
        Play.Frames(250);
        Play.Click("image_Reinforcements_Rocket");
        Play.Frames(1);
        Assert.Equal(7, USVehicles());
        Assert.True(Drawn("image_Player_RocketTank"));
    }

    [Fact]
    public void GI12_IntroMusicAndEnding()
    {
        Play.Start("Mission_01_GI");
        Play.Frames(1);
        Assert.True(Drawn("Mission 01: take the German base"));
        AudioSource music = Play.Get<AudioSource>("MissionEffectManager_GI");
        Assert.True(music.loop && music.playing);
        Assert.Equal("clip_GunfireBGM", music.clip.name);

        Play.Start("MissionEnding_GI");
        // The ending scene stays for 245 frames and hands over to the main menu within the next
        // 10.
        Play.Frames(245);
        Assert.Equal("MissionEnding_GI", World.SceneName);
        Play.Frames(10);
        Assert.Equal("MainMenu_GI", World.SceneName);
    }

    [Fact]
    public void GI13_FacingSoldiersFireAndOneDies()
    {
        Play.Start("Mission_01_GI");
        Play.Frames(1);
        Ctrl_Soldier_GI us = Spawn(M.soldier_US_Rifle, -20f, 0f).GetComponent<Ctrl_Soldier_GI>();
        Ctrl_Soldier_GI german = Spawn(M.soldier_German_Rifle, 20f, 0f, false).GetComponent<Ctrl_Soldier_GI>();
        bool fired = false;
        // The loop runs up to 150 steps of five frames until one side dies. fired uses |=, so a
        // bullet seen at any step counts even if none remain at the end.
        for (int i = 0; i < 150 && us.isLive && german.isLive; i++)
        {
            Play.Frames(5);
            fired |= Count<Bullet_GI>() > 0;
        }
        Assert.True(fired);
        Ctrl_Soldier_GI dead = us.isLive ? german : us;
        Assert.False(dead.isLive);
        // Exactly one death is recorded, on whichever side fell, and a frame later the dead
        // soldier's child animator is in an Infantry_Death state.
        Assert.Equal(1, M.num_DeadSoldiers + M.num_EnemyTroopsKilled);
        Play.Frames(1);
        Assert.StartsWith("Infantry_Death", dead.transform.children.Select(c => c.GetComponent<Animator>()).First(a => a != null).state);
    }

    [Fact]
    public void GI14_BunkerFiresUntilSilencedAndTrapSpringsAnAmbush()
    {
        Play.Start("Mission_01_GI");
        Play.Frames(1);
        Spawn(M.soldier_US_Rifle, 100f, -20f);
        Play.Frames(60);
        BunkerGunner_GI gunner = Play.Get<BunkerGunner_GI>("gunnerBody2");
        Assert.True(F<int>(gunner, "countGunFire") > 0);
        // Once the bunker has fired, 51 soldiers at (100, 14) silence gunner 2 within two frames.
        for (int i = 0; i < 51; i++) Spawn(M.soldier_US_Rifle, 100f, 14f);
        Play.Frames(2);
        Assert.True(gunner.cease_Fire);
        Assert.Equal("Infantry_Death_A", Play.Get<Animator>("gunner2").state);

        Spawn(M.soldier_US_Rifle, 40f, -12f);
        Play.Frames(3);
        // A soldier at (40, -12) springs the trap: two tanks exist three frames later, and the
        // trap object is gone after 150 more.
        Assert.Equal(2, Count<Ctrl_Tank_GI>());
        Play.Frames(150);
        Assert.Null(World.Find("ReinforcementsTrap_GI"));
    }

    [Fact]
    public void GI15_BackgroundWavesFollowTheLevelWalkAndDie()
    {
        Play.Start("Mission_01_GI");
        Play.Frames(160);
        int aircraft = World.SceneObjects().Count(g => g.name.StartsWith("BG_US_Aircraft_GI"));
        Assert.InRange(aircraft, 1, 4);
        Assert.Equal(aircraft, World.SceneObjects().Count(g => g.name.StartsWith("BG_German_Aircraft_GI")));
        BGEffects_GI level2 = Play.Get<BGEffects_GI>("BGEffects_US_2");
        int waiting = F<int>(level2, "limit_Generating");
        // Level 2's generator waits longer than level 1's at first.
        Assert.True(F<int>(Play.Get<BGEffects_GI>("BGEffects_US_1"), "limit_Generating") < waiting);
        Ctrl_BGEffectsSoldier_GI walker = World.SceneObjects().Select(g => g.GetComponent<Ctrl_BGEffectsSoldier_GI>()).First(s => s != null && s.name.StartsWith("BG_US"));
        float x = walker.transform.position.x;
        // Five German base hits reach level 2, as GIRulesTests shows. After that the walker moves
        // right, level 2's limit drops, and 400 frames later a Normandy landing soldier has died.
        M.hitCount_GermanBase = 5;
        Play.Frames(160);
        Assert.True(walker.transform.position.x > x + 5f);
        Assert.True(F<int>(level2, "limit_Generating") < waiting);
        Play.Frames(400);
        Assert.Contains(World.SceneObjects(), g => g.GetComponent<Ctrl_BGEffectsSoldier_GI>() is Ctrl_BGEffectsSoldier_GI s && s.isNormandyLandingSoldier && !s.isLive);
    }
}
