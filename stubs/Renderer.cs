// Stand-in for the Unity engine: renderers, materials, textures with real pixels and meshes. State
// only; nothing is drawn. Images are decoded by the StbImageSharp package.
using System;
using System.Collections.Generic;
using StbImageSharp;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		/// <summary>The size of what is drawn, in the object's own units, when it has no mesh (set by the host or a sprite).</summary>
		public Vector3 size = new Vector3(1, 1, 0);
		private Material m_SharedMaterial;
		[NonSerialized] private bool ownMaterial;

		public Material sharedMaterial
		{
			get { return m_SharedMaterial; }
			set { m_SharedMaterial = value; ownMaterial = false; }
		}

		/// <summary>This renderer's own copy of the shared material, made at the first use.</summary>
		public Material material
		{
			get
			{
				if (!ownMaterial)
				{
					m_SharedMaterial = m_SharedMaterial == null ? new Material("") : new Material(m_SharedMaterial);
					ownMaterial = true;
				}
				return m_SharedMaterial;
			}
			set { m_SharedMaterial = value; ownMaterial = true; }
		}

		/// <summary>World bounds of the mesh, or of the drawn size around the object.</summary>
		public Bounds bounds
		{
			get
			{
				MeshFilter filter = GetComponent<MeshFilter>();
				Mesh mesh = filter == null ? null : filter.sharedMesh;
				if (mesh != null) return transform.BoxBounds(mesh.bounds.center, mesh.bounds.size);
				return transform.BoxBounds(Vector3.zero, size);
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class Material : Object
	{
		private readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		public Color color = Color.white;
		public Vector2 mainTextureOffset;
		public Vector2 mainTextureScale = new Vector2(1, 1);

		/// <summary>
		/// The contents are ignored here; in Unity this constructor builds a shader from them.
		/// </summary>
		public Material(string contents) { }

		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			mainTextureOffset = source.mainTextureOffset;
			mainTextureScale = source.mainTextureScale;
			textures = new Dictionary<string, Texture>(source.textures);
			floats = new Dictionary<string, float>(source.floats);
		}

		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

		public Texture GetTexture(string propertyName)
		{
			Texture t;
			return textures.TryGetValue(propertyName, out t) ? t : null;
		}

		public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }

		public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }

		public float GetFloat(string propertyName)
		{
			float f;
			return floats.TryGetValue(propertyName, out f) ? f : 0f;
		}
	}

	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	public class Texture : Object
	{
		internal int m_Width;
		internal int m_Height;

		public int width { get { return m_Width; } }
		public int height { get { return m_Height; } }
	}

	/// <summary>Pixels are stored bottom row first, as in Unity.</summary>
	public class Texture2D : Texture
	{
		private Color[] pixels;
		private bool readable = true;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

		/// <summary>
		/// format and mipmap are ignored; pixels are always kept as Color values.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			m_Width = width;
			m_Height = height;
			pixels = new Color[width * height];
		}

		private void CheckReadable()
		{
			if (!readable) throw new UnityException("Texture '" + name + "' is not readable, the texture memory can not be accessed from scripts.");
		}

		private int Index(int x, int y)
		{
			// Out-of-range coordinates are clamped here whatever the wrap mode; Unity clamps or
			// repeats them by the texture's wrapMode.
			x = Math.Max(0, Math.Min(m_Width - 1, x));
			y = Math.Max(0, Math.Min(m_Height - 1, y));
			return y * m_Width + x;
		}

		public Color GetPixel(int x, int y)
		{
			CheckReadable();
			return pixels.Length == 0 ? Color.clear : pixels[Index(x, y)];
		}

		public void SetPixel(int x, int y, Color color)
		{
			CheckReadable();
			if (x >= 0 && y >= 0 && x < m_Width && y < m_Height) pixels[y * m_Width + x] = color;
		}

		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			CheckReadable();
			Color[] block = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++)
			{
				for (int i = 0; i < blockWidth; i++) block[j * blockWidth + i] = pixels[Index(x + i, y + j)];
			}
			return block;
		}

		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
		{
			CheckReadable();
			for (int j = 0; j < blockHeight; j++)
			{
				for (int i = 0; i < blockWidth; i++) SetPixel(x + i, y + j, colors[j * blockWidth + i]);
			}
		}

		public void Apply() { }

		public void Apply(bool updateMipmaps, bool makeNoLongerReadable)
		{
			if (makeNoLongerReadable) readable = false;
		}

		/// <summary>Decodes PNG or JPEG bytes; the texture takes the image's size.</summary>
		public bool LoadImage(byte[] data)
		{
			ImageResult image;
			try { image = ImageResult.FromMemory(data, ColorComponents.RedGreenBlueAlpha); }
			catch (Exception) { return false; }
			if (image == null) return false;
			m_Width = image.Width;
			m_Height = image.Height;
			pixels = new Color[m_Width * m_Height];
			for (int y = 0; y < m_Height; y++)
			{
				for (int x = 0; x < m_Width; x++)
				{
					int src = ((m_Height - 1 - y) * m_Width + x) * 4;
					pixels[y * m_Width + x] = new Color32(image.Data[src], image.Data[src + 1], image.Data[src + 2], image.Data[src + 3]);
				}
			}
			readable = true;
			return true;
		}
	}

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message) { }
	}

	public sealed class Mesh : Object
	{
		private Vector3[] m_Vertices = new Vector3[0];
		/// <summary>
		/// uv, triangles and colors are plain fields here, so editing an element changes the mesh
		/// and any copy sharing that array; Unity's getters return copies.
		/// </summary>
		public Vector2[] uv = new Vector2[0];
		public int[] triangles = new int[0];
		public Color[] colors = new Color[0];
		public Bounds bounds;

		/// <summary>Setting the vertices recalculates the bounds.</summary>
		public Vector3[] vertices
		{
			get { return (Vector3[])m_Vertices.Clone(); }
			set { m_Vertices = value ?? new Vector3[0]; RecalculateBounds(); }
		}

		public void RecalculateBounds()
		{
			if (m_Vertices.Length == 0) { bounds = new Bounds(); return; }
			Bounds b = new Bounds(m_Vertices[0], Vector3.zero);
			foreach (Vector3 v in m_Vertices) b.Encapsulate(v);
			bounds = b;
		}

		internal Mesh Copy()
		{
			return new Mesh { name = name, m_Vertices = m_Vertices, uv = uv, triangles = triangles, colors = colors, bounds = bounds };
		}
	}

	public sealed class MeshFilter : Component
	{
		private Mesh m_SharedMesh;
		[NonSerialized] private bool ownMesh;

		public Mesh sharedMesh
		{
			get { return m_SharedMesh; }
			set { m_SharedMesh = value; ownMesh = false; }
		}

		/// <summary>This filter's own copy of the shared mesh, made at the first use.</summary>
		public Mesh mesh
		{
			get
			{
				// With no shared mesh this returns null; Unity then creates and assigns a new
				// mesh.
				if (!ownMesh && m_SharedMesh != null) { m_SharedMesh = m_SharedMesh.Copy(); ownMesh = true; }
				return m_SharedMesh;
			}
			set { m_SharedMesh = value; ownMesh = true; }
		}
	}
}
