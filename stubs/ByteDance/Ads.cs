// Stands in for the ad network behind the ad SDK and for the player's hands while an ad plays: a load
// answers on a later frame; the ad being shown waits until the host says what the player does
// (Watch: played to the end, Skip, Fail). It grants nothing: the game's own callbacks do.
// Everything runs on the frame loop's thread.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace StandIn
{
    public static class Ads
    {
        /// <summary>What an ad on screen does when the player acts.</summary>
        internal interface IShown { void Watch(); void Skip(); void Fail(); }

        sealed class Pending { public int frame; public Action loaded; public Action<int, string> error; }

        static readonly List<Pending> pending = new List<Pending>();
        static IShown current;

        /// <summary>True while an ad is on screen.</summary>
        public static bool Showing => current != null;

        static Ads()
        {
            Player.OnFrame += () =>
            {
                foreach (Pending p in pending.ToArray())
                    if (p.frame < Player.FrameCount) { pending.Remove(p); p.loaded(); }
            };
            Player.OnReset += () => { pending.Clear(); current = null; };
        }

        internal static void Load(Action loaded, Action<int, string> error) =>
            pending.Add(new Pending { frame = Player.FrameCount, loaded = loaded, error = error });

        internal static void Show(IShown ad) => current = ad;

        /// <summary>The player watches the ad showing to the end and closes it.</summary>
        public static void Watch() => End()?.Watch();

        /// <summary>The player skips the ad showing, which closes it.</summary>
        public static void Skip() => End()?.Skip();

        /// <summary>The ad showing fails to play; with none showing, a load still pending fails instead.</summary>
        public static void Fail(string message)
        {
            if (current == null && pending.Count > 0)
            {
                Pending p = pending[0];
                pending.RemoveAt(0);
                p.error(-1, message);
                return;
            }
            IShown ad = End();
            if (ad == null) return;
            Debug.Log("Ad error: " + message);
            ad.Fail();
        }

        static IShown End()
        {
            IShown ad = current;
            current = null;
            if (ad == null) Console.WriteLine("No ad is showing.");
            return ad;
        }

        /// <summary>Runs an SDK callback; an exception in it is logged, as Unity does.</summary>
        internal static void Raise(Action callback)
        {
            try { callback(); }
            catch (Exception ex) { Debug.LogException(ex); }
        }
    }
}
