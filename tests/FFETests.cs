// The artillery command game (FFE): one test a job through the scene builders, then the rules under
// them (progress, saving, ads, reinforcement window, fuzes).
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class FFETests
{
    /// <summary>
    /// Each read looks the object up again by name, so after a restart or scene load these
    /// properties return the new scene's objects. MissionMenuReturnsRestartsAndGoesHome relies on
    /// this to tell two managers apart.
    /// </summary>
    static OperationManager_FFE Ops { get { return Play.Get<OperationManager_FFE>("OperationManager_FFE"); } }
    static MainDataManager_FFE Data { get { return Play.Get<MainDataManager_FFE>("MainDataManager_FFE"); } }
    static Ctrl_FrontObserver_FFE Observer { get { return Play.Get<Ctrl_FrontObserver_FFE>("FrontObserver_FFE"); } }

    static bool Drawn(string label) { return World.Controls.Exists(c => c.Label == label); }

    /// <summary>
    /// FindAll returns a list, so asking for an nth beyond the matches throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    static GuiControl Control(string label, int nth = 0) { return World.Controls.FindAll(c => c.Label == label)[nth]; }

    // Clicks the nth control drawn with that label (the companies share their button images).
    static void ClickNth(string label, int nth)
    {
        // Rect is in GUI coordinates, counted from the top of the screen. Subtracting from
        // Screen.height gives the y counted from the bottom that Tap passes on.
        Vector2 c = Control(label, nth).Rect.center;
        Tap(c.x, Screen.height - c.y);
    }

    // Clicks the control, then lets a frame pass so that the next frame draws what the click changed.
    static void Press(string label)
    {
        Play.Click(label);
        Play.Frames(1);
    }

    static void Tap(float x, float y)
    {
        // Tap also lets a frame pass, so what the click changed can be read straight after.
        World.ClickScreen(x, y);
        Play.Frames(1);
    }

    static void StartMission(string scene)
    {
        Play.Start(scene);
        // Five frames let the mission set itself up before any button is pressed.
        Play.Frames(5);
    }

    // On the Operation Map (viewed from above the observer) a click at screen (640, 600) lies 1925 ahead.
    static void MarkMainTarget()
    {
        Press("image_TargetPositionSelection_S");
        Tap(640, 600);
    }

    static void Hold(KeyCode key, int frames)
    {
        World.HoldKey(key, true);
        // The key is released afterwards, so the next Hold starts from a released key.
        Play.Frames(frames);
        World.HoldKey(key, false);
    }

    [Fact]
    public void FFE1_MainMenuTogglesSoundQuitsAndEasesTheCameraToEachList()
    {
        Play.Start("MainMenu_FFE");
        Play.Frames(5);
        Assert.True(Drawn("image_MainTitle") && Drawn("image_Exit"));
        AudioSource music = Play.Get<AudioSource>("MainBGM_FFE");
        // The menu music runs looped. The On image mutes it to 0, and the Off image brings it back
        // to 1.
        Assert.True(music.playing && music.loop);
        Press("image_SoundOn");
        Assert.Equal(0f, music.volume);
        Press("image_SoundOff");
        Assert.Equal(1f, music.volume);

        Transform view = Play.Get<Transform>("MainView_FFE");
        Press("image_CombatEntry");
        // Eased over 100 frames, the view ends within 5 of the mission-selection viewpoint. Back
        // plus 250 frames brings it to the Italy viewpoint.
        Play.Frames(100);
        Assert.True(Vector3.Distance(view.position, World.Find("point_MissionSelectionClientView").transform.position) < 5f);
        Press("image_Back");
        Play.Frames(250);
        Assert.True(Vector3.Distance(view.position, World.Find("point_MissionSelectionItalyClientView").transform.position) < 5f);
        Assert.Null(World.Find("MainAircraft_FFE"));
        // Two Next presses reach the Exit button, which requests quitting. No error may be logged
        // along the way.
        Press("image_Next");
        Press("image_Next");
        Press("image_Exit");
        Assert.True(World.QuitRequested);
        Assert.Empty(World.Errors);
    }

    [Fact]
    public void FFE2_TheReachedMissionsButtonSelectsItAndCombatEntryLoadsIt()
    {
        Play.Start("MissionMenu_FFE");
        // Setting mission 3 before the first frames builds the menu with it reached. Its button
        // shows the mission's caption, and combat entry then loads Mission_03_FFE.
        Data.currentMissionNum = 3;
        Play.Frames(3);
        Press("image_Mission");
        Assert.True(Drawn("3. Enemies' Counterattack"));
        Press("image_CombatEntry");
        Assert.Equal("Mission_03_FFE", World.SceneName);

        Play.Start("MissionMenuItaly_FFE");
        Play.Frames(3);
        // With no Italy mission picked, combat entry stays in the menu. After picking, it loads
        // the first Italy mission and sets nowPlayingItaly to 1.
        Press("image_CombatEntry");
        Assert.Equal("MissionMenuItaly_FFE", World.SceneName);
        Press("image_Mission");
        Press("image_CombatEntry");
        Assert.Equal("Mission_Italy_01_FFE", World.SceneName);
        Assert.Equal(1, Data.nowPlayingItaly);
    }

    [Fact]
    public void FFE2_ResetWithYesSetsOnlyThatCampaignBackToOne()
    {
        Play.Start("MissionMenuItaly_FFE");
        Data.currentMissionNum = 4;
        Data.currentMissionItalyNum = 5;
        Play.Frames(3);
        Press("image_ResetButton");
        // No cancels the first request, and Yes on the second resets the Italy progress shown to
        // 1.
        Press("image_No");
        Press("image_ResetButton");
        Press("image_Yes");
        Assert.Equal(1, Play.Get<MainClientUI_FFE>("MainClientUI_FFE").missionItalyProcess);

        // After World.Reset the progress is read back. Italy is 1, and the other campaign also
        // reads 1, not the 4 set earlier.
        World.Reset();
        World.LoadScene("MissionMenu_FFE");
        Assert.Equal(1, Data.currentMissionItalyNum);
        Assert.Equal(1, Data.currentMissionNum);
    }

    [Fact]
    public void FFE3_ProgressSurvivesSceneLoadsAndSaveKeepsItAcrossRuns()
    {
        Play.Start("MissionMenu_FFE");
        Data.currentMissionNum = 5;
        Data.currentMissionItalyNum = 3;
        Data.nowPlayingItaly = 1;
        // A round trip through a mission keeps all three values, and the menu UI shows 5 and 3.
        World.LoadScene("Mission_02_FFE");
        World.LoadScene("MissionMenu_FFE");
        Play.Frames(2);
        Assert.Equal(1, Data.nowPlayingItaly);
        MainClientUI_FFE ui = Play.Get<MainClientUI_FFE>("MainClientUI_FFE");
        Assert.Equal(new[] { 5, 3 }, new[] { ui.missionProcess, ui.missionItalyProcess });
        // Both campaigns are saved. After a reset the mission numbers return, while
        // nowPlayingItaly comes back as 0, so it is not kept across runs.
        Data.Save(0);
        Data.Save(1);

        World.Reset();
        World.LoadScene("MissionMenu_FFE");
        Assert.Equal(new[] { 5, 3, 0 }, new[] { Data.currentMissionNum, Data.currentMissionItalyNum, Data.nowPlayingItaly });
    }

    [Fact]
    public void FFE4_MissionFromTheMenuIsWonConfirmedAndMissionTwoStaysReached()
    {
        Play.Start("MainMenu_FFE");
        Play.Frames(3);
        Press("image_CombatEntry");
        Play.Frames(100);
        Press("image_Mission");
        Press("image_CombatEntry");
        Assert.Equal("Mission_01_FFE", World.SceneName);
        // The intro caption is up 90 frames in. Pressing the intro removes its clone within 80
        // frames.
        Play.Frames(90);
        Assert.True(Drawn("North Africa, Mission 1"));
        Press("image_MissionIntro");
        Play.Frames(80);
        Assert.Null(World.Find("MissionIntro(Clone)"));

        // F9 brings up the victory screen, and confirming returns to the menu with mission 2
        // reached. It still reads 2 after a reset, so the win was stored.
        World.PressKey(KeyCode.F9);
        Play.Frames(3);
        Assert.True(Drawn("image_Victory"));
        Press("image_ConfirmButton");
        Assert.Equal("MissionMenu_FFE", World.SceneName);
        Play.Frames(2);
        Assert.Equal(2, Play.Get<MainClientUI_FFE>("MainClientUI_FFE").missionProcess);

        World.Reset();
        World.LoadScene("MissionMenu_FFE");
        Play.Frames(2);
        Assert.Equal(2, Play.Get<MainClientUI_FFE>("MainClientUI_FFE").missionProcess);
        Assert.Empty(World.Errors);
    }

    [Fact]
    public void MissionMenuReturnsRestartsAndGoesHome()
    {
        StartMission("Mission_Italy_02_FFE");
        Data.nowPlayingItaly = 1;
        Press("image_Menu");
        Assert.True(Drawn("image_RestartButton") && Drawn("image_HomeButton"));
        Press("image_ReturnButton");
        Assert.True(Drawn("image_Menu"));
        // before holds the first manager, while Ops looks the manager up anew, so NotSame shows
        // the restart built a fresh scene.
        OperationManager_FFE before = Ops;
        Press("image_Menu");
        Press("image_RestartButton");
        Assert.Equal("Mission_Italy_02_FFE", World.SceneName);
        Assert.NotSame(before, Ops);
        Play.Frames(2);
        Press("image_Menu");
        Press("image_HomeButton");
        // One more frame passes before the scene name is read.
        Play.Frames(1);
        Assert.Equal("MainMenu_FFE", World.SceneName);
    }

    // Plays SCENE of the campaign to a result (F9 a win; Delete kills our units, a loss) and confirms it.
    static string Finish(string scene, int italy, int reached, KeyCode key)
    {
        Play.Start(scene);
        Data.nowPlayingItaly = italy;
        // Both counters get the same value, so whichever campaign italy selects starts at reached.
        Data.currentMissionNum = Data.currentMissionItalyNum = reached;
        Play.Frames(90);
        World.PressKey(key);
        // A loss gets 10 frames to show the defeat screen, and a win gets 3.
        Play.Frames(key == KeyCode.Delete ? 10 : 3);
        Assert.True(Drawn(key == KeyCode.Delete ? "image_Defeat" : "image_Victory"));
        Press("image_ConfirmButton");
        // Returns the scene reached after confirming, plus the played campaign's counter, for
        // example "MissionMenu_FFE 5".
        return World.SceneName + " " + (italy == 0 ? Data.currentMissionNum : Data.currentMissionItalyNum);
    }

    [Fact]
    public void ProgressAfterAWinALossAndAFinalMissionInBothCampaigns()
    {
        // A win on mission 4 moves North Africa to 5, and a loss leaves it at 4. A win on the last
        // mission (15 here, 6 in Italy) opens the ending scene without raising the counter, while
        // a loss there goes back to the menu.
        Assert.Equal("MissionMenu_FFE 5", Finish("Mission_04_FFE", 0, 4, KeyCode.F9));
        Assert.Equal("MissionMenu_FFE 4", Finish("Mission_04_FFE", 0, 4, KeyCode.Delete));
        Assert.Equal("MissionEnding_FFE 15", Finish("Mission_15_FFE", 0, 15, KeyCode.F9));
        Assert.Equal("MissionMenu_FFE 15", Finish("Mission_15_FFE", 0, 15, KeyCode.Delete));
        Assert.Equal("MissionMenuItaly_FFE 4", Finish("Mission_Italy_03_FFE", 1, 3, KeyCode.F9));
        Assert.Equal("MissionMenuItaly_FFE 3", Finish("Mission_Italy_03_FFE", 1, 3, KeyCode.Delete));
        Assert.Equal("MissionEnding_FFE 6", Finish("Mission_Italy_06_FFE", 1, 6, KeyCode.F9));
        Assert.Equal("MissionMenuItaly_FFE 6", Finish("Mission_Italy_06_FFE", 1, 6, KeyCode.Delete));
    }

    [Fact]
    public void FFE5_PartButtonsSwitchAndAirSupportComesAtMostThreeTimes()
    {
        StartMission("Mission_02_FFE");
        // Part numbers are front observer 1, operation map 2 and field artillery 3. Calling air
        // support switches to part 4 and spawns two aircraft.
        Press("image_FrontObserver_S");
        Assert.Equal(1, Ops.selectedPart);
        Press("image_FieldArtillery_S");
        Assert.Equal(3, Ops.selectedPart);
        Press("image_OperationMap_S");
        Assert.Equal(2, Ops.selectedPart);

        Press("image_CAS");
        Assert.Equal(2, World.Count(typeof(Ctrl_Aircraft_FFE)));
        Assert.Equal(4, Ops.selectedPart);
        Play.Frames(300);
        // 300 frames in, bullets and shells together must number more than two. 500 frames later
        // the aircraft must be above 2500.
        Assert.True(World.Count(typeof(Bullet_GI)) + World.Count(typeof(Ctrl_HighExplosive_FFE)) > 2);
        Play.Frames(500);
        Assert.True(World.Find("AircraftCAS(Clone)").transform.position.y > 2500f);

        // After each call the button is hidden. It is back after 2300 frames for the second call
        // and 3000 for the third, and each call adds two aircraft (4, then 6). After the third
        // call it stays hidden for 3100 frames.
        for (int call = 2; call <= 3; call++)
        {
            Press("image_OperationMap_S");
            Assert.False(Drawn("image_CAS"));
            Play.Frames(call == 2 ? 2300 : 3000);
            Press("image_CAS");
            Assert.Equal(2 * call, World.Count(typeof(Ctrl_Aircraft_FFE)));
        }
        Press("image_OperationMap_S");
        Play.Frames(3100);
        Assert.False(Drawn("image_CAS"));
    }

    [Fact]
    public void FFE6_CompanyAndMainTargetArePlacedByClicksOnTheMapAndZoomToggles()
    {
        StartMission("Mission_02_FFE");
        Press("image_OperationMap_S");
        // The first Infantry_S button places the 1st company, while the 2nd stays unset. A frame
        // after the tank's tap, its flag object sits at the chosen spot.
        ClickNth("image_Infantry_S", 0);
        Tap(400, 500);
        Assert.Equal(1, Ops.signal_1stInfantryAllocated);
        Assert.Equal(0, Ops.signal_2ndInfantryAllocated);
        Press("image_Tank_S");
        Tap(700, 300);
        Assert.Equal(1, Ops.signal_3rdTankAllocated);
        Play.Frames(1);
        Assert.Equal(Ops.selected3rdTankPosition, World.Find("Tank_3rd_PositionFlag_FFE").transform.position);

        MarkMainTarget();
        Assert.Equal(1, Ops.signal_TargetAllocated);
        Assert.True(Mathf.Abs(Ops.selectedTargetPosition.z - 1925f) < 5f);
        Play.Frames(1);
        Assert.Equal(Ops.selectedTargetPosition, World.Find("TargetPositionFlag_FFE").transform.position);
        // Zoom places MissionView 3500 straight above the target. The button without the suffix
        // turns the map's zoom signal back to 0.
        Press("image_ZoomTarget_S");
        Play.Frames(1);
        Assert.Equal(Ops.selectedTargetPosition + new Vector3(0f, 3500f, 0f), Play.Get<Transform>("MissionView_FFE").position);
        Press("image_ZoomTarget");
        Assert.Equal(0, Play.Get<Ctrl_OperationMap_FFE>("OperationMap_FFE").signal_ZoomTarget);
    }

    // Fires the battery with the fuze given and follows the six shells to where they end.
    static List<Vector3> FireSix(string fuze)
    {
        StartMission("Mission_02_FFE");
        Press("image_OperationMap_S");
        MarkMainTarget();
        Press("image_FieldArtillery_S");
        // The fuze is chosen before firing and decides which clone name the shells carry.
        Press(fuze);
        Press("image_FireToTarget_S");
        Play.Frames(60);
        string name = fuze == "image_QuickFuze_S" ? "HighExplosive_QF(Clone)" : "HighExplosive_TF(Clone)";
        List<Transform> shells = new List<Transform>();
        // Each shell found is renamed so the next Find returns a different one. The loop ends when
        // no clone by that name is left.
        for (GameObject s = World.Find(name); s != null; s = World.Find(name))
        {
            s.name = "shell";
            shells.Add(s.transform);
        }
        Assert.Equal(6, shells.Count);
        Vector3[] last = new Vector3[6];
        // last is updated before each frame, so a destroyed shell's entry keeps its final
        // position, where it burst. The 2000-frame cap bounds the wait.
        for (int frame = 0; frame < 2000 && shells.Exists(s => s != null); frame++)
        {
            for (int i = 0; i < 6; i++) if (shells[i] != null) last[i] = shells[i].position;
            Play.Frames(1);
        }
        Assert.DoesNotContain(shells, s => s != null);
        Assert.NotNull(World.Find("Explosion(Clone)"));
        return new List<Vector3>(last);
    }

    [Fact]
    public void FFE7_FireSendsSixQuickFuzedShellsThatExplodeOnLandNearTheTarget()
    {
        List<Vector3> ends = FireSix("image_QuickFuze_S");
        // 24 quick-fuze shells remain after six were fired, so 30 were available before.
        Assert.Equal(24, Ops.num_AvailableQF);
        // A shell that flies into a neighbour's death zone bursts there, a little above the ground.
        Assert.True(ends.FindAll(e => e.y < 5f).Count >= 4);
        foreach (Vector3 end in ends)
        {
            // Every burst must be below 25 and within 350 of the target.
            Assert.True(end.y < 25f, "burst at " + end);
            Assert.True(Vector3.Distance(end, Ops.selectedTargetPosition) < 350f, "burst at " + end);
        }
    }

    [Fact]
    public void TimeFuzedShellsExplodeInTheAirAboveTheTarget()
    {
        List<Vector3> ends = FireSix("image_TimeFuze_S");
        // 6 time-fuze shells remain after six were fired. These shells must burst between 3 and 35
        // up, in the air.
        Assert.Equal(6, Ops.num_AvailableTF);
        foreach (Vector3 end in ends)
        {
            Assert.True(end.y > 3f && end.y < 35f, "burst at " + end);
            Assert.True(Vector3.Distance(end, Ops.selectedTargetPosition) < 350f, "burst at " + end);
        }
    }

    [Fact]
    public void FFE8_FrontObserverFiresReloadsZoomsSetsCheckpointsAndMoves()
    {
        StartMission("Mission_02_FFE");
        GameObject joystick = World.Find("JL");
        // The JL joystick object is inactive until the front observer part is chosen, and inactive
        // again after switching to the map.
        Assert.False(joystick.activeSelf);
        Press("image_FrontObserver_S");
        Assert.True(joystick.activeSelf);
        Assert.Equal(Observer.point_View.position, Play.Get<Transform>("MissionView_FFE").position);

        // Each of the eight presses leaves the remaining count, 7 down to 1, drawn as a label.
        // After the eighth the trigger is hidden, and 110 frames later it returns with 8.
        for (int shot = 7; shot >= 0; shot--)
        {
            Press("image_Trigger");
            Play.Frames(5);
            if (shot > 0) Assert.True(Drawn(shot.ToString()));
        }
        Assert.False(Drawn("image_Trigger"));
        Play.Frames(110);
        Assert.True(Drawn("image_Trigger") && Drawn("8"));

        Press("image_Binoculars_S");
        // 50 frames after the binoculars, the zoom overlay is drawn and the main camera's field of
        // view is under 45.
        Play.Frames(50);
        Assert.True(Drawn("image_ZoomBlind"));
        Assert.True(Camera.main.fieldOfView < 45f);
        Observer.lookDown = true;
        Play.Frames(60);
        Observer.lookDown = false;
        // lookDown is held for 60 frames before the checkpoint is set. count_CheckPoint then reads
        // 2, and a flag clone exists.
        Press("image_SetCheckpoint");
        Assert.Equal(2, Ops.count_CheckPoint);
        Assert.NotNull(World.Find("CheckpointFlag(Clone)"));

        Observer.forward = true;
        Play.Frames(50);
        // Holding forward for 50 frames carries the observer past z = 10.
        Assert.True(Observer.transform.position.z > 10f);
        Press("image_OperationMap_S");
        Play.Frames(1);
        Assert.False(joystick.activeSelf);
    }

    [Fact]
    public void FFE9_UnitsRegisterMarchFightAndAGrantedReinforcementRevivesThemAtBase()
    {
        StartMission("Mission_02_FFE");
        // Starting strengths are 8 each for the 1st and 2nd infantry, 4 for the 3rd tanks, and 11
        // for the enemy.
        Assert.Equal(new[] { 8, 8, 4, 11 }, new[] { Ops.init_1stInfantryNum, Ops.init_2ndInfantryNum, Ops.init_3rdTankNum, Ops.init_EnemyNum });
        Press("image_OperationMap_S");
        ClickNth("image_Infantry_S", 1);
        Tap(900, 500);
        Transform soldier = World.Find("Soldier_2nd_0").transform;
        // before is measured right after the order. 600 frames later the soldier must be more than
        // 20 closer, with the outpost dead and the enemy down to 10.
        float before = Vector3.Distance(soldier.position, Ops.selected2ndInfantryPosition);
        Play.Frames(600);
        Assert.True(Vector3.Distance(soldier.position, Ops.selected2ndInfantryPosition) < before - 20f);
        Assert.Equal(0, Play.Get<Ctrl_Soldier_FFE>("German_Outpost").signal_IsLive);
        Assert.Equal(10, Ops.total_EnemyNum);

        // Soldiers 0–6 of the first company are zeroed, leaving at most one. The reinforcement
        // brings the count back to 8, near the US base.
        for (int i = 0; i < 7; i++) Play.Get<Ctrl_Soldier_FFE>("Soldier_1st_" + i).hitpoint = 0;
        Play.Frames(3);
        Assert.True(Ops.total_1stInfantryNum <= 1);
        Press("image_Reinforcements");
        Play.Frames(2);
        Assert.Equal(8, Ops.total_1stInfantryNum);
        Assert.True(Vector3.Distance(World.Find("Soldier_1st_0").transform.position, World.Find("point_USBase").transform.position) < 120f);
    }

    [Fact]
    public void ReinforcementRevivesOnlyWithinItsFiveSecondWindow()
    {
        StartMission("Mission_02_FFE");
        Press("image_OperationMap_S");
        for (int i = 0; i < 7; i++) Play.Get<Ctrl_Soldier_FFE>("Soldier_1st_" + i).hitpoint = 0;
        Play.Frames(3);
        Press("image_Reinforcements");
        Play.Frames(2);
        // A 2nd-company soldier zeroed two frames after the reinforcement is still alive, and the
        // button is hidden.
        Play.Get<Ctrl_Soldier_FFE>("Soldier_2nd_0").hitpoint = 0;
        Play.Frames(2);
        Assert.Equal(1, Play.Get<Ctrl_Soldier_FFE>("Soldier_2nd_0").signal_IsLive);
        Assert.False(Drawn("image_Reinforcements"));

        // 250 frames on, the limited-reinforcement signal reads 1 and deaths stick: the soldier
        // stays dead and the tanks drop from 4 to 3.
        Play.Frames(250);
        Assert.Equal(1, Ops.signal_LimitedReinforcement);
        Play.Get<Ctrl_Soldier_FFE>("Soldier_2nd_1").hitpoint = 0;
        Play.Get<Ctrl_Vehicle_FFE>("Tank_3rd_0").hitpoint = 0;
        Play.Frames(3);
        Assert.Equal(0, Play.Get<Ctrl_Soldier_FFE>("Soldier_2nd_1").signal_IsLive);
        Assert.Equal(3, Ops.total_3rdTankNum);
    }

    // The tank levels itself by four downward sensors, and only when each of them lands on Land.
    [Fact]
    public void TankPitchesOverLandUnderItsFrontSensorButNotOverAnythingElse()
    {
        StartMission("Mission_02_FFE");
        Transform tank = World.Find("Tank_3rd_0").transform, other = World.Find("Tank_3rd_1").transform;
        // Each box is 6×2×4, placed 1 up and 9 ahead in its tank's local frame. Only the first box
        // is given "Land".
        Kit.Box(Kit.Obj("Ridge", tank.TransformPoint(new Vector3(0f, 1f, 9f)), null, "Land"), new Vector3(6f, 2f, 4f));
        Kit.Box(Kit.Obj("Crate", other.TransformPoint(new Vector3(0f, 1f, 9f))), new Vector3(6f, 2f, 4f));
        Play.Frames(50);
        // The first tank must pitch up, while the second stays level to four decimals.
        Assert.True(tank.forward.y > 0.01f);
        Assert.Equal(0f, other.forward.y, 4);
    }

    [Fact]
    public void FFE10_EachAdGrantsItsRewardWhenItFinishes()
    {
        StartMission("Mission_02_FFE");
        Press("image_FrontObserver_S");
        // The upgrade ad grants the gun and hides its button.
        Press("image_UpgradeGun");
        Assert.Equal(1, Observer.signal_IsUpgradedGun);
        Assert.False(Drawn("image_UpgradeGun"));

        // A 10-unit DeathZone box around the observer kills it within three frames, and the
        // revival ad brings it back.
        Kit.Box(Kit.Obj("Blast", Observer.transform.position, null, "DeathZone"), new Vector3(10f, 10f, 10f), true);
        Play.Frames(3);
        Assert.Equal(0, Observer.signal_IsLive);
        Press("image_FORevival");
        Assert.Equal(1, Observer.signal_IsLive);

        Ops.num_AvailableQF = 5;
        Ops.num_AvailableTF = 2;
        Press("image_FieldArtillery_S");
        // From 5 and 2, resupply leaves 30 quick-fuze and 12 time-fuze shells.
        Press("image_ShellResupply");
        Assert.Equal(new[] { 30, 12 }, new[] { Ops.num_AvailableQF, Ops.num_AvailableTF });

        Press("image_OperationMap_S");
        for (int i = 0; i < 7; i++) Play.Get<Ctrl_Soldier_FFE>("Soldier_1st_" + i).hitpoint = 0;
        Play.Frames(3);
        // By the time the reinforcement signal is set, the ads object has cleared all four request
        // signals.
        Press("image_Reinforcements");
        Assert.Equal(1, Ops.signal_Reinforcement);
        UnityAds_FFE ads = Play.Get<UnityAds_FFE>("UnityAds_FFE");
        Assert.Equal(new[] { 0, 0, 0, 0 }, new[] { ads.signal_Reinforcement, ads.signal_Revival, ads.signal_Resupply, ads.signal_UpgradeGun });
    }

    [Fact]
    public void AFailedAdGrantsNothingAndClearsItsRequest()
    {
        // Clearing this static field of Advertisement makes the ads here fail. The finally block
        // restores it, so later tests start with it set.
        FieldInfo initialized = typeof(Advertisement).GetField("initialized", BindingFlags.NonPublic | BindingFlags.Static);
        StartMission("Mission_02_FFE");
        initialized.SetValue(null, false);
        try
        {
            Press("image_FrontObserver_S");
            Press("image_UpgradeGun");
            // Neither the upgrade nor the resupply is granted, and both requests are cleared back
            // to 0.
            Assert.Equal(0, Observer.signal_IsUpgradedGun);
            Ops.num_AvailableQF = 5;
            Press("image_FieldArtillery_S");
            Press("image_ShellResupply");
            Assert.Equal(5, Ops.num_AvailableQF);
            UnityAds_FFE ads = Play.Get<UnityAds_FFE>("UnityAds_FFE");
            Assert.Equal(new[] { 0, 0 }, new[] { ads.signal_UpgradeGun, ads.signal_Resupply });
        }
        finally { initialized.SetValue(null, true); }
    }

    // Test mode plays a mission without the menu's ads and data objects.
    [Fact]
    public void TestModeButtonsAndResultsNeedNoAdsOrDataManager()
    {
        Play.Start("Mission_02_FFE");
        // Both managers get the test flag and the private ads reference is nulled. The buttons
        // pressed and the win must then finish with no logged error.
        Play.Get<MissionManager_FFE>("MissionManager_FFE").signal_IsTestMode = 1;
        Ops.signal_IsTestMode = 1;
        typeof(OperationManager_FFE).GetField("unityAds", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Ops, null);
        Play.Frames(5);
        Press("image_OperationMap_S");
        for (int i = 0; i < 7; i++) Play.Get<Ctrl_Soldier_FFE>("Soldier_1st_" + i).hitpoint = 0;
        Play.Frames(3);
        Press("image_Reinforcements");
        World.PressKey(KeyCode.F9);
        Play.Frames(3);
        Assert.True(Drawn("image_Victory"));
        // The victory screen shows, yet the progress stays at 1.
        Assert.Equal(1, Data.currentMissionNum);
        Assert.Empty(World.Errors);
    }

    [Fact]
    public void FFE11_TutorialStepsFollowTheButtonsAndTheStarMarksTheNext()
    {
        StartMission("Mission_01_FFE");
        Tutorial_FFE tutorial = Play.Get<Tutorial_FFE>("Tutorial_FFE");
        // The gold star's y tracks the tutorial step: 216 at the start, 96 once the map is open,
        // 456 at step 7, and gone at step 9.
        Assert.Equal(216f, Control("image_GoldStar").Rect.y);
        Press("image_OperationMap_S");
        Assert.Equal(1, tutorial.process_Tutorial);
        Assert.Equal(96f, Control("image_GoldStar").Rect.y);
        ClickNth("image_Infantry_S", 0);
        // 40 frames after the infantry button, a target marker and "Touch Here!" are drawn.
        Play.Frames(40);
        Assert.True(Drawn("image_TutorialTarget") && Drawn("Touch Here!"));
        Tap(400, 500);
        ClickNth("image_Infantry_S", 1);
        Tap(900, 500);
        Press("image_Tank_S");
        Tap(700, 300);
        // Placing both companies and the tank brings the step to 4, and the main target brings it
        // to 5. Artillery with quick fuze brings it to 7, and fire plus front observer bring it to
        // 9.
        Assert.Equal(4, tutorial.process_Tutorial);
        MarkMainTarget();
        Assert.Equal(5, tutorial.process_Tutorial);
        Press("image_FieldArtillery_S");
        Press("image_QuickFuze_S");
        Assert.Equal(7, tutorial.process_Tutorial);
        Assert.Equal(456f, Control("image_GoldStar").Rect.y);
        Press("image_FireToTarget_S");
        Press("image_FrontObserver_S");
        Assert.Equal(9, tutorial.process_Tutorial);
        Assert.False(Drawn("image_GoldStar"));
    }

    [Fact]
    public void FFE12_EndingViewMovesAndExitResetsTheCampaignPlayed()
    {
        Play.Start("MissionEnding_FFE");
        // Progress is set after the start. The ending view must then move more than 1 forward on z
        // with W, and turn past 5° of yaw with D, in 20 frames each.
        Data.nowPlayingItaly = 1;
        Data.currentMissionNum = 7;
        Data.currentMissionItalyNum = 6;
        Play.Frames(2);
        Transform view = Play.Get<Transform>("EndingView_FFE");
        Vector3 start = view.position;
        Hold(KeyCode.W, 20);
        Assert.True(view.position.z > start.z + 1f);
        Hold(KeyCode.D, 20);
        Assert.True(view.localEulerAngles.y > 5f);
        Assert.True(Play.Get<AudioSource>("MainBGM_FFE").playing);

        // Exit goes to the main menu and resets the campaign played, Italy from 6 to 1, while the
        // other keeps 7. After a reset Italy still reads 1, so the change was stored.
        Press("image_Exit");
        Assert.Equal("MainMenu_FFE", World.SceneName);
        Assert.Equal(new[] { 7, 1 }, new[] { Data.currentMissionNum, Data.currentMissionItalyNum });
        World.Reset();
        World.LoadScene("MainMenu_FFE");
        Assert.Equal(1, Data.currentMissionItalyNum);
        Assert.Empty(World.Errors);
    }
}
