// Stand-in for uGUI graphics and layout (UnityEngine.UI): Graphic, Text, Image, RawImage, mesh effects, layout and canvas helpers.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        private Color m_Color = Color.white;
        /// <summary>
        /// Setting the color here only stores it, while Unity's Graphic also marks its vertices
        /// dirty so the mesh is rebuilt.
        /// </summary>
        public virtual Color color { get => m_Color; set => m_Color = value; }

        // Builds the mesh the graphic would draw and lets the mesh effects on the object modify it.
        internal virtual void OnPopulateMesh(VertexHelper vh) { }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        private string m_Text = string.Empty;
        private int m_FontSize = 14;
        public virtual string text { get => m_Text; set => m_Text = value ?? string.Empty; }
        public int fontSize { get => m_FontSize; set => m_FontSize = value; }

        public TextGenerationSettings GetGenerationSettings(Vector2 extents)
        {
            return new TextGenerationSettings { fontSize = m_FontSize, generationExtents = extents, lineSpacing = 1 };
        }

        // Sizes and glyphs use the TextGenerator's fixed metrics; lines wrap at the rect's width.
        private float Width { get { var rt = GetComponents<RectTransform>(); return rt.Length > 0 ? rt[0].rect.width : 0; } }
        internal float preferredWidth => new TextGenerator().GetPreferredWidth(m_Text, GetGenerationSettings(Vector2.zero));
        internal float preferredHeight => m_Text.Length == 0 ? 0 : new TextGenerator().GetPreferredHeight(m_Text, GetGenerationSettings(new Vector2(Width, 0)));

        /// <summary>
        /// Each non-whitespace character gets one quad that is one font size tall, and wrapping can
        /// happen at any character. Unity's Text builds its quads from the font's glyph metrics,
        /// alignment and overflow settings.
        /// </summary>
        internal override void OnPopulateMesh(VertexHelper vh)
        {
            float maxW = Width > 0 ? Width : float.MaxValue, x = 0, top = 0;
            Color32 c32 = color;
            foreach (char ch in m_Text)
            {
                if (ch == '\n') { x = 0; top -= m_FontSize; continue; }
                float w = TextGenerator.Advance(ch, m_FontSize);
                if (x > 0 && x + w > maxW) { x = 0; top -= m_FontSize; }
                if (!char.IsWhiteSpace(ch))
                    vh.AddQuad(new Vector3(x, top), new Vector3(x + w, top), new Vector3(x + w, top - m_FontSize), new Vector3(x, top - m_FontSize), c32);
                x += w;
            }
        }
    }

    public class Image : MaskableGraphic
    {
        private Sprite m_Sprite;
        private float m_FillAmount = 1f;
        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }
        public void SetNativeSize()
        {
            // The sprite's pixel size is used directly here. Unity's Image divides it by pixels
            // per unit and also sets anchorMax to anchorMin.
            if (m_Sprite != null) GetComponent<RectTransform>().sizeDelta = new Vector2(m_Sprite.rect.width, m_Sprite.rect.height);
        }
    }

    public class RawImage : MaskableGraphic
    {
        private Texture m_Texture;
        public Texture texture { get => m_Texture; set => m_Texture = value; }
    }

    // Vertices and triangle indices of a graphic's mesh.
    public class VertexHelper
    {
        private readonly List<UIVertex> verts = new List<UIVertex>();
        private readonly List<int> indices = new List<int>();
        public int currentVertCount => verts.Count;
        public int currentIndexCount => indices.Count;
        public void PopulateUIVertex(ref UIVertex vertex, int i) { vertex = verts[i]; }
        public void SetUIVertex(UIVertex vertex, int i) { verts[i] = vertex; }
        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.Clear();
            foreach (int i in indices) stream.Add(verts[i]);
        }
        // Quad corners top-left, top-right, bottom-right, bottom-left; triangles (0,1,2) and (2,3,0).
        internal void AddQuad(Vector3 tl, Vector3 tr, Vector3 br, Vector3 bl, Color32 color)
        {
            int b = verts.Count;
            foreach (var p in new[] { tl, tr, br, bl }) verts.Add(new UIVertex { position = p, color = color });
            indices.AddRange(new[] { b, b + 1, b + 2, b + 2, b + 3, b });
        }
    }

    public abstract class BaseMeshEffect : UIBehaviour
    {
        public abstract void ModifyMesh(VertexHelper vh);
    }

    public static class LayoutUtility
    {
        // A Text measures its content; anything else keeps its current rect size. (GetComponents: no placeholder growth.)
        public static float GetPreferredWidth(RectTransform rect)
        {
            var t = rect.GetComponents<Text>();
            // When the object has no Text, this falls back to the rect's current size. Unity asks
            // every layout element on the object and returns 0 when there is none.
            return t.Length > 0 ? t[0].preferredWidth : rect.rect.width;
        }
        public static float GetPreferredHeight(RectTransform rect)
        {
            var t = rect.GetComponents<Text>();
            return t.Length > 0 ? t[0].preferredHeight : rect.rect.height;
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public class GridLayoutGroup : UIBehaviour
    {
        public Vector2 cellSize { get; } = new Vector2(100, 100);
        public Vector2 spacing { get; } = Vector2.zero;
    }

    [RequireComponent(typeof(RectTransform))]
    public class ContentSizeFitter : UIBehaviour { }

    public class GraphicRaycaster : UIBehaviour { }

    public class CanvasScaler : UIBehaviour
    {
        public enum ScaleMode { ScaleWithScreenSize = 1 }
        public enum ScreenMatchMode { MatchWidthOrHeight }
        public ScaleMode uiScaleMode { get; set; }
        public Vector2 referenceResolution { get; set; } = new Vector2(800, 600);
        public ScreenMatchMode screenMatchMode { get; set; }
        public float matchWidthOrHeight { get; set; }
    }
}
