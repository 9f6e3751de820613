// Stand-in for the engine's UI system: graphics that rebuild their quad and run mesh effects over it,
// text, images, input fields, buttons and scroll views. Nothing is drawn.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive() { return isActiveAndEnabled; }
	}
}

namespace UnityEngine.UI
{
	public struct UIVertex
	{
		public Vector3 position;
		public Color32 color;
	}

	/// <summary>The vertices of one graphic while mesh effects work on them.</summary>
	public class VertexHelper
	{
		internal readonly List<UIVertex> vertices = new List<UIVertex>();
		public int currentVertCount { get { return vertices.Count; } }
		public void PopulateUIVertex(ref UIVertex vertex, int i) { vertex = vertices[i]; }
		public void SetUIVertex(UIVertex vertex, int i) { vertices[i] = vertex; }
		/// <summary>The quads as triangles, two for each four vertices.</summary>
		public void GetUIVertexStream(List<UIVertex> stream)
		{
			stream.Clear();
			for (int q = 0; q + 3 < vertices.Count; q += 4)
				foreach (int i in new[] { 0, 1, 2, 2, 3, 0 }) stream.Add(vertices[q + i]);
		}
	}

	public abstract class BaseMeshEffect : UIBehaviour
	{
		public abstract void ModifyMesh(VertexHelper helper);
	}

	public class Shadow : BaseMeshEffect
	{
		public Color effectColor = Color.black;
		/// <summary>
		/// The body is empty, so Shadow and Outline leave the vertices unchanged; in Unity, Shadow
		/// adds an offset copy of them and Outline adds four.
		/// </summary>
		public override void ModifyMesh(VertexHelper helper) { }
	}
	public class Outline : Shadow { }

	public class Graphic : UIBehaviour
	{
		static readonly HashSet<Graphic> dirty = new HashSet<Graphic>();
		Color graphicColor = Color.white;
		/// <summary>The quad as last built, after the mesh effects on this object.</summary>
		public UIVertex[] vertices = new UIVertex[0];

		public Graphic() { dirty.Add(this); }
		public Color color { get { return graphicColor; } set { graphicColor = value; SetVerticesDirty(); } }
		public RectTransform rectTransform { get { return transform as RectTransform; } }
		public void SetVerticesDirty() { dirty.Add(this); }

		internal static void RebuildDirty()
		{
			foreach (Graphic g in dirty.ToList())
			{
				if (g.destroyed) { dirty.Remove(g); continue; }
				if (!g.gameObject.live || !g.gameObject.activeInHierarchy) continue;
				dirty.Remove(g);
				g.Rebuild();
			}
		}

		void Rebuild()
		{
			Vector2 size = rectTransform == null ? Vector2.zero : rectTransform.sizeDelta;
			VertexHelper helper = new VertexHelper();
			// Every graphic, text included, gets one quad centred on its origin and sized by
			// sizeDelta, where Unity builds text glyph by glyph and places the rect by its pivot.
			foreach (Vector2 corner in new[] { new Vector2(-1, -1), new Vector2(-1, 1), new Vector2(1, 1), new Vector2(1, -1) })
				helper.vertices.Add(new UIVertex { position = new Vector3(corner.x * size.x / 2, corner.y * size.y / 2, 0), color = graphicColor });
			foreach (BaseMeshEffect effect in GetComponents<BaseMeshEffect>()) if (effect.enabled) effect.ModifyMesh(helper);
			vertices = helper.vertices.ToArray();
		}
	}

	public class Text : Graphic
	{
		string content = "";
		public int fontSize = 14;
		public string text { get { return content; } set { content = value; SetVerticesDirty(); } }
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1;
	}

	public class RawImage : Graphic
	{
		public Texture texture;
	}

	public class Selectable : UIBehaviour { }

	public class Button : Selectable { }

	public class InputField : Selectable
	{
		public string text = "";
	}

	public class ScrollRect : UIBehaviour
	{
		public RectTransform content;
	}
}
