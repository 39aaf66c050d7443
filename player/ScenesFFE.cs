// The artillery command game's scenes: the menus (main, North Africa, Italy), one builder for every
// mission scene of both campaigns, and the ending. Ground is a flat Land box with its top at y 0;
// the front observer stands at the origin facing +z, the German side lies ahead, our base and the
// field battery behind.
using UnityEngine;

public static class ScenesFFE
{
    public static void Register()
    {
        World.RegisterScene("MainMenu_FFE", () => Menu(0));
        World.RegisterScene("MissionMenu_FFE", () => Menu(1));
        World.RegisterScene("MissionMenuItaly_FFE", () => Menu(2));
        // Names are zero-padded: Mission_01_FFE through Mission_15_FFE, and Mission_Italy_01_FFE
        // through Mission_Italy_06_FFE.
        for (int i = 1; i <= 15; i++)
        {
            // Each lambda captures its own copy; capturing i, which a for loop shares across
            // iterations, would make every mission scene build with the loop's final value.
            int n = i;
            World.RegisterScene("Mission_" + n.ToString("00") + "_FFE", () => Mission(n, false));
        }
        for (int i = 1; i <= 6; i++)
        {
            int n = i;
            World.RegisterScene("Mission_Italy_" + n.ToString("00") + "_FFE", () => Mission(n, true));
        }
        World.RegisterScene("MissionEnding_FFE", Ending);
    }

    static GameObject Obj(string name, float x, float y, float z, Transform parent = null, string tag = null)
    {
        return Kit.Obj(name, new Vector3(x, y, z), parent, tag);
    }

    // Every scene holds the data manager (the first one made is kept, later copies remove themselves).
    static void Common()
    {
        Kit.Add<MainDataManager_FFE>(Obj("MainDataManager_FFE", 0, 0, 0));
    }

    static void Bgm(int forIntro)
    {
        GameObject bgm = Obj("MainBGM_FFE", 0, 0, 0);
        bgm.AddComponent<AudioSource>();
        // forIntro is 0 for the menus and 1 for the ending.
        Kit.Add<MainBGM_FFE>(bgm).signal_ForIntro = forIntro;
    }

    // ---- menus: mainClient 0 main, 1 North Africa missions, 2 Italy missions ----

    static void Menu(int mainClient)
    {
        Common();
        Kit.Add<MissionSceneLoader_FFE>(Obj("MissionSceneLoader_FFE", 0, 0, 0));

        // The main view is 600 back and 60 up; both selection views hang 1000 up pitched straight
        // down, the Italy one 6000 along x.
        Transform mainView = Obj("point_MainClientView", 0, 60, -600).transform;
        Transform africaView = Obj("point_MissionSelectionClientView", 0, 1000, 0).transform;
        africaView.rotation = Quaternion.Euler(90f, 0f, 0f);
        Transform italyView = Obj("point_MissionSelectionItalyClientView", 6000, 1000, 0).transform;
        italyView.rotation = Quaternion.Euler(90f, 0f, 0f);
        // The view starts at the chosen point, e.g. mainClient 2 starts over (6000, 1000, 0)
        // looking down; the controller gets all three points.
        Transform start = mainClient == 0 ? mainView : mainClient == 1 ? africaView : italyView;

        GameObject view = Obj("MainView_FFE", 0, 0, 0);
        view.transform.position = start.position;
        view.transform.rotation = start.rotation;
        Kit.MainCamera(view);
        Ctrl_MainView_FFE ctrlView = view.AddComponent<Ctrl_MainView_FFE>();
        ctrlView.point_MainClientView = mainView;
        ctrlView.point_MissionSelectionClientView = africaView;
        ctrlView.point_MissionSelectionItalyClientView = italyView;

        MainClientUI_FFE ui = Kit.Add<MainClientUI_FFE>(Obj("MainClientUI_FFE", 0, 0, 0));
        ui.mainClient = mainClient;
        // The mission points lie on the ground under the selection views, in a zigzag row.
        for (int i = 1; i <= 15; i++)
            typeof(MainClientUI_FFE).GetField("point_Mission_" + i.ToString("00")).SetValue(ui,
                Obj("point_Mission_" + i.ToString("00"), -800 + 100 * i, 0, 100 + 150 * (i % 2)).transform);
        // Fields are found by name, so MainClientUI_FFE needs point_Mission_01 to _15 and
        // point_Mission_Italy_01 to _06; worked: mission 1 at (-700, 0, 250) and mission 2 at
        // (-600, 0, 100), so the row spans x -700 to 700 under the North Africa view, and Italy 1
        // to 6 span x 5750 to 6250 under the Italy view.
        for (int i = 1; i <= 6; i++)
            typeof(MainClientUI_FFE).GetField("point_Mission_Italy_" + i.ToString("00")).SetValue(ui,
                Obj("point_Mission_Italy_" + i.ToString("00"), 5650 + 100 * i, 0, 100 + 150 * (i % 2)).transform);

        Bgm(0);
        // The intro mover and the aircraft exist only in the main menu.
        if (mainClient == 0)
        {
            Kit.Add<IntroMove_FFE>(Obj("IntroMove_FFE", 0, 20, -400));
            Kit.Add<MainAircraft_FFE>(Obj("MainAircraft_FFE", -100, 120, -500));
        }
    }

