// The builders' tools: objects, components with placeholder textures and sounds, prefabs, colliders.
using System;
using System.Reflection;
using UnityEngine;

public static class Kit
{
    /// <summary>
    /// The position is always local: with a parent, SetParent(parent, false) keeps local values,
    /// and with no parent the local position is the world position.
    /// </summary>
    public static GameObject Obj(string name, Vector3 position, Transform parent = null, string tag = null)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.localPosition = position;
        if (tag != null) go.tag = tag;
        return go;
    }

    /// <summary>
    /// Gets its object from World.Prefab and tags it the same way Obj does.
    /// </summary>
    public static GameObject Prefab(string name, string tag = null)
    {
        GameObject go = World.Prefab(name);
        if (tag != null) go.tag = tag;
        return go;
    }

    // Adds the component and gives each of its empty Texture and AudioClip fields a blank placeholder
    // named after the field.
    public static T Add<T>(GameObject go) where T : Component
    {
        T c = go.AddComponent<T>();
        Placeholders(c);
        return c;
    }

    public static void Placeholders(object target)
    {
        // Only public instance fields are visited, and a field that already holds a value is
        // skipped, so nothing set earlier is replaced; a caller that assigns a field after Add
        // replaces the placeholder.
        foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            if (f.GetValue(target) != null) continue;
            // Any Texture subclass matches, but an AudioClip field must be exactly that type; a
            // field named icon gets World.Texture("icon").
            if (typeof(Texture).IsAssignableFrom(f.FieldType)) f.SetValue(target, World.Texture(f.Name));
            else if (f.FieldType == typeof(AudioClip)) f.SetValue(target, World.Clip(f.Name));
        }
    }

    public static BoxCollider Box(GameObject go, Vector3 size, bool trigger = false)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        return box;
    }

    public static SphereCollider Sphere(GameObject go, float radius, bool trigger = false)
    {
        SphereCollider sphere = go.AddComponent<SphereCollider>();
        sphere.radius = radius;
        sphere.isTrigger = trigger;
        return sphere;
    }

    public static Camera MainCamera(GameObject go)
    {
        go.tag = "MainCamera";
        return go.AddComponent<Camera>();
    }
}
