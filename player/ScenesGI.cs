// The GI scenes: the main menu, Mission_01_GI to Mission_15_GI and Mission_Zombie_GI (one builder),
// and the ending. The field runs along x: the US base at x -200 faces +x, the German base at x 200
// faces -x, the ground (tagged Land) has its top at y 0, and the MissionView_GI rig with the main
// camera looks along +z at the field from z -60. Colliders are boxes along the world axes, so each
// unit's box is given as it stands facing along x (a soldier 15 wide across the field, 3 high, 1 deep).
using UnityEngine;

public static class ScenesGI
{
    /// <summary>
    /// Yaw +90 turns a unit's local +z to world +x, toward the German base; ToUS at -90 turns it to
    /// -x.
    /// </summary>
    static readonly Quaternion ToGerman = Quaternion.Euler(0f, 90f, 0f);
    static readonly Quaternion ToUS = Quaternion.Euler(0f, -90f, 0f);

    /// <summary>
    /// Binds 18 scene names to their builders: the menu, fifteen missions, the zombie mission and
    /// the ending.
    /// </summary>
    public static void Register()
    {
        World.RegisterScene("MainMenu_GI", MainMenu);
        for (int i = 1; i <= 15; i++)
        {
            // A C# for loop has one loop variable for every pass, so each lambda needs its own
            // copy n; capturing i would make every mission scene build Mission(16, false).
            int n = i;
            // ToString("00") pads to two digits: n 1 gives Mission_01_GI and n 15 gives
            // Mission_15_GI.
            World.RegisterScene("Mission_" + n.ToString("00") + "_GI", () => Mission(n, false));
        }
        // The zombie mission reuses mission number 1, and only the zombie flag sets it apart.
        World.RegisterScene("Mission_Zombie_GI", () => Mission(1, true));
        // The ending scene gets only its own object: it calls neither Common nor a camera rig, so
        // this builder gives it no Land box and no saved data.
        World.RegisterScene("MissionEnding_GI", () => Kit.Add<MissionEnding_GI>(new GameObject("MissionEnding_GI")));
    }

    // The saved data (a second copy removes itself) and the ads object, kept from an earlier scene.
    static void Common()
    {
        Kit.Add<MainDataManager_GI>(new GameObject("MainDataManager_GI"));
        if (World.Find("UnityAds_GI") == null) Kit.Add<UnityAds_GI>(new GameObject("UnityAds_GI"));
        // A 3000 by 100 by 3000 box centred at y -50 spans y -100 to 0, so its top is the ground
        // every unit stands on. The Land tag is what AttachToLand_GI and the aircraft test for.
        Kit.Box(Kit.Obj("Land", new Vector3(0f, -50f, 0f), null, "Land"), new Vector3(3000f, 100f, 3000f));
    }

    /// <summary>
    /// Builds the menu: its managers, a demo effect manager with spawn points around the field and
    /// three templates handed to it, and the music.
    /// </summary>
    static void MainMenu()
    {
        Common();
        Kit.Add<MainClientManager_GI>(new GameObject("MainClientManager_GI"));
        GameObject go = new GameObject("MainEffectManager_GI");
        // The AudioSource is already on the object when the effect manager is attached.
        go.AddComponent<AudioSource>();
        MainEffectManager_GI effects = Kit.Add<MainEffectManager_GI>(go);
        // Each spawn point is a child of the effect manager's object and faces +x; point_UnitGen
        // at x -300 lies 100 beyond the US base.
        effects.point_UnitGen = Point("point_UnitGen", new Vector3(-300f, 0f, 80f), ToGerman, go.transform);
        effects.point_BombGen = Point("point_BombGen", new Vector3(0f, 0f, 150f), ToGerman, go.transform);
        effects.point_BulletGen = Point("point_BulletGen", new Vector3(-200f, 2f, 60f), ToGerman, go.transform);
        effects.loadingImage = Kit.Obj("loadingImage", Vector3.zero, go.transform);
        // effects.unit and the object that then gets MainUnit_GI are the same object, so the
        // manager's template carries that component.
        effects.unit = Kit.Prefab("MainUnit_GI");
        Kit.Add<MainUnit_GI>(effects.unit);
        effects.mainEffectExplosion = Kit.Prefab("MainExplosionEffect_GI");
        effects.mainEffectExplosion.AddComponent<AudioSource>();
        Kit.Add<MainExplosionEffect_GI>(effects.mainEffectExplosion);
        effects.mainBulletEffect = Kit.Prefab("MainBulletEffect_GI");
        Kit.Add<MainBulletEffect_GI>(effects.mainBulletEffect);
        GameObject bgm = new GameObject("MainBGM_GI");
        bgm.AddComponent<AudioSource>();
        Kit.Add<MainBGM_GI>(bgm);
    }

