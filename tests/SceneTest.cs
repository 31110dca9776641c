/*
 * Base for the scene tests. xUnit makes a new instance for each test, so the constructor resets
 * PlayerLoop and seeds Random before every test, and Dispose fails the test if PlayerLoop.errors
 * holds any entry. The helpers build GameObjects and wire the game's components as the stage
 * scenes hold them. Objects made by Prefab go through PlayerLoop.Hold and serve as templates that
 * Spawn copies with Instantiate. Time moves only through PlayerLoop.Run, wrapped by Seconds and
 * Until at a fixed step. Parallel runs are off for the assembly because the helpers share the
 * static PlayerLoop, Input and scene state.
 */
using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty scene and ends with no script having thrown.</summary>
public abstract class SceneTest : IDisposable
{
	/// <summary>
	/// One frame at 60 fps. Every helper that advances time uses it, so seconds become s / Dt
	/// frames.
	/// </summary>
	protected const float Dt = 1 / 60f;

	protected SceneTest()
	{
		PlayerLoop.Reset();
		// With a fixed seed, anything drawing from UnityEngine.Random gives the same values on
		// every run.
		UnityEngine.Random.InitState(7);
	}

	/// <summary>
	/// Runs after each test. The message puts each recorded error on its own line, so a failure
	/// shows all of them.
	/// </summary>
	public void Dispose() => Assert.True(PlayerLoop.errors.Count == 0, string.Join("\n", PlayerLoop.errors));

	protected static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		var g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		// Set after parenting, so the position is local to parent when one is given and world
		// otherwise.
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	/// <summary>
	/// Only x and y are passed on, so z stays 0.
	/// </summary>
	protected static T Add<T>(string name, GameObject parent = null, float x = 0, float y = 0) where T : Component =>
		Obj(name, parent, x, y).AddComponent<T>();

	protected static GameObject Prefab(string name)
	{
		var g = new GameObject(name);
		// Templates made here are handed to PlayerLoop.Hold. Tests put them into component fields
		// or copy them with Spawn.
		PlayerLoop.Hold(g);
		return g;
	}

	/// <summary>
	/// Rounds to whole frames: Seconds(0.25f) runs 15 frames, Seconds(0.95f) 57 and Seconds(1) 60.
	/// </summary>
	protected static void Seconds(float s) => PlayerLoop.Run(Dt, (int)Math.Round(s / Dt));

	protected static GameObject Bullet(int type, float speed, string tag = "tama_hero")
	{
		GameObject b = Prefab("dangan");
		b.tag = tag;
		// Only a bullet tagged tama_hero gets a trigger collider. One with another tag keeps a
		// solid collider.
		b.AddComponent<Collider>().isTrigger = tag == "tama_hero";
		dangan d = b.AddComponent<dangan>();
		d.type = type;
		d.sokudo = speed;
		// Each bullet gets its own bakuhuu prefab carrying flash, which the shot tests count after
		// a hit.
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
		// The hibana prefab carries autodeath, so Count<autodeath> counts the sparks a hit made.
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
		Sounds("jiki_death", "deathexplod");
		if (path)
		{
			iTweenPath spawn = Add<iTweenPath>("herospawn");
			spawn.pathName = "herospawn";
			spawn.nodes = new[] { new Vector3(-5, 0, 0), new Vector3(-2, 0, 0) };
		}
		GameObject oya = Obj("herooya");
		// The hero is parented under herooya, and the same object is stored in h.herooya.
		heromove h = Add<heromove>("hero", oya);
		h.gameObject.tag = "hero";
		h.gameObject.AddComponent<AudioSource>();
		h.gameObject.AddComponent<Collider>().isTrigger = true;
		h.herooya = oya;
		h.yokosize = 6;
		h.tatesize = 4;
		// Chain onoff > nakami > kijuu. The two juukou points sit at local (0.5, 0.2) and (0.5,
		// -0.2) under kijuu.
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
		// Two hero bullet prefabs: type 0 at speed 10 and type 10 at speed 6.
		h.dangan1 = Bullet(0, 10);
		h.dangan2 = Bullet(10, 6);
		h.snd_shoot1 = new AudioClip("shoot1");
		return h;
	}

	protected static GameObject Puff()
	{
		GameObject p = Prefab("puff");
		p.AddComponent<effects>().kaji = Obj("kaji", p);
		return p;
	}

	protected static GameObject Explosion(int type)
	{
		GameObject p = Prefab("exp");
		// isPlaying is set true by hand. The explosion test later looks for a spawned spawner
		// whose audio is no longer playing.
		p.AddComponent<AudioSource>().isPlaying = true;
		exp_spawner e = p.AddComponent<exp_spawner>();
		e.type = type;
		e.kaji = Obj("kaji", p);
		// exp_1 and exp_big share one puff prefab, so the tests tell explosion types apart by the
		// puff's scale and spd.
		e.exp_1 = e.exp_big = Puff();
		e.hahen = Prefab("hahen");
		e.exp_spn = Prefab("exp_spn");
		e.exp_spn.AddComponent<AudioSource>().isPlaying = true;
		// exp_spn carries its own exp_spawner with only kaji and exp_1 wired.
		e.exp_spn.AddComponent<exp_spawner>().kaji = Obj("kaji", e.exp_spn);
		e.exp_spn.GetComponent<exp_spawner>().exp_1 = Puff();
		return p;
	}

