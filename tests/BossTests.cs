/*
 * Runs the mid boss, boss1 and boss2 rigs through frames and checks each one's path, its section
 * counter sct, its turrets' fire settings, sounds, spawns and what is left after its death. One
 * test follows a single mine alone. Hits and deaths come from writing life or damage on teki_kihon
 * components.
 */
using UnityEngine;
using Xunit;

public class BossTests : SceneTest
{
	static float Y(Component c) => c.transform.position.y;

	[Fact]
	public void MidBossStepsDownBouncesDriftsDropsMinesAndDies()
	{
		Obj("hero", null, -4);
		Sounds("quake", "boss_death");
		GameObject stageObj = Obj("stage");
		stage_sinkou_1 stage = stageObj.AddComponent<stage_sinkou_1>();
		// The stage stays inactive, and only its grd is read, after the boss dies.
		stageObj.SetActiveRecursively(false);
		bgkamera bg = Background();
		chuboss1 c = MidBossRig(null, stageObj, bg);
		teki_kihon head = c.atama.GetComponent<teki_kihon>();
		ashi_anim ashi = Add<ashi_anim>("ashi", c.gameObject);
		ashi.oya = Add<Animation>("atama", c.gameObject).gameObject;
		ashi.oya_nou = c.gameObject;
		AudioSource quake = GameObject.Find("sound/quake").audio;

		// The descent comes in steps: y is 4.89 after one second and 3.89 after 2.1, with one
		// quake sound by then. By sct 10 it is near 2.5 after five quakes.
		Seconds(1);
		Assert.Equal(4.89f, Y(c), 3);
		Seconds(1.1f);
		Assert.Equal(3.89f, Y(c), 3);
		Assert.Single(quake.played);
		Until(() => c.sct == 10);
		Assert.InRange(Y(c), 2.49f, 2.58f);
		Assert.Equal(5, quake.played.Count);
		// Before sct reaches 100, footquake leaves an atama clip time of 0.7 alone; afterwards the
		// same call resets it to 0.
		ashi.oya.animation["atama"].time = 0.7f;
		ashi.footquake();
		Assert.Equal(0.7f, ashi.oya.animation["atama"].time);
		// Between sct 10 and 100 the boss bounces, its lowest y staying above 2.2 and its highest
		// passing 3.5, before it settles at 2.299.
		float low = 9, high = 0;
		Until(() =>
		{
			low = Mathf.Min(low, Y(c));
			high = Mathf.Max(high, Y(c));
			return c.sct == 100;
		});
		Assert.Equal(2.299f, Y(c), 3);
		Assert.True(low > 2.2f && high > 3.5f, $"{low} {high}");
		ashi.footquake();
		Assert.Equal(0, ashi.oya.animation["atama"].time);
		float left = 9, right = -9;
		// Three hundred frames of drift stay within x -1 to 2 while spanning more than one unit.
		for (int i = 0; i < 300; i++)
		{
			PlayerLoop.Run(Dt);
			left = Mathf.Min(left, c.transform.position.x);
			right = Mathf.Max(right, c.transform.position.x);
		}
		Assert.True(left >= -1 && right <= 2 && right - left > 1);
		Assert.Equal(2.299f, Y(c), 3);
		Assert.Equal(1.5f, c.te_hidari.animation["hidarite"].speed);
		Assert.InRange(Count<chuboss_kirai>(), 4, 6);
		head.damage = 0.2f;
		PlayerLoop.Run(Dt);
		Assert.Equal("attacked", c.changeanim.playingAnim);
		Seconds(0.25f);
		Assert.Equal("still", c.changeanim.playingAnim);

		// Negative life gives the dead clip within three frames and one flash; a second later
		// explosion and fragment spawners exist and the boss is back past z 2.5.
		head.life = -1;
		PlayerLoop.Run(Dt, 3);
		Assert.Equal("dead", c.changeanim.playingAnim);
		Assert.Equal(1, Count<flash>());
		Seconds(1);
		Assert.NotEmpty(Object.FindObjectsOfType<exp_spawner>());
		Assert.NotEmpty(Object.FindObjectsOfType<hahen_spawner>());
		Assert.True(c.transform.position.z > 2.5f);
		Until(() => c == null);
		// The dead boss leaves grd at 9999, bg.haba between 19.6 and 20, one boss_death sound and
		// a type 100 explosion spawner.
		Assert.Equal(9999, stage.grd);
		Assert.InRange(bg.haba, 19.6f, 20);
		Assert.Single(GameObject.Find("sound/boss_death").audio.played);
		Assert.Contains(Object.FindObjectsOfType<exp_spawner>(), e => e.type == 100);
	}

	[Fact]
	public void MineDriftsBouncesTwiceAndFallsAway()
	{
		chuboss_kirai mine = Spawn(Mine(), 0, 0).GetComponent<chuboss_kirai>();
		int bounces = 0;
		float t = 0, x = 0, y = 0;
		while (mine != null && t < 10)
		{
			PlayerLoop.Run(Dt);
			t += Dt;
			if (mine == null) break;
			x = mine.transform.position.x;
			y = mine.transform.position.y;
			// Exact equality counts the frames spent on the floor at y -3.4. Two are expected
			// before the mine drops to between -5 and -4.8 and is destroyed.
			if (y == -3.4f) bounces++;
			Assert.Equal(mine.spd * t, x, 3);
		}
		Assert.Equal(2, bounces);
		Assert.True(mine == null);
		Assert.InRange(y, -5, -4.8f);
	}

