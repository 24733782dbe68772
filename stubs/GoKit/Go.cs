// Stand-in for GoKit's Go: keeps the running tweens and advances them each frame on a runner object named "GoKit".
using System.Collections.Generic;
using UnityEngine;

public enum GoEaseType { Linear, QuadIn, QuadOut, QuintIn, QuintOut, BackIn, BackOut, BounceOut, ElasticOut, ElasticInOut }

public enum GoLoopType { RestartFromBeginning, PingPong }

public static class Go
{
	public static GoEaseType defaultEaseType = GoEaseType.Linear;
	static List<AbstractGoTween> tweens = new List<AbstractGoTween>();
	static GoKitRunner runner;

	public static void addTween(AbstractGoTween tween)
	{
		if (runner == null)
		{
			tweens.Clear();
			runner = new GameObject("GoKit").AddComponent<GoKitRunner>();
		}
		if (!tweens.Contains(tween)) tweens.Add(tween);
	}

	public static void removeTween(AbstractGoTween tween) { tweens.Remove(tween); }

	internal static void Step(float dt)
	{
		List<AbstractGoTween> done = new List<AbstractGoTween>();
		foreach (AbstractGoTween t in tweens.ToArray())
		{
			if (!t.Advance(dt * t.timeScale)) continue;
			tweens.Remove(t);
			done.Insert(0, t);
		}
		// Newest first, so of two tweens ending on one frame the older one's callback runs last.
		foreach (AbstractGoTween t in done)
			if (t.onComplete != null) t.onComplete(t);
	}
}

class GoKitRunner : MonoBehaviour
{
	void Update() { Go.Step(Time.deltaTime); }
}
