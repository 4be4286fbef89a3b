// Test helper: starts the game the way the host does, in a fresh persistent folder, and drives it.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    public static string NewData() => Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    /// <summary>Starts the game (host settings, then overrides) and runs frames until the condition holds.</summary>
    public static UIRoot Start(string data, Func<bool> until, params string[] settings)
    {
        UIRoot root = Host.Start(data, settings);
        Assert.True(StandIn.Player.RunUntil(until, 30), "the start did not reach its goal");
        return root;
    }

    public static void Do(params string[] lines) { foreach (string l in lines) StandIn.Commands.Run(l); }

    public static bool Until(Func<bool> condition, float seconds = 20) => StandIn.Player.RunUntil(condition, seconds);

    public static bool Active(string path) => StandIn.Commands.Find(path) != null;
}
