// The typed input of the stand-in (the player's hands and eyes), one line a command:
//   wait <seconds> | frame [n] | screen | click <path> | type <path> <text> | drag <path> <dx> <dy>
//   key <KeyCode> | keydown <KeyCode> | keyup <KeyCode> | mouse <x> <y>|<path> [down|up|click [button]] | scroll <dy>
//   tap <x> <y> | tap <world object path> | swipe <x> <y> <dx> <dy> | pinch <delta>
//   ad watch|skip|fail | gm <command> | place <file>
// A path is a scene path ("UIRoot/UILoginPanel/btn_login"); "UIRoot/" may be left out; "name#2" is the
// second active object of that name among its siblings.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace StandIn
{
    public static class Commands
    {
        static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

        public static GameObject Find(string path)
        {
            if (!path.Contains("#")) return GameObject.Find(path) ?? GameObject.Find("UIRoot/" + path);
            string[] parts = (path.StartsWith("UIRoot/") ? path : "UIRoot/" + path).Split('/');
            GameObject go = GameObject.Find(parts[0]);
            foreach (string part in parts.Skip(1))
            {
                string[] nk = part.Split('#');
                int k = nk.Length > 1 ? int.Parse(nk[1]) : 1;
                go = go?.transform.Cast<Transform>().Where(t => t.gameObject.activeSelf && t.name == nk[0]).Skip(k - 1).FirstOrDefault()?.gameObject;
            }
            return go;
        }

        /// <summary>Runs one typed line; what it shows goes to standard output.</summary>
        public static void Run(string line)
        {
            string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0 || w[0].StartsWith("#")) return;
            try { Execute(w, line.Trim()); }
            catch (Exception e) { Console.WriteLine("! " + e.Message); }
        }

        static void Execute(string[] w, string line)
        {
            switch (w[0])
            {
                case "wait": Player.Run(F(w[1])); return;
                case "frame": for (int i = 0, n = w.Length > 1 ? int.Parse(w[1]) : 1; i < n; i++) Player.Frame(); return;
                case "screen": Console.WriteLine(UiInput.Screen()); return;
                case "click":
                    {
                        string path = line.Substring(w[0].Length).Trim();   // a path may hold spaces ("Scroll View")
                        GameObject go = Find(path);
                        if (go == null) Console.WriteLine("! nothing active at " + path);
                        else UiInput.Click(go);
                        Player.Frame();
                        return;
                    }
                case "type":
                    {
                        GameObject go = Find(w[1]);
                        string text = line.Substring(line.IndexOf(w[1], StringComparison.Ordinal) + w[1].Length).Trim();
                        if (go == null) Console.WriteLine("! nothing active at " + w[1]);
                        else UiInput.Type(go, text);
                        Player.Frame();
                        return;
                    }
                case "drag":
                    {
                        GameObject go = Find(w[1]);
                        if (go == null) Console.WriteLine("! nothing active at " + w[1]);
                        else UiInput.Drag(go, new Vector2(F(w[2]), F(w[3])));
                        Player.Frame();
                        return;
                    }
                case "key":
                    {
                        var key = (KeyCode)Enum.Parse(typeof(KeyCode), w[1]);
                        Input.Press(key); Player.Frame();
                        Input.Release(key); Player.Frame();
                        return;
                    }
                case "keydown": Input.Press((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); Player.Frame(); return;
                case "keyup": Input.Release((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); Player.Frame(); return;
                case "mouse":
                    {
                        // "mouse <x> <y> ..." or "mouse <path> ...": the pointer over that object
                        bool atObject = !float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out _);
                        if (atObject)
                        {
                            GameObject go = Find(w[1]);
                            if (go == null) { Console.WriteLine("! nothing active at " + w[1]); return; }
                            Input.mousePosition = Camera.main.WorldToScreenPoint(go.transform.position);
                        }
                        else Input.mousePosition = new Vector3(F(w[1]), F(w[2]), 0);
                        int next = atObject ? 2 : 3;
                        KeyCode button = KeyCode.Mouse0 + (w.Length > next + 1 ? int.Parse(w[next + 1]) : 0);
                        string act = w.Length > next ? w[next] : "";
                        if (act == "down" || act == "click") Input.Press(button);
                        if (act == "up") Input.Release(button);
                        Player.Frame();
                        if (act == "click") { Input.Release(button); Player.Frame(); }
                        return;
                    }
                case "scroll": Input.mouseScrollDelta = new Vector2(0, F(w[1])); Player.Frame(); return;
                case "tap":
                    {
                        Vector2 p;
                        if (w.Length > 2) p = new Vector2(F(w[1]), F(w[2]));
                        else
                        {
                            GameObject go = Find(w[1]);
                            if (go == null) { Console.WriteLine("! nothing active at " + w[1]); return; }
                            p = Camera.main.WorldToScreenPoint(go.transform.position);
                        }
                        Touches.Tap(p);
                        Player.Frame();
                        return;
                    }
                case "swipe": Touches.Swipe(new Vector2(F(w[1]), F(w[2])), new Vector2(F(w[3]), F(w[4]))); Player.Frame(); return;
                case "pinch": Touches.Pinch(F(w[1])); Player.Frame(); return;
                case "ad":
                    if (w[1] == "watch") Ads.Watch(); else if (w[1] == "skip") Ads.Skip(); else Ads.Fail(w.Length > 2 ? w[2] : "error");
                    Player.Frame();
                    return;
                case "gm": GmTool.Send(line.Substring(3).Trim()); Player.Run(0.5f); return;
                case "place":
                    // the objects of a prefab placeholder file (the user's own) go into the running scene as its roots
                    foreach (GameObject go in Placeholder.Read(line.Substring(w[0].Length).Trim()).OfType<GameObject>())
                    {
                        UiInput.Placed.Add(go);
                        go.EnterScene();
                    }
                    Player.Frame();
                    return;
                default: Console.WriteLine("! unknown command " + w[0]); return;
            }
        }

        /// <summary>Ends what the host started (the servers).</summary>
        public static void Stop() { GmTool.Stop(); GameServer.Stop(); }
    }
}
