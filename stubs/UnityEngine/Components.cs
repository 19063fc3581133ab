// Stand-in for Unity's built-in components and assets (the engine isn't available here): Renderer,
// Material, Shader, Texture2D (sized and read from PNG data), BoxCollider, Rigidbody, Physics
// (raycasts against boxes), Camera (perspective projection), GUITexture, TextMesh, Animation,
// AudioSource, Gizmos and the attributes the scripts carry. Nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity components just far enough for scripts to run without the engine: materials
	/// hold values, PNG data becomes pixels, box colliders answer raycasts through a slab test, and
	/// the camera maps between world and screen with a perspective projection.
	/// </summary>
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	public sealed class HideInInspector : Attribute { }

	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new shader in this stub, unlike Unity, which returns null for a shader
		/// it can't find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Shader shader;
		Dictionary<string, float> floats = new Dictionary<string, float>();
		public Material(Shader shader) { this.shader = shader; }
		internal Material(Material source)
		{
			color = source.color; mainTexture = source.mainTexture; shader = source.shader;
			floats = new Dictionary<string, float>(source.floats);
			name = source.name;
		}
		public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
		public float GetFloat(string propertyName) { float v; return floats.TryGetValue(propertyName, out v) ? v : 0; }
	}

	public class Renderer : Component
	{
		internal Material sharedMaterial = new Material(Shader.Find("Diffuse"));
		[NonSerialized] Material own;
		// As in Unity, material is this renderer's own copy of the shared material, made on first use.
		public Material material
		{
			get { if (own == null) { own = new Material(sharedMaterial); sharedMaterial = own; } return own; }
			set { own = value; sharedMaterial = value; }
		}
		// The renderer's mesh is a unit cube centred on the object.
		public Bounds bounds { get { return Physics.WorldBox(transform, Vector3.zero, Vector3.one); } }
	}
	public class MeshRenderer : Renderer { }

	public class Texture : Object
	{
		public virtual int width { get { return 0; } }
		public virtual int height { get { return 0; } }
	}

	public class Texture2D : Texture
	{
		int w, h;
		Color[] pixels;
		public Texture2D(int width, int height) { w = width; h = height; }
		public override int width { get { return w; } }
		public override int height { get { return h; } }
		public Color[] GetPixels() { return pixels != null ? (Color[])pixels.Clone() : new Color[w * h]; }

		// Takes the size and pixels (bottom row first) of PNG data; other data gives Unity's 8x8 stand-in image.
		void LoadImage(byte[] data)
		{
			if (data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return;
			w = BigEndian(data, 16);
			h = BigEndian(data, 20);
			pixels = DecodePng(data);
		}

		static int BigEndian(byte[] b, int i) { return (b[i] << 24) | (b[i + 1] << 16) | (b[i + 2] << 8) | b[i + 3]; }

		// 8-bit, non-interlaced PNG: gray, RGB, palette, gray+alpha, RGBA.
		Color[] DecodePng(byte[] data)
		{
			int depth = data[24], type = data[25];
			// Other bit depths and interlaced images stop here with the size already read, so
			// GetPixels then gives a blank array of that size; Unity decodes these PNGs.
			if (depth != 8 || data[28] != 0) return null;
			byte[] palette = null;
			var idat = new MemoryStream();
			for (int i = 8; i + 8 <= data.Length;)
			{
				int len = BigEndian(data, i);
				string kind = System.Text.Encoding.ASCII.GetString(data, i + 4, 4);
				if (kind == "PLTE") palette = data.Skip(i + 8).Take(len).ToArray();
				if (kind == "IDAT") idat.Write(data, i + 8, len);
				i += 12 + len;
			}
			idat.Position = 0;
			var raw = new MemoryStream();
			using (var z = new ZLibStream(idat, CompressionMode.Decompress)) z.CopyTo(raw);
			byte[] b = raw.ToArray();
			int bpp = type == 0 || type == 3 ? 1 : type == 4 ? 2 : type == 2 ? 3 : 4;
			int stride = w * bpp;
			byte[] prev = new byte[stride], cur = new byte[stride];
			var result = new Color[w * h];
			for (int y = 0; y < h; y++)
			{
				int f = b[y * (stride + 1)];
				Array.Copy(b, y * (stride + 1) + 1, cur, 0, stride);
				for (int x = 0; x < stride; x++)
				{
					int a = x >= bpp ? cur[x - bpp] : 0, up = prev[x], c = x >= bpp ? prev[x - bpp] : 0;
					int p = a + up - c, pa = Math.Abs(p - a), pb = Math.Abs(p - up), pc = Math.Abs(p - c);
					int add = f == 1 ? a : f == 2 ? up : f == 3 ? (a + up) / 2 : f == 4 ? (pa <= pb && pa <= pc ? a : pb <= pc ? up : c) : 0;
					cur[x] = (byte)(cur[x] + add);
				}
				for (int x = 0; x < w; x++)
				{
					int o = x * bpp;
					Color col;
					if (type == 0) col = new Color(cur[o] / 255f, cur[o] / 255f, cur[o] / 255f, 1);
					else if (type == 4) col = new Color(cur[o] / 255f, cur[o] / 255f, cur[o] / 255f, cur[o + 1] / 255f);
					else if (type == 3) col = new Color(palette[cur[o] * 3] / 255f, palette[cur[o] * 3 + 1] / 255f, palette[cur[o] * 3 + 2] / 255f, 1);
					else col = new Color(cur[o] / 255f, cur[o + 1] / 255f, cur[o + 2] / 255f, type == 6 ? cur[o + 3] / 255f : 1);
					result[(h - 1 - y) * w + x] = col;
				}
				byte[] t = prev; prev = cur; cur = t;
			}
			return result;
		}

		internal static Texture2D FromBytes(byte[] data, string name)
		{
			Texture2D t = new Texture2D(8, 8) { name = name };
			t.LoadImage(data);
			return t;
		}
	}

	public class Font : Object { }

	public class AudioSource : Behaviour
	{
		// There is no audio device: nothing plays.
		public void Play() { }
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	// Every clip lasts one second of game time.
	public class Animation : Behaviour
	{
		public WrapMode wrapMode;
		string clip;
		double start;
		// The clip starts unless it is already playing.
		public void CrossFade(string animation)
		{
			if (IsPlaying(animation)) return;
			clip = animation;
			start = Time.now;
		}
		public bool IsPlaying(string name)
		{
			if (clip != name) return false;
			if (wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong || wrapMode == WrapMode.ClampForever) return true;
			return Time.now - start < 1 - 1e-6;
		}
	}

	// The GUI texture's screen rect (bottom-left origin): its position in viewport units, its scale
	// as a share of the screen, plus the pixel inset.
	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Rect pixelInset;
		public Rect GetScreenRect()
		{
			Vector3 p = transform.position, s = transform.localScale;
			float W = Screen.width, H = Screen.height;
			return new Rect(p.x * W - s.x * W / 2 + pixelInset.x, p.y * H - s.y * H / 2 + pixelInset.y,
				s.x * W + pixelInset.width, s.y * H + pixelInset.height);
		}
		public bool HitTest(Vector3 screenPosition) { return GetScreenRect().Contains(screenPosition); }
	}

	public class Collider : Component
	{
		public bool isTrigger;
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		// The ray against this collider only.
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			float t;
			BoxCollider box = this as BoxCollider;
			// Only box colliders can be hit in this stub; Unity also hits its other collider
			// types, such as sphere and mesh colliders.
			if (box == null || !Physics.HitBox(box, ray.origin, ray.direction, out t) || t > maxDistance) return false;
			hitInfo = new RaycastHit { point = ray.GetPoint(t), distance = t, collider = this };
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public override Bounds bounds { get { return Physics.WorldBox(transform, center, size); } }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
		public GameObject gameObject { get { return collider.go; } }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider { get; internal set; }
	}

	public static class Physics
	{
		// The world-axis box around the transformed box (centre, size in the object's space).
		internal static Bounds WorldBox(Transform t, Vector3 center, Vector3 size)
		{
			Vector3 min = Vector3.one * float.MaxValue, max = Vector3.one * float.MinValue;
			for (int i = 0; i < 8; i++)
			{
				Vector3 c = t.TransformPoint(center + Vector3.Scale(size / 2, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1)));
				min = new Vector3(Math.Min(min.x, c.x), Math.Min(min.y, c.y), Math.Min(min.z, c.z));
				max = new Vector3(Math.Max(max.x, c.x), Math.Max(max.y, c.y), Math.Max(max.z, c.z));
			}
			return new Bounds((min + max) / 2, max - min);
		}

		internal static IEnumerable<BoxCollider> ActiveColliders()
		{
			return Engine.components.OfType<BoxCollider>().Where(c => !c.destroyed && c.go.activeInHierarchy).ToList();
		}

		// The nearest active collider the ray hits.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (BoxCollider c in ActiveColliders())
			{
				RaycastHit h;
				if (c.Raycast(ray, out h, Mathf.Infinity) && (!found || h.distance < hitInfo.distance))
				{
					found = true;
					hitInfo = h;
				}
			}
			return found;
		}

		// Slab test against the collider's oriented box.
		internal static bool HitBox(BoxCollider c, Vector3 o, Vector3 d, out float tHit)
		{
			Transform tr = c.transform;
			Quaternion rot = tr.rotation;
			Vector3 s = Vector3.Scale(tr.lossyScale, c.size);
			Vector3 p = tr.TransformPoint(c.center) - o;
			Vector3[] axes = { rot * Vector3.right, rot * Vector3.up, rot * Vector3.forward };
			float[] half = { Math.Abs(s.x) / 2, Math.Abs(s.y) / 2, Math.Abs(s.z) / 2 };
			// With tMin starting at zero, a ray whose origin lies inside the box hits at distance
			// zero, unlike Unity, whose raycasts don't detect colliders they start inside.
			float tMin = 0, tMax = float.MaxValue;
			tHit = 0;
			for (int i = 0; i < 3; i++)
			{
				float e = Vector3.Dot(axes[i], p), f = Vector3.Dot(axes[i], d);
				if (Math.Abs(f) > 1e-9f)
				{
					float t1 = (e - half[i]) / f, t2 = (e + half[i]) / f;
					if (t1 > t2) { float x = t1; t1 = t2; t2 = x; }
					if (t1 > tMin) tMin = t1;
					if (t2 < tMax) tMax = t2;
					if (tMin > tMax) return false;
				}
				else if (Math.Abs(e) > half[i]) return false;
			}
			tHit = tMin;
			return true;
		}
	}

	// A perspective camera looking along its forward axis; screen points are pixels, bottom-left origin.
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		internal float nearClipPlane = 0.3f;
		public float aspect { get { return Screen.width / (float)Screen.height; } }

		public static Camera main
		{
			get { return Engine.components.OfType<Camera>().FirstOrDefault(c => !c.destroyed && c.enabled && c.go.activeInHierarchy && c.go.tag == "MainCamera"); }
		}

		float TanHalf { get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float sy = l.y / (l.z * TanHalf), sx = l.x / (l.z * TanHalf * aspect);
			return new Vector3((sx + 1) / 2 * Screen.width, (sy + 1) / 2 * Screen.height, l.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float sx = position.x / Screen.width * 2 - 1, sy = position.y / Screen.height * 2 - 1, z = position.z;
			Vector3 l = new Vector3(sx * z * TanHalf * aspect, sy * z * TanHalf, z);
			return transform.position + transform.rotation * l;
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 near = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			return new Ray(near, near - transform.position);
		}
	}

	// Gizmos are drawn in the editor only: nothing here.
	public static class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}
}
