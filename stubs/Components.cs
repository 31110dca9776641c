// Stand-in for Unity's built-in components and services (Renderer, Material, TextMesh, ParticleSystem,
// AudioSource, Animation, Rigidbody, Collider, BoxCollider, CharacterController, Camera, GUI,
// RenderSettings). There is no renderer, mixer or animator: each records what it would show or play.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { None = 0, Escape = 27, Space = 32, Z = 122 }

	[System.Flags]
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	public class Renderer : Component
	{
		public bool enabled = true;
		Material own;
		/// <summary>This renderer's own material, as Unity gives it.</summary>
		public Material material => own ?? (own = new Material());
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public void SetColor(string propertyName, Color c) => colors[propertyName] = c;
		public Color GetColor(string propertyName) => colors.TryGetValue(propertyName, out Color c) ? c : default;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying;
		/// <summary>Every clip played, in order; Play records the source's own clip.</summary>
		public List<AudioClip> played { get; } = new List<AudioClip>();
		public void Play()
		{
			isPlaying = true;
			played.Add(clip);
		}
		public void Stop() => isPlaying = false;
		public void PlayOneShot(AudioClip c) => played.Add(c);
	}

	public class AnimationState
	{
		public float time, speed = 1;
	}

	/// <summary>Names the clip that plays until it is stopped or another takes its place.</summary>
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;
		public AnimationState this[string name] => states.TryGetValue(name, out AnimationState s) ? s : states[name] = new AnimationState();
		public void Play(string animation)
		{
			playing = animation;
			this[animation].time = 0;
		}
		public void CrossFade(string animation, float fadeLength) => playing = animation;
		public void Stop() => playing = null;
		public bool IsPlaying(string name) => playing == name;
	}

	public class Rigidbody : Component
	{
		public bool useGravity = true;
	}

	/// <summary>A sphere of the radius at its object.</summary>
	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		public float radius = 0.5f;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one, center;
	}

	/// <summary>Moves its transform and stops on the ground, a height the host sets.</summary>
	public class CharacterController : Collider
	{
		public CollisionFlags collisionFlags;
		public float ground = float.NegativeInfinity;
		public CollisionFlags Move(Vector3 motion)
		{
			Vector3 p = transform.position + motion;
			collisionFlags = p.y <= ground ? CollisionFlags.Below : CollisionFlags.None;
			p.y = Mathf.Max(p.y, ground);
			transform.position = p;
			return collisionFlags;
		}
	}

	public class Collision
	{
		public Collider collider { get; }
		public GameObject gameObject => collider.gameObject;
		internal Collision(Collider other) { collider = other; }
	}

	/// <summary>An orthographic view: screen x and y scale about the screen centre, z is the depth.</summary>
	public class Camera : Behaviour
	{
		public float pixelWidth = 1280, pixelHeight = 720, pixelsPerUnit = 100;

		public static Camera mainCamera => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 d = p - transform.position;
			return new Vector3(d.x * pixelsPerUnit + pixelWidth / 2, d.y * pixelsPerUnit + pixelHeight / 2, d.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 s) =>
			transform.position + new Vector3((s.x - pixelWidth / 2) / pixelsPerUnit, (s.y - pixelHeight / 2) / pixelsPerUnit, s.z);
	}

	public class GUISkin : Object { }

	public static class GUI
	{
		static readonly HashSet<string> clicked = new HashSet<string>();
		public static GUISkin skin;

		/// <summary>True once after the host has clicked the button of that label.</summary>
		public static bool Button(Rect position, string text) => clicked.Remove(text);
		public static void Click(string text) => clicked.Add(text);
		internal static void Reset()
		{
			clicked.Clear();
			skin = null;
		}
	}

	public static class RenderSettings
	{
		public static Color fogColor;
	}
}
