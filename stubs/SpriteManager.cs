// Stand-in for SpriteManager 2's sprites (SpriteBase, PackedSprite): no drawing; a sprite plays named
// clips of a given length, can pause, and calls its delegates when a clip ends or the sprite resizes.
using System;
using UnityEngine;

public class SpriteBase : MonoBehaviour
{
	Action<float, float, SpriteBase> resized;
	public Color color = Color.white;
	public Vector3 offset;

	public void SetColor(Color c) => color = c;
	public void SetOffset(Vector3 o) => offset = o;
	public void SetSpriteResizedDelegate(Action<float, float, SpriteBase> del) => resized = del;

	/// <summary>Gives the sprite a new size: tells the resize delegate.</summary>
	public void SetSize(float w, float h) => resized?.Invoke(w, h, this);
}

[Serializable]
public class SpriteClip
{
	public string name;
	public float length;
	public SpriteClip(string name, float length) { this.name = name; this.length = length; }
}

public class PackedSprite : SpriteBase
{
	public SpriteClip[] animations = new SpriteClip[0];
	Action completed;
	SpriteClip clip;
	float elapsed;
	bool paused;
	/// <summary>The clip last asked for, whether or not the sprite holds it, and how it plays.</summary>
	public string playingAnim { get; private set; }
	public bool reversed { get; private set; }

	/// <summary>Clips have a length, not frames, so each plays from its start.</summary>
	public void PlayAnim(string name, int frame)
	{
		playingAnim = name;
		reversed = paused = false;
		elapsed = 0;
		clip = Array.Find(animations, a => a.name == name);
	}
	public void PlayAnim(string name) => PlayAnim(name, 0);
	public void PlayAnim(int index) => PlayAnim(animations[index].name);
	public void PlayAnimInReverse(string name)
	{
		PlayAnim(name);
		reversed = true;
	}

	public bool IsAnimating() => clip != null && !paused;
	public void PauseAnim() => paused = true;
	public void UnpauseAnim() => paused = false;
	public void SetAnimCompleteDelegate(Action del) => completed = del;

	void Update()
	{
		if (!IsAnimating()) return;
		elapsed += Time.deltaTime;
		if (elapsed < clip.length) return;
		clip = null;
		completed?.Invoke();
	}
}
