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

	public void Dispose() => Assert.True(PlayerLoop.errors.Count == 0, string.Join("\n", PlayerLoop.errors));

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

	protected static GameObject Bullet(int type, float speed, string tag = "tama_hero")
	{
		GameObject b = Prefab("dangan");
		b.tag = tag;
		b.AddComponent<Collider>().isTrigger = tag == "tama_hero";
		dangan d = b.AddComponent<dangan>();
		d.type = type;
		d.sokudo = speed;
		d.bakuhuu = Prefab("bakuhuu");
		d.bakuhuu.AddComponent<flash>();
		return b;
	}

	protected static GameObject Spawn(GameObject prefab, float x = 0, float y = 0, float angle = 0) =>
		(GameObject)UnityEngine.Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.Euler(0, 0, angle));

	/// <summary>An enemy with teki_kihon, its collider and its spark prefab.</summary>
	protected static teki_kihon Enemy(float x, float y = 0)
	{
		teki_kihon e = Add<teki_kihon>("enemy", null, x, y);
		e.gameObject.tag = "enemy";
		e.gameObject.AddComponent<Collider>();
		e.hibanaspawner = Prefab("hibana");
		e.hibanaspawner.AddComponent<autodeath>();
		return e;
	}

	/// <summary>The main camera, the sounds and the player's rig as the stage scene holds them.</summary>
	protected static heromove HeroRig(bool path = true)
	{
		Camera cam = Add<Camera>("Main Camera");
		cam.gameObject.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 0, -10);
		GameObject sound = Obj("sound");
		foreach (string n in new[] { "jiki_death", "deathexplod", "quake", "boss_death" }) Add<AudioSource>(n, sound);
		if (path)
		{
			iTweenPath spawn = Add<iTweenPath>("herospawn");
			spawn.pathName = "herospawn";
			spawn.nodes = new[] { new Vector3(-5, 0, 0), new Vector3(-2, 0, 0) };
		}
		GameObject oya = Obj("herooya");
		heromove h = Add<heromove>("hero", oya);
		h.gameObject.tag = "hero";
		h.gameObject.AddComponent<AudioSource>();
		h.gameObject.AddComponent<Collider>().isTrigger = true;
		h.herooya = oya;
		h.yokosize = 6;
		h.tatesize = 4;
		h.onoff = Obj("onoff", h.gameObject);
		h.nakami = Obj("nakami", h.onoff);
		h.kijuu = Obj("kijuu", h.nakami);
		h.juukou1 = Obj("juukou1", h.kijuu, 0.5f, 0.2f).transform;
		h.juukou2 = Obj("juukou2", h.kijuu, 0.5f, -0.2f).transform;
		h.moucursor = Obj("moucursor");
		h.mokumokuparticle = Add<ParticleSystem>("mokumoku", h.gameObject);
		h.zk1 = Obj("zk1");
		h.zk2 = Obj("zk2");
		h.gameovermoji = Obj("gameovermoji");
		h.gameovermoji.SetActiveRecursively(false);
		h.gauge = Obj("gauge");
		h.gaugecolor = Add<Renderer>("gaugecolor").gameObject;
		h.gauge_akacolor = Color.red;
		h.gauge_kiirocolor = Color.yellow;
		h.gauge_sirocolor = Color.white;
		h.flash = Prefab("flash");
		h.flash.AddComponent<flash>();
		h.dangan1 = Bullet(0, 10);
		h.dangan2 = Bullet(10, 6);
		h.snd_shoot1 = new AudioClip("shoot1");
		return h;
	}

	protected static int Count<T>() where T : Component => UnityEngine.Object.FindObjectsOfType<T>().Length;
}
