/*
 * Drives the wing-command scene and checks how a wing controller does its work. It numbers both
 * sides' aircraft into slot-indexed arrays, passes flight orders to them, hands on leadership and
 * picks targets. It also checks how bullets, rockets, bombs and shells behave once fired. The
 * first tests follow one job each through live frames, and the later ones pin the slot, formation
 * and order numbers those jobs depend on. Helpers find objects by scene name, read private fields
 * by reflection, spawn weapon prefabs at a muzzle transform, and destroy aircraft through Crash.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class FATests
{
    static Ctrl_WingCommander_FA Wing() { return Play.Get<Ctrl_WingCommander_FA>("WingCommander_FA"); }
    static Ctrl_Aircraft_FA Craft(string name) { return Play.Get<Ctrl_Aircraft_FA>(name); }

    /// <summary>
    /// Reads a non-public instance field by reflection. A wrong name makes GetField return null, so
    /// GetValue then throws NullReferenceException.
    /// </summary>
    static object Private(object o, string field)
    {
        return o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
    }

    // Puts an aircraft on Land, where it explodes in the next frame.
    static void Crash(string name) { Play.Get<Transform>(name).position = new Vector3(0f, 0f, -20000f); }

    /// <summary>
    /// Instantiate returns Object, hence the cast to GameObject before GetComponent. The clone
    /// starts at the muzzle's position and rotation, as a shot from that point would.
    /// </summary>
    static T Fire<T>(GameObject prefab, Transform point) where T : Component
    {
        return ((GameObject)Object.Instantiate(prefab, point.position, point.rotation)).GetComponent<T>();
    }

    /// <summary>
    /// Vector3 is a struct, so zeroing y here leaves the callers' vectors intact. For (0, 500, 300)
    /// and (400, 0, 0) the result is 500.
    /// </summary>
    static float Horizontal(Vector3 a, Vector3 b) { a.y = 0f; b.y = 0f; return Vector3.Distance(a, b); }

    // ---- one test a job ----

    [Fact]
    public void FA1_TheWingRegistersTheEnemyEngagesAndOrdersReachTheAircraft()
    {
        Play.Start("WingCommander_FA");
        // Two frames let both sides register: 12 of ours, 4 enemies, and Enemy_1 already on order
        // 2.
        Play.Frames(2);
        Ctrl_WingCommander_FA wing = Wing();
        Assert.Equal(12, wing.totalNum_OurForces);
        Assert.Equal(4, wing.totalNum_Enemy);
        Assert.Equal(2, Craft("Enemy_1").flightOrder);

        // From formation 1 the next unit is formation 5, the second leader's formation. Stepping
        // back from 5 selects view 4, a slot the formation table puts in formation 1.
        wing.NextUnit_OurForces(1, 1);
        Assert.Equal(5, wing.selectedFormationNum_OurForces);
        wing.PreviousUnit_OurForces(5, 0);
        Assert.Equal(4, wing.selectedViewNum_OurForces);

        wing.WingCommandOrder_Dogfight(1, 2);
        // One frame after the dogfight order with 1 and 2, bomber 29 shows order 2 both on itself
        // and in the wing's slot 29.
        Play.Frames(1);
        Assert.Equal(2, Craft("Bomber_29").flightOrder);
        Assert.Equal(2, wing.flightOrder_OurForces[29]);
    }

    [Fact]
    public void FA2_BombersFlyOverTheLandTargetMovingTheirControlSurfaces()
    {
        Play.Start("WingCommander_FA");
        Ctrl_WingCommander_FA wing = Wing();
        // Formation 26 holds the bombers. The bombing request flag is set directly, as a UI press
        // would set it.
        wing.NextUnit_OurForces(25, 1);
        wing.COT_Order_FormationBombing_OurForces = true;
        Vector3 target = Play.Get<Transform>("LandTarget").position;
        float nearest = float.MaxValue;
        bool elevatorMoved = false;
        Quaternion propeller = Play.Get<Transform>("Propeller").localRotation;
        // Each of 600 frames records bomber 26's closest horizontal approach to the target and
        // whether the elevator ever left zero pitch. The |= keeps a single nonzero frame.
        // localEulerAngles reports 0 to 360, so a slight downward pitch reads near 360 and still
        // counts.
        for (int i = 0; i < 600; i++)
        {
            Play.Frames(1);
            nearest = System.Math.Min(nearest, Horizontal(Play.Get<Transform>("Bomber_26").position, target));
            elevatorMoved |= Play.Get<Transform>("Elevator").localEulerAngles.x != 0f;
        }
        Assert.True(nearest < 250f);
        Assert.True(elevatorMoved);
        Assert.NotEqual(propeller, Play.Get<Transform>("Propeller").localRotation);
        // Fighter_1 ends on order 4, the value a return order leaves in
        // EachOrderKindReachesOnlyItsAircraft.
        Assert.Equal(4, Craft("Fighter_1").flightOrder);
    }

    [Fact]
    public void FA3_AFightersGunsFireClearOfItAndBulletsStopOnAircraftAndHitLand()
    {
        Play.Start("WingCommander_FA");
        // Fired from Fighter_2's gun into Fighter_1, which sits just ahead of it.
        Play.Get<Transform>("Fighter_1").position = Craft("Fighter_2").point_GunLeft.position + new Vector3(0f, 0f, 12f);
        Bullet_FA toAircraft = Fire<Bullet_FA>(Craft("Fighter_1").bullet, Craft("Fighter_2").point_GunLeft);
        Play.Frames(2);
        // Unity's == reports a destroyed object as null. This assert therefore holds once the
        // bullet has been destroyed on the aircraft, two frames after firing.
        Assert.True(toAircraft == null);

        Wing().selectedIndividualNum_OurForces = 1;
        Wing().WingCommandOrder_Dogfight(3, 2);
        // Level flight with the enemy ahead: bullets must get clear of their own aircraft.
        Transform fighter = Play.Get<Transform>("Fighter_1");
        fighter.position = new Vector3(0f, 1500f, 0f);
        fighter.localEulerAngles = Vector3.zero;
        Play.Get<Transform>("Enemy_1").position = new Vector3(0f, 1500f, 1200f);
        Play.Get<Transform>("Enemy_1").localEulerAngles = Vector3.zero;
        // The largest bullet-to-fighter distance over 40 frames must exceed 100, showing that the
        // bullets travelled away from their own aircraft.
        float farthest = 0f;
        for (int i = 0; i < 40; i++)
        {
            Play.Frames(1);
            foreach (GameObject b in World.SceneObjects().Where(g => g.GetComponent<Bullet_FA>() != null))
                farthest = System.Math.Max(farthest, Vector3.Distance(b.transform.position, fighter.position));
        }
        Assert.True(farthest > 100f);

        // An empty object acts as a muzzle 40 above the Land point used by Crash, pitched 90° so
        // its forward points straight down. The bullet must be gone within five frames and leave a
        // BulletHit clone.
        GameObject down = new GameObject("Aim");
        down.transform.position = new Vector3(0f, 40f, -20000f);
        down.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
        Bullet_FA toLand = Fire<Bullet_FA>(Craft("Fighter_1").bullet, down.transform);
        Play.Frames(5);
        Assert.True(toLand == null);
        Assert.NotNull(World.Find("BulletHit(Clone)"));
    }

    [Fact]
    public void FA4_ARocketFromAGuidedLauncherSteersToItsTargetAndExplodesOnLand()
    {
        Play.Start("WingCommander_FA");
        Ctrl_Aircraft_FA jet = Craft("Fighter_1");
        // Type 2 and order 2 are written on the aircraft and in the wing's slot 1. The target
        // search is then forced so the launcher has a target before firing.
        jet.type_Aircraft = 2;
        jet.flightOrder = 2;
        Wing().flightOrder_OurForces[1] = 2;
        Wing().FindMyAirTarget_OurForces(1);
        Transform gun = jet.point_GunLeft;
        // The muzzle faces world +x. After 150 frames the rocket's forward must lie within 30° of
        // the direction to Enemy_1.
        gun.rotation = Quaternion.Euler(0f, 90f, 0f);
        Rocket_FA rocket = Fire<Rocket_FA>(jet.rocket, gun);
        Transform target = Play.Get<Transform>("Enemy_1");
        Play.Frames(150);
        Assert.True(Vector3.Angle(target.position - rocket.transform.position, rocket.transform.forward) < 30f);
        Play.Frames(1);
        Assert.Contains(World.Controls, c => c.Label == "image_TargetGreen");

        // Straight down from 100 units up: a ground explosion, then the rocket goes.
        GameObject down = new GameObject("Aim");
        down.transform.position = new Vector3(0f, 100f, -20000f);
        down.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
        Rocket_FA toLand = Fire<Rocket_FA>(jet.rocket, down.transform);
        Play.Frames(20);
        Assert.True(toLand == null);
        // At least one DeathZone_FA must exist afterwards, which this test takes as the ground
        // explosion.
        Assert.True(World.Count(typeof(DeathZone_FA)) >= 1);
    }

    [Fact]
    public void FA5_BombsTakeTheirBombersSpeedFallAndExplodeOnLand()
    {
        Play.Start("WingCommander_FA");
        Play.Frames(1);
        Ctrl_Aircraft_FA bomber = Craft("Bomber_26");
        Transform point = bomber.point_Bomb;
        // The bomber is moved 100 above the Land point and given a frame there before the drop.
        Play.Get<Transform>("Bomber_26").position = new Vector3(0f, 100f, -20000f);
        Play.Frames(1);
        Bomb_FA bomb = Fire<Bomb_FA>(bomber.bomb, point);
        Play.Frames(1);
        // One frame after release the bomb moves at 200, the same speed read from bomber 27's bomb
        // in ABombTakesSpeedTypeNumberAndOrderFromItsAircraft.
        Assert.Equal(200f, bomb.GetComponent<Rigidbody>().velocity.magnitude, 2);
        float lowest = bomb.transform.position.y;
        // lowest is taken before each frame, so once the bomb is destroyed it holds the last
        // height seen. The loop stops at 300 frames or at destruction, whichever comes first.
        for (int i = 0; i < 300 && bomb != null; i++)
        {
            lowest = bomb.transform.position.y;
            Play.Frames(1);
        }
        Assert.True(bomb == null);
        Assert.True(lowest < 10f);
        // Bomber 26's slot still reads status 1 after its bomb burst below it.
        Assert.Equal(1, Wing().status_OurForces[26]);
    }

    [Fact]
    public void FA6_TheShellTakesTheGunsFirePowerTheViewFollowsAndTheBarrelComesUp()
    {
        Play.Start("WingCommander_FA");
        Rigidbody shell = Play.Get<Rigidbody>("HE");
        Transform barrel = Play.Get<Transform>("MainBarrel");
        // Raising the ready signal lets the gun fire. 100 frames later the HE shell must fly at
        // 970 to 1030, and the main barrel must be back at its reference point's height to one
        // decimal.
        Play.Get<Ctrl_Artillery_FA>("Artillery").signal_GunReady = 1;
        Play.Frames(100);
        Assert.InRange(shell.velocity.magnitude, 970f, 1030f);
        Assert.Equal(Play.Get<Transform>("point_MainBarrel").position.y, barrel.position.y, 1);

        // With camPos 66, one frame later the view must match the shell's rotation. Its step must
        // also have a positive dot product with the direction from its old spot to the shell,
        // meaning it moved toward the shell.
        Play.Get<Ctrl_MainView_FA>("MainView_FA").camPos = 66;
        Transform view = Play.Get<Transform>("MainView_FA");
        Vector3 before = view.position;
        Play.Frames(1);
        Assert.Equal(shell.transform.rotation, view.rotation);
        Assert.True(Vector3.Dot(view.position - before, shell.transform.position - before) > 0f);

        float lowest = shell.transform.position.y;
        // This follows the same pattern as the bomb: the shell must be destroyed within 800 frames
        // and last seen under 30 high.
        for (int i = 0; i < 800 && shell != null; i++)
        {
            lowest = shell.transform.position.y;
            Play.Frames(1);
        }
        Assert.True(shell == null);
        Assert.True(lowest < 30f);
    }

    [Fact]
    public void FA7_MarkersAheadOfTheViewDrawTheirCaptions()
    {
        Play.Start("WingCommander_FA");
        Play.Frames(1);
        // The labels drawn after one frame must include all four marker captions.
        string[] labels = World.Controls.Select(c => c.Label).ToArray();
        Assert.Contains("OurForces Return Point", labels);
        Assert.Contains("Enemy Return Point", labels);
        Assert.Contains("TOL Path", labels);
        Assert.Contains("Field Center", labels);

        // Yaw 180 turns the view to face -z. A frame later, Field Center's caption must no longer
        // be drawn.
        Play.Get<Transform>("MainView_FA").rotation = Quaternion.Euler(0f, 180f, 0f);
        Play.Frames(1);
        Assert.DoesNotContain(World.Controls, c => c.Label == "Field Center");
    }

    [Fact]
    public void FA8_RotatorTurnsTheView()
    {
        Play.Start("WingCommander_FA");
        Transform view = Play.Get<Transform>("MainView_FA");
        Rotator_FA rotator = Play.Get<Rotator_FA>("MainView_FA");
        Play.Frames(1);
        Vector3 forward = view.forward;
        // Each Rotate call takes effect at once, without a frame. Left lowers forward.x, up raises
        // forward.y, and after down forward.y matches the start to four decimals; x is not
        // compared after RotateR.
        rotator.RotateL();
        Assert.True(view.forward.x < forward.x);
        rotator.RotateR();
        rotator.RotateU();
        Assert.True(view.forward.y > forward.y);
        rotator.RotateD();
        Assert.Equal(forward.y, view.forward.y, 4);
    }

    // ---- the rules under them ----

    [Fact]
    public void SlotsAndFormationsGoByType()
    {
        Play.Start("WingCommander_FA");
        Ctrl_WingCommander_FA wing = Wing();
        // Slot indices start at 1, so Skip(1) drops index 0. Fighters 1–4 sit in formation 1 and
        // 5–8 in formation 5, each formation numbered by its first slot. Bombers 26–29 share
        // formation 26 with orders 0 to 3.
        Assert.Equal(new[] { 1, 1, 1, 1, 5, 5, 5, 5 }, wing.formationNum_OurForces.Skip(1).Take(8));
        Assert.Equal(new[] { 26, 26, 26, 26 }, wing.formationNum_OurForces.Skip(26).Take(4));
        Assert.Equal(new[] { 0, 1, 2, 3 }, wing.formationOrder_OurForces.Skip(26).Take(4));
        // Range(0, 101) scans slots 0–100. The leaders are the first slots 1, 5 and 26 on our
        // side, and slot 1 for the enemy.
        Assert.Equal(new[] { 1, 5, 26 }, Enumerable.Range(0, 101).Where(i => wing.isLeader_OurForces[i] == 1));
        Assert.Equal(new[] { 1 }, Enumerable.Range(0, 101).Where(i => wing.isLeader_Enemy[i] == 1));

        // The first free slot by type is 51 for type 2 and 76 for type 3 on our side, and 5 for
        // the enemy's type 0 after its four aircraft.
        Assert.Equal(51, wing.UnregisteredNumber_OurForces(2));
        Assert.Equal(76, wing.UnregisteredNumber_OurForces(3));
        Assert.Equal(5, wing.UnregisteredNumber_Enemy(0));
        // Slot 60 of type 2 lands in formation 59 as its second member (order 1). Slot 81 of type
        // 3 heads formation 81.
        wing.Init_FormationNumAndOrder_OurForces(60, 2);
        wing.Init_FormationNumAndOrder_OurForces(81, 3);
        Assert.Equal(59, wing.formationNum_OurForces[60]);
        Assert.Equal(1, wing.formationOrder_OurForces[60]);
        Assert.Equal(81, wing.formationNum_OurForces[81]);
    }

    [Fact]
    public void ALostLeaderHandsOnWithinItsOwnFormation()
    {
        Play.Start("WingCommander_FA");
        Crash("Fighter_5");
        Crash("Bomber_26");
        Crash("Enemy_1");
        // One frame after the crashes, slot 5's status is -3, our total drops from 12 to 10 and
        // the enemy's drops from 4 to 3.
        Play.Frames(1);
        Ctrl_WingCommander_FA wing = Wing();
        Assert.Equal(-3, wing.status_OurForces[5]);
        Assert.Equal(10, wing.totalNum_OurForces);
        Assert.Equal(3, wing.totalNum_Enemy);
        // Leadership passes to the next slot of the same formation: 5 to 6, 26 to 27, and enemy 1
        // to 2, while formation 1 keeps leader 1.
        Assert.Equal(new[] { 1, 6, 27 }, Enumerable.Range(0, 101).Where(i => wing.isLeader_OurForces[i] == 1));
        Assert.Equal(new[] { 2 }, Enumerable.Range(0, 101).Where(i => wing.isLeader_Enemy[i] == 1));

        // Formation 5 loses its new leader as well and moves on to 7. Enemy_2 and Enemy_3 fall a
        // frame apart, and the enemy lead ends on 4.
        Crash("Fighter_6");
        Crash("Enemy_2");
        Play.Frames(1);
        Crash("Enemy_3");
        Play.Frames(1);
        Assert.Equal(new[] { 1, 7, 27 }, Enumerable.Range(0, 101).Where(i => wing.isLeader_OurForces[i] == 1));
        Assert.Equal(new[] { 4 }, Enumerable.Range(0, 101).Where(i => wing.isLeader_Enemy[i] == 1));
    }

    [Fact]
    public void EachOrderKindReachesOnlyItsAircraft()
    {
        Play.Start("WingCommander_FA");
        // Out of engaging range the enemy keeps its own order.
        for (int i = 1; i <= 4; i++) Play.Get<Transform>("Enemy_" + i).position += new Vector3(0f, 0f, 9000f);
        Ctrl_WingCommander_FA wing = Wing();
        wing.NextUnit_OurForces(1, 1);
        wing.WingCommandOrder_Return(2, 2);
        // Thirty frames after the return order with 2 and 2, slots 1–4 and bomber 26 hold order 4,
        // while slots 5–8 hold 0.
        Play.Frames(30);
        Assert.Equal(new[] { 4, 4, 4, 4, 0, 0, 0, 0 }, wing.flightOrder_OurForces.Skip(1).Take(8));
        Assert.Equal(0, Craft("Fighter_8").flightOrder);
        Assert.Equal(4, Craft("Bomber_26").flightOrder);
        Assert.Equal(4, Craft("Enemy_1").flightOrder);

        wing.selectedIndividualNum_OurForces = 27;
        wing.COT_Order_IndividualLanding_OurForces = true;
        // The individual landing changes slot 27 alone, to -1. Slots 26, 28 and 29 stay at 4.
        Play.Frames(30);
        Assert.Equal(new[] { 4, -1, 4, 4 }, wing.flightOrder_OurForces.Skip(26).Take(4));

        wing.WingCommandOrder_TakingOff(1, 2);
        // A frame after taking off with 1 and 2, the checked slots 1, 5, 8, 26 and 27 hold order
        // 1, including the landed 27. Enemy slot 1 stays at 4.
        Play.Frames(1);
        Assert.All(new[] { 1, 5, 8, 26, 27 }, i => Assert.Equal(1, wing.flightOrder_OurForces[i]));
        Assert.Equal(4, wing.flightOrder_Enemy[1]);
    }

    [Fact]
    public void TargetsAreFoundAndTheAircraftReturnWhenNoneIsLeft()
    {
        Play.Start("WingCommander_FA");
        Ctrl_WingCommander_FA wing = Wing();
        wing.WingCommandOrder_Dogfight(2, 2);
        wing.NextUnit_OurForces(0, 1);
        wing.selectedIndividualNum_OurForces = 26;
        wing.WingCommandOrder_Bombing(3, 2);
        // One frame after the dogfight and bombing orders, fighters 1–4 target enemies 1–4 in
        // turn, enemy 3 targets our slot 3, and bomber 26 holds land target 1.
        Play.Frames(1);
        Assert.Equal(new[] { 1, 2, 3, 4 }, wing.myAirTargetID_OurForces.Skip(1).Take(4));
        Assert.Equal(3, wing.myAirTargetID_Enemy[3]);
        Assert.Equal(1, wing.myLandTargetID_OurForces[26]);

        for (int i = 1; i <= 4; i++) Crash("Enemy_" + i);
        wing.status_LandUnit[1] = 0;
        // With all enemies crashed and land unit 1 marked 0, 30 frames later the fighter and
        // bomber must be back on order 0 and slot 2 must have no air target.
        Play.Frames(30);
        Assert.Equal(0, Craft("Fighter_2").flightOrder);
        Assert.Equal(0, wing.flightOrder_OurForces[2]);
        Assert.Equal(0, wing.haveAirTarget_OurForces[2]);
        Assert.Equal(0, Craft("Bomber_26").flightOrder);

        // With no enemy left, return-all still reaches our aircraft.
        wing.WingCommandOrder_FormationFlight(1, 2);
        Play.Frames(1);
        Assert.Equal(4, Craft("Fighter_2").flightOrder);
        wing.COT_Order_AllReturn_OurForces = true;
        // Two frames are enough for the wing to clear the return-all request and move Fighter_2
        // from order 4 back to 0.
        Play.Frames(2);
        Assert.False(wing.COT_Order_AllReturn_OurForces);
        Assert.Equal(0, Craft("Fighter_2").flightOrder);

        // A land unit keeps its target in its own entries; an enemy's new land target is one of ours.
        wing.status_LandUnit[1] = 1;
        wing.haveAirTarget_LandUnit[1] = 0;
        wing.FindMyAirTarget_LandUnit(1);
        // Land unit 1's search writes target 1 into its own entry. With land unit 2 alive in group
        // 1, enemy 1's new target becomes 2.
        Assert.Equal(1, wing.myLandTargetID_LandUnit[1]);
        wing.status_LandUnit[2] = 1;
        wing.affiliatedGroup_LandUnit[2] = 1;
        wing.FindMyNewAirTarget_LandUnit(1);
        Assert.Equal(2, wing.myLandTargetID_Enemy[1]);
    }

    [Fact]
    public void ARocketTakesSideNumberAndGuidanceFromItsLauncher()
    {
        Play.Start("WingCommander_FA");
        Craft("Enemy_3").type_Aircraft = 2;
        // Enemy_3 is made type 2 before the two frames pass, and its rocket then comes out with
        // type 1.
        Play.Frames(2);
        Rocket_FA ours = Fire<Rocket_FA>(Craft("Fighter_6").rocket, Craft("Fighter_6").point_GunRight);
        Rocket_FA theirs = Fire<Rocket_FA>(Craft("Enemy_3").rocket, Craft("Enemy_3").point_GunLeft);
        // The values are compared as boxed objects, so each expected entry must share the field's
        // type, int here. Ours: group 1, aircraft 6, order 4, rocket type 0. Theirs: group 2,
        // aircraft 3, order 2, type 1.
        Assert.Equal(new object[] { 1, 6, 4, 0 }, new[] { "affiliatedGroup", "aircraftNum", "aircraftOrder", "type_Rocket" }.Select(f => Private(ours, f)));
        Assert.Equal(new object[] { 2, 3, 2, 1 }, new[] { "affiliatedGroup", "aircraftNum", "aircraftOrder", "type_Rocket" }.Select(f => Private(theirs, f)));

        // An enemy close ahead of the launcher does not take its rocket over.
        Play.Get<Transform>("Enemy_3").position = Craft("Fighter_6").point_GunRight.position + Craft("Fighter_6").transform.forward * 30f;
        Rocket_FA close = Fire<Rocket_FA>(Craft("Fighter_6").rocket, Craft("Fighter_6").point_GunRight);
        // aircraftOrder is left out of this check. With the enemy close ahead, the rocket stays on
        // type 0.
        Assert.Equal(new object[] { 1, 6, 0 }, new[] { "affiliatedGroup", "aircraftNum", "type_Rocket" }.Select(f => Private(close, f)));
    }

    [Fact]
    public void ABombTakesSpeedTypeNumberAndOrderFromItsAircraft()
    {
        Play.Start("WingCommander_FA");
        Ctrl_WingCommander_FA wing = Wing();
        wing.selectedIndividualNum_OurForces = 27;
        wing.WingCommandOrder_Bombing(3, 2);
        // Bomber 27 gets the bombing order and two frames before both bombs are spawned.
        Play.Frames(2);
        Bomb_FA guided = Fire<Bomb_FA>(Craft("Bomber_27").bomb, Craft("Bomber_27").point_Bomb);
        Bomb_FA fighters = Fire<Bomb_FA>(Craft("Fighter_3").bomb, Craft("Fighter_3").point_Bomb);
        string[] fields = { "velocityBomb", "aircraftType", "aircraftNum", "aircraftOrder", "affiliatedGroup" };
        // Bomber 27's bomb: speed 200, aircraft type 1, number 27, order 3, group 1. Fighter_3's
        // bomb: speed 250, type 0, number 3, order 4, group 1. velocityBomb is a boxed float, so
        // 200f must match it exactly.
        Assert.Equal(new object[] { 200f, 1, 27, 3, 1 }, fields.Select(f => Private(guided, f)));
        Assert.Equal(new object[] { 250f, 0, 3, 4, 1 }, fields.Select(f => Private(fighters, f)));

        // Guided toward the land target of bomber 27.
        Vector3 target = Play.Get<Transform>("LandTarget").position;
        float before = Vector3.Angle(target - guided.transform.position, guided.transform.forward);
        Play.Frames(20);
        // Within 20 frames, the angle between the bomb's heading and the target must shrink by
        // more than 10°.
        Assert.True(Vector3.Angle(target - guided.transform.position, guided.transform.forward) < before - 10f);
    }
}
