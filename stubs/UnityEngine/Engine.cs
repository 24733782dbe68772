// Stand-in for the engine's player loop, with the host-facing side (Step, BeginLoad/EndLoad, MarkAsset, SendToAll,
// Reset): frames, script messages, Invoke, coroutines, scene loading, Instantiate and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal sealed class Call { public MonoBehaviour mb; public string name; public float at; public int seq; }
		internal static readonly List<GameObject> gos = new List<GameObject>();
		internal static readonly List<Component> all = new List<Component>();
		internal static readonly List<Call> invokes = new List<Call>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<MonoBehaviour> toStart = new List<MonoBehaviour>(), pending = new List<MonoBehaviour>();
		static readonly List<Object> doomed = new List<Object>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		internal static bool loading;
		internal static int seq, ids, changes;
		static MonoBehaviour[] order;
		static (int, int) orderKey;
		internal static string level;

		public static Dictionary<Type, int> ExecutionOrder { get; } = new Dictionary<Type, int>();
		public static IEnumerable<GameObject> Objects => gos.Where(g => !g.dead && !g.IsAsset).ToArray();

		internal static bool Live(Component c) => !c.dead && !c.go.IsAsset;
		static bool Ready(MonoBehaviour m) => Live(m) && m.en && m.go.activeInHierarchy;
		static MonoBehaviour[] Sorted(IEnumerable<MonoBehaviour> l) =>
			l.OrderBy(m => ExecutionOrder.TryGetValue(m.GetType(), out int o) ? o : 0).ThenBy(m => m.id).ToArray();

		/// <summary>
		/// Each frame sends only Start, Update and LateUpdate, with Invoke calls and coroutines run
		/// between Update and LateUpdate. Unlike Unity's loop, there is no FixedUpdate, physics or
		/// rendering step.
		/// </summary>
		public static void Step(float dt)
		{
			Time.frameCount++;
			Time.unscaledDeltaTime = dt;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += dt;
			Input.Tick();
			for (MonoBehaviour[] r; (r = Sorted(toStart.Where(Ready))).Length > 0;)
				foreach (var m in r)
					if (Ready(m) && toStart.Remove(m)) { m.started = true; Send(m, "Start"); }
			if (orderKey != (changes, ExecutionOrder.Count)) { order = Sorted(all.OfType<MonoBehaviour>()); orderKey = (changes, ExecutionOrder.Count); }
			var mbs = order;
			foreach (var m in mbs) if (m.started && Ready(m)) Send(m, "Update");
			foreach (var c in invokes.Where(c => c.at <= Time.time).OrderBy(c => c.at).ThenBy(c => c.seq).ToArray())
				if (invokes.Remove(c) && !c.mb.dead) Send(c.mb, c.name);
			foreach (var c in coroutines.ToArray())
				if (!c.done && !c.mb.dead && c.frame != Time.frameCount && (c.wait == null || c.wait.done) && Time.time >= c.wake) c.Advance();
			coroutines.RemoveAll(c => c.done);
			foreach (var m in mbs) if (m.started && Ready(m)) Send(m, "LateUpdate");
			Flush();
			if (level != null) { string l = level; level = null; Application.LevelLoader?.Invoke(l); }
		}

		public static void BeginLoad() => loading = true;
		public static void EndLoad()
		{
			loading = false;
			var l = Sorted(pending);
			pending.Clear();
			foreach (var m in l) Wake(m);
		}
		public static void MarkAsset(GameObject go) => go.asset = true;
		public static void SendToAll(string method, params object[] args)
		{
			foreach (var m in all.OfType<MonoBehaviour>().ToArray())
				if (Live(m) && m.go.activeInHierarchy) Send(m, method, args);
		}
		public static void Reset()
		{
			foreach (var g in gos.ToArray()) Mark(g);
			foreach (var c in all.ToArray()) Kill(c);
			foreach (var l in new IList[] { gos, all, invokes, coroutines, toStart, pending, doomed }) l.Clear();
			loading = false;
			level = null;
			Time.timeScale = 1;
			Time.time = Time.deltaTime = Time.unscaledDeltaTime = 0;
			Input.SetMouse(false, Vector3.zero);
			Input.Tick();
		}

		// Calls a script method by name on any access level; returns what it returns (null if it has none).
		internal static object Send(MonoBehaviour m, string name, params object[] a)
		{
			var k = (m.GetType(), name, a.Length);
			if (!methods.TryGetValue(k, out MethodInfo mi))
			{
				for (Type t = k.Item1; mi == null && t != typeof(MonoBehaviour); t = t.BaseType)
					mi = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == a.Length);
				methods[k] = mi;
			}
			try { return mi?.Invoke(m, a); }
			catch (TargetInvocationException x) { Debug.LogException(x.InnerException); return null; }
		}
		internal static void SetOn(MonoBehaviour m, bool on) { m.on = on; Send(m, on ? "OnEnable" : "OnDisable"); }
		// Awake (once, not while loading) then OnEnable, if the behaviour's object is live and active.
		internal static void Wake(MonoBehaviour m)
		{
			if (!Live(m) || !m.go.activeInHierarchy) return;
			if (!m.awoken)
			{
				if (loading) return;
				m.awoken = true;
				toStart.Add(m);
				Send(m, "Awake");
			}
			if (m.en && !m.on && Live(m) && m.go.activeInHierarchy) SetOn(m, true);
		}
		internal static void Activate(GameObject g, bool on)
		{
			foreach (var c in g.comps.ToArray())
				if (c is MonoBehaviour m)
				{
					if (on) Wake(m);
					else
					{
						if (m.on) SetOn(m, false);
						foreach (var k in coroutines) if (ReferenceEquals(k.mb, m)) k.done = true;
					}
				}
			foreach (var t in g.transform.kids.ToArray())
				if (t.go.self && (!on || t.go.activeInHierarchy)) Activate(t.go, on);
		}
		internal static Component Make(GameObject g, Type t)
		{
			var c = (Component)Activator.CreateInstance(t, true);
			c.go = g;
			c.id = ++ids;
			changes++;
			g.comps.Add(c);
			all.Add(c);
			if (loading && c is MonoBehaviour m) pending.Add(m);
			return c;
		}

		internal static void Destroy(Object o)
		{
			// Destroying a Transform is ignored here without a word, while Unity also refuses it
			// but logs an error.
			if (!o || o is Transform) return;
			Mark(o);
			doomed.Add(o);
		}
		static void Mark(Object o)
		{
			o.dead = true;
			if (o is GameObject g)
			{
				foreach (var c in g.comps) c.dead = true;
				foreach (var k in g.transform.kids) Mark(k.go);
			}
		}
		static void Flush()
		{
			while (doomed.Count > 0)
			{
				Object o = doomed[0];
				doomed.RemoveAt(0);
				if (o is Component c) { Kill(c); c.go.comps.Remove(c); }
				else if (o is GameObject g) { Remove(g); g.transform.par?.kids.Remove(g.transform); }
			}
			toStart.RemoveAll(m => m.dead);
			invokes.RemoveAll(c => c.mb.dead);
			foreach (var c in coroutines) c.done |= c.mb.dead;
			coroutines.RemoveAll(c => c.done);
		}
		static void Remove(GameObject g)
		{
			foreach (var k in g.transform.kids.ToArray()) Remove(k.go);
			foreach (var c in g.comps.ToArray()) Kill(c);
			gos.Remove(g);
		}
		static void Kill(Component c)
		{
			if (!all.Remove(c) || !(c is MonoBehaviour m)) return;
			changes++;
			if (m.on) SetOn(m, false);
			if (m.awoken) Send(m, "OnDestroy");
		}

		// Clones a GameObject tree: new components, serialized fields copied, references inside the tree remapped.
		internal static Object Instantiate(Object o)
		{
			GameObject src = o as GameObject ?? (o as Component)?.go;
			// An Object that is neither a GameObject nor a Component comes back as the same
			// instance, while Unity's Instantiate returns a copy.
			if (src is null) return o;
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = Clone(src, null, map);
			copy.name = src.name + "(Clone)";
			foreach (var p in map)
				if (p.Key is Component a && !(a is Transform))
				{
					if (a is Behaviour b) ((Behaviour)p.Value).en = b.en;
					Fields(a, p.Value, map);
				}
			if (copy.activeInHierarchy) Activate(copy, true);
			return map[o];
		}
		static GameObject Clone(GameObject s, Transform p, Dictionary<Object, Object> map)
		{
			var g = new GameObject(s.name) { self = s.self };
			Transform a = s.transform, b = g.transform;
			map[s] = g;
			map[a] = b;
			b.par = p;
			p?.kids.Add(b);
			b.localPosition = a.localPosition;
			b.localRotation = a.localRotation;
			b.localScale = a.localScale;
			foreach (var c in s.comps.ToArray()) if (!(c is Transform) && !c.dead) map[c] = Make(g, c.GetType());
			foreach (var k in a.kids.ToArray()) if (!k.dead) Clone(k.go, b, map);
			return g;
		}
		static readonly Type[] stop = { typeof(MonoBehaviour), typeof(Behaviour), typeof(Component), typeof(Object), typeof(object) };
		static void Fields(object a, object b, Dictionary<Object, Object> map)
		{
			for (Type t = a.GetType(); !stop.Contains(t); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute)) || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && Ser(f.FieldType))
						f.SetValue(b, Copy(f.GetValue(a), map));
		}
		/// <summary>
		/// Any struct counts as serializable here, while Unity copies a custom struct only when it
		/// is marked [Serializable].
		/// </summary>
		static bool Ser(Type t) => t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
			|| t.IsArray && t.GetArrayRank() == 1 && Ser(t.GetElementType())
			|| t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && Ser(t.GetGenericArguments()[0])
			|| t.IsClass && t.Assembly == typeof(Object).Assembly && t.IsDefined(typeof(SerializableAttribute), false) && !t.IsSubclassOf(typeof(Delegate));
		static object Copy(object v, Dictionary<Object, Object> map)
		{
			switch (v)
			{
				case null: case string: case ValueType: return v;
				case Object o: return map.TryGetValue(o, out Object n) ? n : o;
				case Array a:
					var r = (Array)a.Clone();
					if (!a.GetType().GetElementType().IsValueType) for (int i = 0; i < r.Length; i++) r.SetValue(Copy(a.GetValue(i), map), i);
					return r;
				case IList l:
					var nl = (IList)Activator.CreateInstance(v.GetType());
					foreach (var e in l) nl.Add(Copy(e, map));
					return nl;
				default:
					var c = Activator.CreateInstance(v.GetType(), true);
					Fields(v, c, map);
					return c;
			}
		}
	}
}
