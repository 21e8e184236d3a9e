// A stand-in for the Unity engine, not the engine: animation clips, sounds, textures, fonts and
// the camera, as named blank placeholders that print what a player would see and hear.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public float length;
	}

	/// <summary>Plays clips by name; no keyframes are played, a clip only lasts its length.</summary>
	public class Animation : Component
	{
		readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		AnimationClip playing;
		float startTime;

		public bool isPlaying { get { return playing != null && Time.time < startTime + playing.length; } }

		public void AddClip(AnimationClip clip, string newName)
		{
			clips[newName] = clip;
		}

		public AnimationClip GetClip(string name)
		{
			return clips[name];
		}

		public void Play(string animation)
		{
			playing = clips[animation];
			startTime = Time.time;
			Engine.Print("anim " + gameObject.name + " " + animation);
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Component
	{
		public void PlayOneShot(AudioClip clip)
		{
			Engine.Print("sound " + clip.name);
		}
	}

	public class Texture2D : Object { }

	public class Font : Object { }

	public class Material
	{
		public Texture2D mainTexture;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class Camera : Component
	{
		/// <summary>The camera of the object tagged MainCamera.</summary>
		public static Camera main { get { return GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>(); } }
	}
}
