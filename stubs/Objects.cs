// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Transform, Behaviour,
// MonoBehaviour): a scene of game objects in a hierarchy, components found by type or type name,
// cloning by Instantiate, and destroyed objects that compare equal to null, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		static bool Gone(Object o) => (object)o == null || o.destroyed;
		public static bool operator ==(Object a, Object b) => Gone(a) ? Gone(b) : !Gone(b) && ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		/// <summary>
		/// Equals compares references only, so a destroyed object's Equals(null) is false here,
		/// unlike Unity, where it agrees with the == operator.
		/// </summary>
		public override bool Equals(object o) => ReferenceEquals(this, o);
		public override int GetHashCode() => base.GetHashCode();

		/// <summary>
		/// Clones the object's whole hierarchy with every component and its public fields; a field
		/// that pointed inside the original points at the clone's own part. The clone wakes at once.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object>();
			// The original is cast to GameObject, so passing a component throws
			// InvalidCastException here, while Unity clones that component's object and returns
			// the clone's component.
			GameObject root = Copy((GameObject)original, null, map);
			root.name += "(Clone)";
			foreach (var pair in map)
			{
				if (!(pair.Key is Component)) continue;
				foreach (FieldInfo f in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
				{
					if (f.IsInitOnly) continue;
					// Values that are not Objects are assigned as they are, so an array or list
					// field ends up shared by original and clone, while Unity gives the clone its
					// own copy of a serialized array or list.
					object v = f.GetValue(pair.Key);
					if (v is Object u && map.TryGetValue(u, out Object inside)) v = inside;
					f.SetValue(pair.Value, v);
				}
			}
			root.transform.position = position;
			root.transform.rotation = rotation;
			PlayerLoop.Wake(root);
			return root;
		}

		static GameObject Copy(GameObject g, Transform parent, Dictionary<Object, Object> map)
		{
			var c = new GameObject(g.name) { tag = g.tag, activeSelf = g.activeSelf };
			c.transform.SetParent(parent);
			map[g] = c;
			map[g.transform] = c.transform;
			foreach (Component part in g.components)
				if (!(part is Transform)) map[part] = c.AddComponent(part.GetType());
			foreach (Transform child in g.transform.children) Copy(child.gameObject, c.transform, map);
			return c;
		}

		/// <summary>Removes the object at the end of the frame, or after the given seconds.</summary>
		public static void Destroy(Object obj, float t = 0) => PlayerLoop.Doom(obj, t);

		/// <summary>Every component of the type on the scene's active objects.</summary>
		public static T[] FindObjectsOfType<T>() where T : Component =>
			PlayerLoop.objects.Where(g => g.live).SelectMany(g => g.components.OfType<T>()).ToArray();

		public static void DontDestroyOnLoad(Object obj) => ((obj as Component)?.gameObject ?? (GameObject)obj).kept = true;
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf { get; internal set; } = true;
		internal bool held, kept;
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; }
		public GameObject gameObject => this;

		public GameObject(string name)
		{
			this.name = name;
			transform = (Transform)AddComponent(typeof(Transform));
			PlayerLoop.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			// A script added here is not awoken until the next PlayerLoop.Run or an Instantiate
			// wakes it, while Unity calls Awake during AddComponent on an active object.
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);
		public Component GetComponent(string type) => components.Find(c => c.GetType().Name == type);
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		internal GameObject root => transform.parent == null ? this : transform.parent.gameObject.root;
		/// <summary>In the scene (not a held prefab), active and not destroyed.</summary>
		internal bool live => !destroyed && activeInHierarchy && !root.held;

		public void SetActiveRecursively(bool state)
		{
			activeSelf = state;
			foreach (Transform child in transform.children) child.gameObject.SetActiveRecursively(state);
		}

		/// <summary>An active object by name, or by a "parent/child" path of names.</summary>
		public static GameObject Find(string path)
		{
			string[] names = path.Split('/');
			return PlayerLoop.objects.Find(g =>
			{
				if (!g.live) return false;
				Transform t = g.transform;
				for (int i = names.Length - 1; i >= 0; i--, t = t.parent)
					if (t == null || t.name != names[i]) return false;
				return true;
			});
		}

		/// <summary>
		/// A tag that is not defined gives null here, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindWithTag(string tag) => PlayerLoop.objects.Find(g => g.live && g.tag == tag);

		public Animation animation => GetComponent<Animation>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Renderer renderer => GetComponent<Renderer>();
		public Collider collider => GetComponent<Collider>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public Component GetComponent(string type) => gameObject.GetComponent(type);
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

		public Animation animation => gameObject.animation;
		public AudioSource audio => gameObject.audio;
		public Renderer renderer => gameObject.renderer;
		public Collider collider => gameObject.collider;
		public Rigidbody rigidbody => gameObject.rigidbody;
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal readonly List<(IEnumerator routine, float at)> routines = new List<(IEnumerator, float)>();
		internal readonly List<(string method, float at, float rate)> repeats = new List<(string, float, float)>();

		/// <summary>Runs the routine to its first yield now, then on from the frame its wait ends.</summary>
		public void StartCoroutine(IEnumerator routine) => PlayerLoop.Step(this, routine);

		public void InvokeRepeating(string methodName, float time, float repeatRate) => repeats.Add((methodName, Time.time + time, repeatRate));
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public enum Space { World, Self }

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		internal readonly List<Transform> children = new List<Transform>();
		Transform up;

		/// <summary>Setting the parent keeps the world position and rotation.</summary>
		public Transform parent
		{
			get => up;
			set
			{
				// Only position and rotation are kept; localScale stays as it was, so the world
				// scale can change, while Unity keeps the world scale too.
				Vector3 p = position;
				Quaternion r = rotation;
				SetParent(value);
				position = p;
				rotation = r;
			}
		}

		internal void SetParent(Transform value)
		{
			up?.children.Remove(this);
			up = value;
			value?.children.Add(this);
		}

		public Vector3 lossyScale => up == null ? localScale : Vector3.Scale(up.lossyScale, localScale);

		public Vector3 position
		{
			get => up == null ? localPosition : up.TransformPoint(localPosition);
			set => localPosition = up == null ? value : up.InverseTransformPoint(value);
		}

		public Quaternion rotation
		{
			get => up == null ? localRotation : up.rotation * localRotation;
			set => localRotation = up == null ? value : Quaternion.Inverse(up.rotation) * value;
		}

		public Vector3 right => rotation * Vector3.right;

		public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
			return new Vector3(s.x == 0 ? 0 : l.x / s.x, s.y == 0 ? 0 : l.y / s.y, s.z == 0 ? 0 : l.z / s.z);
		}
		public Vector3 TransformDirection(Vector3 d) => rotation * d;

		/// <summary>Moves along the object's own axes.</summary>
		public void Translate(Vector3 v) => position += rotation * v;
		public void Translate(Vector3 v, Space space) => position += space == Space.World ? v : rotation * v;

		/// <summary>Turns about the object's own axes.</summary>
		public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
		public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
		public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);

		/// <summary>A descendant by a "child/grandchild" path, active or not.</summary>
		public Transform FindChild(string path)
		{
			Transform t = this;
			foreach (string n in path.Split('/'))
				if ((t = t.children.Find(c => c.name == n)) == null) return null;
			return t;
		}
	}
}
