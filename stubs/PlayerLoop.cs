// Stand-in for Unity's player loop and its static services (Time, Input, Application). The host
// (the example or a test) builds a scene, sets the input and calls PlayerLoop.Run for each frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime, time;
	}

	/// <summary>The device: the host sets what is held, and a press reads as "Down" for one frame.</summary>
	public static class Input
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>();
		public static Vector3 mousePosition;

		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;
		public static bool GetButton(string buttonName) => held.Contains(buttonName);
		public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);
		public static bool GetKey(KeyCode key) => held.Contains(key.ToString());
		public static bool GetKeyDown(KeyCode key) => down.Contains(key.ToString());

		public static void SetAxis(string axisName, float value) => axes[axisName] = value;
		public static void SetButton(string buttonName, bool pressed)
		{
			if (!pressed) held.Remove(buttonName);
			else if (held.Add(buttonName)) down.Add(buttonName);
		}
		public static void SetKey(KeyCode key, bool pressed) => SetButton(key.ToString(), pressed);

		internal static void EndFrame() => down.Clear();
		internal static void Reset()
		{
			axes.Clear();
			held.Clear();
			down.Clear();
			mousePosition = Vector3.zero;
		}
	}

	public static class Application
	{
		public static int targetFrameRate = -1;
		public static string loadedLevelName = "";
		/// <summary>Set once the game has asked to quit; there is no process to end here.</summary>
		public static bool quitRequested;
		internal static string pendingLevel;

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(string name) => pendingLevel = name;
		public static void Quit() => quitRequested = true;
	}

	public static class PlayerLoop
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<(Object obj, float at)> doomed = new List<(Object, float)>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		/// <summary>What the scripts threw; as in Unity, the frame goes on.</summary>
		public static readonly List<Exception> errors = new List<Exception>();

		/// <summary>Empties the scene and every static state.</summary>
		public static void Reset()
		{
			objects.Clear();
			doomed.Clear();
			touching.Clear();
			errors.Clear();
			Time.time = Time.deltaTime = 0;
			Input.Reset();
			Application.pendingLevel = null;
			Application.loadedLevelName = "";
			Application.quitRequested = false;
			Application.targetFrameRate = -1;
			GUI.Reset();
			RenderSettings.fogColor = default;
		}

		/// <summary>Keeps a prefab out of the scene: it never runs and Find does not see it; its clones do.</summary>
		public static void Hold(GameObject prefab) => prefab.held = true;

		/// <summary>
		/// Each frame: Awake, Start before the first Update, Update, coroutines and InvokeRepeating,
		/// OnGUI, the physics messages, then the frame's destroys and a pending level load.
		/// </summary>
		public static void Run(float deltaTime, int frames = 1)
		{
			for (int i = 0; i < frames; i++)
			{
				Time.deltaTime = deltaTime;
				Time.time += deltaTime;
				MonoBehaviour[] all = Object.FindObjectsOfType<MonoBehaviour>();
				foreach (MonoBehaviour b in all) if (!b.awoken && b.gameObject.live) Awake(b);
				foreach (MonoBehaviour b in all)
					if (!b.started && b.enabled && b.gameObject.live)
					{
						b.started = true;
						Call(b, "Start");
					}
				foreach (MonoBehaviour b in all) if (b.enabled && b.gameObject.live) Call(b, "Update");
				foreach (MonoBehaviour b in all) if (b.enabled && b.gameObject.live) Timers(b);
				foreach (MonoBehaviour b in all) if (b.enabled && b.gameObject.live) Call(b, "OnGUI");
				Physics();
				Input.EndFrame();
				Sweep();
			}
		}

		static void Awake(MonoBehaviour b)
		{
			b.awoken = true;
			Call(b, "Awake");
		}

		internal static void Wake(GameObject g)
		{
			if (!g.live) return;
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) if (!b.awoken) Awake(b);
			foreach (Transform child in g.transform.children.ToList()) Wake(child.gameObject);
		}

		static void Call(MonoBehaviour b, string name, object arg = null)
		{
			Type t = b.GetType();
			if (!methods.TryGetValue((t, name), out MethodInfo m))
				methods[(t, name)] = m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return;
			try { m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { errors.Add(e.InnerException); }
		}

		static void Timers(MonoBehaviour b)
		{
			for (int i = 0; i < b.repeats.Count; i++)
				while (b.repeats[i].at <= Time.time)
				{
					var r = b.repeats[i];
					b.repeats[i] = (r.method, r.at + r.rate, r.rate);
					Call(b, r.method);
				}
			foreach (var r in b.routines.ToList())
				if (r.at <= Time.time)
				{
					b.routines.Remove(r);
					Step(b, r.routine);
				}
		}

		internal static void Step(MonoBehaviour b, IEnumerator routine)
		{
			bool more;
			try { more = routine.MoveNext(); }
			catch (Exception e) { errors.Add(e); return; }
			if (more) b.routines.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 1e-4f)));
		}

		/// <summary>
		/// Colliders are spheres: a pair that begins to overlap sends OnTriggerEnter when either is a
		/// trigger, else OnCollisionEnter, to both objects; a trigger pair that stays sends OnTriggerStay.
		/// </summary>
		static void Physics()
		{
			Collider[] cols = Array.FindAll(Object.FindObjectsOfType<Collider>(), c => c.enabled);
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < cols.Length; i++)
				for (int j = i + 1; j < cols.Length; j++)
				{
					Collider a = cols[i], b = cols[j];
					if (Vector3.Distance(a.transform.position, b.transform.position) >= a.radius + b.radius) continue;
					now.Add((a, b));
					bool trigger = a.isTrigger || b.isTrigger;
					if (!touching.Contains((a, b)))
					{
						Send(a, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? (object)b : new Collision(b));
						Send(b, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? (object)a : new Collision(a));
					}
					else if (trigger)
					{
						Send(a, "OnTriggerStay", b);
						Send(b, "OnTriggerStay", a);
					}
				}
			touching = now;
		}

		static void Send(Collider to, string message, object arg)
		{
			foreach (MonoBehaviour b in to.gameObject.components.OfType<MonoBehaviour>().ToList())
				if (b.enabled) Call(b, message, arg);
		}

		internal static void Doom(Object obj, float t)
		{
			if ((object)obj != null) doomed.Add((obj, Time.time + t));
		}

		static void Sweep()
		{
			foreach (var d in doomed.ToList())
				if (d.at <= Time.time)
				{
					doomed.Remove(d);
					Remove(d.obj);
				}
			if (Application.pendingLevel == null) return;
			Application.loadedLevelName = Application.pendingLevel;
			Application.pendingLevel = null;
			foreach (GameObject g in objects.ToList()) if (!g.root.kept) Remove(g);
		}

		static void Remove(Object o)
		{
			if (o.destroyed) return;
			o.destroyed = true;
			if (o is Component c)
			{
				c.gameObject.components.Remove(c);
				return;
			}
			var g = (GameObject)o;
			foreach (Transform child in g.transform.children.ToList()) Remove(child.gameObject);
			foreach (Component part in g.components) part.destroyed = true;
			g.transform.SetParent(null);
			objects.Remove(g);
		}
	}
}