    // ---- the ending ----

    static void Ending()
    {
        Common();
        GameObject view = Obj("EndingView_FFE", 0, 40, -300);
        Kit.MainCamera(view);
        view.AddComponent<EndingView_FFE>();
        Obj("EndingGroup_FFE", 0, 0, 0).AddComponent<EndingGroup_FFE>();
        Kit.Add<EndingManager_FFE>(Obj("EndingManager_FFE", 0, 0, 0));
        Bgm(1);
    }

    // ---- a mission: NN of North Africa (1-15) or of Italy (1-6) ----

    static void Mission(int num, bool italy)
    {
        // Only North Africa mission 1 runs as the tutorial; the flag goes to the operation
        // manager, the map and the base gun.
        bool tutorial = !italy && num == 1;
        Common();
        Kit.Add<UnityAds_FFE>(Obj("UnityAds_FFE", 0, 0, 0));
        Kit.Box(Obj("Land", 0, -50, 0, null, "Land"), new Vector3(40000f, 100f, 40000f));
        // Our base is 1500 behind the observer, the German base 5000 ahead and turned to face back
        // toward us, and the German path at 1200.
        Kit.Add<Points_FFE>(Obj("point_USBase", 0, 0, -1500));
        Kit.Add<Points_FFE>(Obj("point_GermanBase", 0, 0, 5000)).transform.rotation = Quaternion.Euler(0f, 180f, 0f);
        Kit.Add<Points_FFE>(Obj("point_GermanPath", 0, 0, 1200));

        GameObject view = Obj("MissionView_FFE", 0, 30, -60);
        Kit.MainCamera(Obj("MainCamera", 0, 0, 0, view.transform));

        OperationManager_FFE ops = Kit.Add<OperationManager_FFE>(Obj("OperationManager_FFE", 0, 0, 0));
        ops.tutorialOn = tutorial;
        // The CAS flag is set to 1 in every mission, and a fresh CAS aircraft prefab is built for
        // it.
        ops.signal_IsAvailableCASinThisMission = 1;
        ops.aircraftCAS = AircraftPrefab();

        MissionManager_FFE mission = Kit.Add<MissionManager_FFE>(Obj("MissionManager_FFE", 0, 0, 0));
        mission.thisMissionNum = num;
        // 1 only for the last mission of its campaign: 15 in North Africa, 6 in Italy.
        mission.thisMissionIsFinal = num == (italy ? 6 : 15) ? 1 : 0;
        mission.missionIntro = IntroPrefab(num, italy);
        Kit.Add<MissionClientUI_FFE>(Obj("MissionClientUI_FFE", 0, 0, 0));

        // The tutorial's main target sits at z 1500, where the target flag is placed too.
        if (tutorial)
            Kit.Add<Tutorial_FFE>(Obj("Tutorial_FFE", 0, 0, 0)).point_MainTarget = Obj("point_MainTarget", 0, 0, 1500).transform;
        // The map view hangs 5000 up looking straight down.
        Transform mapView = Obj("point_MapView", 0, 5000, -1).transform;
        mapView.rotation = Quaternion.Euler(90f, 0f, 0f);
        Ctrl_OperationMap_FFE map = Kit.Add<Ctrl_OperationMap_FFE>(Obj("OperationMap_FFE", 0, 0, 0));
        map.tutorialOn = tutorial;
        map.point_View = mapView;
        Kit.Add<TargetPositionFlag_FFE>(Obj("TargetPositionFlag_FFE", 0, 0, 1500));
        Kit.Add<Tank_3rd_PositionFlag_FFE>(Obj("Tank_3rd_PositionFlag_FFE", 0, 0, -800));

        GameObject onOff = Obj("OnOffController", 0, 0, 0);
        OnOffController joysticks = onOff.AddComponent<OnOffController>();
        // JL and JR are empty children handed to the on/off controller.
        joysticks.JL = Obj("JL", 0, 0, 0, onOff.transform);
        joysticks.JR = Obj("JR", 0, 0, 0, onOff.transform);

        // One bullet prefab serves the observer and every soldier of both sides.
        GameObject bullet = BulletPrefab("Bullet", false);
        FrontObserver(bullet);
        FieldBattery(tutorial);

        // Our side: 1st and 2nd infantry companies and the 3rd tank company, all at their start
        // lines behind the observer; the German side: an outpost machine gun that holds its place
        // within range, and the main force (soldiers and tanks) marching in from the German base.
        GameObject tankShell = ShellPrefab("TankShell", 0, 0, true);
        // Worked positions: the 1st company runs x -300 to -160 and the 2nd 300 to 440, both at z
        // -300; the tanks run x -60 to 60 at z -800, by their flag.
        for (int i = 0; i < 8; i++) Soldier("Soldier_1st_" + i, -300 + 20 * i, -300, 0, 1, 0, bullet);
        for (int i = 0; i < 8; i++) Soldier("Soldier_2nd_" + i, 300 + 20 * i, -300, 0, 2, 0, bullet);
        for (int i = 0; i < 4; i++) Vehicle("Tank_3rd_" + i, -60 + 40 * i, -800, 0, 3, tankShell);
        // The outpost is group 0, type 3, 500 ahead; Soldier returns the component so its hold
        // flag can be set here.
        Soldier("German_Outpost", 150, 500, 1, 0, 3, bullet).signal_HoldThePosition = 1;
        // German soldier types cycle 0, 1, 2 by i % 3; the German tanks are group 0 at x -100 and
        // 100.
        for (int i = 0; i < 8; i++) Soldier("German_Soldier_" + i, -140 + 40 * i, 4500, 1, 0, i % 3, bullet);
        for (int i = 0; i < 2; i++) Vehicle("German_Tank_" + i, -100 + 200 * i, 4800, 1, 0, tankShell);
    }

