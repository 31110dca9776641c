/*
 * Checks the small enemies, the turrets and the shared aiming helpers by building each one on bare
 * objects, stepping frames and reading positions, rotations and the dangan bullets in the scene.
 * Aim angles are z degrees counted from +x, so a hero straight above is at 90 and one to the right
 * is at 0.
 */
using UnityEngine;
using Xunit;

public class EnemyTests : SceneTest
{
	static dangan[] Shots() => Object.FindObjectsOfType<dangan>();

	[Fact]
	public void FlierGlidesInHomesBetweenOneAndAHalfAndFiveSecondsAndIsRemovedAfterDeath()
	{
		GameObject hero = Obj("hero", null, 0, -3);
		GameObject flier = Prefab("flier");
		teki_kihon body = flier.AddComponent<teki_kihon>();
		body.deathtype = 0;
		zako1_flafla f = flier.AddComponent<zako1_flafla>();
		f.kaji = Obj("kaji", flier);
		var warp = Add<zako1_flafla_warpout>("warp", null, 2);
		warp.teki = flier;
		// The warp spawns the flier at its own x of 2 and at z -10. The first frame brings z to
		// about -8.33, which is -10 plus 10/6.
		warp.tekisupawn();
		zako1_flafla spawned = Object.FindObjectsOfType<zako1_flafla>()[0];
		Assert.Equal(new Vector3(2, 0, -10), spawned.transform.position);
		Assert.Equal(0, spawned.sokudo);
		PlayerLoop.Run(Dt);
		Assert.Equal(-10 + 10 / 6f, spawned.transform.position.z, 3);
		Seconds(0.3f);
		Assert.True(warp == null);
		Assert.Equal(2, spawned.transform.position.x);
		// By 1.8 seconds sokudo is 3 and kaji points along the hero's bearing, with the flier
		// moving down and left toward the hero at (0, -3). After 5.3 seconds the heading no longer
		// follows the hero.
		Seconds(1.5f);
		Assert.Equal(3, spawned.sokudo);
		Assert.Equal(spawned.zkakudo(spawned.transform.position, hero.transform.position), spawned.kaji.transform.rotation.eulerAngles.z, 1);
		Assert.True(spawned.transform.position.x < 2 && spawned.transform.position.y < 0);
		Seconds(3.5f);
		float heading = spawned.kaji.transform.rotation.eulerAngles.z;
		hero.transform.position = new Vector3(0, 10, 0);
		Seconds(0.5f);
		Assert.Equal(heading, spawned.kaji.transform.rotation.eulerAngles.z);
		// The dead flier is still present one second after its life goes negative and is gone by
		// 1.1 seconds.
		spawned.cmp.life = -1;
		Seconds(1);
		Assert.True(spawned != null);
		Seconds(0.1f);
		Assert.True(spawned == null);
	}

	[Fact]
	public void TankDrivesTurnsItsTurretFiresEveryFifthAndLosesTheTurretBelow150()
	{
		Obj("hero", null, 0, 50);
		var tank = Add<zako2_sensha>("tank");
		tank.gameObject.AddComponent<teki_kihon>().life = 200;
		tank.houtou = Obj("houtou", tank.gameObject);
		tank.bullet = Bullet(0, 3, "tama_enemy");
		tank.exp_spawns = Prefab("exp");
		tank.exp_spawns.AddComponent<autodeath>();
		Seconds(0.25f);
		// The turret reaches 45 degrees in a quarter second before any shot. Shots later leave at
		// 85 to 95 degrees toward the hero at y 50.
		Assert.Equal(45, tank.houtou.transform.rotation.eulerAngles.z, 0);
		Assert.Empty(Shots());
		Seconds(0.75f);
		// The tank drives one unit a second, reaching x 1 at one second and 2.5 at 2.5 seconds,
		// and fires 4 or 5 shots per second.
		Assert.Equal(1, tank.transform.position.x, 3);
		int fired = Shots().Length;
		Seconds(1);
		Assert.InRange(Shots().Length - fired, 4, 5);
		Assert.All(Shots(), s => Assert.InRange(s.transform.rotation.eulerAngles.z, 85, 95));
		// Dropping life to 140, below 150, spawns one autodeath explosion and deactivates the
		// turret while the tank keeps driving.
		tank.tekihon.life = 140;
		Seconds(0.5f);
		Assert.Equal(1, Count<autodeath>());
		Assert.False(tank.houtou.activeSelf);
		Assert.Equal(2.5f, tank.transform.position.x, 3);
	}