    /// <summary>
    /// Order matters. The two Side sets are built before Units, which hands their shots and blasts
    /// to every unit template, and Units runs before Trap, which copies German templates out of m.
    /// </summary>
    static void Mission(int number, bool zombie)
    {
        Common();
        // The rig stands at x -140, 60 in from the US base, 10 up and 60 back from the lane.
        GameObject view = Kit.Obj("MissionView_GI", new Vector3(-140f, 10f, -60f));
        Kit.MainCamera(view);
        Kit.Add<MissionView_GI>(view);

        MissionPlayManager_GI m = Kit.Add<MissionPlayManager_GI>(new GameObject("MissionPlayManager_GI"));
        m.thisMissionNum = number;
        // Only mission 15 is final; the zombie mission passes number 1 and is excluded here too.
        m.isFinalMission = number == 15 && !zombie;
        m.isZombieMission = zombie;
        m.point_USBase = Point("point_USBase", new Vector3(-200f, 0f, 0f), ToGerman);
        m.point_GermanBase = Point("point_GermanBase", new Vector3(200f, 0f, 0f), ToUS);
        // The four level points step 40 apart from x 200 to 320, the first on the German base
        // itself, all facing the US side.
        m.point_Level_1 = Point("point_Level_1", new Vector3(200f, 0f, 0f), ToUS);
        m.point_Level_2 = Point("point_Level_2", new Vector3(240f, 0f, 0f), ToUS);
        m.point_Level_3 = Point("point_Level_3", new Vector3(280f, 0f, 0f), ToUS);
        m.point_Level_4 = Point("point_Level_4", new Vector3(320f, 0f, 0f), ToUS);
        // Side(false) builds the US set and Side(true) the German set, each from prefabs named
        // with its own prefix.
        Side us = new Side(false), german = new Side(true);
        Units(m, us, german);

        Kit.Add<MissionClientManager_GI>(new GameObject("MissionClientManager_GI"));
        // In this builder the number reaches only thisMissionNum, isFinalMission and this text;
        // for example number 7 gives "Mission 07: take the German base".
        Kit.Add<MissionIntro_GI>(new GameObject("MissionIntro_GI")).str_MissionIntro =
            zombie ? "Zombie mission: hold the line" : "Mission " + number.ToString("00") + ": take the German base";
        GameObject music = new GameObject("MissionEffectManager_GI");
        music.AddComponent<AudioSource>();
        Kit.Add<MissionEffectManager_GI>(music);

        Bunker(german);
        Flak(german);
        Trap(m);
        Scenery(us, german);
    }

    /// <summary>
    /// Makes a named marker at position under parent. The rotation is set as localRotation, so
    /// under a rotated parent it adds to the parent's turn, and with no parent it is the world
    /// rotation.
    /// </summary>
    static Transform Point(string name, Vector3 position, Quaternion rotation, Transform parent = null)
    {
        Transform t = Kit.Obj(name, position, parent).transform;
        t.localRotation = rotation;
        return t;
    }

    // The shots, blasts and effects one side's units fire and leave.
    class Side
    {
        /// <summary>
        /// Filled once per side in the constructor. Units hold references to these objects, so all
        /// units of a side share one bullet, one HE shell and so on.
        /// </summary>
        public GameObject flash, explosion, burning, smoke, zone, bombZone, bullet, airBullet, he, rocket, bomb, stukaBomb, crew;

