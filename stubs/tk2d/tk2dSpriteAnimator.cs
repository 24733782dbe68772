// Stand-in for 2D Toolkit's sprite animator: plays clips in game time, draws nothing, reports the end of a clip.
using System;
using UnityEngine;

[Serializable]
public class tk2dSpriteAnimationClip
{
	public string name;
	public float fps = 15;
	public int frames = 8;
	public bool loop;
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];   // set by the host; unknown names get 8 frames at 15 fps, once
	[NonSerialized] public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
	tk2dSpriteAnimationClip clip;
	float frame, fps = -1;
	bool playing, paused;

	// Frames per second of playback; until set, the playing clip's own fps.
	public float ClipFps { get { return fps >= 0 ? fps : (clip ?? Find(null)).fps; } set { fps = value; } }

	tk2dSpriteAnimationClip Find(string name)
	{
		foreach (tk2dSpriteAnimationClip c in clips) if (name == null || c.name == name) return c;
		return new tk2dSpriteAnimationClip { name = name ?? "" };
	}

	public void Play() { PlayFromFrame(clip ?? Find(null), 0); }
	public void Play(string name) { if (!playing || clip.name != name) PlayFromFrame(name, 0); }
	public void PlayFromFrame(string name, int frame) { PlayFromFrame(Find(name), frame); }
	void PlayFromFrame(tk2dSpriteAnimationClip c, int f) { clip = c; frame = f; playing = true; }
	public void Pause() { paused = true; }
	public void Resume() { paused = false; }

	void Update()
	{
		if (!playing || paused) return;
		int n = Math.Max(1, clip.frames);
		frame += Time.deltaTime * ClipFps;
		if (frame < n) return;
		if (clip.loop) { frame %= n; return; }
		frame = n - 1;
		playing = false;
		if (AnimationCompleted != null) AnimationCompleted(this, clip);
	}
}
