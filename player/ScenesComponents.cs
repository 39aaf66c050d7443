// The standalone components' scene: one object for each, with the components its script gets.
using CustomJoystick;
using UnityEngine;
using UnityStandardAssets.Copy._2D;

public static class ScenesComponents
{
    public static void Register()
    {
        World.RegisterScene("Components", Components);
    }

    static void Components()
    {
        Kit.MainCamera(Kit.Obj("Main Camera", new Vector3(0f, 0f, -10f)));

        Kit.Add<FourWayController>(Kit.Obj("Joystick", new Vector3(-10f, 0f, 0f)));

        GameObject platformer = Kit.Obj("Platformer", new Vector3(-5f, 0f, 0f));
        // Rigidbody and PlatformerCharacter2D are added plainly; only Platformer2DUserControl,
        // added last, gets placeholders from Kit.Add.
        platformer.AddComponent<Rigidbody>();
        platformer.AddComponent<PlatformerCharacter2D>();
        Kit.Add<Platformer2DUserControl>(platformer);

        // Falls onto Land (the engine has no gravity): the splash's first collision.
        Kit.Box(Kit.Obj("Land", new Vector3(10f, 0f, 0f), null, "Land"), new Vector3(10f, 1f, 10f));
        // Land's 1-unit box puts its top at y 0.5 and the splash's box bottom starts at 2.5, so
        // moving down at 5 units a second it touches after 0.4 s.
        GameObject splash = Kit.Obj("Splash", new Vector3(10f, 3f, 0f));
        splash.AddComponent<MeshRenderer>();
        Kit.Box(splash, Vector3.one);
        splash.AddComponent<Rigidbody>().velocity = new Vector3(0f, -5f, 0f);
        FxSplash fx = Kit.Add<FxSplash>(splash);
        // Both particle systems are children at the splash's own position; only the trail is
        // started here.
        fx.Ps_Splash = Kit.Obj("Ps_Splash", Vector3.zero, splash.transform).AddComponent<ParticleSystem>();
        fx.Ps_Trail = Kit.Obj("Ps_Trail", Vector3.zero, splash.transform).AddComponent<ParticleSystem>();
        fx.Ps_Trail.Play();

        GameObject belt = Kit.Obj("Belt", new Vector3(0f, 5f, 0f));
        // The belt gets a bare Renderer alongside its script.
        belt.AddComponent<Renderer>();
        Kit.Add<AmmoBeltScroll>(belt);

        GameObject gunner = Kit.Obj("Gunner", new Vector3(5f, 5f, 0f));
        gunner.AddComponent<Animator>();
        Kit.Add<FlaK38_Gunner>(gunner);
    }
}
