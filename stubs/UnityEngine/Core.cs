// Stand-in for UnityEngine's object model: Object, GameObject, Component, Transform, Behaviour, MonoBehaviour,
// yield instructions and the script attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum HideFlags { None = 0, DontSave = 4 }

	public class Object
	{
		internal bool dead;
		string nm = "";
		public virtual string name { get => nm; set => nm = value; }
		public HideFlags hideFlags { get; set; }
		public static implicit operator bool(Object o) => o is not null && !o.dead;
		public static bool operator ==(Object a, Object b) { bool x = !a, y = !b; return x || y ? x && y : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object b ? this == b : o == null && !this;
		public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		/// <summary>
		/// Only the short type name is printed here, as in "Cube (GameObject)", whereas Unity
		/// prints the full name, as in "Cube (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() => $"{name} ({GetType().Name})";
		/// <summary>
		/// In this stub, Destroy takes effect at once for checks: the object and its components
		/// compare equal to null and GetComponent skips them right away. Unity keeps them alive
		/// until the end of the frame. Removal from the lists still waits for Engine's end-of-frame
		/// flush.
		/// </summary>
		public static void Destroy(Object o) => Engine.Destroy(o);
		public static Object Instantiate(Object o) => Engine.Instantiate(o);
		public static Object FindObjectOfType(Type t) =>
			Engine.all.FirstOrDefault(c => t.IsInstanceOfType(c) && Engine.Live(c) && c.go.activeInHierarchy);
		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal bool self = true, asset;
		public Transform transform { get; }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { go = this };
			comps.Add(transform);
			Engine.gos.Add(this);
		}
		public GameObject() : this("New Game Object") { }
		internal bool IsAsset => asset || transform.par != null && transform.par.go.IsAsset;
		public bool activeSelf => self;
		public bool activeInHierarchy => self && (transform.par == null || transform.par.go.activeInHierarchy);
		public void SetActive(bool v)
		{
			if (self == v) return;
			bool was = activeInHierarchy;
			self = v;
			if (was != activeInHierarchy) Engine.Activate(this, !was);
		}
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type t)
		{
			foreach (RequireComponent r in t.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type q in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
					if (q != null && !q.IsAbstract && GetComponent(q) == null) AddComponent(q);
			Component c = Engine.Make(this, t);
			if (c is MonoBehaviour m) Engine.Wake(m);
			return c;
		}
		public Component GetComponent(Type t) => comps.FirstOrDefault(c => !c.dead && t.IsInstanceOfType(c));
		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public T[] GetComponents<T>() => comps.Where(c => !c.dead).OfType<T>().ToArray();
		public Renderer renderer => GetComponent<Renderer>();
		public Camera camera => GetComponent<Camera>();
	}

	public class Component : Object
	{
		internal GameObject go;
		internal int id;
		public override string name { get => go.name; set => go.name = value; }
		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public Renderer renderer => go.renderer;
		public Camera camera => go.camera;
		public Component GetComponent(Type t) => go.GetComponent(t);
		public T GetComponent<T>() => go.GetComponent<T>();
		public T[] GetComponents<T>() => go.GetComponents<T>();
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform par;
		internal readonly List<Transform> kids = new List<Transform>();
		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Transform parent
		{
			get => par;
			set
			{
				if (ReferenceEquals(value, par)) return;
				bool was = go.activeInHierarchy;
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				par?.kids.Remove(this);
				par = value;
				par?.kids.Add(this);
				position = p;
				rotation = r;
				Vector3 ps = par == null ? Vector3.one : par.lossyScale;
				localScale = new Vector3(Div(s.x, ps.x), Div(s.y, ps.y), Div(s.z, ps.z));
				if (was != go.activeInHierarchy) Engine.Activate(go, !was);
			}
		}
		static float Div(float a, float b) => b == 0 ? 0 : a / b;
		public Vector3 position
		{
			get => par == null ? localPosition : par.TransformPoint(localPosition);
			set => localPosition = par == null ? value : par.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => par == null ? localRotation : par.rotation * localRotation;
			set => localRotation = par == null ? value : Quaternion.Inverse(par.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
		public Vector3 lossyScale => par == null ? localScale : Vector3.Scale(par.lossyScale, localScale);
		public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);
		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = localPosition + localRotation * Vector3.Scale(localScale, p);
			return par == null ? v : par.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 w)
		{
			Vector3 v = Quaternion.Inverse(localRotation) * ((par == null ? w : par.InverseTransformPoint(w)) - localPosition);
			return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
		}
		public int childCount => kids.Count;
		public Transform GetChild(int i) => kids[i];
		public IEnumerator GetEnumerator() => kids.ToArray().GetEnumerator();
	}

	public class Behaviour : Component
	{
		internal bool en = true;
		public bool enabled
		{
			get => en;
			set
			{
				if (en == value) return;
				en = value;
				if (this is MonoBehaviour m && m.awoken && Engine.Live(m) && go.activeInHierarchy) Engine.SetOn(m, value);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, on, started;
		public void Invoke(string method, float time) => Engine.invokes.Add(new Engine.Call { mb = this, name = method, at = Time.time + time, seq = Engine.seq++ });
		public void CancelInvoke(string method) => Engine.invokes.RemoveAll(c => ReferenceEquals(c.mb, this) && c.name == method);
		public Coroutine StartCoroutine(string method) => StartCoroutine(method, null);
		public Coroutine StartCoroutine(string method, object arg)
		{
			// On an inactive object this returns null and logs nothing, whereas Unity also logs an
			// error.
			if (dead || !go.activeInHierarchy) return null;
			var e = Engine.Send(this, method, arg == null ? new object[0] : new[] { arg }) as IEnumerator;
			return e == null ? null : StartCoroutine(e, method);
		}
		public Coroutine StartCoroutine(IEnumerator e) => StartCoroutine(e, null);
		Coroutine StartCoroutine(IEnumerator e, string name)
		{
			if (dead || !go.activeInHierarchy) return null;
			var c = new Coroutine { mb = this, name = name };
			c.stack.Push(e);
			Engine.coroutines.Add(c);
			c.Advance();
			return c;
		}
		public void StopCoroutine(string method) { foreach (var c in Engine.coroutines) if (ReferenceEquals(c.mb, this) && c.name == method) c.done = true; }
		public static void print(object message) => Debug.Log(message);
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float s;
		public WaitForSeconds(float seconds) { s = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour mb;
		internal string name;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		internal float wake;
		internal Coroutine wait;
		internal int frame;
		// Runs to the next yield; a yielded IEnumerator runs inside this one.
		internal void Advance()
		{
			frame = Time.frameCount;
			wait = null;
			try { Run(); } catch (Exception x) { Debug.LogException(x); done = true; }
		}
		void Run()
		{
			while (!done && stack.Count > 0)
			{
				IEnumerator e = stack.Peek();
				if (!e.MoveNext()) { stack.Pop(); continue; }
				object y = e.Current;
				if (y is IEnumerator n) { stack.Push(n); continue; }
				if (y is WaitForSeconds w) wake = Time.time + w.s;
				else if (y is Coroutine c) wait = c;
				return;
			}
			done = true;
		}
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1, m_Type2;
		public RequireComponent(Type t) { m_Type0 = t; }
		public RequireComponent(Type t, Type t2) : this(t) { m_Type1 = t2; }
		public RequireComponent(Type t, Type t2, Type t3) : this(t, t2) { m_Type2 = t3; }
	}
}
