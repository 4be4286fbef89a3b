// Test helper: starts the game the way the host does, in a fresh persistent folder, and drives it.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    public static string NewData() => Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    /// <summary>Starts the game (host settings, then overrides) and runs frames until the condition holds.</summary>
    public static UIRoot Start(string data, Func<bool> until, params string[] settings)
    {
        Fresh();
        UIRoot root = Host.Start(data, settings);
        Assert.True(StandIn.Player.RunUntil(until, 30), "the start did not reach its goal");
        return root;
    }

    /// <summary>Before a start: the game's static hooks of an earlier start in this process go, as in a new process.</summary>
    public static void Fresh()
    {
        foreach (Type t in typeof(UIRoot).Assembly.GetTypes())
            if (!t.ContainsGenericParameters)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static))
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType) && !f.IsInitOnly && !f.IsLiteral) f.SetValue(null, null);
    }

    public static void Do(params string[] lines) { foreach (string l in lines) StandIn.Commands.Run(l); }

    public static bool Until(Func<bool> condition, float seconds = 20) => StandIn.Player.RunUntil(condition, seconds);

    public static bool Active(string path) => StandIn.Commands.Find(path) != null;
}
