/*
 * Checks hero bullets (dangan) against enemies (teki_kihon) and what follows: damage, resistance
 * by mukou, kill drops, item pickup, explosions, debris, and effects that remove themselves.
 * Bullets, items, debris and explosions are built as prefabs and copied into the scene with Spawn.
 * Results are read back by counting components, or by the spawned objects turning null once
 * destroyed. BareHero adds a disabled heromove at a given x, and item tests read score and charge
 * from it.
 */
using UnityEngine;
using Xunit;

public class ShotTests : SceneTest
{
	static GameObject Debris()
	{
		GameObject p = Prefab("hahen");
		hahen h = p.AddComponent<hahen>();
		h.changeanim = p.AddComponent<PackedSprite>();
		// The debris test reads the local rotation of the rotate child.
		h.rotateanim = Obj("rotate", p);
		return p;
	}

	static GameObject Item(int score)
	{
		GameObject p = Prefab("item");
		itemget i = p.AddComponent<itemget>();
		i.score = score;
		i.kaji = Obj("kaji", p);
		i.anim = Obj("anim", p);
		return p;
	}

	static heromove BareHero(float x)
	{
		heromove h = Add<heromove>("hero", null, x);
		// Disabled, so its own updates don't run.
		h.enabled = false;
		return h;
	}

	[Fact]
	public void MissileExplodesOnContactBombPulsesAndBothCancelEnemyBullets()
	{
		teki_kihon enemy = Enemy(2);
		Spawn(Bullet(10, 4));
		// A type 10 shot at speed 4 from the origin reaches the enemy at x 2 within 0.5 s. Life
		// reads 70, the shot is gone, and one flash from its bakuhuu remains.
		Seconds(0.5f);
		Assert.Equal(70, enemy.life);
		Assert.Equal(0, Count<dangan>());
		Assert.Equal(1, Count<flash>());

		dangan bomb = Spawn(Bullet(100, 0), -5).GetComponent<dangan>();
		Seconds(0.25f);
		// After 15 frames the bomb faces z 90 and its scale tracks bai, which has reached 0.45. By
		// 2.55 s the bomb is gone.
		Assert.Equal(90, bomb.transform.rotation.eulerAngles.z, 1);
		Assert.InRange(bomb.transform.localScale.x, bomb.bai - 0.011f, bomb.bai + 0.015f);
		Assert.Equal(0.45f, bomb.bai, 3);
		Seconds(2.3f);
		Assert.True(bomb == null);

		GameObject missile = Bullet(10, 0);
		// Solid collider, unlike the trigger that Bullet gives hero bullets.
		missile.GetComponent<Collider>().isTrigger = false;
		dangan enemyShot = Spawn(Bullet(0, 1, "tama_enemy"), -5.5f, 3).GetComponent<dangan>();
		Spawn(missile, -5, 3);
		Seconds(0.1f);
		// The enemy shot half a unit away is marked kesi 1 within 6 frames. It then holds still
		// for 0.3 s and is destroyed by 0.6 s.
		Assert.Equal(1, enemyShot.kesi);
		Vector3 held = enemyShot.transform.position;
		Seconds(0.3f);
		Assert.Equal(held, enemyShot.transform.position);
		Seconds(0.2f);
		Assert.True(enemyShot == null);
	}

	[Theory]
	[InlineData(0, 0, 70, 0, 0, 1)]
	[InlineData(0, 10, 70, 1, 1, 1)]
	[InlineData(2, 0, 100, 0, 0, 0)]
	[InlineData(2, 10, 100, 1, 1, 1)]
	[InlineData(1, 0, 100, 1, 0, 0)]
	[InlineData(1, 10, 100, 1, 0, 0)]
	public void ShotTypesAgainstEachMukou(int mukou, int type, float life, int bulletsLeft, float colided, int sparks)
	{
		teki_kihon enemy = Enemy(0.6f);
		enemy.mukou = mukou;
		// At rest at the origin, within the enemy's 0.6 offset, so the test expects contact in the
		// first frame.
		dangan shot = Spawn(Bullet(type, 0)).GetComponent<dangan>();
		PlayerLoop.Run(Dt);
		Assert.Equal(life, enemy.life);
		Assert.Equal(bulletsLeft, Count<dangan>());
		Assert.Equal(colided, shot.colided);
		Assert.Equal(sparks, Count<autodeath>());
		Assert.Equal(type == 10 && mukou == 0 ? 100 : 0, enemy.damagetype);
	}