        /// <summary>
        /// The steps run in dependency order: flash before the bullets that carry it, zones and
        /// explosion before the shells that leave them, and bullet before crew, because Soldier
        /// reads side.bullet from this half-built object.
        /// </summary>
        public Side(bool enemy)
        {
            string s = enemy ? "German" : "US";
            flash = Fx(s + "_MuzzleFlash_GI");
            explosion = Kit.Prefab(s + "_Explosion_GI");
            explosion.AddComponent<AudioSource>();
            Kit.Add<BombExplosion_GI>(explosion);
            burning = Fx(s + "_BurningEffect_GI");
            smoke = Fx(s + "_ArtillerySmoke_GI");
            // HE blasts are tagged by side and are 8 units across; bomb blasts are 16 across and
            // tagged Bomb on both sides.
            zone = Zone(s + "_DeathZone_GI", enemy ? "GermanHE" : "USHE", 8f);
            bombZone = Zone(s + "_BombDeathZone_GI", "Bomb", 16f);
            bullet = Bullet(s + "_Bullet_GI", enemy ? "GermanBullet" : "USBullet", enemy, false, flash);
            // The US aircraft bullet is tagged OurForces rather than USBullet, so Bullet also
            // gives it a UnitInformation_GI.
            airBullet = Bullet(s + "_CASBullet_GI", enemy ? "GermanBullet" : "OurForces", enemy, true, flash);
            he = Shell(s + "_HE_GI", enemy, zone, explosion);
            // The flags go on the Ctrl_Bomb_GI that Shell attached; the stuka bomb carries both
            // isAircraftBomb and isStukaBomb.
            he.GetComponent<Ctrl_Bomb_GI>().isTankHE = true;
            rocket = Shell(s + "_Rocket_GI", enemy, zone, explosion);
            rocket.GetComponent<Ctrl_Bomb_GI>().isRocket = true;
            bomb = Shell(s + "_Bomb_GI", enemy, bombZone, explosion);
            bomb.GetComponent<Ctrl_Bomb_GI>().isAircraftBomb = true;
            stukaBomb = Shell(s + "_StukaBomb_GI", enemy, bombZone, explosion);
            stukaBomb.GetComponent<Ctrl_Bomb_GI>().isAircraftBomb = true;
            stukaBomb.GetComponent<Ctrl_Bomb_GI>().isStukaBomb = true;
            // The crew is the soldier that transporters of this side drop: a type 0 soldier marked
            // isCrew.
            crew = Soldier(s + "_Crew_GI", enemy, 0, this);
            crew.GetComponent<Ctrl_Soldier_GI>().isCrew = true;
        }
    }

    // A flash, smoke or fire that ends by itself, as a particle effect does (DeathZone_FA's 3 s).
    static GameObject Fx(string name)
    {
        GameObject fx = Kit.Prefab(name);
        fx.AddComponent<DeathZone_FA>();
        return fx;
    }

    // The blast a shell or bomb leaves: it harms what it covers, by its tag, for 3 s.
    static GameObject Zone(string name, string tag, float size)
    {
        // Built on Fx, so a zone also carries DeathZone_FA and is removed by the same timer.
        GameObject zone = Fx(name);
        zone.tag = tag;
        // A cube of size units on each side: 8 for HE, 16 for bombs.
        Kit.Box(zone, Vector3.one * size, true);
        return zone;
    }

    // A bullet's box reaches back over one frame's flight (6 units, 22 for an aircraft's bullet).
    static GameObject Bullet(string name, string tag, bool enemy, bool aircraft, GameObject flash)
    {
        GameObject b = Kit.Prefab(name, tag);
        b.AddComponent<Rigidbody>();
        b.AddComponent<AudioSource>();
        Bullet_GI bullet = Kit.Add<Bullet_GI>(b);
        bullet.isEnemyBullet = enemy;
        bullet.isAircraftBullet = aircraft;
        bullet.muzzleFlash = flash;
        float reach = aircraft ? 23f : 7f;
        // reach is the box's length along x: 7 for a ground bullet (7 by 0.5 by 0.5), 23 for an
        // aircraft bullet (23 by 23 by 3). The centre sits at z 0.5 - reach/2, which is -3 for 7
        // and -11 for 23.
        Kit.Box(b, aircraft ? new Vector3(reach, reach, 3f) : new Vector3(reach, 0.5f, 0.5f), true).center = new Vector3(0f, 0f, 0.5f - reach * 0.5f);
        // As Side builds them, only the US aircraft bullet carries this tag.
        if (tag == "OurForces") b.AddComponent<UnitInformation_GI>();
        return b;
    }

    // Shells, rockets and bombs carry no tag: the blast they leave does the harm.
    static GameObject Shell(string name, bool enemy, GameObject zone, GameObject explosion)
    {
        GameObject s = Kit.Prefab(name);
        s.AddComponent<AudioSource>();
        // Every shell, rocket and bomb kind gets the same 3 by 1.5 by 1.5 box.
        Kit.Box(s, new Vector3(3f, 1.5f, 1.5f), true);
        Ctrl_Bomb_GI shell = Kit.Add<Ctrl_Bomb_GI>(s);
        shell.isEnemy = enemy;
        shell.explosion = explosion;
        shell.deathZone = zone;
        return s;
    }

