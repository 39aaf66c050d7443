// The tests' way into the world: one world per process, so the tests run one at a time.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    static bool registered;

    // Starts SCENE as the player does, with saved data in a fresh folder of its own.
    public static void Start(string scene)
    {
        if (!registered)
        {
            Scenes.RegisterAll();
            registered = true;
        }
        string data = Path.Combine(Path.GetTempPath(), "standin-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(data);
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", data);
        World.Reset();
        World.LoadScene(scene);
    }

    public static void Frames(int n) { World.Step(n); }

    public static T Get<T>(string objectName) where T : Component
    {
        GameObject go = World.Find(objectName);
        Assert.NotNull(go);
        return go.GetComponent<T>();
    }

    public static void Click(string label)
    {
        Assert.True(World.ClickControl(label), "no control " + label);
        World.Step(1);
    }
}
