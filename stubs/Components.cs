// Stand-in for the game engine's built-in components and assets (UnityEngine): box colliders with
// a ray cast, the camera's perspective ray, text meshes, sound, line rendering and textures. Nothing
// is drawn or played; each keeps the state that the scripts and the host read back.
using System;
using System.Linq;

namespace UnityEngine
{
	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
	}

	public class Collider : Component
	{
	}

	/// <summary>A box of the given size around its transform's position, not turned with it.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public static class Physics
	{
		/// <summary>The nearest box that the ray meets, from its origin on.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = default;
			float nearest = float.MaxValue;
			foreach (var box in Engine.objects.Where(o => o.activeSelf).Select(o => o.GetComponent(typeof(BoxCollider))).OfType<BoxCollider>())
			{
				var low = box.transform.position - box.size * 0.5f;
				var high = box.transform.position + box.size * 0.5f;
				float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
				float[] lo = { low.x, low.y, low.z }, hi = { high.x, high.y, high.z };
				float enter = 0, exit = float.MaxValue;
				for (int i = 0; i < 3; i++)
				{
					float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
					if (d[i] == 0)
					{
						// Parallel to this pair of faces: inside them all the way, or never.
						bool inside = o[i] >= lo[i] && o[i] <= hi[i];
						t1 = inside ? 0 : -1;
						t2 = inside ? float.MaxValue : -1;
					}
					enter = Math.Max(enter, Math.Min(t1, t2));
					exit = Math.Min(exit, Math.Max(t1, t2));
				}
				if (enter <= exit && enter < nearest)
				{
					nearest = enter;
					hitInfo = new RaycastHit { point = ray.origin + ray.direction * enter, collider = box };
				}
			}
			return hitInfo.collider;
		}
	}

	public class Camera : Component
	{
		/// <summary>Vertical field of view in degrees.</summary>
		public float fov = 60;

		public static Camera main => Engine.objects.Where(o => o.tag == "MainCamera").Select(o => o.GetComponent(typeof(Camera))).OfType<Camera>().FirstOrDefault();

		/// <summary>The ray from the camera through a screen point (origin bottom left).</summary>
		public Ray ScreenPointToRay(Vector3 point)
		{
			float t = MathF.Tan(fov * MathF.PI / 360);
			var local = new Vector3((2 * point.x / Screen.width - 1) * t * Screen.width / Screen.height, (2 * point.y / Screen.height - 1) * t, 1);
			return new Ray(transform.position, transform.rotation * local);
		}
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		public bool isPlaying;

		public void Play() => isPlaying = true;
	}

	public class Shader : Object
	{
		public string name;

		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Material : Object
	{
		public Shader shader;

		public Material(Shader shader) => this.shader = shader;
	}

	public class LineRenderer : Component
	{
		public Material material;
		public Color startColor, endColor;
		public float startWidth, endWidth;
		public Vector3[] positions = new Vector3[0];

		public void SetColors(Color start, Color end) => (startColor, endColor) = (start, end);

		public void SetWidth(float start, float end) => (startWidth, endWidth) = (start, end);

		public void SetVertexCount(int count) => Array.Resize(ref positions, count);

		public void SetPosition(int index, Vector3 position) => positions[index] = position;
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}
}
