// FA's one scene, WingCommander_FA: the commander, the view, our two fighter formations and one bomber
// formation, one enemy fighter formation, a land target, the gun with its barrel and a shell, the
// flight-path markers and Land. Aircraft are named by the slot they register in (Fighter_5 is our
// slot 5, Bomber_26 our first bomber, Enemy_1 the enemy's slot 1), as the scene builds them in order.
using UnityEngine;

public static class ScenesFA
{
    public static void Register()
    {
        World.RegisterScene("WingCommander_FA", WingCommander);
    }

    /// <summary>
    /// Prefabs fills these before Formation and Artillery read them, so that call must come first;
    /// each build of the scene replaces them.
    /// </summary>
    static GameObject explosion, airExplosion, bullet, rocket, bomb;

    static void WingCommander()
    {
        // A 10-unit-tall box centred at y -5 puts the ground's top at y 0.
        Kit.Box(Kit.Obj("Land", new Vector3(0f, -5f, 0f), null, "Land"), new Vector3(200000f, 10f, 200000f));

        Ctrl_WingCommander_FA commander = Kit.Add<Ctrl_WingCommander_FA>(Kit.Obj("WingCommander_FA", Vector3.zero));

        GameObject view = Kit.Obj("MainView_FA", new Vector3(0f, 1500f, -9000f));
        view.transform.rotation = Quaternion.Euler(5f, 0f, 0f);
        Kit.Add<Ctrl_MainView_FA>(view).camPos = 55;
        Kit.Add<Rotator_FA>(view);
        // The camera is a child at the view's origin, so it moves and turns with the view, which
        // is tilted 5 degrees down.
        Kit.MainCamera(Kit.Obj("Main Camera", Vector3.zero, view.transform));

        // The first three transforms are kept and handed to Formation; FieldCenter is only
        // created.
        Transform returnOurs = Marker("ReturnPoint_OurForces", new Vector3(0f, 1500f, -3000f), 0);
        Transform returnEnemy = Marker("ReturnPoint_Enemy", new Vector3(3000f, 1500f, 12000f), -1);
        Transform tol = Marker("TOLPath", new Vector3(0f, 30f, -4000f), 2);
        Marker("FieldCenter", new Vector3(0f, 0f, 3000f), 3);

        Prefabs();

        // The land target: an enemy unit entered into the commander's land-unit registry.
        GameObject target = Kit.Obj("LandTarget", new Vector3(400f, 5f, 1500f));
        // Asks the commander for a free slot and fills the parallel land-unit arrays at that same
        // index; both enemy land-unit counts go up by one together.
        int n = commander.UnregisteredNumber_LandUnit();
        commander.status_LandUnit[n] = 1;
        commander.affiliatedGroup_LandUnit[n] = 2;
        commander.transform_LandUnit[n] = target.transform;
        commander.initNum_LandUnit_Enemy++;
        commander.totalNum_LandUnit_Enemy++;

        // Slots follow the names: Fighter_1-4, Fighter_5-8, Bomber_26-29 (type 1) and Enemy_1-4,
        // the enemy turned 180 degrees to face ours across the field.
        Formation("Fighter_", 1, new Vector3(-600f, 1500f, 0f), 0f, "OurForces", 0, 0, returnOurs, tol);
        Formation("Fighter_", 5, new Vector3(600f, 1500f, 0f), 0f, "OurForces", 0, 0, returnOurs, tol);
        Formation("Bomber_", 26, new Vector3(0f, 800f, -500f), 0f, "OurForces", 0, 1, returnOurs, tol);
        Formation("Enemy_", 1, new Vector3(0f, 1500f, 4000f), 180f, "Enemy", 1, 0, returnEnemy, tol);

        Artillery();
    }

    static Transform Marker(string name, Vector3 position, int type)
    {
        GameObject marker = Kit.Obj(name, position);
        Kit.Add<FlightPath_FA>(marker).type_FlightPath = type;
        return marker.transform;
    }

