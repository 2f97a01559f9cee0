// Stand-in for the Unity engine (UnityEngine.Renderer, MeshRenderer, Material, Shader, Texture, Texture2D, Mesh, MeshFilter, Light, Gizmos, GUIText, TextMesh, Font), written from this game's calls: values are stored and given back unchanged.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		[SerializeField] bool m_Enabled = true;
		[SerializeField] Material[] m_Materials = new Material[0];
		bool[] m_Owned = new bool[0];
		public bool castShadows = true;
		public bool receiveShadows = true;
		public int sortingOrder;

		public bool enabled { get => m_Enabled; set => m_Enabled = value; }
		public bool isVisible => m_Enabled && gameObject.activeInHierarchy;

		public Material sharedMaterial
		{
			get => m_Materials.Length > 0 ? m_Materials[0] : null;
			set => SetSlot(0, value, false);
		}

		public Material[] sharedMaterials
		{
			get => (Material[])m_Materials.Clone();
			set
			{
				m_Materials = value == null ? new Material[0] : (Material[])value.Clone();
				m_Owned = new bool[m_Materials.Length];
			}
		}

		// Like Unity: the first read gives this renderer its own copy of the shared material; later reads return that copy.
		// A renderer built without any material gets a default one, so reads never fail.
		public Material material
		{
			get
			{
				if (m_Materials.Length == 0)
				{
					SetSlot(0, new Material { name = "Default-Material" }, true);
				}
				return Own(0);
			}
			set => SetSlot(0, value, true);
		}

		public Material[] materials
		{
			get
			{
				Material[] result = new Material[m_Materials.Length];
				for (int i = 0; i < result.Length; i++)
				{
					result[i] = Own(i);
				}
				return result;
			}
			set
			{
				sharedMaterials = value;
				for (int i = 0; i < m_Owned.Length; i++)
				{
					m_Owned[i] = true;
				}
			}
		}

		Material Own(int i)
		{
			if (m_Owned.Length != m_Materials.Length)
			{
				System.Array.Resize(ref m_Owned, m_Materials.Length);
			}
			if (!m_Owned[i] && m_Materials[i] != null)
			{
				m_Materials[i] = new Material(m_Materials[i]) { name = m_Materials[i].name + " (Instance)" };
			}
			m_Owned[i] = true;
			return m_Materials[i];
		}

		void SetSlot(int i, Material m, bool owned)
		{
			if (m_Materials.Length <= i)
			{
				System.Array.Resize(ref m_Materials, i + 1);
			}
			System.Array.Resize(ref m_Owned, m_Materials.Length);
			m_Materials[i] = m;
			m_Owned[i] = owned;
		}

		// world box of the mesh (or of a unit cube) under the transform's position and scale; rotation ignored
		public Bounds bounds
		{
			get
			{
				MeshFilter filter = GetComponent<MeshFilter>();
				Bounds local = filter != null && filter.sharedMesh != null ? filter.sharedMesh.bounds : new Bounds(Vector3.zero, Vector3.one);
				Vector3 s = transform.lossyScale;
				Vector3 e = Vector3.Scale(local.extents, new Vector3(System.Math.Abs(s.x), System.Math.Abs(s.y), System.Math.Abs(s.z)));
				return new Bounds(transform.TransformPoint(local.center), e * 2f);
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class Material : Object
	{
		Dictionary<string, object> m_Props = new Dictionary<string, object>();
		public Shader shader { get; set; }
		public int renderQueue { get; set; }

		public Material(Shader shader)
		{
			this.shader = shader;
			name = "";
		}

		public Material(Material source)
		{
			shader = source.shader;
			renderQueue = source.renderQueue;
			name = source.name;
			m_Props = new Dictionary<string, object>(source.m_Props);
		}

		public Material() : this((Shader)null)
		{
		}

		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
		public Vector2 mainTextureOffset { get => Get("_MainTex_ST_Offset", Vector2.zero); set => m_Props["_MainTex_ST_Offset"] = value; }
		public Vector2 mainTextureScale { get => Get("_MainTex_ST_Scale", Vector2.one); set => m_Props["_MainTex_ST_Scale"] = value; }

		T Get<T>(string key, T fallback) => m_Props.TryGetValue(key, out object v) && v is T t ? t : fallback;
		public bool HasProperty(string propertyName) => m_Props.ContainsKey(propertyName);
		public void SetColor(string propertyName, Color color) => m_Props[propertyName] = color;
		public Color GetColor(string propertyName) => Get(propertyName, Color.white);
		public void SetFloat(string propertyName, float value) => m_Props[propertyName] = value;
		public float GetFloat(string propertyName) => Get(propertyName, 0f);
		public void SetVector(string propertyName, Vector4 vector) => m_Props[propertyName] = vector;
		public Vector4 GetVector(string propertyName) => Get(propertyName, Vector4.zero);
		public void SetTexture(string propertyName, Texture texture) => m_Props[propertyName] = texture;
		public Texture GetTexture(string propertyName) => Get<Texture>(propertyName, null);
	}

	// Shader.Find gives one Shader per name (never null: every name is taken to exist).
	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> s_Found = new Dictionary<string, Shader>();

		public bool isSupported => true;

		public static Shader Find(string name)
		{
			if (!s_Found.TryGetValue(name, out Shader s) || s == null)
			{
				s = new Shader { name = name };
				s_Found[name] = s;
			}
			return s;
		}
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D()
		{
		}

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Mesh : Object
	{
		public Bounds bounds { get; set; } = new Bounds(Vector3.zero, Vector3.one);
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;

		public Mesh mesh { get => sharedMesh; set => sharedMesh = value; }
	}

	public enum LightType
	{
		Spot = 0, Directional = 1, Point = 2, Area = 3,
	}

	public class Light : Behaviour
	{
		public LightType type = LightType.Point;
		public Color color = Color.white;
		public float intensity = 1f;
		public float range = 10f;
		public float spotAngle = 30f;
		public int cullingMask = -1;
	}

	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawRay(Vector3 from, Vector3 direction) { }
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
	}

	public class Font : Object
	{
		public Font()
		{
		}

		public Font(string name)
		{
			this.name = name;
		}
	}

	public class GUIText : Behaviour
	{
		Material m_Material;
		public string text = "";
		public Color color = Color.white;
		public Font font;
		public int fontSize;
		public Vector2 pixelOffset;

		public Material material
		{
			get => m_Material ?? (m_Material = new Material { name = "Font Material" });
			set => m_Material = value;
		}
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public Font font;
		public int fontSize;
		public float characterSize = 1f;
	}
}
