// Stand-in for UnityEngine's services and plain components: Time, Input, Screen, Camera, 2D/3D box colliders,
// renderers, materials, meshes, PlayerPrefs, Resources, Application, SystemInfo and Debug.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static float timeScale { get; set; } = 1;
		public static int frameCount { get; internal set; }
	}

	public static class Input
	{
		static bool held, last, down, up;
		public static Vector3 mousePosition { get; private set; }
		public static void SetMouse(bool held, Vector3 screenPos) { Input.held = held; mousePosition = screenPos; }
		internal static void Tick() { down = held && !last; up = !held && last; last = held; }
		/// <summary>
		/// Only button 0 is reported, unlike Unity, which also reports buttons 1 and 2. The held
		/// state is the one taken at the last Tick, so a SetMouse shows up only after the next
		/// Tick.
		/// </summary>
		public static bool GetMouseButton(int button) => button == 0 && last;
		public static bool GetMouseButtonDown(int button) => button == 0 && down;
		public static bool GetMouseButtonUp(int button) => button == 0 && up;
	}

	public static class Screen
	{
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		float Unit => 2 * orthographicSize / Screen.height;
		/// <summary>
		/// This always maps as an orthographic camera over the whole Screen, whereas in Unity a
		/// perspective camera projects instead.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p) => transform.position
			+ transform.rotation * new Vector3((p.x - Screen.width * 0.5f) * Unit, (p.y - Screen.height * 0.5f) * Unit, p.z);
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (w - transform.position);
			return new Vector3(v.x / Unit + Screen.width * 0.5f, v.y / Unit + Screen.height * 0.5f, v.z);
		}
	}

	public class Collider2D : Behaviour { }
	public class BoxCollider2D : Collider2D
	{
		public Vector2 center, size = new Vector2(1, 1);
	}
	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Vector2 point;
		public Transform transform => collider == null ? null : collider.transform;
	}
	public static class Physics2D
	{
		// A point query: every enabled box on a live, active object whose world rectangle holds the point (rotation ignored).
		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction)
		{
			// Unity casts a ray from origin along direction and reports every collider it crosses,
			// not only those that hold origin.
			var hits = new List<RaycastHit2D>();
			foreach (var c in Engine.all)
				if (c is BoxCollider2D b && b.enabled && Engine.Live(b) && b.gameObject.activeInHierarchy)
				{
					Vector3 s = b.transform.lossyScale, p = b.transform.position;
					if (Mathf.Abs(origin.x - p.x - b.center.x * s.x) <= Mathf.Abs(b.size.x * s.x) / 2
						&& Mathf.Abs(origin.y - p.y - b.center.y * s.y) <= Mathf.Abs(b.size.y * s.y) / 2)
						hits.Add(new RaycastHit2D { collider = b, point = origin });
				}
			return hits.ToArray();
		}
	}

	public class Collider : Component { public bool enabled = true; }
	public class BoxCollider : Collider { public Vector3 center, size = Vector3.one; }

	public class Material : Object
	{
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		public Material() { }
		public Material(Material source) { name = source.name; floats = new Dictionary<string, float>(source.floats); }
		public void SetFloat(string property, float value) => floats[property] = value;
		public float GetFloat(string property) => floats.TryGetValue(property, out float f) ? f : 0;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public string sortingLayerName = "Default";
		[SerializeField] Material shared;
		Material own;
		// Like Unity: the first read of material gives this renderer its own copy.
		public Material material { get => own ??= shared == null ? new Material() : new Material(shared); set => shared = own = value; }
		public Material sharedMaterial { get => own ?? shared; set { shared = value; own = null; } }
	}
	public class MeshRenderer : Renderer { }

	public class Texture : Object { }

	public class Mesh : Object
	{
		Vector3[] v, n;
		Vector4[] t;
		Vector2[] u;
		Color32[] c;
		int[] tr;
		static T[] C<T>(T[] a) => a == null ? new T[0] : (T[])a.Clone();
		// Like Unity, the arrays are copied in and out.
		public Vector3[] vertices { get => C(v); set => v = C(value); }
		public Vector3[] normals { get => C(n); set => n = C(value); }
		public Vector4[] tangents { get => C(t); set => t = C(value); }
		public Vector2[] uv { get => C(u); set => u = C(value); }
		public Color32[] colors32 { get => C(c); set => c = C(value); }
		/// <summary>
		/// Unity checks triangle indices against the vertex count and recalculates bounds when
		/// triangles are set; here any indices are kept and bounds stay as last set.
		/// </summary>
		public int[] triangles { get => C(tr); set => tr = C(value); }
		public Bounds bounds { get; set; }
		public void Clear() { v = n = null; t = null; u = null; c = null; tr = null; }
	}
	public class MeshFilter : Component
	{
		[SerializeField] Mesh m;
		/// <summary>
		/// The stored mesh itself is returned, whereas Unity's mesh getter gives a duplicate of the
		/// assigned mesh on its first read.
		/// </summary>
		public Mesh mesh { get => m ??= new Mesh(); set => m = value; }
	}

	public static class PlayerPrefs
	{
		// File lines: key=123 (int), key=1.5f (float), key="text" (string); '\', newline and '=' escaped in keys and texts.
		static Dictionary<string, object> d;
		static string path = "playerprefs.txt";
		static readonly CultureInfo IC = CultureInfo.InvariantCulture;
		public static string FilePath { get => path; set { path = value; Load(); } }
		static Dictionary<string, object> D { get { if (d == null) Load(); return d; } }
		static void Load()
		{
			d = new Dictionary<string, object>();
			if (!File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				int i = line.IndexOf('=');
				if (i < 0) continue;
				string k = Un(line.Substring(0, i)), v = line.Substring(i + 1);
				if (v.StartsWith("\"") && v.Length > 1) d[k] = Un(v.Substring(1, v.Length - 2));
				else if (v.EndsWith("f")) d[k] = float.Parse(v.TrimEnd('f'), IC);
				else if (int.TryParse(v, NumberStyles.Integer, IC, out int n)) d[k] = n;
			}
		}
		static string Esc(string s) => s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\r", "\\r").Replace("=", "\\e");
		static string Un(string s) => Regex.Replace(s, @"\\(.)", m => m.Groups[1].Value switch { "n" => "\n", "r" => "\r", "e" => "=", var x => x });
		public static void Save() => File.WriteAllLines(path, D.Select(p => Esc(p.Key) + "=" + p.Value switch
		{
			int i => i.ToString(IC),
			float f => f.ToString("R", IC) + "f",
			_ => "\"" + Esc((string)p.Value) + "\""
		}));
		public static int GetInt(string key, int defaultValue = 0) => D.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0) => D.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		public static string GetString(string key, string defaultValue = "") => D.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		public static void SetInt(string key, int value) => D[key] = value;
		public static void SetFloat(string key, float value) => D[key] = value;
		public static void SetString(string key, string value) => D[key] = value ?? "";
		public static void DeleteAll() => D.Clear();
	}

	public static class Resources
	{
		public static Func<string, Object> Loader;
		/// <summary>
		/// With no Loader set, every path gives null; Unity loads assets from the project's
		/// Resources folders.
		/// </summary>
		public static Object Load(string path) => Loader?.Invoke(path);
	}

	public enum SystemLanguage { English, French, German, Greek, Italian, Portuguese, Russian, Spanish, Unknown }

	public static class Application
	{
		public static Action<string> LevelLoader;
		public static bool isPlaying => true;
		public static int targetFrameRate { get; set; } = -1;
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
		// The host's loader runs at the end of the current frame.
		public static void LoadLevel(string name) => Engine.level = name;
	}

	public static class SystemInfo
	{
		/// <summary>
		/// This is a fixed default of 2, unlike Unity, which reports the device's processor count.
		/// </summary>
		public static int processorCount { get; set; } = 2;
	}

	public static class Debug
	{
		static TextWriter output;
		public static TextWriter Output { get => output ?? Console.Out; set => output = value; }
		public static void Log(object message) => Output.WriteLine(message?.ToString() ?? "Null");
		// As the engine's console shows it in one line: type, message and the first frame in a game script (src/).
		public static void LogException(Exception exception)
		{
			var at = new System.Diagnostics.StackTrace(exception, true).GetFrames()
				.FirstOrDefault(f => (f.GetFileName() ?? "").Replace('\\', '/').Contains("/src/"));
			Log(exception.GetType().Name + ": " + exception.Message + (at == null ? "" : " (at " + at.GetMethod().DeclaringType.Name
				+ "." + at.GetMethod().Name + "() in src/" + Path.GetFileName(at.GetFileName()) + ":line " + at.GetFileLineNumber() + ")"));
		}
	}
}