    static void Prefabs()
    {
        // Decal and DeathZone go only to the ground explosion; the air explosion and the bullet
        // hit are type 1 and get neither.
        GameObject decal = Kit.Prefab("Decal");
        GameObject deathZone = Kit.Prefab("DeathZone");
        deathZone.AddComponent<DeathZone_FA>();

        explosion = Kit.Prefab("Explosion");
        Explosion_FA e = Kit.Add<Explosion_FA>(explosion);
        e.decal = decal;
        e.deathZone = deathZone;

        airExplosion = Kit.Prefab("AirExplosion");
        Kit.Add<Explosion_FA>(airExplosion).typeExplosion = 1;
        // Fragments is a child of the air-explosion prefab with its own Rigidbody.
        GameObject fragments = Kit.Obj("Fragments", Vector3.zero, airExplosion.transform);
        fragments.AddComponent<Rigidbody>();
        fragments.AddComponent<Fragments_FA>();

        GameObject bulletHit = Kit.Prefab("BulletHit");
        Kit.Add<Explosion_FA>(bulletHit).typeExplosion = 1;

        bullet = Kit.Prefab("Bullet");
        bullet.AddComponent<Rigidbody>();
        // The bullet's box and the bomb's sphere are triggers; the rocket's radius-5 sphere is a
        // solid collider.
        Kit.Box(bullet, Vector3.one, true);
        // Bullet_FA is added without Kit.Add, so it gets no placeholders.
        Bullet_FA b = bullet.AddComponent<Bullet_FA>();
        b.velocityBullet = 700f;
        b.bulletHit = bulletHit;
        Kit.Obj("MuzzleFlash", Vector3.zero, bullet.transform).AddComponent<MuzzleFlash_FA>();

        rocket = Kit.Prefab("Rocket");
        rocket.AddComponent<Rigidbody>();
        Kit.Sphere(rocket, 5f);
        Rocket_FA r = Kit.Add<Rocket_FA>(rocket);
        r.explosion = explosion;
        r.airExplosion = airExplosion;

        bomb = Kit.Prefab("Bomb");
        bomb.AddComponent<Rigidbody>();
        Kit.Sphere(bomb, 5f, true);
        Bomb_FA bo = Kit.Add<Bomb_FA>(bomb);
        bo.type_Bomb = 1;
        bo.explosion = explosion;
    }