    static void FrontObserver(GameObject bullet)
    {
        GameObject fo = Obj("FrontObserver_FFE", 0, 0, 0);
        fo.AddComponent<AudioSource>();
        // The 2 by 4 by 2 box is raised 2 so its bottom sits on the ground at y 0.
        Kit.Box(fo, new Vector3(2f, 4f, 2f)).center = new Vector3(0f, 2f, 0f);
        Ctrl_FrontObserver_FFE observer = Kit.Add<Ctrl_FrontObserver_FFE>(fo);
        // The view point and rifle are children of the up-down axis at eye height 1.6, so they
        // pitch with it; the rifle is also handed the view point.
        Transform axis = Obj("axis_UpDown", 0, 1.6f, 0, fo.transform).transform;
        Transform pointView = Obj("point_View", 0, 0, 0, axis).transform;
        GameObject gun = Obj("Rifle", 0.3f, -0.2f, 0.5f, axis);
        gun.AddComponent<AxisGun_FFE>().pointView = pointView;
        observer.axis_UpDown = axis;
        observer.point_View = pointView;
        // The muzzle point and flash share a spot 5 ahead of the rifle.
        observer.point_Muzzle = Obj("point_Muzzle", 0, 0, 5, gun.transform).transform;
        observer.muzzleFlash = Obj("MuzzleFlash", 0, 0, 5, gun.transform);
        observer.muzzleFlash.AddComponent<MuzzleFlash_FFE>();
        observer.bullet = bullet;
        // The checkpoint flag is a prefab carrying Points_FFE.
        GameObject flag = Kit.Prefab("CheckpointFlag");
        flag.AddComponent<Points_FFE>();
        observer.checkpointFlag = flag;
    }

