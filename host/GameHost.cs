// The host: Unity's part for the game. Loads the start scene and GameScene (built by Scene.cs), runs frames at 60 per
// second of game time, feeds the mouse, presses UI buttons and reports what is on screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

public class HostSettings
{
	public int Seed = 1, Width = 1280, Height = 720, Cores = 2;
	public string Prefs = "playerprefs.txt";
	public SystemLanguage Language = SystemLanguage.English;
}

public partial class GameHost
{
	static readonly Assembly Game = typeof(Manager).Assembly;
	// The classes of the game's own script files (src/), as listed by Host.csproj.
	public static readonly HashSet<string> Scripts = new HashSet<string>(typeof(GameHost).Assembly
		.GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == "GameScripts").Value.Split(' '));
	static readonly CultureInfo IC = CultureInfo.InvariantCulture;

	public static Type TypeOf(string name) => Game.GetType(name) ?? Game.GetType("UnityEngine." + name);
	public static bool IsScript(Type t) => t.Namespace == null && Scripts.Contains(t.Name) && t.Assembly == Game;

	static List<(FieldInfo f, object v)> statics;
	static object Fresh(object v) => v is Array a ? Items((Array)a.Clone())
		: v is System.Collections.IList && v.GetType().IsGenericType ? Activator.CreateInstance(v.GetType(), v) : v;
	// The game's own objects in a static table (the missions, whose levels rise) are copied too.
	static Array Items(Array a)
	{
		for (int i = 0; a.Rank == 1 && i < a.Length; i++)
			if (a.GetValue(i) is object x && !(x is Object) && IsScript(x.GetType())) a.SetValue(Copy.Invoke(x, null), i);
		return a;
	}
	static readonly MethodInfo Copy = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

	// As a fresh process: the engine emptied, the game's statics as they were at the process's first start, the
	// settings applied; then the start scene (SetPlatform) loads GameScene and the scene's Start messages run.
	public static GameHost Start(HostSettings s = null)
	{
		s = s ?? new HostSettings();
		Engine.Reset();
		Screen.width = s.Width;
		Screen.height = s.Height;
		SystemInfo.processorCount = s.Cores;
		Application.systemLanguage = s.Language;
		UnityEngine.Random.seed = s.Seed;
		PlayerPrefs.FilePath = s.Prefs;
		if (statics == null)
			statics = Game.GetTypes().Where(t => !t.IsNested && !t.IsGenericTypeDefinition && IsScript(t))
				.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				.Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, Fresh(f.GetValue(null)))).ToList();
		else foreach (var (f, v) in statics) f.SetValue(null, Fresh(v));
		var h = new GameHost();
		Application.LevelLoader = h.Load;
		Resources.Loader = h.Prefab;
		Engine.BeginLoad();
		new GameObject("SetPlatform").AddComponent<SetPlatform>();
		Engine.EndLoad();
		h.Frame();
		h.Frame();
		return h;
	}

	void Load(string level)
	{
		foreach (GameObject g in Engine.Objects) if (g.transform.parent == null) Object.Destroy(g);
		if (level != "GameScene") { Debug.Log("no scene " + level); return; }
		Engine.BeginLoad();
		BuildGameScene();
		Engine.EndLoad();
	}

	public void Frame() => Engine.Step(1 / 60f);

	public void Wait(float seconds)
	{
		for (int i = (int)Math.Round(seconds * 60); i > 0; i--) Frame();
	}

	// A tap on the UI button wired to Class.Method: the message goes to the scene's instance, then one frame runs.
	public void Press(string what)
	{
		int d = what.LastIndexOf('.');
		Type t = d > 0 ? TypeOf(what.Substring(0, d)) : null;
		Component c = t == null ? null : Find(t);
		MethodInfo m = null;
		for (Type b = t; m == null && b != null; b = b.BaseType)
			m = b.GetMethod(what.Substring(d + 1), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic
				| BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
		if (c == null || m == null) { Debug.Log("press: no " + what + " in the scene"); return; }
		try { m.Invoke(c, null); }
		catch (TargetInvocationException x) { Debug.LogException(x.InnerException); }
		Frame();
	}

	// The scene's instance of a component type, active ones first.
	public static Component Find(Type t) => Engine.Objects.Select(g => g.GetComponent(t)).Where(c => c != null)
		.OrderBy(c => !c.gameObject.activeInHierarchy).FirstOrDefault();

	public void Tap(float x, float y)
	{
		Input.SetMouse(true, new Vector3(x, y, 0));
		Frame();
		Input.SetMouse(false, new Vector3(x, y, 0));
		Frame();
	}

	// Mouse pressed at (x1,y1), moved to (x2,y2) over 8 frames, released; offsets from at() when given (a moving target).
	public void Swipe(float x1, float y1, float x2, float y2, Func<Vector2> at = null)
	{
		const int n = 8;
		for (int i = 0; i <= n; i++)
		{
			Vector2 o = at == null ? Vector2.zero : at();
			Input.SetMouse(true, new Vector3(x1 + (x2 - x1) * i / n + o.x, y1 + (y2 - y1) * i / n + o.y, 0));
			Frame();
		}
		Input.SetMouse(false, Input.mousePosition);
		Frame();
	}

	// A swipe across the first live active object of a class, following it while the finger moves.
	public bool SwipeAt(string cls)
	{
		Type t = TypeOf(cls);
		GameObject g = t == null ? null : Engine.Objects.FirstOrDefault(o => o.activeInHierarchy && o.GetComponent(t) != null);
		if (g == null) { Debug.Log("swipe-at: no live " + cls); return false; }
		Vector2 last = ToScreen(g.transform.position);
		Swipe(-60, -30, 60, 30, () => last = g != null && g.activeInHierarchy ? ToScreen(g.transform.position) : last);
		return true;
	}

	// World position to screen pixels (the inverse of the game camera's ScreenToWorldPoint).
	public static Vector2 ToScreen(Vector3 world)
	{
		Vector3 p = Object.FindObjectOfType<tk2dCamera>().GetComponent<Camera>().WorldToScreenPoint(world);
		return new Vector2(p.x, p.y);
	}

	// The game state, the coins, the visible texts, and each live object with a game script (not a part of another
	// one) at its screen position, grouped by class.
	public string Show()
	{
		var sb = new StringBuilder();
		Manager m = Object.FindObjectOfType<Manager>();
		if (m != null)
		{
			int st = m.GameState;
			sb.AppendLine("state " + (st >= (int)DEFS.GAME_STATE.INTRO && st <= (int)DEFS.GAME_STATE.END ? ((DEFS.GAME_STATE)st).ToString() : st.ToString(IC)));
			if (m.m_oPlayerData != null) sb.AppendLine("coins " + m.GetCurrentCoins());
		}
		var objs = new List<(string cls, string where)>();
		foreach (GameObject g in Engine.Objects)
		{
			if (!g.activeInHierarchy) continue;
			var tm = g.GetComponent<tk2dTextMesh>();
			if (tm != null && tm.text != "" && (g.renderer == null || g.renderer.enabled))
				sb.AppendLine("text " + g.name + ": \"" + tm.text.Replace("\n", "\\n") + "\"");
			MonoBehaviour s = Script(g);
			if (s == null || g.transform.parent != null && Script(g.transform.parent.gameObject) != null) continue;
			Vector2 p = ToScreen(g.transform.position);
			objs.Add((s.GetType().Name, string.Format(IC, " ({0:0},{1:0})", p.x, p.y)));
		}
		foreach (var c in objs.GroupBy(o => o.cls))
			sb.AppendLine(c.Key + ":" + string.Concat(c.Select(o => o.where)));
		return sb.ToString();
	}

	static MonoBehaviour Script(GameObject g) => g.GetComponents<MonoBehaviour>().FirstOrDefault(b => IsScript(b.GetType()));

	// One command of the host's language; false after quit.
	public bool Run(string line)
	{
		string[] a = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0 || a[0].StartsWith("#")) return true;
		Func<int, float> f = i => float.Parse(a[i], IC);
		try
		{
			switch (a[0])
			{
				case "wait": Wait(f(1)); break;
				case "press": Press(a[1]); break;
				case "tap": Tap(f(1), f(2)); break;
				case "swipe": Swipe(f(1), f(2), f(3), f(4)); break;
				case "swipe-at": SwipeAt(a[1]); break;
				case "app-pause": Engine.SendToAll("OnApplicationPause", bool.Parse(a[1])); break;   // the app sent to / back from the background
				case "show": Debug.Output.Write(Show()); break;
				case "quit": Engine.SendToAll("OnApplicationQuit"); PlayerPrefs.Save(); return false;   // Unity writes PlayerPrefs on quit
				default: Debug.Log("unknown command: " + line.Trim()); break;
			}
		}
		catch (Exception x) when (x is IndexOutOfRangeException || x is FormatException)
		{
			Debug.Log("bad arguments: " + line.Trim());
		}
		return true;
	}
}
