// Stand-in for the Unity engine (UnityEngine.Renderer, MeshRenderer, Material, Shader, Texture, Texture2D, Mesh, MeshFilter, Light, Gizmos, GUIText, TextMesh, Font), written from this game's calls: values are stored and given back unchanged.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		[SerializeField] Material[] m_Materials = new Material[0];
		bool[] m_Owned = new bool[0];

		public bool enabled = true;

		public Material sharedMaterial
		{
			get => m_Materials.Length > 0 ? m_Materials[0] : null;
			set => SetSlot(0, value, false);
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

		T Get<T>(string key, T fallback) => m_Props.TryGetValue(key, out object v) && v is T t ? t : fallback;
		public void SetColor(string propertyName, Color color) => m_Props[propertyName] = color;
		public Color GetColor(string propertyName) => Get(propertyName, Color.white);
		public void SetTexture(string propertyName, Texture texture) => m_Props[propertyName] = texture;
		public Texture GetTexture(string propertyName) => Get<Texture>(propertyName, null);
	}

	// Shader.Find gives one Shader per name (never null: every name is taken to exist).
	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> s_Found = new Dictionary<string, Shader>();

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
	}

	public class Texture2D : Texture
	{
	}

	public class Mesh : Object
	{
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;

		/// <summary>
		/// Returns the shared mesh itself in this stub. Unity's MeshFilter.mesh instead gives the
		/// filter its own copy of the shared mesh on first access.
		/// </summary>
		public Mesh mesh => sharedMesh;
	}

	public enum LightType
	{
		Directional = 1, Point = 2,
	}

	public class Light : Behaviour
	{
		public LightType type = LightType.Point;
		public Color color = Color.white;
		public float intensity = 1f;
	}

	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;
		/// <summary>
		/// Draws nothing in this stub, unlike Unity, which draws a wire sphere gizmo in the Scene
		/// view.
		/// </summary>
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}

	public class Font : Object
	{
	}

	public class GUIText : Behaviour
	{
		Material m_Material;
		public string text = "";
		public Font font;

		public Material material => m_Material ?? (m_Material = new Material { name = "Font Material" });
	}

	public class TextMesh : Component
	{
		public string text = "";
	}
}