    /// <summary>
    /// type passes unchanged into unitType, and the bullet is the side's shared ground bullet.
    /// </summary>
    static GameObject Soldier(string name, bool enemy, int type, Side side)
    {
        GameObject s = Kit.Prefab(name, enemy ? "Enemy" : "OurForces");
        // The box is 1 along the lane, 3 high and 15 across it; a centre at y 1.5 puts its bottom
        // at the unit's own origin, on the ground.
        Kit.Box(s, new Vector3(1f, 3f, 15f), true).center = new Vector3(0f, 1.5f, 0f);
        Ctrl_Soldier_GI soldier = Kit.Add<Ctrl_Soldier_GI>(s);
        soldier.isLive = true;
        soldier.combatReady = true;
        soldier.isEnemy = enemy;
        soldier.unitType = type;
        soldier.bullet = side.bullet;
        // The gun point is 1.5 up and 1.5 ahead along the unit's local +z, which is the way it
        // faces after ToGerman or ToUS.
        soldier.point_GunFire = Kit.Obj("point_GunFire", new Vector3(0f, 1.5f, 1.5f), s.transform).transform;
        // The animator sits on a child named body, not on the soldier root.
        Body<SoldierAnimator_GI>(s);
        // Only US soldiers get UnitInformation_GI; German soldiers carry none.
        if (!enemy) s.AddComponent<UnitInformation_GI>().isSoldier = true;
        return s;
    }

    /// <summary>
    /// Adds an empty child named body at the unit's origin with an Animator, attaches T to it and
    /// returns T, so callers can set its flags.
    /// </summary>
    static T Body<T>(GameObject unit) where T : Component
    {
        GameObject body = Kit.Obj("body", Vector3.zero, unit.transform);
        body.AddComponent<Animator>();
        return Kit.Add<T>(body);
    }

    /// <summary>
    /// A zombie has the soldier's box and gun point but uses Ctrl_Zombie_GI with unitType 99, and
    /// it gets no bullet and no UnitInformation_GI.
    /// </summary>
    static GameObject Zombie(string name)
    {
        GameObject z = Kit.Prefab(name, "Enemy");
        Kit.Box(z, new Vector3(1f, 3f, 15f), true).center = new Vector3(0f, 1.5f, 0f);
        Ctrl_Zombie_GI zombie = Kit.Add<Ctrl_Zombie_GI>(z);
        zombie.isLive = true;
        zombie.isEnemy = true;
        zombie.unitType = 99;
        zombie.point_GunFire = Kit.Obj("point_GunFire", new Vector3(0f, 1.5f, 1.5f), z.transform).transform;
        Body<ZombieAnimator_GI>(z);
        return z;
    }

    // Tanks and, with transporter, the vehicles that carry and drop soldiers; the detection point sweeps.
    static GameObject Tank(string name, bool enemy, int type, Side side, bool heavy = false, bool transporter = false)
    {
        GameObject t = Kit.Prefab(name, enemy ? "Enemy" : "OurForces");
        // A transporter's box is 5 by 3 by 10 and a tank's is 7 by 4 by 12, both centred 2 up.
        Kit.Box(t, transporter ? new Vector3(5f, 3f, 10f) : new Vector3(7f, 4f, 12f), true).center = new Vector3(0f, 2f, 0f);
        Ctrl_Tank_GI tank = Kit.Add<Ctrl_Tank_GI>(t);
        tank.isLive = true;
        tank.isEnemy = enemy;
        tank.unitType = type;
        tank.isHeavyTank = heavy;
        tank.isTransporter = transporter;
        // isNotTank mirrors isTransporter, so jeeps, trucks and halftracks carry both flags.
        tank.isNotTank = transporter;
        tank.bullet = side.bullet;
        tank.HE = side.he;
        tank.explosionEffect = side.explosion;
        tank.burningEffect = side.burning;
        tank.artillerySmoke = side.smoke;
        // The detection point is named point_GunFire and also serves as the gun point.
        // Ctrl_Tank_GI is already on the root, where AdvancedDetection_GI looks for it among its
        // parents.
        GameObject detect = Kit.Obj("point_GunFire", new Vector3(0f, 2f, 5f), t.transform);
        Kit.Add<AdvancedDetection_GI>(detect);
        tank.point_GunFire = detect.transform;
        tank.point_TurretGun = Kit.Obj("point_TurretGun", new Vector3(0f, 3f, 7f), t.transform).transform;
        // Only heavy tanks and transporters get a gunner object, 3.5 up.
        if (heavy || transporter) tank.gunner = Kit.Obj("gunner", new Vector3(0f, 3.5f, 0f), t.transform);
        if (transporter)
        {
            tank.soldier = side.crew;
            // Dropped soldiers appear 6 behind the vehicle's origin.
            tank.point_DropSoldiers = Kit.Obj("point_DropSoldiers", new Vector3(0f, 0f, -6f), t.transform).transform;
        }
        // Only US tanks and vehicles get UnitInformation_GI with isTank.
        if (!enemy) t.AddComponent<UnitInformation_GI>().isTank = true;
        return t;
    }