    // Six guns in a row 4000 behind the observer; the third is the base gun that takes the orders.
    static void FieldBattery(bool tutorial)
    {
        // Worked: gun i sits at x -140 + 40i, so guns 1 to 6 run from -100 to 100 with the base
        // gun 3 at -20, all 0.75 up at z -4000.
        GameObject battery = Obj("FieldBattery_FFE", 0, 0, -4000);
        battery.AddComponent<FieldBattery_FFE>();
        // Four shell prefabs: guns 1, 2, 4, 5 and 6 share the quick- and time-fuze shells, and gun
        // 3 gets its own pair built with fromBaseGun 1.
        GameObject qf = ShellPrefab("HighExplosive_QF", 0, 0, false), tf = ShellPrefab("HighExplosive_TF", 1, 0, false);
        GameObject qfBase = ShellPrefab("HighExplosive_QF", 0, 1, false), tfBase = ShellPrefab("HighExplosive_TF", 1, 1, false);
        for (int i = 1; i <= 6; i++)
        {
            GameObject gun = Obj("FieldArtillery_" + i, -140 + 40 * i, 0.75f, 0, battery.transform);
            Ctrl_FieldArtillery_FFE artillery = Kit.Add<Ctrl_FieldArtillery_FFE>(gun);
            artillery.isBaseGun = i == 3 ? 1 : 0;
            artillery.orderArtillery = i;
            // Only the base gun gets the tutorial flag.
            artillery.tutorialOn = tutorial && i == 3;
            artillery.highExplosive_QF = i == 3 ? qfBase : qf;
            artillery.highExplosive_TF = i == 3 ? tfBase : tf;
            // Its view point is 25 up and 45 behind, pitched 15 degrees down.
            artillery.point_View = Obj("point_View", 0, 25, -45, gun.transform).transform;
            artillery.point_View.rotation = Quaternion.Euler(15f, 0f, 0f);
            artillery.point_Left = Obj("point_Left", -5, 0, 0, gun.transform).transform;
            artillery.point_Right = Obj("point_Right", 5, 0, 0, gun.transform).transform;
            artillery.point_GunReady = Obj("point_GunReady", 0, 1.5f, 0, gun.transform).transform;
            artillery.point_GunFire = Obj("point_GunFire", 0, 1.5f, -1.5f, gun.transform).transform;
            artillery.point_Gun = Obj("point_Gun", 0, 1.5f, 0, gun.transform).transform;
            // The muzzle hangs off point_Gun 3 up and 5 ahead, pitched 30 degrees up; the smoke
            // point shares the spot without the tilt.
            artillery.point_Muzzle = Obj("point_Muzzle", 0, 3f, 5f, artillery.point_Gun).transform;
            artillery.point_Muzzle.rotation = Quaternion.Euler(-30f, 0f, 0f);
            artillery.point_GunSmoke = Obj("point_GunSmoke", 0, 3f, 5f, artillery.point_Gun).transform;
        }
    }

