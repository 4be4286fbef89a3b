// Part of the engine stand-in: the player's hands and eyes on the UI (what Unity's input module and
// the display do). Click taps an object (pointer enter, down, up, click, exit, sent to the objects
// that handle them as Unity's input module does), Type fills a field, Drag drags, Screen lists what
// the active UI under "UIRoot" and the objects that `place` put into the scene show.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace StandIn
{
    public static class UiInput
    {
        /// <summary>The player taps that object; false (and the reason logged) when it is inactive or nothing there takes the tap.</summary>
        public static bool Click(GameObject go)
        {
            if (!Usable(go, "click")) return false;
            PointerEventData data = Pointer(go);
            for (Transform t = go.transform; t != null; t = t.parent) Execute<IPointerEnterHandler>(t.gameObject, h => h.OnPointerEnter(data));
            GameObject down = Handler<IPointerDownHandler>(go);
            if (down != null) Execute<IPointerDownHandler>(down, h => h.OnPointerDown(data));
            GameObject press = down ?? Handler<IPointerClickHandler>(go);
            bool blocked = press != null && press.GetComponent<Selectable>() is Selectable s && !s.IsInteractable();
            if (press != null)
            {
                Execute<IPointerUpHandler>(press, h => h.OnPointerUp(data));
                if (press == Handler<IPointerClickHandler>(go)) Execute<IPointerClickHandler>(press, h => h.OnPointerClick(data));
            }
            for (Transform t = go.transform; t != null; t = t.parent) Execute<IPointerExitHandler>(t.gameObject, h => h.OnPointerExit(data));
            if (blocked) Debug.Log("click: " + PathOf(press) + " is not interactable");
            else if (press == null) Debug.Log("click: nothing at " + PathOf(go) + " takes a click");
            return !blocked && press != null;
        }

        /// <summary>The player types that text into the InputField (or picks that option of a Dropdown, or sets a Slider to that value).</summary>
        public static bool Type(GameObject go, string text)
        {
            if (!Usable(go, "type")) return false;
            Selectable field = go.GetComponents<Selectable>().FirstOrDefault(c => c is InputField || c is Dropdown || c is TMPro.TMP_Dropdown || c is Slider);
            if (field == null) { Debug.Log("type: " + PathOf(go) + " has no InputField"); return false; }
            if (!field.isActiveAndEnabled || !field.IsInteractable()) { Debug.Log("type: " + PathOf(go) + " is not interactable"); return false; }
            try
            {
                switch (field)
                {
                    case InputField input:
                        input.text = text;
                        return true;
                    case Dropdown drop:
                        int i = drop.options.FindIndex(o => o.text == text);
                        if (i < 0 && !int.TryParse(text, out i) || i < 0 || i >= drop.options.Count) { Debug.Log("type: " + PathOf(go) + " has no option " + text); return false; }
                        drop.value = i;
                        return true;
                    case TMPro.TMP_Dropdown tmp:
                        tmp.value = int.Parse(text);
                        return true;
                    default:
                        if (!float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float v)) { Debug.Log("type: " + text + " is not a number for the slider " + PathOf(go)); return false; }
                        ((Slider)field).value = v;
                        return true;
                }
            }
            catch (Exception e) { Debug.LogException(e); return true; }
        }

        /// <summary>The player drags from that object by delta screen pixels (in steps of at most 20, as a finger moves).</summary>
        public static void Drag(GameObject go, Vector2 delta)
        {
            if (!Usable(go, "drag")) return;
            GameObject target = Handler<IDragHandler>(go);
            if (target == null) { Debug.Log("drag: nothing at " + PathOf(go) + " takes a drag"); return; }
            PointerEventData data = Pointer(go);
            int steps = Math.Max(1, Mathf.CeilToInt(delta.magnitude / 20));
            for (int i = 0; i < steps; i++)
            {
                data.delta = delta / steps;
                data.position += data.delta;
                Execute<IDragHandler>(target, h => h.OnDrag(data));
            }
        }

        /// <summary>The roots that `place` put into the scene.</summary>
        internal static readonly List<GameObject> Placed = new List<GameObject>();

        /// <summary>The `screen` text: each active object under UIRoot (then under each placed root) that shows something, indented by depth, with its path.</summary>
        public static string Screen()
        {
            GameObject root = GameObject.Find("UIRoot");
            var sb = new StringBuilder();
            if (root == null) sb.AppendLine("(no UIRoot)");
            else List(root.transform, 0, sb);
            foreach (GameObject go in Placed) if (go != null) List(go.transform, 0, sb);
            return sb.ToString();
        }

        static void List(Transform t, int depth, StringBuilder sb)
        {
            if (!t.gameObject.activeInHierarchy) return;
            string[] shown = t.gameObject.GetComponents<Component>()
                .Where(c => !(c is Behaviour b) || b.enabled).Select(c => c.ScreenText()).Where(s => s != null).ToArray();
            if (shown.Length > 0) sb.Append(' ', depth * 2).Append(PathOf(t.gameObject)).Append(' ').AppendLine(string.Join(" ", shown));
            foreach (Transform child in t.children.ToArray()) List(child, depth + 1, sb);
        }

        static bool Usable(GameObject go, string what)
        {
            if (go == null) { Debug.Log(what + ": no such object"); return false; }
            if (!go.activeInHierarchy) { Debug.Log(what + ": " + PathOf(go) + " is not active"); return false; }
            return true;
        }

        static string PathOf(GameObject go)
        {
            string path = go.name;
            for (Transform t = go.transform.parent; t != null; t = t.parent) path = t.gameObject.name + "/" + path;
            return path;
        }

        static PointerEventData Pointer(GameObject go)
        {
            Vector2 at = go.transform.position;
            if (go.transform is RectTransform rt)
            {
                var c = new Vector3[4];
                rt.GetWorldCorners(c);
                at = (c[0] + c[2]) / 2;
            }
            return new PointerEventData(EventSystem.current) { position = at };
        }

        /// <summary>The components of that object that get the event: active and enabled ones.</summary>
        static List<T> Receivers<T>(GameObject go) =>
            go.GetComponents<Component>().Where(c => c is T && (!(c is Behaviour b) || b.isActiveAndEnabled)).Cast<T>().ToList();

        /// <summary>The object itself or its nearest parent that handles T (as ExecuteEvents.GetEventHandler).</summary>
        static GameObject Handler<T>(GameObject go)
        {
            for (Transform t = go.transform; t != null; t = t.parent)
                if (Receivers<T>(t.gameObject).Count > 0) return t.gameObject;
            return null;
        }

        static void Execute<T>(GameObject go, Action<T> call)
        {
            foreach (T h in Receivers<T>(go))
            {
                try { call(h); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }
    }
}