    static GameObject RocketTank(string name, Side side)
    {
        // A US type 3 tank with a launcher child on top, which fires the side's rocket from eight
        // points.
        GameObject t = Tank(name, false, 3, side);
        GameObject launcher = Kit.Obj("launcher", new Vector3(0f, 4f, 0f), t.transform);
        RocketLauncher_GI rockets = Kit.Add<RocketLauncher_GI>(launcher);
        rockets.rocket = side.rocket;
        Transform[] points = new Transform[8];
        for (int i = 0; i < 8; i++)
            points[i] = Kit.Obj("point_GenRocket" + (i + 1), new Vector3((i % 4) - 1.5f, i * 0.25f, 4f), launcher.transform).transform;
        rockets.point_GenRocket1 = points[0];
        rockets.point_GenRocket2 = points[1];
        rockets.point_GenRocket3 = points[2];
        rockets.point_GenRocket4 = points[3];
        rockets.point_GenRocket5 = points[4];
        rockets.point_GenRocket6 = points[5];
        rockets.point_GenRocket7 = points[6];
        rockets.point_GenRocket8 = points[7];
        return t;
    }

    static GameObject Aircraft(string name, bool enemy, int type, Side side, GameObject bomb, bool hunter = false, bool cas = false)
    {
        // The tag is CAS for a close-support aircraft of either side, otherwise EnemyAircraft for
        // the Germans and OurForces for the US.
        GameObject a = Kit.Prefab(name, cas ? "CAS" : enemy ? "EnemyAircraft" : "OurForces");
        Kit.Box(a, new Vector3(10f, 3f, 12f), true);
        Ctrl_Aircraft_GI aircraft = Kit.Add<Ctrl_Aircraft_GI>(a);
        aircraft.aircraftType = type;
        aircraft.isEnemy = enemy;
        aircraft.isAircraftHunter = hunter;
        aircraft.isCAS = cas;
        aircraft.explosion = side.explosion;
        aircraft.bullet = side.airBullet;
        aircraft.rocket = side.rocket;
        // bomb is whatever the aircraft drops: a bomb, the paratrooper template for the airborne
        // plane, or null for fighters.
        aircraft.bomb = bomb;
        // The two guns sit 4 to either side and 7 ahead.
        aircraft.point_GunL = Kit.Obj("point_GunL", new Vector3(-4f, 0f, 7f), a.transform).transform;
        aircraft.point_GunR = Kit.Obj("point_GunR", new Vector3(4f, 0f, 7f), a.transform).transform;
        GameObject detect = Kit.Obj("point_Detect", new Vector3(0f, 0f, 7f), a.transform);
        // With isAircraft set, the point's Update sweeps pitch and yaw without reading any tank or
        // flak.
        Kit.Add<AdvancedDetection_GI>(detect).isAircraft = true;
        aircraft.point_Detect = detect.transform;
        Kit.Add<Propeller_GI>(Kit.Obj("propeller", new Vector3(0f, 0f, 6f), a.transform));
        // UnitInformation_GI goes only on US aircraft that are not close support.
        if (!enemy && !cas) a.AddComponent<UnitInformation_GI>();
        return a;
    }

    // A shell fired from behind the base: it climbs to 55, looks 10 degrees down for a target, falls.
    static GameObject Artillery(string name, bool enemy, Side side)
    {
        GameObject a = Kit.Prefab(name);
        a.AddComponent<AudioSource>();
        Kit.Box(a, new Vector3(2f, 2f, 2f), true);
        Ctrl_Artillery_GI shell = Kit.Add<Ctrl_Artillery_GI>(a);
        shell.isEnemy = enemy;
        shell.explosion = side.explosion;
        // The shell leaves the side's 8-unit HE zone, not the bomb zone.
        shell.deathZone = side.zone;
        shell.point_Detect = Point("point_Detect", Vector3.zero, Quaternion.Euler(10f, 0f, 0f), a.transform);
        return a;
    }