    static Ctrl_Soldier_FFE Soldier(string name, float x, float z, int enemy, int group, int type, GameObject bullet)
    {
        GameObject go = Obj(name, x, 0, z);
        // Enemies turn 180 degrees to face -z, toward our lines.
        if (enemy == 1) go.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
        Kit.Box(go, new Vector3(2f, 4f, 2f)).center = new Vector3(0f, 2f, 0f);
        // The soldier script is added plainly, so it gets no placeholders, unlike the vehicle's.
        Ctrl_Soldier_FFE soldier = go.AddComponent<Ctrl_Soldier_FFE>();
        soldier.signal_IsEnemy = enemy;
        soldier.affiliatedGroup = group;
        soldier.soldier_Type = type;
        soldier.bullet = bullet;
        soldier.point_Muzzle = Obj("point_Muzzle", 0, 1.5f, 5, go.transform).transform;
        soldier.muzzleFlash = Obj("MuzzleFlash", 0, 1.5f, 5, go.transform);
        return soldier;
    }

    // A tank tagged Armor with its turret; the turret takes the vehicle's side, id and type.
    static void Vehicle(string name, float x, float z, int enemy, int group, GameObject shell)
    {
        // Vehicles are tagged Armor, turned like soldiers when enemy, and their 4 by 4 by 3 box is
        // raised 2 so it rests on the ground.
        GameObject go = Obj(name, x, 0, z, null, "Armor");
        if (enemy == 1) go.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
        go.AddComponent<AudioSource>();
        Kit.Box(go, new Vector3(4f, 4f, 3f)).center = new Vector3(0f, 2f, 0f);
        Ctrl_Vehicle_FFE vehicle = Kit.Add<Ctrl_Vehicle_FFE>(go);
        vehicle.signal_IsEnemy = enemy;
        vehicle.affiliatedGroup = group;
        // Both type fields are 1 for every vehicle built here.
        vehicle.unit_Type = 1;
        vehicle.vehicle_Type = 1;
        vehicle.burningEffect = Kit.Prefab("BurningEffect");
        GameObject turretObject = Obj("Turret", 0, 3, 0, go.transform);
        Ctrl_Turret_FFE turret = turretObject.AddComponent<Ctrl_Turret_FFE>();
        // The turret is 3 up and flagged as on a vehicle; its gun axis is 1 above it, with the
        // muzzle and flash 6 ahead of that axis so they swing with it.
        turret.signal_IsOnVehicle = 1;
        turret.bullet = shell;
        turret.axis_Gun = Obj("axis_Gun", 0, 1, 0, turretObject.transform);
        turret.point_Muzzle_Gun = Obj("point_Muzzle_Gun", 0, 0, 6, turret.axis_Gun.transform).transform;
        turret.muzzleFlash_Gun = Obj("MuzzleFlash", 0, 0, 6, turret.axis_Gun.transform);
    }

    // ---- prefabs ----

    // A bullet tagged Bullet, moved by the bullet script the project has (forward, gone after 3 s).
    static GameObject BulletPrefab(string name, bool aircraft)
    {
        GameObject bullet = Kit.Prefab(name, "Bullet");
        bullet.AddComponent<Rigidbody>();
        bullet.AddComponent<AudioSource>();
        // Long along z, the way the two sides face, so that a bullet's 6-unit steps do not pass
        // through a soldier.
        Kit.Box(bullet, new Vector3(1.5f, 1.5f, 6f), true);
        Bullet_GI script = Kit.Add<Bullet_GI>(bullet);
        // The same builder makes the CAS aircraft's bullets, with aircraft set to true.
        script.isAircraftBullet = aircraft;
        script.muzzleFlash = Kit.Prefab("BulletMuzzleFlash");
        return bullet;
    }

    // A shell: isTF 0 quick fuze, 1 time fuze; fromBaseGun 1 shows the time of flight; forTank for
    // the turrets' shells.
    static GameObject ShellPrefab(string name, int isTF, int fromBaseGun, bool forTank)
    {
        GameObject shell = Kit.Prefab(name);
        shell.AddComponent<Rigidbody>();
        shell.AddComponent<AudioSource>();
        // Tank shells get a trigger sphere of radius 1.5, artillery shells one of radius 3.
        Kit.Sphere(shell, forTank ? 1.5f : 3f, true);
        Ctrl_HighExplosive_FFE he = Kit.Add<Ctrl_HighExplosive_FFE>(shell);
        he.isTF = isTF;
        he.signal_IsProjectileFromBaseGun = fromBaseGun;
        he.signal_ForTank = forTank ? 1 : 0;
        Explosives(he);
        return shell;
    }

