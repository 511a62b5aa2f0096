using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty world and the scripts' static fields as they were
/// before any test ran.</summary>
public abstract class SceneTest
{
    static readonly List<(FieldInfo field, object value)> initialStatics = typeof(HelpOverlayUI).Assembly.GetTypes()
        .Where(t => t.Namespace == null)
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral && !f.IsInitOnly)
        .Select(f => (f, f.GetValue(null))).ToList();

    protected SceneTest()
    {
        foreach ((FieldInfo field, object value) in initialStatics) field.SetValue(null, value);
        Host.Reset();
        Host.Quiet = true;
    }

    protected static T Make<T>(string name, GameObject parent = null) where T : Component
    {
        GameObject g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent.transform, false);
        return g.AddComponent<T>();
    }

    /// <summary>The player body as the triggers see it: tagged Player on layer 9, with a
    /// Rigidbody without gravity and a capsule.</summary>
    protected static GameObject Player(Vector3 position)
    {
        GameObject player = new GameObject("RigidBodyFPSController") { tag = "Player", layer = 9 };
        player.transform.position = position;
        player.AddComponent<Rigidbody>().useGravity = false;
        player.AddComponent<CapsuleCollider>();
        return player;
    }

    protected static T Trigger<T>(string name, Vector3 position) where T : MonoBehaviour
    {
        BoxCollider box = new GameObject(name).AddComponent<BoxCollider>();
        box.transform.position = position;
        box.isTrigger = true;
        return box.gameObject.AddComponent<T>();
    }
}