    static void Units(MissionPlayManager_GI m, Side us, Side german)
    {
        // Soldier kinds get types 0 to 3 and every US tank and vehicle gets 3; the values pass
        // unchanged into unitType.
        m.soldier_US_Rifle = Soldier("US_Rifle_GI", false, 0, us);
        m.soldier_US_Submachinegun = Soldier("US_Submachinegun_GI", false, 1, us);
        m.soldier_US_Machinegun = Soldier("US_Machinegun_GI", false, 2, us);
        m.soldier_US_Sniper = Soldier("US_Sniper_GI", false, 3, us);
        m.tank_US_Sherman = Tank("US_Sherman_GI", false, 3, us);
        m.tank_US_HeavyTank = Tank("US_HeavyTank_GI", false, 3, us, heavy: true);
        m.tank_US_RocketTank = RocketTank("US_RocketTank_GI", us);
        m.tank_UK_ChurchillTank = Tank("UK_ChurchillTank_GI", false, 3, us, heavy: true);
        m.artillery_US = Artillery("US_Artillery_GI", false, us);
        m.vehicle_US_Jeep = Tank("US_Jeep_GI", false, 3, us, transporter: true);
        m.vehicle_US_Truck = Tank("US_Truck_GI", false, 3, us, transporter: true);
        m.aircraft_US_P51 = Aircraft("US_P51_GI", false, 0, us, null);
        // The paratrooper is a type 0 US soldier flagged isAirborne with a parachute child 4 up.
        // It is not put on m but becomes the airborne plane's drop.
        GameObject paratrooper = Soldier("US_Paratrooper_GI", false, 0, us);
        paratrooper.GetComponent<Ctrl_Soldier_GI>().isAirborne = true;
        paratrooper.GetComponent<Ctrl_Soldier_GI>().parachute = Kit.Obj("parachute", new Vector3(0f, 4f, 0f), paratrooper.transform);
        m.aircraft_US_AirbornePlane = Aircraft("US_AirbornePlane_GI", false, 1, us, paratrooper);
        // The B17 and the airborne plane share aircraft type 1 and differ in what they drop.
        m.aircraft_US_B17 = Aircraft("US_B17_GI", false, 1, us, us.bomb);
        m.aircraft_UK_Spitfire = Aircraft("UK_Spitfire_GI", false, 0, us, null, hunter: true);
        // The close-support object has its own 10 by 6 by 30 box, centred 3 up, and holds a
        // CAS-tagged aircraft of type 3.
        m.closedAirSupport = Kit.Prefab("ClosedAirSupport_GI");
        Kit.Box(m.closedAirSupport, new Vector3(10f, 6f, 30f), true).center = new Vector3(0f, 3f, 0f);
        Kit.Add<ClosedAirSupport_GI>(m.closedAirSupport).aircraft = Aircraft("US_CASAircraft_GI", false, 3, us, null, cas: true);

        m.soldier_German_Rifle = Soldier("German_Rifle_GI", true, 0, german);
        m.soldier_German_Submachinegun = Soldier("German_Submachinegun_GI", true, 1, german);
        m.soldier_German_Machinegun = Soldier("German_Machinegun_GI", true, 2, german);
        m.soldier_German_Sniper = Soldier("German_Sniper_GI", true, 3, german);
        m.tank_German_Panzer4th = Tank("German_Panzer4th_GI", true, 0, german);
        m.tank_German_Panzer5th = Tank("German_Panzer5th_GI", true, 2, german);
        m.tank_German_Panzer6th = Tank("German_Panzer6th_GI", true, 0, german);
        m.tank_German_KingTiger = Tank("German_KingTiger_GI", true, 1, german);
        m.tank_German_JagdPanzer = Tank("German_JagdPanzer_GI", true, 5, german);
        m.vehicle_German_Halftrack = Tank("German_Halftrack_GI", true, 0, german, transporter: true);
        m.vehicle_German_Truck = Tank("German_Truck_GI", true, 0, german, transporter: true);
        m.artillery_German = Artillery("German_Artillery_GI", true, german);
        m.aircraft_German_Bf109 = Aircraft("German_Bf109_GI", true, 0, german, null);
        // Of the German aircraft the Ju87 drops the stuka bomb, the Fw190 and Heinkel111 drop the
        // plain bomb, and the Bf109 drops nothing.
        m.aircraft_German_Ju87 = Aircraft("German_Ju87_GI", true, 1, german, german.stukaBomb);
        m.aircraft_German_Fw190 = Aircraft("German_Fw190_GI", true, 2, german, german.bomb);
        m.aircraft_German_Heinkel111 = Aircraft("German_Heinkel111_GI", true, 1, german, german.bomb);
        // The zombie template is built in every mission, zombie or not.
        m.zombie_Rifle = Zombie("Zombie_Rifle_GI");

        m.unitGenEffect = Kit.Prefab("UnitGenEffect_MCR");
        Kit.Add<UnitGenEffect_MCR>(m.unitGenEffect);
    }

