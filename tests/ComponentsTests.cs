/*
 * Checks one scene component per test. Each test starts the Components scene, gives input or calls
 * a public method, advances a fixed number of frames, and reads the result back from objects found
 * by name. Movement is measured against a position saved before the frames, and timed events are
 * bracketed between two frame counts. The last test reads defaults on a ScriptableObject and a
 * plain class without using the scene.
 */
using BattleCrafters;
using UnityEngine;
using Xunit;

public class ComponentsTests
{
    [Fact]
    public void M1_HorizontalAxisMovesTheJoystickObjectTheWayItIsPushed()
    {
        Play.Start("Components");
        Vector3 start = Play.Get<Transform>("Joystick").position;
        World.SetAxis("Horizontal", 1f);
        // Fifty frames at full right axis must add exactly 1 unit on x, to three decimals, and
        // nothing on y or z.
        Play.Frames(50);

        Vector3 moved = Play.Get<Transform>("Joystick").position - start;
        Assert.Equal(1f, moved.x, 3);
        Assert.Equal(0f, moved.y);
        Assert.Equal(0f, moved.z);
    }

    [Fact]
    public void M2_PlatformerRunsRightAndJumps()
    {
        Play.Start("Components");
        Transform character = Play.Get<Transform>("Platformer");
        Vector3 start = character.position;
        World.SetAxis("Horizontal", 1f);
        World.PressButton("Jump");
        Play.Frames(10);

        // Ten frames in, the character must be right of and above its start. Sixty more frames
        // must bring it back to the same height.
        Assert.True(character.position.x > start.x);
        Assert.True(character.position.y > start.y);
        Play.Frames(60);
        Assert.Equal(start.y, character.position.y);
    }

    [Fact]
    public void M3_SplashLandsThenGoesTwoSecondsLater()
    {
        Play.Start("Components");
        FxSplash fx = Play.Get<FxSplash>("Splash");
        Assert.True(fx.Ps_Trail.isPlaying);
        Play.Frames(25);

        Assert.False(fx.GetComponent<MeshRenderer>().enabled);
        Assert.False(fx.Ps_Trail.isPlaying);
        Assert.True(fx.Ps_Splash.isPlaying);
        // The object must still exist after 115 frames in all and be gone by 125, which brackets
        // its removal between those counts.
        Play.Frames(90);
        Assert.NotNull(World.Find("Splash"));
        Play.Frames(10);
        Assert.Null(World.Find("Splash"));
    }

    [Fact]
    public void M4_AmmoBeltScrollsUntilStopped()
    {
        Play.Start("Components");
        Play.Get<AmmoBeltScroll>("Belt").ScrollAmmo();
        Play.Frames(10);
        Material material = Play.Get<Renderer>("Belt").material;
        Vector2 scrolled = material.GetTextureOffset("_MainTex");

        // Scrolling drives the x offset negative. After StopAmmo, ten more frames must leave that
        // offset unchanged.
        Assert.True(scrolled.x < 0f);
        Play.Get<AmmoBeltScroll>("Belt").StopAmmo();
        Play.Frames(10);
        Assert.Equal(scrolled.x, material.GetTextureOffset("_MainTex").x);
    }

    [Fact]
    public void M5_GunnerMovesSetTheAnimatorBools()
    {
        Play.Start("Components");
        Play.Frames(1);
        FlaK38_Gunner gunner = Play.Get<FlaK38_Gunner>("Gunner");
        Animator animator = Play.Get<Animator>("Gunner");

        gunner.MoveTurretRight();
        gunner.MoveTurretLeft();
        // Calling right then left leaves both bools true, so neither move clears the other's flag.
        // StopMoving clears both.
        Assert.True(animator.GetBool("right"));
        Assert.True(animator.GetBool("left"));
        gunner.StopMoving();
        Assert.False(animator.GetBool("right"));
        Assert.False(animator.GetBool("left"));
    }

    [Fact]
    public void M6_IslandConfigHasSplatHeightsAndDefaults()
    {
        IslandConfig config = ScriptableObject.CreateInstance<IslandConfig>();

        Assert.Equal(new[] { 0.05f, 0.1f, 1f, 22.5f }, config.splatHeights);
        Assert.Equal("New Island", config.islandName);
        Assert.Equal(ColliderType.Box, new ClutterDescription().colliderType);
        // CreateInstance runs the field initialisers, so these asserts read the coded defaults.
        Assert.NotEqual(ColliderType.Box, config.clutterColliderType);
    }
}
