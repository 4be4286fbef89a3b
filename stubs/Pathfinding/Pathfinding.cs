// Stand-in for the A* Pathfinding Project (Pathfinding): no graph is scanned, every point is walkable
// and a path is the straight line between its two ends. Seeker answers a path request at once; AILerp
// moves its transform along its path at `speed` and raises the game's own direction hooks
// (OnLeftAndRightEvent / OnUpAndDownEvent, as the game's modified AILerp does) when it heads a new way.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
    public delegate void OnPathDelegate(Path p);

    public abstract class Path
    {
        public List<Vector3> vectorPath = new List<Vector3>();
        public bool error;
    }

    public class ABPath : Path
    {
        public static ABPath Construct(Vector3 start, Vector3 end) => new ABPath { vectorPath = new List<Vector3> { start, end } };
    }

    public class GraphNode
    {
        public bool Walkable { get; set; } = true;
    }

    public struct NNInfo
    {
        public GraphNode node;
    }

    public class Seeker : MonoBehaviour
    {
        public Path StartPath(Vector3 start, Vector3 end, OnPathDelegate callback)
        {
            Path p = ABPath.Construct(start, end);
            callback?.Invoke(p);
            return p;
        }
    }

    public class AILerp : MonoBehaviour
    {
        public float speed = 3;
        public bool canMove = true;
        public bool canSearch = true;
        public bool enableRotation = true;
        /// <summary>The game's hooks: 1 when heading right (down-right), 0 left (up-left).</summary>
        public event Action<int> OnLeftAndRightEvent;
        /// <summary>The game's hooks: 1 when heading up (up-right), 0 down (down-left).</summary>
        public event Action<int> OnUpAndDownEvent;
        public Vector3 destination { get; set; }
        public bool pathPending { get; private set; }
        public bool reachedEndOfPath { get; private set; }
        public bool hasPath => path != null;

        Path path;
        int segment;
        float along;
        int heading = -1;

        public void SearchPath()
        {
            pathPending = true;
            GetComponent<Seeker>().StartPath(transform.position, destination, OnPathComplete);
        }

        void OnPathComplete(Path p)
        {
            pathPending = false;
            if (p.error) return;
            path = p;
            segment = 0;
            along = 0;
            heading = -1;
            reachedEndOfPath = false;
        }

        void Update()
        {
            if (!canMove || path == null || reachedEndOfPath) return;
            List<Vector3> points = path.vectorPath;
            along += speed * Time.deltaTime;
            while (segment < points.Count - 1)
            {
                Vector3 from = points[segment], to = points[segment + 1];
                float length = Vector3.Distance(from, to);
                if (length > 0) Head(to - from);
                if (along < length)
                {
                    transform.position = Vector3.Lerp(from, to, along / length);
                    return;
                }
                along -= length;
                segment++;
            }
            transform.position = points[points.Count - 1];
            reachedEndOfPath = true;
        }

        /// <summary>Raises the hook for the way the segment heads when it differs from the last one raised.</summary>
        void Head(Vector3 d)
        {
            int way = d.x == 0 || d.x * d.y > 0 ? (d.y > 0 ? 3 : 2) : (d.x > 0 ? 1 : 0);
            if (way == heading) return;
            heading = way;
            if (way >= 2) OnUpAndDownEvent?.Invoke(way - 2);
            else OnLeftAndRightEvent?.Invoke(way);
        }

        public void OnEnable() { }

        public void OnDisable()
        {
            path = null;
            pathPending = false;
            reachedEndOfPath = false;
        }
    }
}

/// <summary>The scene's pathfinder (in the global namespace, as in the package): the one placed in the
/// scene, else a plain one made on first use. Every point is walkable.</summary>
public class AstarPath : MonoBehaviour
{
    static AstarPath current;
    public static AstarPath active => current != null ? current : current = new AstarPath();
    void Awake() => current = this;
    public Pathfinding.NNInfo GetNearest(Vector3 position) => new Pathfinding.NNInfo { node = new Pathfinding.GraphNode() };
}