    // A bunker at the side of the lane on the German half, its three machine guns firing across it;
    // units that pass close enough run into it.
    static void Bunker(Side german)
    {
        // The bunker stands at x 100, 14 off the lane. Turned 180 about y, its local +z points to
        // world -z, toward the lane.
        GameObject b = Kit.Obj("Bunker_GI", new Vector3(100f, 0f, 14f));
        b.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
        // The box is 8 by 5 by 12, centred 2.5 up so it rests on the ground.
        Kit.Box(b, new Vector3(8f, 5f, 12f)).center = new Vector3(0f, 2.5f, 0f);
        Bunker_GI bunker = Kit.Add<Bunker_GI>(b);
        GameObject[] bodies = new GameObject[3], gunners = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // Gun bodies sit at local x -2, 0 and 2, 1.5 up and 5 toward the lane; after the turn
            // they stand at world z 9.
            bodies[i] = Kit.Obj("gunnerBody" + (i + 1), new Vector3(i * 2f - 2f, 1.5f, 5f), b.transform);
            BunkerGunner_GI gun = Kit.Add<BunkerGunner_GI>(bodies[i]);
            gun.bullet = german.bullet;
            // Each gun's muzzle-flash object and its flash point share a spot 2 ahead of its body.
            gun.muzzleFlash = Kit.Obj("muzzleFlash", new Vector3(0f, 0f, 2f), bodies[i].transform);
            gun.point_MuzzleFlash = Kit.Obj("point_MuzzleFlash", new Vector3(0f, 0f, 2f), bodies[i].transform).transform;
            // Gunner figures stand on the ground one unit behind their gun bodies, each given an
            // Animator before SoldierAnimator_GI.
            gunners[i] = Kit.Obj("gunner" + (i + 1), new Vector3(i * 2f - 2f, 0f, 4f), b.transform);
            gunners[i].AddComponent<Animator>();
            Kit.Add<SoldierAnimator_GI>(gunners[i]).isMG42Gunner = true;
        }
        bunker.gunnerBody1 = bodies[0];
        bunker.gunnerBody2 = bodies[1];
        bunker.gunnerBody3 = bodies[2];
        bunker.gunner1 = gunners[0];
        bunker.gunner2 = gunners[1];
        bunker.gunner3 = gunners[2];
    }

    static void Flak(Side german)
    {
        // The flak stands at x 170, 30 in front of the German base and 10 off the lane, tagged
        // Enemy and facing the US side.
        GameObject f = Kit.Obj("Flak_GI", new Vector3(170f, 0f, 10f), null, "Enemy");
        f.transform.localRotation = ToUS;
        Kit.Box(f, new Vector3(6f, 4f, 6f), true).center = new Vector3(0f, 2f, 0f);
        Ctrl_Flak_GI flak = Kit.Add<Ctrl_Flak_GI>(f);
        flak.isLive = true;
        flak.isEnemy = true;
        // The flak shares the German HE shell, explosion, burning and smoke with the German tanks.
        flak.HE = german.he;
        flak.explosionEffect = german.explosion;
        flak.burningEffect = german.burning;
        flak.artillerySmoke = german.smoke;
        flak.point_Gun = Kit.Obj("point_Gun", new Vector3(0f, 3f, 6f), f.transform).transform;
        GameObject detect = Kit.Obj("point_Detect", new Vector3(0f, 2f, 4f), f.transform);
        Kit.Add<AdvancedDetection_GI>(detect).isFlak = true;
        flak.point_Detect = detect.transform;
        // axis_Gun and point_GunORG share one spot 3 up and 2 ahead; point_GunRetreat is one unit
        // further back.
        flak.axis_Gun = Kit.Obj("axis_Gun", new Vector3(0f, 3f, 2f), f.transform);
        flak.point_GunORG = Kit.Obj("point_GunORG", new Vector3(0f, 3f, 2f), f.transform).transform;
        flak.point_GunRetreat = Kit.Obj("point_GunRetreat", new Vector3(0f, 3f, 1f), f.transform).transform;
        // The gunner figure stands 1.5 to the side and 2 behind the flak's origin.
        GameObject crew = Kit.Obj("gunner", new Vector3(1.5f, 0f, -2f), f.transform);
        crew.AddComponent<Animator>();
        Kit.Add<SoldierAnimator_GI>(crew).isFlakGunner = true;
    }

    // A trap beside the lane: the first of our forces to enter it brings an ambush out at x 120.
    static void Trap(MissionPlayManager_GI m)
    {
        // The trap sits at x 40, 12 off the lane on the US half, unrotated, with a 10 by 6 by 6
        // box centred 3 up.
        GameObject t = Kit.Obj("ReinforcementsTrap_GI", new Vector3(40f, 0f, -12f));
        Kit.Box(t, new Vector3(10f, 6f, 6f), true).center = new Vector3(0f, 3f, 0f);
        ReinforcementsTrap_GI trap = Kit.Add<ReinforcementsTrap_GI>(t);
        trap.soldier_Trap = true;
        // A child at local (80, 0, 12) lands at world (120, 0, 0): 40 + 80 on x and -12 + 12 on z,
        // facing the US side.
        trap.point_GenUnits = Point("point_GenUnits", new Vector3(80f, 0f, 12f), ToUS, t.transform);
        // These are the German templates Units put on m, so Trap must run after Units or it would
        // copy null references.
        trap.soldier_Rifle = m.soldier_German_Rifle;
        trap.soldier_Submachinegun = m.soldier_German_Submachinegun;
        trap.soldier_Machinegun = m.soldier_German_Machinegun;
        trap.vehicle_HalfTrack = m.vehicle_German_Halftrack;
        trap.tank_Panzer5th = m.tank_German_Panzer5th;
        trap.tank_Panzer6th = m.tank_German_Panzer6th;
        trap.aircraft_Bf109 = m.aircraft_German_Bf109;
    }

    // Background waves behind the field, one pair for each process level, a landing wave, a backdrop.
    static void Scenery(Side us, Side german)
    {
        // Soldier index 0 is the US soldier, 1 the German and 2 the landing soldier; tank index 0
        // is the US tank and 1 the German.
        GameObject[] soldiers = new GameObject[3], tanks = new GameObject[2];
        for (int i = 0; i < 3; i++)
        {
            soldiers[i] = Kit.Prefab(i == 0 ? "BG_US_Soldier_GI" : i == 1 ? "BG_German_Soldier_GI" : "BG_Landing_Soldier_GI");
            Ctrl_BGEffectsSoldier_GI s = Kit.Add<Ctrl_BGEffectsSoldier_GI>(soldiers[i]);
            s.isLive = true;
            // The two side soldiers are flagged to run and fall; only the landing soldier gets the
            // landing flag.
            s.isRunningAndDeadSoldier = i < 2;
            s.isNormandyLandingSoldier = i == 2;
            Body<SoldierAnimator_GI>(soldiers[i]).isBGEffectsSoldier = true;
        }
        for (int i = 0; i < 2; i++)
        {
            tanks[i] = Kit.Prefab(i == 0 ? "BG_US_Tank_GI" : "BG_German_Tank_GI");
            Ctrl_BGEffectsTank_GI t = Kit.Add<Ctrl_BGEffectsTank_GI>(tanks[i]);
            t.isLive = true;
            t.isMovingAndExplosionTank = true;
            // Each background tank takes its own side's explosion and burning effect.
            t.explosion = (i == 0 ? us : german).explosion;
            t.burningEffect = (i == 0 ? us : german).burning;
        }
        for (int level = 1; level <= 4; level++)
        {
            // US waves step 60 forward per level, x -200, -140, -80 and -20 for levels 1 to 4, all
            // at z 150, farther from the camera than the lane.
            BGEffects_GI ours = Kit.Add<BGEffects_GI>(Kit.Obj("BGEffects_US_" + level, new Vector3(-260f + level * 60f, 0f, 150f)));
            ours.transform.localRotation = ToGerman;
            ours.operatingProcess = level;
            ours.isPlayerTroopsEffect = true;
            ours.soldier_Player = soldiers[0];
            ours.tank_Player = tanks[0];
            // German waves step 20 toward the US side per level: x 300, 280, 260 and 240.
            BGEffects_GI theirs = Kit.Add<BGEffects_GI>(Kit.Obj("BGEffects_German_" + level, new Vector3(320f - level * 20f, 0f, 150f)));
            theirs.transform.localRotation = ToUS;
            theirs.operatingProcess = level;
            theirs.isEnemyTroopsEffect = true;
            theirs.soldier_Enemy = soldiers[1];
            theirs.tank_Enemy = tanks[1];
        }
        // The landing wave stands 100 behind the US base, at z 120, and gets no operatingProcess
        // here.
        BGEffects_GI landing = Kit.Add<BGEffects_GI>(Kit.Obj("BGEffects_Landing", new Vector3(-300f, 0f, 120f)));
        landing.transform.localRotation = ToGerman;
        landing.isNormandyLandingEffect = true;
        landing.soldier_NormandyLanding = soldiers[2];
        // The dogfight runs at level 1 only, 150 up and 300 back; its two aircraft are bare
        // prefabs with no script added here.
        BGEffects_GI dogfight = Kit.Add<BGEffects_GI>(Kit.Obj("BGEffects_Dogfight", new Vector3(0f, 150f, 300f)));
        dogfight.operatingProcess = 1;
        dogfight.isAircraftDogfightEffect = true;
        dogfight.aircraft_Player = Kit.Prefab("BG_US_Aircraft_GI");
        dogfight.aircraft_Enemy = Kit.Prefab("BG_German_Aircraft_GI");

        // The backdrop sits 400 back. AttachToLand_GI moves it onto the land top, and
        // Background_GI later sinks and removes it.
        GameObject backdrop = Kit.Obj("Background_GI", new Vector3(0f, 5f, 400f));
        Kit.Add<Background_GI>(backdrop);
        Kit.Add<AttachToLand_GI>(backdrop);
    }
}