	[Fact]
	public void HeliSwaysClimbsOrDescendsAndSpinsItsPropeller()
	{
		var up = Add<zako3_heli>("heli");
		up.pro = Obj("pro", up.gameObject);
		var down = Add<zako3_heli>("heli2");
		down.pro = Obj("pro", down.gameObject);
		down.gotype = 1;
		Seconds(0.25f);
		// At 0.25 seconds the sway is sin(0.5) times 10, about 4.79 degrees, and the propeller has
		// turned 180 degrees about y.
		Assert.Equal(Mathf.Sin(0.5f) * 10, up.transform.rotation.eulerAngles.z, 1);
		Assert.True(up.transform.position.y > 0 && down.transform.position.y < 0 && down.transform.position.x > 0);
		Assert.Equal(180, up.pro.transform.rotation.eulerAngles.y, 0);
	}

	[Fact]
	public void WeavingFlyerMovesItsParentAndBobsItsBody()
	{
		GameObject oya = Obj("oya");
		var fly = Add<zako4_fly>("fly", oya);
		fly.oya = oya;
		Seconds(1);
		// One second moves the parent 3 units in x while the body bobs to sin(1) times 0.3, about
		// 0.252.
		Assert.Equal(3, oya.transform.position.x, 3);
		Assert.Equal(Mathf.Sin(1) * 0.3f, fly.transform.localPosition.y, 3);
	}

	[Fact]
	public void SpawnMarkerHidesAndSpawnsItsEnemyOnceInsideTheBox()
	{
		var marker = Add<tekispawn_olg>("marker", null, 7.5f);
		marker.transform.position = new Vector3(7.5f, 0, 0.2f);
		marker.gameObject.AddComponent<Renderer>();
		marker.gameObject.AddComponent<scroller>();
		marker.teki = Prefab("teki");
		marker.teki.AddComponent<kugi_missile>();
		PlayerLoop.Run(Dt);
		// The marker's renderer is off after the first frame. Its enemy appears once, between 0.4
		// and 0.6 seconds, replacing the destroyed marker at z 0, x near 6.45 and 180 degrees.
		Assert.False(marker.renderer.enabled);
		Seconds(0.4f);
		Assert.Equal(0, Count<kugi_missile>());
		Seconds(0.2f);
		kugi_missile teki = Assert.Single(Object.FindObjectsOfType<kugi_missile>());
		Assert.True(marker == null);
		Assert.Equal(0, teki.transform.position.z);
		Assert.InRange(teki.transform.position.x, 6.4f, 6.5f);
		Assert.Equal(180, teki.transform.rotation.eulerAngles.z, 2);
	}

	[Fact]
	public void EngineFallsMissileSpeedsUpAndDiesWithItsBodyBoltPicksAType()
	{
		GameObject engine = Obj("engine");
		engine.AddComponent<Rigidbody>().useGravity = false;
		var parts = engine.AddComponent<teki_kihon>();
		parts.deathtype = 0;
		engine.AddComponent<enginee>();
		var missile = Add<boss1_missile>("missile");
		missile.hontai = engine;
		var bolt = Add<kugi_missile>("bolt");
		Seconds(1);
		// The missile's spd is 6 after one second and 8 after two. Killing the engine's teki_kihon
		// turns its gravity on and removes the missile within two frames.
		Assert.Equal(6, missile.spd, 2);
		Seconds(1);
		Assert.Equal(8, missile.spd);
		Assert.InRange(bolt.bolt_a_type, 0, 2);
		Assert.Equal(2, bolt.grd, 3);
		Assert.False(engine.rigidbody.useGravity);
		parts.life = -1;
		PlayerLoop.Run(Dt, 2);
		Assert.True(engine.rigidbody.useGravity);
		Assert.True(missile == null);
	}