    // Four aircraft, the leader first, each 80 units right of and behind the one before.
    static void Formation(string name, int firstSlot, Vector3 position, float yaw, string tag, int isEnemy, int type, Transform returnPoint, Transform tol)
    {
        // The yaw turns both the offset and the aircraft: with 180, Enemy_2's offset (80, 0, -80)
        // becomes (-80, 0, 80), putting it at (-80, 1500, 4080).
        Quaternion rotation = Quaternion.Euler(0f, yaw, 0f);
        for (int i = 0; i < 4; i++)
        {
            GameObject go = Kit.Obj(name + (firstSlot + i), position + rotation * new Vector3(80f * i, 0f, -80f * i), null, tag);
            go.transform.rotation = rotation;
            go.AddComponent<Rigidbody>();
            Kit.Box(go, new Vector3(12f, 3f, 10f), true);

            Ctrl_Aircraft_FA a = Kit.Add<Ctrl_Aircraft_FA>(go);
            a.signal_IsEnemy = isEnemy;
            a.type_Aircraft = type;
            // Every aircraft gets the same flight order 4 and shares the prefabs built by Prefabs.
            a.flightOrder = 4;
            a.explosion = explosion;
            a.bullet = bullet;
            a.rocket = rocket;
            a.bomb = bomb;
            a.point_Return = returnPoint;
            a.point_TOL = tol;
            // Reference points are children at local offsets: the sides and up/down 10 units out,
            // the two guns 16 ahead at 4 either side, the bomb point 4 below.
            a.point_Left = Point("point_Left", new Vector3(-10f, 0f, 0f), go);
            a.point_Right = Point("point_Right", new Vector3(10f, 0f, 0f), go);
            a.point_Up = Point("point_Up", new Vector3(0f, 10f, 0f), go);
            a.point_Down = Point("point_Down", new Vector3(0f, -10f, 0f), go);
            a.point_GunLeft = Point("point_GunLeft", new Vector3(-4f, 0f, 16f), go);
            a.point_GunRight = Point("point_GunRight", new Vector3(4f, 0f, 16f), go);
            a.point_Bomb = Point("point_Bomb", new Vector3(0f, -4f, 0f), go);

            // Left surfaces take negative controller numbers and right ones positive: flaps 1,
            // ailerons 2; the elevator is 3 and the rudder 4.
            Surface("Flap_L", -1, go);
            Surface("Flap_R", 1, go);
            Surface("Aileron_L", -2, go);
            Surface("Aileron_R", 2, go);
            Surface("Elevator", 3, go);
            Surface("Rudder", 4, go);

            // The propeller sits 5 units ahead of the centre and the engine trail 5 behind.
            Propeller_FA propeller = Kit.Obj("Propeller", new Vector3(0f, 0f, 5f), go.transform).AddComponent<Propeller_FA>();
            propeller.angularVelocity = 1800;
            Kit.Obj("EngineTrail", new Vector3(0f, 0f, -5f), go.transform).AddComponent<EngineTrail_FA>();
        }
    }

    static Transform Point(string name, Vector3 local, GameObject aircraft)
    {
        return Kit.Obj(name, local, aircraft.transform).transform;
    }

    static void Surface(string name, int controller, GameObject aircraft)
    {
        Kit.Obj(name, Vector3.zero, aircraft.transform).AddComponent<AircraftControl_FA>().init_Controller = controller;
    }

    // The gun, its barrel between holder and firing point, and a shell just ahead of its muzzle
    // pointing 30 degrees up, so its backward ray meets the gun.
    static void Artillery()
    {
        // The 10-unit cube centred 5 up rests on the ground top at y 0 and spans z -4005 to -3995.
        GameObject gun = Kit.Obj("Artillery", new Vector3(-2000f, 5f, -4000f), null, "Artillery");
        Kit.Box(gun, new Vector3(10f, 10f, 10f));
        Kit.Add<Ctrl_Artillery_FA>(gun).firePower = 1000f;
        // The firing point lands at world (-2000, 13, -3998), pitched 30 degrees up; the holder
        // lands at (-2000, 8, -4003).
        Transform firing = Point("point_MainBarrel", new Vector3(0f, 8f, 2f), gun);
        firing.localRotation = Quaternion.Euler(-30f, 0f, 0f);
        Transform holder = Point("point_BarrelHolder", new Vector3(0f, 3f, -3f), gun);

        // The barrel is not parented; it starts at the holder's world position and is linked to
        // both points and the gun by fields.
        GameObject barrel = Kit.Obj("MainBarrel", holder.position);
        Ctrl_MainBarrel_FA b = Kit.Add<Ctrl_MainBarrel_FA>(barrel);
        b.pointMainBarrel = firing;
        b.pointBarrelHolder = holder;
        b.artillery = gun;

        // Worked: the shell sits 8 ahead of and 5 above the gun's centre; tracing back along its
        // axis, (0, -0.5, -0.866) per unit, z reaches -3995 after about 3.5 units at y about 8.3,
        // inside the gun's box.
        GameObject shell = Kit.Obj("HE", new Vector3(-2000f, 10f, -3992f));
        shell.transform.rotation = Quaternion.Euler(-30f, 0f, 0f);
        shell.AddComponent<Rigidbody>();
        Kit.Sphere(shell, 1f, true);
        Kit.Add<Ctrl_HE_FA>(shell).explosion = explosion;
    }
}
