using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Tests that play the example's level: built, started and resumed from the start
/// screen, as a player would.</summary>
public abstract class LevelTest : SceneTest
{
    protected Level level;

    protected Level Play()
    {
        level = Level.Build();
        Host.Step(2);
        Host.Tap("escape");
        return level;
    }

    protected static void StepUntil(Func<bool> done, int maxFrames = 300)
    {
        for (int i = 0; i < maxFrames && !done(); i++) Host.Step();
        Assert.True(done(), "not reached in " + maxFrames + " frames");
    }

    /// <summary>Fires a hand's projectile and waits until it sticks.</summary>
    protected static void Stick(bool left)
    {
        Host.Tap(left ? "mouse0" : "mouse1");
        StepUntil(() => left ? NewBehaviourScript.leftIsSticking : NewBehaviourScript.rightIsSticking);
    }

    protected void Hold(int frames, params string[] keys)
    {
        Host.SetInput(keys);
        Host.Step(frames);
        Host.SetInput();
    }

    /// <summary>A launcher or cable lying in the level where the player stands.</summary>
    protected LauncherSettings Pickup(string name, bool launcher, float value, bool leftHandOnly = false)
    {
        LauncherSettings item = null;
        Host.Build(() =>
        {
            Transform place = new GameObject("Pickups").transform;
            place.position = level.player.transform.position;
            item = Level.Item(name, place, false, false, launcher, name, value);
            item.leftHandOnly = leftHandOnly;
        });
        Host.Step(2);
        return item;
    }

    protected static string Line(string list, int n) { return GameObject.Find(list + "/" + n + "/Text").GetComponent<Text>().text; }
}
