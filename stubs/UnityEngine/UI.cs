// Stand-in for UnityEngine.UI's graphics: Graphic, Image, RawImage, Text, the mesh that a Graphic
// builds for its mesh effects (VertexHelper, UIVertex, BaseMeshEffect) and GraphicRaycaster; plus the
// UI module's TextAnchor, RectOffset and RectTransformUtility (UI positions are screen pixels).
// Nothing is drawn: the state the game sets is kept, and `screen` prints the texts and sprite names.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class RectOffset
    {
        public int left, right, top, bottom;
    }

    public static class RectTransformUtility
    {
        static Vector3 World(RectTransform rect, Vector2 screenPoint, Camera cam) =>
            cam == null ? new Vector3(screenPoint.x, screenPoint.y, rect.position.z) : cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, rect.position.z - cam.transform.position.z));

        /// <summary>
        /// Always returns true in this stub; Unity's returns false when the screen ray misses the
        /// rectangle's plane.
        /// </summary>
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = World(rect, screenPoint, cam);
            return true;
        }

        /// <summary>
        /// Always returns true here too, unlike Unity, which returns false when the plane is
        /// missed.
        /// </summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = rect.InverseTransformPoint(World(rect, screenPoint, cam));
            return true;
        }
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        static Material defaultMaterial;
        [SerializeField] Color m_Color = Color.white;
        [SerializeField] Material m_Material;
        public bool raycastTarget = true;
        readonly VertexHelper mesh = new VertexHelper();
        bool verticesDirty = true;

        public virtual Color color { get => m_Color; set { m_Color = value; SetVerticesDirty(); } }
        public virtual Material material
        {
            get => m_Material != null ? m_Material : defaultMaterial ?? (defaultMaterial = new Material { name = "Default UI Material" });
            set => m_Material = value;
        }
        public virtual void SetNativeSize() { }
        public virtual void SetVerticesDirty() => verticesDirty = true;
        /// <summary>
        /// Does nothing in this stub; in Unity it queues the material for the canvas's next
        /// rebuild.
        /// </summary>
        public virtual void SetMaterialDirty() { }

        protected override void OnEnable() => SetVerticesDirty();

        /// <summary>The mesh is rebuilt (and handed to the mesh effects) when it changed, as before a canvas draws.</summary>
        void LateUpdate()
        {
            if (!verticesDirty) return;
            BaseMeshEffect[] effects = GetComponents<BaseMeshEffect>();
            if (effects.Length == 0) return;
            verticesDirty = false;
            mesh.Clear();
            OnPopulateMesh(mesh);
            foreach (BaseMeshEffect e in effects) if (e.IsActive()) e.ModifyMesh(mesh);
        }

        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            Rect r = transform is RectTransform rt ? rt.rect : new Rect();
            vh.AddQuad(new Vector3(r.xMin, r.yMin), new Vector3(r.xMax, r.yMax));
        }
    }

    public class Image : Graphic
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] Sprite m_OverrideSprite;
        [SerializeField] float m_FillAmount = 1;

        public Sprite sprite { get => m_Sprite; set { m_Sprite = value; SetVerticesDirty(); } }
        public Sprite overrideSprite { get => m_OverrideSprite != null ? m_OverrideSprite : m_Sprite; set { m_OverrideSprite = value; SetVerticesDirty(); } }
        public float fillAmount { get => m_FillAmount; set { m_FillAmount = Mathf.Clamp01(value); SetVerticesDirty(); } }

        public override void SetNativeSize()
        {
            Sprite s = overrideSprite;
            if (s != null && transform is RectTransform rt) rt.sizeDelta = new Vector2(s.rect.width, s.rect.height);
        }

        protected internal override string ScreenText() => overrideSprite != null ? "sprite:" + overrideSprite.name : null;
    }

    public class RawImage : Graphic
    {
        [SerializeField] Texture m_Texture;
        [SerializeField] Rect m_UVRect = new Rect(0, 0, 1, 1);

        public Texture texture { get => m_Texture; set { m_Texture = value; SetVerticesDirty(); } }
        public Rect uvRect { get => m_UVRect; set { m_UVRect = value; SetVerticesDirty(); } }

        protected internal override string ScreenText() => m_Texture != null ? "texture:" + m_Texture.name : null;
    }

    public class Text : Graphic
    {
        [SerializeField] string m_Text = "";
        public TextAnchor alignment = TextAnchor.UpperLeft;

        public virtual string text
        {
            get => m_Text;
            set
            {
                value = value ?? "";
                if (m_Text == value) return;
                m_Text = value;
                SetVerticesDirty();
            }
        }

        /// <summary>One quad per character, newlines included (as Unity's text generator does), in fixed-width cells.</summary>
        protected override void OnPopulateMesh(VertexHelper vh)
        {
            Rect r = transform is RectTransform rt ? rt.rect : new Rect();
            const float size = 14;
            float x = r.xMin, y = r.yMax;
            foreach (char ch in m_Text)
            {
                vh.AddQuad(new Vector3(x, y - size), new Vector3(x + size / 2, y));
                if (ch == '\n') { x = r.xMin; y -= size; }
                else x += size / 2;
            }
        }

        protected internal override string ScreenText() => m_Text.Length == 0 ? null : "\"" + m_Text.Replace("\n", "\\n") + "\"";
    }

    /// <summary>
    /// Holds only a position here; Unity's UIVertex also carries color, normal, tangent and UV
    /// channels.
    /// </summary>
    public struct UIVertex
    {
        public Vector3 position;
    }

    /// <summary>A Graphic's mesh while it is built: vertices and triangle indices.</summary>
    public class VertexHelper
    {
        readonly List<UIVertex> verts = new List<UIVertex>();
        readonly List<int> indices = new List<int>();

        public int currentVertCount => verts.Count;
        public int currentIndexCount => indices.Count;
        public void SetUIVertex(UIVertex vertex, int i) => verts[i] = vertex;
        /// <summary>The vertices of each triangle in turn (six per quad).</summary>
        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.Clear();
            foreach (int i in indices) stream.Add(verts[i]);
        }

        internal void Clear() { verts.Clear(); indices.Clear(); }
        /// <summary>Four corners, two triangles (0,1,2 and 2,3,0), as Unity's quads.</summary>
        internal void AddQuad(Vector3 min, Vector3 max)
        {
            int start = verts.Count;
            verts.Add(new UIVertex { position = new Vector3(min.x, min.y) });
            verts.Add(new UIVertex { position = new Vector3(min.x, max.y) });
            verts.Add(new UIVertex { position = new Vector3(max.x, max.y) });
            verts.Add(new UIVertex { position = new Vector3(max.x, min.y) });
            indices.AddRange(new[] { start, start + 1, start + 2, start + 2, start + 3, start });
        }
    }

    public abstract class BaseMeshEffect : UIBehaviour
    {
        public abstract void ModifyMesh(VertexHelper vh);
        protected override void OnEnable() => GetComponent<Graphic>()?.SetVerticesDirty();
        protected override void OnDisable() => GetComponent<Graphic>()?.SetVerticesDirty();
    }

    /// <summary>
    /// Has no members in this stub; Unity's finds the graphics under a pointer for the event
    /// system.
    /// </summary>
    public class GraphicRaycaster : UIBehaviour { }
}