	[Fact]
	public void Boss1RunsItsSectionsFiresItsTurretsAndDies()
	{
		Obj("hero", null, -4);
		Sounds("deathexplod", "boss_death");
		bgkamera bg = Background();
		GameObject root = Obj("boss");
		boss1 b = BossRig(root, bg);
		var cannon = b.filefire.GetComponent<houdai_boss1a>();
		var flame1 = b.kaenhousha1.GetComponent<houdai_kihon>();
		var flame2 = b.kaenhousha2.GetComponent<houdai_kihon>();
		houdai_mini[] minis = { b.mini1.GetComponent<houdai_mini>(), b.mini2.GetComponent<houdai_mini>(), b.mini3.GetComponent<houdai_mini>(), b.mini4.GetComponent<houdai_mini>() };
		// Packs every fire setting into one string: "True False False 1111" means the cannon is
		// on, both flames are off and all four minis are set to 1.
		string Fire() => $"{cannon.fire} {flame1.fire} {flame2.fire} {minis[0].fire}{minis[1].fire}{minis[2].fire}{minis[3].fire}";

		Seconds(1);
		Assert.Equal(0, b.sct);
		Assert.Equal("False False False 0000", Fire());
		Until(() => b.sct == 99);
		Assert.True(b.transform.position.z <= 1);
		Assert.Single(GameObject.Find("sound/deathexplod").audio.played);
		Seconds(0.6f);
		Assert.Equal(100, b.sct);
		Assert.Equal("True False False 1111", Fire());
		Seconds(5);
		Assert.Equal(101, b.sct);
		Assert.Equal("False True True 0000", Fire());
		// Killing both flames moves section 101 to 102 within two frames. Sections 102 and 103
		// then last about 6.1 and 5 seconds before sct returns to 100.
		flame1.GetComponent<teki_kihon>().life = -1;
		flame2.GetComponent<teki_kihon>().life = -1;
		PlayerLoop.Run(Dt, 2);
		Assert.Equal(102, b.sct);
		Assert.Equal("True False False 2222", Fire());
		Seconds(6.1f);
		Assert.Equal(103, b.sct);
		Assert.Equal("True False False 1100", Fire());
		Seconds(5);
		Assert.Equal(100, b.sct);
		boss1_missile[] missiles = Object.FindObjectsOfType<boss1_missile>();
		Assert.InRange(missiles.Length, 9, 10);
		Assert.All(missiles, m => Assert.InRange(m.transform.position.y, -2, 2));

		// Killing the core sets sct to 10000, turns every turret off and flashes once; the cannon
		// is destroyed along with the boss.
		b.core.GetComponent<teki_kihon>().life = -1;
		PlayerLoop.Run(Dt, 2);
		Assert.Equal(10000, b.sct);
		Assert.Equal(1, Count<flash>());
		Assert.Equal("False False False 0000", Fire());
		Seconds(1);
		Assert.InRange(Object.FindObjectsOfType<exp_spawner>().Length, 10, 14);
		Until(() => b == null);
		Assert.True(cannon == null);
		Assert.InRange(bg.haba, 19.6f, 20);
		Assert.Single(GameObject.Find("sound/boss_death").audio.played);
		Assert.Contains(Object.FindObjectsOfType<exp_spawner>(), e => e.type == 100);
	}

	[Fact]
	public void Boss2SpinsItsTiresRunsItsTimersSteersAndDies()
	{
		Obj("hero", null, -4);
		Sounds("boss_death");
		bgkamera bg = Background();
		GameObject root = Obj("boss2");
		boss2 b = Add<boss2>("hontai", root);
		b.transform.localPosition = new Vector3(0, 0, 1.5f);
		b.oomoto = root;
		b.kaji = Obj("kaji", root);
		b.core = Obj("core", b.gameObject);
		b.core.AddComponent<teki_kihon>().deathtype = 0;
		b.parts_tire = Obj("tire", b.gameObject);
		b.parts_tire2 = Obj("tire2", b.gameObject);
		b.exp = Explosion(0);
		b.bgcam = bg.gameObject;
		b.flash = Prefab("flash");
		b.flash.AddComponent<flash>();
		Seconds(0.25f);
		Assert.Equal(180, b.parts_tire.transform.localRotation.eulerAngles.z, 1);
		Until(() => b.sct == 99);
		b.kaji.transform.position = new Vector3(2, 0, 0);
		// Each pair gives the seconds before sct reaches the next value, allowing 0.01 early to
		// 0.05 late; for example, 0.5 seconds from 99 to 100. Meanwhile the boss follows kaji to x
		// near 2.
		foreach (var (wait, next) in new[] { (0.5f, 100), (5f, 101), (10f, 102), (6f, 103), (5f, 100) })
		{
			float start = Time.time;
			Until(() => b.sct == next);
			Assert.InRange(Time.time - start, wait - 0.01f, wait + 0.05f);
		}
		Assert.InRange(b.transform.position.x, 1.9f, 2.1f);
		b.core.GetComponent<teki_kihon>().life = -1;
		float died = Time.time;
		Seconds(1);
		Assert.Equal(1, Count<flash>());
		Assert.True(b.transform.position.x < 2);
		Until(() => b == null);
		Assert.InRange(Time.time - died, 5, 5.05f);
		Assert.InRange(bg.haba, 19.6f, 20);
		Assert.Single(GameObject.Find("sound/boss_death").audio.played);
	}
}
