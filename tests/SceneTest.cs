using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty scene and ends with no script having thrown.</summary>
public abstract class SceneTest : IDisposable
{
	protected const float Dt = 1 / 60f;

	protected SceneTest()
	{
		PlayerLoop.Reset();
		UnityEngine.Random.InitState(7);
	}

	public void Dispose() => Assert.Empty(PlayerLoop.errors);

	protected static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		var g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	protected static T Add<T>(string name, GameObject parent = null, float x = 0, float y = 0) where T : Component =>
		Obj(name, parent, x, y).AddComponent<T>();

	protected static GameObject Prefab(string name)
	{
		var g = new GameObject(name);
		PlayerLoop.Hold(g);
		return g;
	}

	protected static void Seconds(float s) => PlayerLoop.Run(Dt, (int)Math.Round(s / Dt));

	protected static int Count<T>() where T : Component => UnityEngine.Object.FindObjectsOfType<T>().Length;
}