	[Fact]
	public void DamageFlashesDrainsUnderBombsAndPlaysDead()
	{
		teki_kihon enemy = Enemy(0.6f);
		enemy.chikasprite = Add<Renderer>("sprite", enemy.gameObject).gameObject;
		enemy.emissivec = 1;
		enemy.changeanim = enemy.gameObject.AddComponent<PackedSprite>();
		enemy.life = 1000;
		enemy.changelife = 950;
		Material m = enemy.chikasprite.renderer.material;
		dangan bomb = Spawn(Bullet(100, 0)).GetComponent<dangan>();
		PlayerLoop.Run(Dt);
		// The first frame leaves life untouched.
		Assert.Equal(1000, enemy.life);
		bool yellow = false, moto = false;
		// Over five frames, the emission turns yellow and the color turns grey at some point each.
		for (int i = 0; i < 5; i++)
		{
			PlayerLoop.Run(Dt);
			yellow |= m.GetColor("_Emission").Equals(Color.yellow);
			moto |= m.GetColor("_Color").Equals(Color.grey);
		}
		Assert.True(yellow && moto);
		// Draining 1000 per second gives 1000 - 5000 * Dt ≈ 916.67, below changelife 950, and the
		// anim now reads dead.
		Assert.Equal(1000 - 5 * 1000 * Dt, enemy.life, 2);
		Assert.Equal(100, enemy.damagetype);
		Assert.Equal("dead", enemy.changeanim.playingAnim);
		// An anim set by hand is not replaced on the next frame.
		enemy.changeanim.PlayAnim("still");
		PlayerLoop.Run(Dt);
		Assert.Equal("still", enemy.changeanim.playingAnim);
		// Once the bomb is removed, 0.3 s later the color is black and the emission grey.
		Object.Destroy(bomb.gameObject);
		Seconds(0.3f);
		Assert.Equal(Color.black, m.GetColor("_Color"));
		Assert.Equal(Color.grey, m.GetColor("_Emission"));
	}

	[Theory]
	[InlineData(1, false, 10)]
	[InlineData(1, true, 100)]
	[InlineData(2, true, 100)]
	[InlineData(3, true, 100)]
	[InlineData(4, true, 100)]
	public void KillDropsItemsOnceChargedKillsTenfold(int deathtype, bool charged, int items)
	{
		teki_kihon enemy = Enemy(0.6f);
		enemy.life = 20;
		enemy.deathtype = deathtype;
		enemy.exp_spawner = Explosion(0);
		enemy.hahen_spawner = Prefab("hahen_spawner");
		enemy.hahen_spawner.AddComponent<hahen_spawner>();
		enemy.item_spawner = Prefab("items");
		enemy.item_spawner.AddComponent<itemspawen>();
		Spawn(Bullet(charged ? 10 : 0, 0), 0, 0, 30);
		PlayerLoop.Run(Dt, 2);
		itemspawen drop = Assert.Single(Object.FindObjectsOfType<itemspawen>());
		Assert.Equal(items, drop.spawnkazu);
		exp_spawner exp = Assert.Single(Object.FindObjectsOfType<exp_spawner>());
		Assert.Equal(deathtype <= 2 ? 1 : 0, exp.type);
		Assert.Equal(30, exp.transform.rotation.eulerAngles.z, 2);
		Assert.Equal(new Vector3(0.6f, 0, 0), exp.transform.position);
		Assert.Single(Object.FindObjectsOfType<hahen_spawner>());
		Assert.Equal(deathtype == 2, enemy != null);
		if (deathtype == 2) Assert.Equal(1, enemy.mukou);
	}

	[Theory]
	[InlineData(120, 1, 1, 10)]
	[InlineData(250, 2, 4, 10)]
	[InlineData(16, 0, 1, 6)]
	[InlineData(15, 0, 0, 15)]
	[InlineData(0, 0, 0, 0)]
	public void SpawnerSplitsIntoLargeMediumAndSmallItems(int n, int large, int medium, int small)
	{
		// The hero is placed at x 50, away from the spawn point at the origin.
		BareHero(50);
		itemspawen spawner = Add<itemspawen>("items");
		spawner.item_l = Item(100);
		spawner.item_m = Item(10);
		spawner.item_s = Item(1);
		spawner.spawnkazu = n;
		Seconds(0.5f);
		Assert.True(spawner == null);
		itemget[] got = Object.FindObjectsOfType<itemget>();
		Assert.Equal(large, System.Array.FindAll(got, i => i.score == 100).Length);
		Assert.Equal(medium, System.Array.FindAll(got, i => i.score == 10).Length);
		Assert.Equal(small, System.Array.FindAll(got, i => i.score == 1).Length);
	}

	[Fact]
	public void ItemSlowsHomesOnTheShipAndScores()
	{
		heromove hero = BareHero(0);
		hero.charge = 0;
		itemget near = Spawn(Item(10), 1).GetComponent<itemget>();
		near.spd = 2;
		itemget far = Spawn(Item(10), 10).GetComponent<itemget>();
		far.spd = 2;
		Seconds(0.1f);
		// near first moves outward: after 0.1 s its x is past 1.
		Assert.True(near != null && near.transform.position.x > 1);
		Seconds(1.9f);
		Assert.True(near == null);
		// By 2 s near has been collected, adding 10 to stagescore and 0.01 to charge.
		Assert.Equal(10, hero.stagescore);
		Assert.Equal(0.01f, hero.charge, 5);
		// far started ten units out and has stopped with spd 0 between x 8.2 and 8.4.
		Assert.Equal(0, far.spd);
		Assert.InRange(far.transform.position.x, 8.2f, 8.4f);
	}

