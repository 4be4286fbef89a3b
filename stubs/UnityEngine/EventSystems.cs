// Stand-in for UnityEngine.EventSystems: UIBehaviour, the EventSystem (RaycastAll over the active UI
// graphics, with UI positions taken as screen pixels), the pointer event data and the handler
// interfaces that StandIn.UiInput raises for the player's taps and drags.
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void OnEnable() { }
        protected virtual void OnDisable() { }
        public virtual bool IsActive() => isActiveAndEnabled;
    }

    public class EventSystem : UIBehaviour
    {
        static EventSystem currentSystem;

        /// <summary>The scene's event system; one is made (as Unity's UI scenes carry one) when there is none.</summary>
        public static EventSystem current
        {
            get
            {
                // Unity's EventSystem.current gives null when no event system is enabled; this
                // stub makes one instead.
                if (currentSystem == null) currentSystem = new GameObject("EventSystem").AddComponent<EventSystem>();
                return currentSystem;
            }
        }

        protected override void OnEnable() { if (currentSystem == null) currentSystem = this; }
        protected override void OnDisable() { if (currentSystem == this) currentSystem = null; }

        /// <summary>The raycast targets under eventData.position, topmost first.</summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            var hits = new List<(GameObject go, int sorting, int order)>();
            // Every active root is walked with no GraphicRaycaster needed, while Unity hits only
            // canvases that carry a raycaster.
            foreach (GameObject root in Player.Roots()) Collect(root, eventData.position, 0, hits);
            foreach (var h in hits.OrderByDescending(h => h.sorting).ThenByDescending(h => h.order))
                raycastResults.Add(new RaycastResult { gameObject = h.go });
        }

        static void Collect(GameObject go, Vector2 point, int sorting, List<(GameObject, int, int)> hits)
        {
            if (!go.activeInHierarchy) return;
            Canvas canvas = go.GetComponent<Canvas>();
            if (canvas != null && canvas.enabled && (canvas.overrideSorting || go.transform.parent == null)) sorting = canvas.sortingOrder;
            foreach (Graphic g in go.GetComponents<Graphic>())
                if (g.isActiveAndEnabled && g.raycastTarget && Contains(go.transform as RectTransform, point))
                    hits.Add((go, sorting, hits.Count));
            foreach (Transform child in go.transform.children.ToArray()) Collect(child.gameObject, point, sorting, hits);
        }

        static bool Contains(RectTransform rt, Vector2 point)
        {
            if (rt == null) return false;
            var c = new Vector3[4];
            rt.GetWorldCorners(c);
            float x0 = c.Min(v => v.x), x1 = c.Max(v => v.x), y0 = c.Min(v => v.y), y1 = c.Max(v => v.y);
            return point.x >= x0 && point.x <= x1 && point.y >= y0 && point.y <= y1;
        }

        /// <summary>Whether the mouse pointer is over a UI raycast target.</summary>
        public bool IsPointerOverGameObject()
        {
            var results = new List<RaycastResult>();
            RaycastAll(new PointerEventData(this) { position = Input.mousePosition }, results);
            return results.Count > 0;
        }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left = 0, Right = 1, Middle = 2 }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
    }

    public interface IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
}
