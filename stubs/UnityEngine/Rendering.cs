// Stand-in for Unity's rendering types (UnityEngine): renderers, materials, textures, meshes and text meshes as data only.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum TextureFormat { ARGB32 }
	public enum TransparencySortMode { Orthographic }

	public class Renderer : Component
	{
		[SerializeField] bool m_bEnabled = true;
		[SerializeField] Material m_cMaterial;

		public bool enabled { get { return m_bEnabled; } set { m_bEnabled = value; } }

		// The first read gives this renderer its own copy of the shared material, as Unity does. The material
		// records its owner, so a copy of this renderer made by Instantiate makes its own on first read too.
		public Material material {
			get {
				if(m_cMaterial == null) m_cMaterial = new Material { owner = this };
				else if(m_cMaterial.owner != this) m_cMaterial = new Material(m_cMaterial) { owner = this };
				return m_cMaterial;
			}
			set { m_cMaterial = value; if(value != null) value.owner = this; }
		}

		// The world-space box; an inactive object has an empty one at the origin.
		public Bounds bounds {
			get { return gameObject.activeInHierarchy ? WorldBounds() : new Bounds(Vector3.zero, Vector3.zero); }
		}

		Bounds WorldBounds()
		{
			TextMesh tm = GetComponent<TextMesh>();
			if(tm != null) return tm.WorldBounds();
			MeshFilter mf = GetComponent<MeshFilter>();
			return mf != null && mf.sharedMesh != null ? Transformed(mf.sharedMesh.bounds) : new Bounds(transform.position, Vector3.zero);
		}

		Bounds Transformed(Bounds local)
		{
			Vector3 a = local.min, b = local.max;
			Bounds w = new Bounds(transform.TransformPoint(a), Vector3.zero);
			for(int i = 1; i < 8; i++)
				w.Encapsulate(transform.TransformPoint(new Vector3((i & 1) != 0 ? b.x : a.x, (i & 2) != 0 ? b.y : a.y, (i & 4) != 0 ? b.z : a.z)));
			return w;
		}
	}

	public class MeshRenderer : Renderer { }

	public class Material : Object
	{
		// Replaced, never changed in place, so a memberwise copy (Instantiate) keeps its own values.
		Dictionary<string, Texture> m_vTextures = new Dictionary<string, Texture>();
		Dictionary<string, Color> m_vColors = new Dictionary<string, Color> { { "_Color", Color.white } };
		Dictionary<string, Vector2> m_vOffsets = new Dictionary<string, Vector2>();
		internal Renderer owner;

		/// <summary>
		/// Unity has no parameterless constructor and needs a shader or a material to copy; a
		/// material here has no shader at all.
		/// </summary>
		public Material() { }
		public Material(Material source)
		{
			name = source.name;
			m_vTextures = source.m_vTextures; m_vColors = source.m_vColors; m_vOffsets = source.m_vOffsets;
		}

		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }

		/// <summary>
		/// Any property name is accepted here because there is no shader; Unity logs an error for a
		/// property the material's shader does not declare.
		/// </summary>
		public Texture GetTexture(string prop) { Texture t; return m_vTextures.TryGetValue(prop, out t) ? t : null; }
		public void SetTexture(string prop, Texture t) { m_vTextures = With(m_vTextures, prop, t); }
		public void SetColor(string prop, Color c) { m_vColors = With(m_vColors, prop, c); }
		public Vector2 GetTextureOffset(string prop) { Vector2 v; return m_vOffsets.TryGetValue(prop, out v) ? v : Vector2.zero; }
		public void SetTextureOffset(string prop, Vector2 v) { m_vOffsets = With(m_vOffsets, prop, v); }
		static Dictionary<string, T> With<T>(Dictionary<string, T> d, string k, T v) { d = new Dictionary<string, T>(d); d[k] = v; return d; }
	}

	public class Texture : Object
	{
		protected Texture() { }
		public int width { get; protected set; }
		public int height { get; protected set; }
		public float mipMapBias { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		/// <summary>
		/// The format and mipmap arguments are ignored here, while Unity uses them for the
		/// texture's pixel layout and mip chain.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

		// Takes the size from a PNG's IHDR chunk; anything else is refused and the texture kept.
		public bool LoadImage(byte[] data)
		{
			// Unity also accepts JPG and decodes the pixels; here only the width and height are
			// read, and no pixel data is kept.
			byte[] sig = { 137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82 };
			if(data == null || data.Length < 24) return false;
			for(int i = 0; i < sig.Length; i++) if(data[i] != sig[i]) return false;
			width = BigEndian(data, 16);
			height = BigEndian(data, 20);
			return true;
		}
		static int BigEndian(byte[] d, int i) { return d[i] << 24 | d[i + 1] << 16 | d[i + 2] << 8 | d[i + 3]; }
	}

	public class Mesh : Object
	{
		Vector3[] m_aVertices = new Vector3[0], m_aNormals = new Vector3[0];
		Vector2[] m_aUV = new Vector2[0];
		Color[] m_aColors = new Color[0];
		int[][] m_aSubMeshes = { new int[0] };
		internal MeshFilter owner;

		public Bounds bounds { get; set; }
		public Vector3[] vertices { get { return Copy(m_aVertices); } set { m_aVertices = Copy(value); } }
		public Vector3[] normals { get { return Copy(m_aNormals); } set { m_aNormals = Copy(value); } }
		public Vector2[] uv { get { return Copy(m_aUV); } set { m_aUV = Copy(value); } }
		public Color[] colors { get { return Copy(m_aColors); } set { m_aColors = Copy(value); } }

		public int subMeshCount {
			get { return m_aSubMeshes.Length; }
			set {
				int n = m_aSubMeshes.Length;
				Array.Resize(ref m_aSubMeshes, Math.Max(0, value));
				for(int i = n; i < m_aSubMeshes.Length; i++) m_aSubMeshes[i] = new int[0];
			}
		}

		public void SetTriangles(int[] tris, int submesh)
		{
			m_aSubMeshes = (int[][])m_aSubMeshes.Clone();
			// A submesh index outside subMeshCount throws IndexOutOfRangeException here, and
			// indices are never checked against the vertex count; Unity logs an error for either
			// case instead.
			m_aSubMeshes[submesh] = Copy(tris);
			RecalculateBounds();
		}

		public void Clear()
		{
			m_aVertices = new Vector3[0]; m_aNormals = new Vector3[0]; m_aUV = new Vector2[0]; m_aColors = new Color[0];
			m_aSubMeshes = new[] { new int[0] };
			bounds = new Bounds();
		}

		public void RecalculateBounds()
		{
			Bounds b = new Bounds(m_aVertices.Length > 0 ? m_aVertices[0] : Vector3.zero, Vector3.zero);
			foreach(Vector3 v in m_aVertices) b.Encapsulate(v);
			bounds = b;
		}

		internal Mesh CopyFor(MeshFilter filter)
		{
			Mesh m = (Mesh)MemberwiseClone();
			m.owner = filter;
			return m;
		}

		static T[] Copy<T>(T[] a) { return a == null ? new T[0] : (T[])a.Clone(); }
	}

	public class MeshFilter : Component
	{
		[SerializeField] Mesh m_cMesh;

		public Mesh sharedMesh { get { return m_cMesh; } set { m_cMesh = value; } }

		// The first read gives this filter its own copy of the shared mesh, as Unity does (see Renderer.material).
		public Mesh mesh {
			get {
				if(m_cMesh == null) m_cMesh = new Mesh { owner = this };
				else if(m_cMesh.owner != this) m_cMesh = m_cMesh.CopyFor(this);
				return m_cMesh;
			}
			set { m_cMesh = value; if(value != null) value.owner = this; }
		}
	}

	public class Font : Object { }

	[RequireComponent(typeof(MeshRenderer))]
	public class TextMesh : Component
	{
		[field: SerializeField] public string text { get; set; } = "";
		[field: SerializeField] public Font font { get; set; }
		[field: SerializeField] public float characterSize { get; set; } = 1f;
		[field: SerializeField] public TextAnchor anchor { get; set; } = TextAnchor.UpperLeft;
		[field: SerializeField] public bool richText { get; set; } = true;

		/// <summary>
		/// Only color tags are stripped, so Unity's other rich text tags, such as b, i and size,
		/// count as characters in the box.
		/// </summary>
		static readonly Regex s_cTags = new Regex(@"</?color(=[^>]*)?>", RegexOptions.IgnoreCase);

		// Each character is half a characterSize wide and each line one characterSize high; colour tags take no room.
		internal Bounds WorldBounds()
		{
			string s = text ?? "";
			if(richText) s = s_cTags.Replace(s, "");
			if(s.Length == 0) return new Bounds(transform.position, Vector3.zero);
			string[] lines = s.Split('\n');
			int longest = 0;
			foreach(string l in lines) longest = Math.Max(longest, l.Length);
			Vector3 ls = transform.lossyScale;
			float w = longest * characterSize * 0.5f * Math.Abs(ls.x), h = lines.Length * characterSize * Math.Abs(ls.y);
			int a = (int)anchor;
			Vector3 off = new Vector3(a % 3 == 0 ? w / 2f : a % 3 == 2 ? -w / 2f : 0f, a / 3 == 0 ? -h / 2f : a / 3 == 2 ? h / 2f : 0f, 0f);
			return new Bounds(transform.position + off, new Vector3(w, h, 0f));
		}
	}

	// Draws nothing, so where the line runs and its colours are not kept.
	public class LineRenderer : Renderer
	{
		public void SetPosition(int index, Vector3 position) { }
		public void SetColors(Color start, Color end) { }
	}

	public class GUITexture : Behaviour
	{
		[field: SerializeField] public Texture texture { get; set; }
		[field: SerializeField] public Color color { get; set; }
	}
}