    static void Explosives(Ctrl_HighExplosive_FFE he)
    {
        // Each call requests its own fire-smoke, explosion and two zone prefabs.
        he.fireSmoke = Kit.Prefab("FireSmoke");
        he.explosion = Kit.Prefab("Explosion");
        // The exploded-position zone is 20 across and tagged BombZone; the death zone is 40 across
        // and tagged DeathZone.
        he.explodedPosition = Zone("ExplodedPosition", "BombZone", 20f);
        he.deathZone = Zone("DeathZone", "DeathZone", 40f);
    }

    // A blast area that hurts the units inside it and goes after 3 s.
    static GameObject Zone(string name, string tag, float size)
    {
        GameObject zone = Kit.Prefab(name, tag);
        Kit.Box(zone, new Vector3(size, size, size), true);
        // Both zones are trigger boxes carrying the DeathZone_FA component.
        zone.AddComponent<DeathZone_FA>();
        return zone;
    }

    static GameObject AircraftPrefab()
    {
        GameObject aircraft = Kit.Prefab("AircraftCAS");
        aircraft.AddComponent<AudioSource>();
        Kit.Box(aircraft, new Vector3(10f, 3f, 10f), true);
        Ctrl_Aircraft_FFE ctrl = Kit.Add<Ctrl_Aircraft_FFE>(aircraft);
        // Flagged as close air support, with sound on.
        ctrl.signal_IsCAS = 1;
        ctrl.signal_SoundOn = 1;
        ctrl.explosion = Kit.Prefab("AircraftExplosion");
        ctrl.bullet = BulletPrefab("AircraftBullet", true);
        // Its rocket is a Rocket prefab tagged Bomb, a high explosive marked isAircraftHE and
        // given the same explosion and zone prefabs as the shells.
        GameObject rocket = Kit.Prefab("Rocket", "Bomb");
        rocket.AddComponent<Rigidbody>();
        rocket.AddComponent<AudioSource>();
        Kit.Sphere(rocket, 3f, true);
        Ctrl_HighExplosive_FFE he = Kit.Add<Ctrl_HighExplosive_FFE>(rocket);
        he.isAircraftHE = true;
        Explosives(he);
        ctrl.rocket = rocket;
        Transform t = aircraft.transform;
        // Reference points around the aircraft: 5 to each side, ahead and behind, 2 above and
        // below, and the guns 3 to each side and 9 ahead.
        ctrl.point_Left = Obj("point_Left", -5, 0, 0, t).transform;
        ctrl.point_Right = Obj("point_Right", 5, 0, 0, t).transform;
        ctrl.point_Front = Obj("point_Front", 0, 0, 5, t).transform;
        ctrl.point_Behind = Obj("point_Behind", 0, 0, -5, t).transform;
        ctrl.point_Up = Obj("point_Up", 0, 2, 0, t).transform;
        ctrl.point_Down = Obj("point_Down", 0, -2, 0, t).transform;
        ctrl.point_GunLeft = Obj("point_GunLeft", -3, 0, 9, t).transform;
        ctrl.point_GunRight = Obj("point_GunRight", 3, 0, 9, t).transform;
        return aircraft;
    }

    static GameObject IntroPrefab(int num, bool italy)
    {
        GameObject intro = Kit.Prefab("MissionIntro");
        Mission_Intro_FFE text = Kit.Add<Mission_Intro_FFE>(intro);
        // Worked: Italy mission 3 reads "Italy, Mission 3", unpadded unlike the scene name
        // Mission_Italy_03_FFE; the other three lines are the same for every mission.
        text.str_1stLine = (italy ? "Italy, Mission " : "North Africa, Mission ") + num;
        text.str_2ndLine = "Place the companies on the Operation Map";
        text.str_3rdLine = "Mark the Main Target";
        text.str_4thLine = "Fire the Field Artillery";
        return intro;
    }
}
