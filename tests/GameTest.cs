using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The tests share the stand-in's static state, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a clean engine and empty team pools, then builds its scene as the editor
/// would: objects, components and the fields a scene sets, then frames through the stand-in's loop.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Host.Reset();
        foreach (Type t in new[] { typeof(S_Team1Resources), typeof(S_Team2Resources), typeof(S_Team1EndScreen) })
            foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Static))
                f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
    }

    protected static GameObject Make(string tag = "Untagged", float x = 0, float y = 0, float z = 0, GameObject parent = null)
    {
        var g = new GameObject { tag = tag };
        g.transform.position = new Vector3(x, y, z);
        if (parent != null) g.transform.parent = parent.transform;
        return g;
    }

    protected static GameObject Hidden(GameObject parent = null)
    {
        GameObject g = Make(parent: parent);
        g.SetActive(false);
        return g;
    }

    protected static T Add<T>(GameObject g, Action<T> set = null) where T : Component, new()
    {
        var component = g.AddComponent<T>();
        set?.Invoke(component);
        return component;
    }

    protected static SphereCollider Body(GameObject g, float radius = 1, bool trigger = false) =>
        Add<SphereCollider>(g, c => { c.radius = radius; c.isTrigger = trigger; });

    protected static S_ShipLife Ship(string tag, float x = 0, float z = 0, Action<S_ShipLife> set = null)
    {
        GameObject g = Make(tag, x, 0, z);
        Body(g);
        return Add(g, set);
    }

    // A ship with the selection circle and both team menus, hidden as the scene holds them.
    protected static S_ShipLife MenuShip(string tag, float x = 0, float z = 0, Action<S_ShipLife> set = null) => Ship(tag, x, z, s =>
    {
        s.ActiveCircle = Hidden();
        Add<SpriteRenderer>(s.ActiveCircle);
        s.ActiveMenuLeft = Hidden();
        s.ActiveMenuRight = Hidden();
        set?.Invoke(s);
    });

    protected static Material[] Materials(int count) =>
        Enumerable.Range(0, count).Select(i => new Material(Shader.Find("Standard")) { name = "m" + i }).ToArray();

    protected static string[] Texts() => Object.FindObjectsOfType<TextMesh>().Select(t => t.text).ToArray();

    protected static GameObject[] Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);

    protected static void SetField(object target, string name, object value) =>
        target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

    // Heading about the world's up axis, in degrees.
    protected static float Yaw(Transform t)
    {
        Vector3 f = t.rotation * Vector3.forward;
        return MathF.Atan2(f.x, f.z) * 180 / MathF.PI;
    }

    protected static void Near(Vector3 expected, Vector3 actual, float tolerance = 1e-3f)
    {
        Assert.Equal(expected.x, actual.x, tolerance);
        Assert.Equal(expected.y, actual.y, tolerance);
        Assert.Equal(expected.z, actual.z, tolerance);
    }
}