	/// <summary>A turret with teki_kihon, its bullet and a child for each of its shoot points.</summary>
	protected static T Turret<T>(GameObject bullet, float x = 0, float y = 0, GameObject parent = null) where T : Component
	{
		GameObject t = Obj("turret", parent, x, y);
		// Every turret's teki_kihon gets deathtype 0.
		t.AddComponent<teki_kihon>().deathtype = 0;
		T cmp = t.AddComponent<T>();
		// T must have a public field named bullet1, or GetField returns null and SetValue throws.
		typeof(T).GetField("bullet1").SetValue(cmp, bullet);
		foreach (var f in typeof(T).GetFields())
			if (f.Name.StartsWith("shootpoint")) f.SetValue(cmp, Obj(f.Name, t, 0.5f));
		return cmp;
	}

	protected static bgkamera Background()
	{
		bgkamera bg = Add<bgkamera>("bgcam");
		// GameObject.Find needs an active object named hero already in the scene, otherwise
		// bg.hero is null.
		bg.hero = GameObject.Find("hero");
		bg.mc = Obj("mc");
		return bg;
	}

	/// <summary>
	/// The boss as the stage holds it: root, "kaji", "boss1_hontai" with boss1 and "core", its
	/// turrets, missile, explosion and flash prefabs. Needs the "hero" and a background camera.
	/// </summary>
	protected static boss1 BossRig(GameObject root, bgkamera bg)
	{
		// The body sits at local z 1.5 under root.
		GameObject hontai = Obj("boss1_hontai", root, 0, 0, 1.5f);
		boss1 b = hontai.AddComponent<boss1>();
		b.oomoto = root;
		b.kaji = Obj("kaji", root);
		b.core = Obj("core", hontai);
		b.core.AddComponent<teki_kihon>().deathtype = 0;
		// All seven turrets share one enemy-tagged bullet of type 0 at speed 3.
		GameObject shot = Bullet(0, 3, "tama_enemy");
		b.filefire = Turret<houdai_boss1a>(shot, 0, 0, hontai).gameObject;
		b.kaenhousha1 = Turret<houdai_kihon>(shot, 0, 1, hontai).gameObject;
		b.kaenhousha2 = Turret<houdai_kihon>(shot, 0, -1, hontai).gameObject;
		b.mini1 = Turret<houdai_mini>(shot, 1, 1, hontai).gameObject;
		b.mini2 = Turret<houdai_mini>(shot, 1, -1, hontai).gameObject;
		b.mini3 = Turret<houdai_mini>(shot, -1, 1, hontai).gameObject;
		b.mini4 = Turret<houdai_mini>(shot, -1, -1, hontai).gameObject;
		b.prope = Obj("prope", hontai);
		b.tail = Obj("tail", hontai);
		b.missile = Prefab("missile");
		b.missile.AddComponent<boss1_missile>().hontai = Obj("body", b.missile);
		// FindChild finds the child because the line above named it body.
		b.missile.transform.FindChild("body").gameObject.AddComponent<teki_kihon>().deathtype = 0;
		b.exp = Explosion(0);
		b.bgcam = bg.gameObject;
		b.flash = Prefab("flash");
		b.flash.AddComponent<flash>();
		return b;
	}

	protected static GameObject Mine()
	{
		GameObject m = Prefab("kirai");
		m.AddComponent<chuboss_kirai>().nakami = Obj("nakami", m);
		return m;
	}

	/// <summary>The mid-boss body under its root, with its head at atama_0/SHT_atama as the stages find it.</summary>
	protected static chuboss1 MidBossRig(GameObject root, GameObject stage, bgkamera bg)
	{
		chuboss1 c = Add<chuboss1>("chuboss1_hontai", root);
		c.atama = Obj("SHT_atama", Obj("atama_0", c.gameObject));
		c.atama.AddComponent<teki_kihon>().deathtype = 0;
		c.changeanim = c.atama.AddComponent<PackedSprite>();
		c.te_hidari = Add<Animation>("hidarite", c.gameObject).gameObject;
		c.te_migi = Add<Animation>("migite", c.gameObject).gameObject;
		c.expspawner = Explosion(0);
		c.hahenspawner = Prefab("hahen_spawner");
		c.hahenspawner.AddComponent<hahen_spawner>().hahen = Prefab("hahen");
		c.flash = Prefab("flash");
		c.flash.AddComponent<flash>();
		c.bgcam = bg.gameObject;
		c.stage_sinkou = stage;
		c.kirai = Mine();
		return c;
	}

	/// <summary>Runs frames until the condition holds, at most the given seconds.</summary>
	protected static void Until(System.Func<bool> done, float most = 20)
	{
		// The condition is checked before each frame. The loop stops at the first frame it holds,
		// or after most seconds (20 s, about 1200 frames, by default).
		for (float t = 0; !done() && t < most; t += Dt) PlayerLoop.Run(Dt);
		// Fails the test if the time ran out before the condition held.
		Assert.True(done());
	}

	protected static void Sounds(params string[] names)
	{
		GameObject sound = Obj("sound");
		// Each name becomes a child AudioSource of one sound object, so paths like
		// sound/boss_death find them.
		foreach (string n in names) Add<AudioSource>(n, sound);
	}

	/// <summary>
	/// Tests call this right after running frames to see what was spawned or destroyed.
	/// </summary>
	protected static int Count<T>() where T : Component => UnityEngine.Object.FindObjectsOfType<T>().Length;
}
