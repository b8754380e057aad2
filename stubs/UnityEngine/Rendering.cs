// Stand-in for the engine's rendering and sound components. They only hold values; nothing is
// drawn or heard.
using UnityEngine.Hosting;

namespace UnityEngine
{
	public class Material : Object
	{
		public Color color = Color.white;
		public Vector2 mainTextureOffset;
		public Vector2 mainTextureScale = new Vector2(1, 1);

		public Material() { }
		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			mainTextureOffset = source.mainTextureOffset;
			mainTextureScale = source.mainTextureScale;
		}

		/// <summary>
		/// Property names other than _MainTex are ignored here, while Unity sets the offset of any
		/// texture property.
		/// </summary>
		public void SetTextureOffset(string propertyName, Vector2 offset) { if (propertyName == "_MainTex") mainTextureOffset = offset; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		Material instance;

		/// <summary>As in the engine, the first read gives this renderer its own copy of the shared material.</summary>
		public Material material
		{
			get
			{
				if (instance == null) instance = sharedMaterial == null ? new Material() : new Material(sharedMaterial);
				return instance;
			}
			set { instance = value; sharedMaterial = value; }
		}
	}

	public sealed class ParticleRenderer : Renderer { }

	public sealed class ParticleEmitter : Component
	{
		public bool emit;
	}

	public sealed class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public float[] layerCullDistances = new float[32];

		/// <summary>The first enabled camera on an active object tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.Objects())
					if (go.activeInHierarchy && go.tag == "MainCamera")
					{
						Camera c = go.GetComponent<Camera>();
						if (c != null && c.enabled) return c;
					}
				return null;
			}
		}

		public static Camera mainCamera { get { return main; } }
	}

	public sealed class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1;
		public float shadowStrength = 1;
		public LightShadows shadows = LightShadows.Hard;
	}

	public sealed class LensFlare : Behaviour { }

	public sealed class AudioClip : Object { }

	public sealed class AudioListener : Behaviour { }

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		public bool loop;
		public float pitch = 1;
		public float volume = 1;
		public float minDistance = 1;
		public float maxDistance = 500;
		public bool isPlaying { get; private set; }

		/// <summary>
		/// Play only sets isPlaying, which then stays true; in Unity it drops back once a clip that
		/// does not loop has ended.
		/// </summary>
		public void Play() { isPlaying = true; }
	}
}
