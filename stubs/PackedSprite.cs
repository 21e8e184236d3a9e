// A plain stand-in for the third-party sprite component that src/ uses, not that component:
// written from its callers in src/, it keeps a list of animations and which one plays, whether
// the sprite is hidden and its colour, and draws nothing.
using System.Collections.Generic;
using UnityEngine;

public class PackedSprite : MonoBehaviour
{
	/// <summary>An animation: its name, the length of one pass and how many passes it plays.</summary>
	public class Anim
	{
		public string name;
		public float length;
		public int passes = 1;

		public float GetLength() { return length; }
		public float GetDuration() { return length * passes; }
	}

	public List<Anim> animations = new List<Anim>();
	public Color color = new Color(1, 1, 1, 1);
	public bool hidden;
	Anim current;

	/// <summary>Restarts the animation at that index.</summary>
	public void PlayAnim(int index)
	{
		current = animations[index];
		Engine.Print("anim " + gameObject.name + " " + current.name);
	}

	/// <summary>Starts the named animation unless it is already the one playing.</summary>
	public void DoAnim(string name)
	{
		if (current == null || current.name != name) PlayAnim(animations.IndexOf(GetAnim(name)));
	}

	public Anim GetCurAnim() { return current; }
	public Anim GetAnim(string name) { return animations.Find(a => a.name == name); }
	public void Hide(bool tf) { hidden = tf; }
	public void SetColor(Color c) { color = c; }
}
