// Stand-in for UnityEngine.UI's ScrollRect (the player's drags move the content, held inside the
// scroll view's rectangle; onValueChanged with the normalized position whenever the content moved)
// and GridLayoutGroup (lays its active children out in cells, row by row from the upper left,
// whenever its children or settings change, as Unity's layout rebuild does).
using System;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour, IDragHandler
    {
        public class ScrollRectEvent : UnityEvent<Vector2> { }

        public RectTransform content;
        ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();
        Vector3 prevPosition;
        Vector2 prevSize;

        public ScrollRectEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }

        RectTransform View => transform as RectTransform;

        /// <summary>The content's rectangle in the view's space, grown to the view's size around its pivot as Unity does.</summary>
        Rect ContentBounds()
        {
            RectTransform view = View;
            var c = new Vector3[4];
            content.GetWorldCorners(c);
            Vector3[] local = c.Select(view.InverseTransformPoint).ToArray();
            float x0 = local.Min(p => p.x), y0 = local.Min(p => p.y);
            var r = new Rect(x0, y0, local.Max(p => p.x) - x0, local.Max(p => p.y) - y0);
            Rect v = view.rect;
            if (r.width < v.width) { r.x -= (v.width - r.width) * content.pivot.x; r.width = v.width; }
            if (r.height < v.height) { r.y -= (v.height - r.height) * content.pivot.y; r.height = v.height; }
            return r;
        }

        /// <summary>0 at the left/bottom end of the content, 1 at the right/top end.</summary>
        public Vector2 normalizedPosition
        {
            get
            {
                if (content == null || View == null) return Vector2.zero;
                Rect c = ContentBounds(), v = View.rect;
                return new Vector2(Normalized(c.xMin, c.width, v.xMin, v.width), Normalized(c.yMin, c.height, v.yMin, v.height));
            }
        }

        static float Normalized(float cMin, float cSize, float vMin, float vSize) =>
            cSize - vSize <= 0.001f ? (vMin > cMin ? 1 : 0) : (vMin - cMin) / (cSize - vSize);

        /// <summary>The content is kept inside the view (where a clamped or elastic list comes to rest).</summary>
        void Clamp()
        {
            Rect c = ContentBounds(), v = View.rect;
            var offset = new Vector3(Offset(c.xMin, c.xMax, v.xMin, v.xMax), Offset(c.yMin, c.yMax, v.yMin, v.yMax));
            content.position += View.TransformPoint(offset) - View.TransformPoint(Vector3.zero);
        }

        static float Offset(float cMin, float cMax, float vMin, float vMax)
        {
            if (vMin - cMin < -0.001f) return vMin - cMin;
            if (vMax - cMax > 0.001f) return vMax - cMax;
            return 0;
        }

        /// <summary>Raises onValueChanged if the content moved or resized since the last time.</summary>
        void Report()
        {
            if (content == null) return;
            if (content.localPosition == prevPosition && content.sizeDelta == prevSize) return;
            prevPosition = content.localPosition;
            prevSize = content.sizeDelta;
            m_OnValueChanged.Invoke(normalizedPosition);
        }

        protected override void OnEnable()
        {
            if (content == null) return;
            prevPosition = content.localPosition;
            prevSize = content.sizeDelta;
        }

        void LateUpdate() => Report();

        /// <summary>The content follows the finger.</summary>
        public virtual void OnDrag(PointerEventData eventData)
        {
            if (!IsActive() || content == null || View == null) return;
            content.position += (Vector3)eventData.delta;
            Clamp();
            Report();
        }
    }

    public class GridLayoutGroup : UIBehaviour
    {
        public enum Constraint { Flexible, FixedColumnCount, FixedRowCount }

        [SerializeField] RectOffset m_Padding = new RectOffset();
        public Vector2 cellSize = new Vector2(100, 100);
        public Vector2 spacing;
        public Constraint constraint;
        public int constraintCount = 2;
        int laidOut;

        public RectOffset padding { get => m_Padding; set => m_Padding = value; }

        protected override void OnEnable() => laidOut = 0;

        /// <summary>Lays the children out again when they or the settings changed (Unity's layout rebuild).</summary>
        void LateUpdate()
        {
            if (!(transform is RectTransform rt)) return;
            RectTransform[] kids = rt.children.Where(t => t.gameObject.activeSelf).OfType<RectTransform>().ToArray();
            var hash = new HashCode();
            foreach (RectTransform k in kids) hash.Add(k.GetInstanceID());
            hash.Add(cellSize); hash.Add(spacing); hash.Add(constraint); hash.Add(constraintCount); hash.Add(rt.sizeDelta);
            hash.Add(m_Padding.left); hash.Add(m_Padding.right); hash.Add(m_Padding.top); hash.Add(m_Padding.bottom);
            int now = hash.ToHashCode();
            if (now == laidOut) return;
            laidOut = now;
            Rect r = rt.rect;
            int cols = constraint == Constraint.FixedColumnCount ? constraintCount
                : constraint == Constraint.FixedRowCount ? Mathf.CeilToInt(kids.Length / (float)constraintCount)
                : Mathf.FloorToInt((r.width - m_Padding.left - m_Padding.right + spacing.x + 0.001f) / (cellSize.x + spacing.x));
            cols = Math.Max(1, cols);
            for (int i = 0; i < kids.Length; i++)
            {
                RectTransform k = kids[i];
                k.sizeDelta = cellSize;
                float x = r.xMin + m_Padding.left + (i % cols) * (cellSize.x + spacing.x) + cellSize.x * k.pivot.x;
                float y = r.yMax - m_Padding.top - (i / cols) * (cellSize.y + spacing.y) - cellSize.y * (1 - k.pivot.y);
                k.localPosition = new Vector3(x, y, k.localPosition.z);
            }
        }
    }
}