	[Theory]
	[InlineData(0, 0.5f)]
	[InlineData(1, 0.2f)]
	[InlineData(100, 0.8f)]
	public void ExplosionLivesByType(int type, float lifetime)
	{
		GameObject exp = Spawn(Explosion(type));
		int frames = 0;
		while (exp != null && frames < 100)
		{
			PlayerLoop.Run(Dt);
			frames++;
		}
		// The counted frames times Dt must fall within two frames after the row's lifetime. For
		// type 0 that is 30 to 32 frames.
		Assert.InRange(frames * Dt, lifetime, lifetime + 2 * Dt);
	}

	[Fact]
	public void ExplosionsSpawnPuffsSpawnersAndDebrisByType()
	{
		Spawn(Explosion(0));
		Seconds(0.4f);
		effects[] puffs = Object.FindObjectsOfType<effects>();
		// Type 0 makes two puffs, each slower than 8.
		Assert.Equal(2, puffs.Length);
		Assert.All(puffs, p => Assert.True(p.spd < 8));

		// Reset clears the scene between cases, so each Single sees only its own explosion.
		PlayerLoop.Reset();
		Spawn(Explosion(1), 0, 0, 90);
		PlayerLoop.Run(Dt, 2);
		effects spray = Assert.Single(Object.FindObjectsOfType<effects>());
		// Type 1 turned to 90 sprays one puff within 30 degrees of that angle.
		Assert.InRange(Mathf.DeltaAngle(90, spray.transform.rotation.eulerAngles.z), -30, 30);

		PlayerLoop.Reset();
		Spawn(Explosion(50));
		Seconds(0.4f);
		effects still = Assert.Single(Object.FindObjectsOfType<effects>());
		// Type 50 makes one motionless puff at scale 0.56.
		Assert.Equal(0.56f, still.transform.localScale.x);
		Assert.Equal(0, still.spd);

		PlayerLoop.Reset();
		Spawn(Explosion(100));
		PlayerLoop.Run(Dt);
		effects big = Assert.Single(Object.FindObjectsOfType<effects>());
		Assert.InRange(big.transform.localScale.x, 1, 2);
		Assert.Equal(10, big.spd);
		// Type 100 makes a big puff at speed 10, a copy of exp_spn whose spawner has type 1 and
		// silent audio, and a debris clone.
		Assert.Equal(2, Count<exp_spawner>());
		Assert.Contains(Object.FindObjectsOfType<exp_spawner>(), e => e.type == 1 && !e.audio.isPlaying);
		Assert.NotNull(GameObject.Find("hahen(Clone)"));
	}

	[Fact]
	public void PuffsSlowAndExpireDebrisFliesSpinsFallsAndExpires()
	{
		effects puff = Spawn(Puff()).GetComponent<effects>();
		puff.rol = 90;
		PlayerLoop.Run(Dt, 3);
		// spd is expected at 3 × 0.8³ = 1.536, which is a start of 3 cut by 0.8 each frame.
		Assert.Equal(3 * 0.8f * 0.8f * 0.8f, puff.spd, 4);
		// rol 90 sends the puff along y while x stays 0. z rises 0.5 per second.
		Assert.True(puff.transform.position.y > 0.1f);
		Assert.Equal(0, puff.transform.position.x, 4);
		Assert.Equal(0.5f * 3 * Dt, puff.transform.position.z, 4);
		Seconds(1);
		Assert.True(puff == null);

		hahen piece = Spawn(Debris()).GetComponent<hahen>();
		piece.gravity = true;
		Seconds(0.5f);
		// With gravity on, debris moves right and drops below 0 within 0.5 s. It spins its rotate
		// child, shows still, and is gone by 3.5 s.
		Assert.True(piece.transform.position.x > 0.5f && piece.transform.position.y < 0);
		Assert.NotEqual(0, piece.rotateanim.transform.localRotation.eulerAngles.z);
		Assert.Equal("still", piece.changeanim.playingAnim);
		Seconds(3);
		Assert.True(piece == null);

		hahen_spawner spawner = Add<hahen_spawner>("hahen_spawner");
		spawner.hahen = Debris();
		Seconds(0.2f);
		Assert.True(spawner == null);
		// hahen_spawner makes 4 or 5 debris and removes itself within 0.2 s.
		Assert.InRange(Count<hahen>(), 4, 5);
	}

	[Fact]
	public void AutodeathAndFlashRemoveThemselvesOnTime()
	{
		autodeath a = Add<autodeath>("a");
		flash f = Add<flash>("f");
		// autodeath is removed between 0.95 and 1.05 s. flash outlives it and is gone by 2.05 s.
		Seconds(0.95f);
		Assert.True(a != null);
		Seconds(0.1f);
		Assert.True(a == null && f != null);
		Seconds(1);
		Assert.True(f == null);
	}
}
