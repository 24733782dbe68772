// Stand-in for GoKit's tweens and tween configs: Transform and colour values eased over time, with loops and a completion callback.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public abstract class AbstractGoTween
{
	public float timeScale = 1;
	internal Action<AbstractGoTween> onComplete;
	internal abstract bool Advance(float dt);   // true once finished
}

public class GoTweenConfig
{
	internal class Prop { public int kind; public string name; public float[] value; public bool relative; }
	internal List<Prop> props = new List<Prop>();
	internal GoEaseType ease = Go.defaultEaseType;
	internal int iterations = 1;
	internal GoLoopType loopType;

	GoTweenConfig Add(int kind, float[] v, bool rel, string name = null)
	{
		props.Add(new Prop { kind = kind, value = v, relative = rel, name = name });
		return this;
	}
	static float[] F(Vector3 v) { return new[] { v.x, v.y, v.z, 0 }; }

	public GoTweenConfig localPosition(Vector3 endValue, bool isRelative = false) { return Add(0, F(endValue), isRelative); }
	public GoTweenConfig scale(Vector3 endValue, bool isRelative = false) { return Add(1, F(endValue), isRelative); }
	public GoTweenConfig rotation(Vector3 endValue, bool isRelative = false) { return Add(2, F(endValue), isRelative); }
	public GoTweenConfig localRotation(Vector3 endValue, bool isRelative = false) { return Add(3, F(endValue), isRelative); }
	public GoTweenConfig colorProp(string propertyName, Color endValue, bool isRelative = false)
	{
		return Add(4, new[] { endValue.r, endValue.g, endValue.b, endValue.a }, isRelative, propertyName);
	}
	public GoTweenConfig setIterations(int iterations, GoLoopType loopType) { this.iterations = iterations; this.loopType = loopType; return this; }
}

public class GoTween : AbstractGoTween
{
	object target;
	float duration, elapsed;
	GoTweenConfig config;
	float[][] from, to;

	public GoTween(object target, float duration, GoTweenConfig config, Action<AbstractGoTween> onComplete = null)
	{
		this.target = target; this.duration = duration; this.config = config; this.onComplete = onComplete;
	}

	internal override bool Advance(float dt)
	{
		if (target is UnityEngine.Object o && o == null) { onComplete = null; return true; }
		List<GoTweenConfig.Prop> props = config.props;
		if (from == null)
		{
			from = new float[props.Count][]; to = new float[props.Count][];
			for (int i = 0; i < props.Count; i++)
			{
				float[] a = Get(props[i]), v = props[i].value, b = new float[4];
				for (int k = 0; k < 4; k++) b[k] = props[i].relative ? a[k] + v[k] : v[k];
				if (props[i].kind == 2 || props[i].kind == 3)   // absolute angles turn the short way
					for (int k = 0; k < 3; k++) if (!props[i].relative) a[k] = b[k] + ((a[k] - b[k]) % 360 + 540) % 360 - 180;
				from[i] = a; to[i] = b;
			}
		}
		elapsed += dt;
		int n = config.iterations;
		bool done = duration <= 0 || (n > 0 && elapsed >= duration * n);
		int leg = done ? Math.Max(n, 1) - 1 : (int)(elapsed / duration);
		float t = done ? 1 : elapsed / duration - leg;
		if (config.loopType == GoLoopType.PingPong && leg % 2 == 1) t = 1 - t;
		float e = Ease(config.ease, t);
		for (int i = 0; i < props.Count; i++)
		{
			float[] c = new float[4];
			for (int k = 0; k < 4; k++) c[k] = from[i][k] + (to[i][k] - from[i][k]) * e;
			Set(props[i], c);
		}
		return done;
	}

	Transform T { get { return ((Component)target).transform; } }

	float[] Get(GoTweenConfig.Prop p)
	{
		if (p.kind == 4)
		{
			Color c = (Color)Member(p, out PropertyInfo pi, out FieldInfo fi);
			return new[] { c.r, c.g, c.b, c.a };
		}
		Vector3 v = p.kind == 0 ? T.localPosition : p.kind == 1 ? T.localScale : p.kind == 2 ? T.eulerAngles : T.localRotation.eulerAngles;
		return new[] { v.x, v.y, v.z, 0 };
	}

	void Set(GoTweenConfig.Prop p, float[] a)
	{
		Vector3 v = new Vector3(a[0], a[1], a[2]);
		if (p.kind == 0) T.localPosition = v;
		else if (p.kind == 1) T.localScale = v;
		else if (p.kind == 2) T.eulerAngles = v;
		else if (p.kind == 3) T.localRotation = Quaternion.Euler(v);
		else
		{
			Member(p, out PropertyInfo pi, out FieldInfo fi);
			object c = new Color(a[0], a[1], a[2], a[3]);
			if (pi != null) pi.SetValue(target, c); else fi.SetValue(target, c);
		}
	}

	// The target's colour property (or public field) of that name; returns its value.
	object Member(GoTweenConfig.Prop p, out PropertyInfo pi, out FieldInfo fi)
	{
		pi = target.GetType().GetProperty(p.name);
		fi = pi == null ? target.GetType().GetField(p.name) : null;
		return pi != null ? pi.GetValue(target) : fi.GetValue(target);
	}

	static float Ease(GoEaseType ease, float t)
	{
		const double s = 1.70158, c = 2 * Math.PI / 3, c2 = 2 * Math.PI / 4.5;
		double u = 1 - t;
		switch (ease)
		{
			case GoEaseType.QuadIn: return t * t;
			case GoEaseType.QuadOut: return (float)(1 - u * u);
			case GoEaseType.QuintIn: return (float)Math.Pow(t, 5);
			case GoEaseType.QuintOut: return (float)(1 - Math.Pow(u, 5));
			case GoEaseType.BackIn: return (float)(t * t * ((s + 1) * t - s));
			case GoEaseType.BackOut: return (float)(1 - u * u * ((s + 1) * u - s));
			case GoEaseType.BounceOut:
				double x = t, d = 2.75, m = 7.5625;
				if (x < 1 / d) return (float)(m * x * x);
				if (x < 2 / d) { x -= 1.5 / d; return (float)(m * x * x + 0.75); }
				if (x < 2.5 / d) { x -= 2.25 / d; return (float)(m * x * x + 0.9375); }
				x -= 2.625 / d; return (float)(m * x * x + 0.984375);
			case GoEaseType.ElasticOut:
				return t <= 0 || t >= 1 ? t : (float)(Math.Pow(2, -10 * t) * Math.Sin((10 * t - 0.75) * c) + 1);
			case GoEaseType.ElasticInOut:
				if (t <= 0 || t >= 1) return t;
				double w = Math.Sin((20 * t - 11.125) * c2);
				return (float)(t < 0.5 ? -Math.Pow(2, 20 * t - 10) * w / 2 : Math.Pow(2, -20 * t + 10) * w / 2 + 1);
			default: return t;
		}
	}
}
