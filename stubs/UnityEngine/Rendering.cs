// Stand-in for Unity's rendering and audio components (Renderer, MeshRenderer, TrailRenderer, Material,
// Texture, Texture2D, Font, TextMesh, ParticleEmitter, Camera, AudioClip, AudioSource). Nothing is drawn
// or heard: each keeps the state the scripts set and read. Textures and clips are blank placeholders
// named by their Resources path; a camera projects with a perspective along its forward axis.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Hosting;

namespace UnityEngine
{
	public class Texture : Object
	{
		public virtual int width { get { return 64; } }
		public virtual int height { get { return 64; } }
	}

	/// <summary>A blank picture: only its name is known.</summary>
	public class Texture2D : Texture { }

	public class Font : Object { }

	public class Material : Object
	{
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public Vector2 mainTextureScale = new Vector2(1, 1);
		internal Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }

		internal Material Copy()
		{
			return new Material { name = name, mainTexture = mainTexture, mainTextureOffset = mainTextureOffset, mainTextureScale = mainTextureScale, colors = new Dictionary<string, Color>(colors) };
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		/// <summary>The main texture's Resources name, as a layout gives it.</summary>
		internal string texture;
		[System.NonSerialized] Material ownMaterial;

		/// <summary>The renderer's own material, made on first use, as Unity's renderer.material is.</summary>
		public Material material
		{
			get
			{
				if (ownMaterial == null)
					ownMaterial = new Material { name = "Material", mainTexture = texture == null ? null : Resources.Load(texture) as Texture };
				return ownMaterial;
			}
			set { ownMaterial = value; }
		}

		public bool isVisible { get { return enabled && gameObject.active; } }

		internal override void CopiedFrom(Component original)
		{
			Renderer o = (Renderer)original;
			if (o.ownMaterial != null)
				ownMaterial = o.ownMaterial.Copy();
		}
	}

	public class MeshRenderer : Renderer { }

	public class TrailRenderer : Renderer { }

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}

	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0, 0, 1, 1);
		public float nearClipPlane = 0.3f;
		public float fieldOfView = 60f;

		/// <summary>The first enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get { return Runtime.LiveComponents<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera"); }
		}

		public static Camera mainCamera { get { return main; } }

		/// <summary>The view's half height at distance 1, and its pixel width and height.</summary>
		float Frustum(out float w, out float h)
		{
			w = rect.width * Screen.width;
			h = rect.height * Screen.height;
			return Mathf.Sin(fieldOfView * 0.5f * Mathf.Deg2Rad) / Mathf.Cos(fieldOfView * 0.5f * Mathf.Deg2Rad);
		}

		Vector3 ViewDirection(Vector3 screen)
		{
			float w, h, t = Frustum(out w, out h);
			float nx = (screen.x - rect.x * Screen.width) / w * 2f - 1f;
			float ny = (screen.y - rect.y * Screen.height) / h * 2f - 1f;
			return new Vector3(nx * t * (w / h), ny * t, 1f);
		}

		/// <summary>A ray from the camera through a screen point (pixels, y up).</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(transform.position, transform.rotation * ViewDirection(position));
		}

		/// <summary>The point at position.z along the view, under a screen point.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return transform.position + transform.rotation * (ViewDirection(position) * position.z);
		}

		/// <summary>The screen point (pixels, y up) of a world point; z is its depth in front of the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float w, h, t = Frustum(out w, out h);
			float nx = v.x / v.z / (t * (w / h)), ny = v.y / v.z / t;
			return new Vector3(rect.x * Screen.width + (nx + 1f) / 2f * w, rect.y * Screen.height + (ny + 1f) / 2f * h, v.z);
		}
	}

	/// <summary>A blank sound: its length is 0 seconds, so a clip played once ends at once; a looped one plays until stopped.</summary>
	public class AudioClip : Object
	{
		public float length { get { return 0f; } }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		[System.NonSerialized] bool playing;
		[System.NonSerialized] float startTime;

		public bool isPlaying { get { return playing && clip != null && (loop || Time.time - startTime < clip.length); } }

		public void Play()
		{
			playing = true;
			startTime = Time.time;
		}

		public void Stop() { playing = false; }
	}
}