	[Fact]
	public void BurstTurretsWaitAimFireAndRest()
	{
		Obj("hero", null, 5);
		var kihon = Turret<houdai_kihon>(Bullet(0, 1, "tama_enemy"));
		var chu = Turret<houdai_chuboss1>(Bullet(0, 1, "tama_enemy"));
		kihon.transform.rotation = chu.transform.rotation = Quaternion.Euler(0, 0, 90);
		kihon.fire = chu.fire = true;
		// With the hero at x 5 the aim is 0. Both turrets hold 90 degrees for 1.4 seconds, are at
		// 0 by 2.7 seconds with nothing fired, and have shot by 3.6 seconds.
		Seconds(1.4f);
		Assert.Equal(90, kihon.transform.rotation.eulerAngles.z, 2);
		Assert.Equal(90, chu.transform.rotation.eulerAngles.z, 2);
		Seconds(1.3f);
		Assert.Equal(0, kihon.transform.rotation.eulerAngles.z, 2);
		Assert.Equal(0, chu.transform.rotation.eulerAngles.z, 2);
		Assert.Empty(Shots());
		Seconds(0.9f);
		dangan[] shots = Shots();
		// One shot has speed 16 and life 0.3, the speed 5, life 0.9 shots come in an even number,
		// and all of them head along 0 degrees.
		Assert.Contains(shots, s => s.sokudo == 16 && s.jidou_death == 0.3f);
		Assert.Equal(0, System.Array.FindAll(shots, s => s.sokudo == 5 && s.jidou_death == 0.9f).Length % 2);
		Assert.All(shots, s => Assert.Equal(0, Mathf.DeltaAngle(0, s.transform.rotation.eulerAngles.z), 2));
		kihon.fire = chu.fire = false;
		// After fire is cleared, houdai_kihon turns to local 45 in a quarter second while
		// houdai_chuboss1 stays at 90.
		Seconds(0.25f);
		Assert.Equal(45, kihon.transform.localRotation.eulerAngles.z, 0);
		Assert.Equal(90, chu.transform.localRotation.eulerAngles.z, 2);
	}

	[Fact]
	public void AimedTurretsFireSinglesAndTheMiniAFan()
	{
		Obj("hero", null, 0, 5);
		var tikubi = Turret<houdai_tikubi>(Bullet(0, 1, "tama_enemy"));
		tikubi.fire = 1;
		var mini = Turret<houdai_mini>(Bullet(0, 1, "tama_enemy"));
		mini.fire = 2;
		var idle = Turret<houdai_mini>(Bullet(0, 1, "tama_enemy"));
		Seconds(1);
		dangan[] shots = Shots();
		// Twelve shots in one second, all with speed 3 and life 3, span 82.5 to 97.5 degrees
		// around the 90 aim, with the two middle ones exactly on it.
		Assert.Equal(12, shots.Length);
		Assert.All(shots, s => Assert.True(s.sokudo == 3 && s.jidou_death == 3));
		float[] angles = System.Array.ConvertAll(shots, s => s.transform.rotation.eulerAngles.z);
		System.Array.Sort(angles);
		Assert.Equal(82.5f, angles[0], 2);
		Assert.Equal(97.5f, angles[11], 2);
		Assert.Equal(90, angles[5], 2);
		Assert.Equal(90, angles[6], 2);
		Assert.Equal(90, idle.transform.localRotation.eulerAngles.z, 2);
	}

	[Theory]
	[InlineData(6, 0, 0)]
	[InlineData(-6, 0, 0)]
	[InlineData(0, 4, 0)]
	[InlineData(0, -4, 0)]
	[InlineData(4, 2, 1)]
	public void TikubiFiresOnlyInsideItsBox(float x, float y, int fire)
	{
		Obj("hero", null, 0, 5);
		var tikubi = Turret<houdai_tikubi>(Bullet(0, 1, "tama_enemy"), x, y);
		tikubi.fire = 1;
		Seconds(1);
		// Outside the box, fire is reset to 0 and nothing is shot: (4, 2) keeps firing, while an x
		// of 6 or -6 or a y of 4 or -4 stops it.
		Assert.Equal(fire, tikubi.fire);
		Assert.Equal(fire == 1, Shots().Length > 0);
	}

