// Stand-in for the Unity engine's built-in components and assets: Collider, BoxCollider, Physics (Raycast),
// RaycastHit, LayerMask, Camera, Renderer, LineRenderer, Material, Texture, Texture2D, RenderTexture, TextMesh,
// AudioSource, AudioClip, Animation, AnimationClip, AnimationCurve. Nothing is drawn or heard; their state is kept.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// The component shortcuts of the engine's object model (component.collider, gameObject.renderer, ...).
	public partial class Component
	{
		public Collider collider { get { return gameObject.GetComponent<Collider>(); } }
		public Renderer renderer { get { return gameObject.GetComponent<Renderer>(); } }
		public Camera camera { get { return gameObject.GetComponent<Camera>(); } }
	}

	public partial class GameObject
	{
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
	}

	public struct RaycastHit
	{
		public Collider collider { get; set; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		// Without a shape a collider is a point at its position.
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		// Axis-aligned box around the object's position, sized by the world scale (rotation ignored).
		public override Bounds bounds
		{
			get
			{
				Vector3 z = Vector3.Scale(size, transform.lossyScale);
				return new Bounds(transform.position, new Vector3(Math.Abs(z.x), Math.Abs(z.y), Math.Abs(z.z)));
			}
		}
	}

	public static class Physics
	{
		const int DefaultRaycastLayers = ~4;   // every layer but "Ignore Raycast" (2)

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }

		// The nearest enabled collider on an active object in layerMask whose bounds the ray crosses.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			float best = float.MaxValue;
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				if (c == null || !c.enabled || !c.gameObject.activeInHierarchy || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				float d;
				if (c.bounds.IntersectRay(ray, out d) && d <= maxDistance && d < best)
				{
					best = d;
					hitInfo = new RaycastHit { collider = c };
				}
			}
			return hitInfo.collider != null;
		}
	}

	// Every camera projects orthographically: orthographicSize is half the screen height in world units.
	public class Camera : Behaviour
	{
		public bool isOrthoGraphic = true;
		public float orthographicSize = 5;
		public RenderTexture targetTexture;
		const float nearClipPlane = 0.3f;

		// The enabled camera on an active object tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (Camera c in Object.FindObjectsOfType<Camera>())
					if (c != null && c.enabled && c.gameObject.activeInHierarchy && c.gameObject.tag == "MainCamera") return c;
				return null;
			}
		}

		float UnitsPerPixel { get { return 2 * orthographicSize / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float u = UnitsPerPixel;
			return transform.position + transform.rotation * new Vector3((p.x - Screen.width / 2f) * u, (p.y - Screen.height / 2f) * u, p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			float u = UnitsPerPixel;
			Vector3 l = Quaternion.Inverse(transform.rotation) * (w - transform.position);
			return new Vector3(l.x / u + Screen.width / 2f, l.y / u + Screen.height / 2f, l.z);
		}

		public Ray ScreenPointToRay(Vector3 p)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane)), transform.rotation * Vector3.forward);
		}

		// Nothing is drawn: rendering into a target leaves it blank.
		public void Render() { }
	}

	public class Material : Object
	{
		public int renderQueue = 2000;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material _material;
		public Material material { get { return _material ?? (_material = new Material()); } set { _material = value; } }
		// No mesh is drawn: the bounds are a point at the object's position.
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[2];
		public float startWidth, endWidth;
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public TextureFormat format;
		public Color[] pixels;
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width; this.height = height; this.format = format;
			pixels = new Color[width * height];
		}
		// Copies from the active render target; nothing is ever drawn into one, so the pixels read are blank.
		public void ReadPixels(Rect source, int destX, int destY)
		{
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++)
				{
					int dx = destX + x, dy = destY + y;
					if (dx < width && dy < height) pixels[dy * width + dx] = Color.clear;
				}
		}
		public void Apply() { }
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active;
		public int depth;
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; }
	}

	public class AudioClip : Object
	{
		public float length;   // clips are blank: 0 seconds unless set
	}

	// Keeps the play state: a clip plays for its length (forever when looping); a blank clip ends at once.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool playOnAwake = true;
		public float volume = 1;
		bool playing;
		float startedAt;

		public bool isPlaying
		{
			get { return playing && clip != null && (loop || Time.time - startedAt < clip.length); }
		}
		public void Play() { playing = true; startedAt = Time.time; }
		public void Stop() { playing = false; }
	}

	public class AnimationClip : Object
	{
		public float length;
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public bool isPlaying { get; private set; }
		// Nothing is animated; playing is noted while there is a clip.
		public bool Play() { isPlaying = clip != null; return isPlaying; }
	}

	// A curve asset is only passed from tween to tween here; nothing evaluates it.
	public class AnimationCurve { }
}
