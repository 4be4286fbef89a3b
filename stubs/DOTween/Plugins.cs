// Stand-in for DOTween's plugins (DG.Tweening.Plugins, .Plugins.Options, .Plugins.Core.PathCore):
// how a Vector3 tween (with its snapping option) and a path tween compute their value at a share of
// their duration.
using UnityEngine;

namespace DG.Tweening.Plugins.Options
{
    public struct VectorOptions
    {
        /// <summary>Rounds each value to whole numbers.</summary>
        public bool snapping;
    }
}

namespace DG.Tweening.Plugins.Core.PathCore
{
    /// <summary>The waypoints of a path tween and its length.</summary>
    public class Path
    {
        internal readonly Vector3[] wps;
        internal readonly float length;

        internal Path(Vector3[] wps)
        {
            this.wps = wps;
            for (int i = 1; i < wps.Length; i++) length += Vector3.Distance(wps[i - 1], wps[i]);
        }
    }
}

namespace DG.Tweening.Plugins
{
    using DG.Tweening.Plugins.Core.PathCore;
    using DG.Tweening.Plugins.Options;

    public static class Vector3Plugin
    {
        internal static Vector3 Evaluate(VectorOptions options, Vector3 from, Vector3 to, float t)
        {
            Vector3 v = Vector3.LerpUnclamped(from, to, t);
            return options.snapping ? new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z)) : v;
        }
    }

    public static class PathPlugin
    {
        /// <summary>The point at that share of the path's length, straight from waypoint to waypoint (PathType.Linear).</summary>
        internal static Vector3 GetPoint(Path path, float perc)
        {
            float left = path.length * perc;
            for (int i = 1; i < path.wps.Length; i++)
            {
                float d = Vector3.Distance(path.wps[i - 1], path.wps[i]);
                if (left <= d && d > 0) return Vector3.LerpUnclamped(path.wps[i - 1], path.wps[i], left / d);
                left -= d;
            }
            return path.wps[path.wps.Length - 1];
        }
    }
}