	[Fact]
	public void MainCannonSpraysFromEachMuzzleInTurnThenRestsAndBobs()
	{
		Obj("hero");
		GameObject c = Obj("cannon");
		c.AddComponent<teki_kihon>();
		var cannon = c.AddComponent<houdai_boss1a>();
		cannon.bullet1 = Bullet(0, 1, "tama_enemy");
		GameObject[] muzzles = new GameObject[6];
		for (int i = 0; i < 6; i++)
		{
			muzzles[i] = Obj("shootpoint" + i, c, 0, 0, i);
			typeof(houdai_boss1a).GetField("shootpoint" + i).SetValue(cannon, muzzles[i]);
		}
		cannon.fire = true;
		PlayerLoop.Run(Dt, 7);
		dangan[] shots = Shots();
		Assert.Equal(7, shots.Length);
		// Seven frames give seven shots, one per frame, taken from the muzzles in order. Each
		// muzzle's z is its index, so the seventh shot wraps back to muzzle 0.
		for (int i = 0; i < 7; i++) Assert.Equal(i % 6, shots[i].transform.position.z);
		Assert.All(shots, s => Assert.True(s.sokudo == 5 && s.jidou_death == 0.9f));
		// Local y starts at 1 and rises 3 per second while the cannon fires, stopping at 2.4. The
		// cannon then goes quiet, is at 0.9 about 2.55 seconds later, and fires again within the
		// next half second.
		Assert.Equal(1 + 7 * 3 * Dt, c.transform.localPosition.y, 3);
		Seconds(1);
		Assert.Equal(2.4f, c.transform.localPosition.y);
		Seconds(1.85f);
		Assert.Empty(Shots());
		Seconds(0.7f);
		Assert.Equal(0.9f, c.transform.localPosition.y, 3);
		Assert.Empty(Shots());
		Seconds(0.5f);
		Assert.NotEmpty(Shots());
	}

	[Theory]
	[InlineData(1, 0, 0)]
	[InlineData(0, 1, 90)]
	[InlineData(-1, 0, 180)]
	[InlineData(0, -1, 270)]
	[InlineData(1, -1, 315)]
	public void EveryAimAngleRunsFromRightOver0To360(float dx, float dy, float angle)
	{
		GameObject g = Obj("g");
		Vector3 to = new Vector3(dx, dy, 0);
		// (1, -1) gives 315, not -45, for each of these classes' zkakudo.
		Assert.Equal(angle, g.AddComponent<heromove>().zkakudo(Vector3.zero, to), 3);
		Assert.Equal(angle, g.AddComponent<zako1_flafla>().zkakudo(Vector3.zero, to), 3);
		Assert.Equal(angle, g.AddComponent<zako2_sensha>().zkakudo(Vector3.zero, to), 3);
		Assert.Equal(angle, g.AddComponent<houdai_kihon>().zkakudo(Vector3.zero, to), 3);
		Assert.Equal(angle, g.AddComponent<houdai_chuboss1>().zkakudo(Vector3.zero, to), 3);
		Assert.Equal(angle, g.AddComponent<houdai_tikubi>().zkakudo(Vector3.zero, to), 3);
		Assert.Equal(angle, g.AddComponent<houdai_mini>().zkakudo(Vector3.zero, to), 3);
		Assert.Equal(angle, g.AddComponent<houdai_boss1a>().zkakudo(Vector3.zero, to), 3);
	}

	[Fact]
	public void RotateTowardTurnsAtItsRateAndSnapsWithinOneStep()
	{
		GameObject g = Obj("turret");
		var t = g.AddComponent<houdai_mini>();
		Time.deltaTime = Dt;
		g.transform.rotation = Quaternion.Euler(0, 0, 350);
		// At rate 60, one frame turns 350 to 351, the short way through 0 toward 90, and returns
		// false. 89.5 is within one step, so it snaps to 90 and returns true.
		Assert.False(t.rotatekakudo(g, Vector3.zero, new Vector3(0, 1, 0), 60));
		Assert.Equal(351, g.transform.rotation.eulerAngles.z, 2);
		g.transform.rotation = Quaternion.Euler(0, 0, 89.5f);
		Assert.True(t.rotatekakudo(g, Vector3.zero, new Vector3(0, 1, 0), 60));
		Assert.Equal(90, g.transform.rotation.eulerAngles.z, 3);
	}
}
