/*
 * Exercises heromove on a rig: movement and tilt from the input axes, cursor aiming and firing,
 * the charge gauge, and the death cycle. After a hit, death_ignore is set to 10 and counts down
 * through hidden, respawned, blinking and clear phases. zanki drops by one per hit, and at 0
 * gameovermoji shows before the title level loads.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : SceneTest
{
	/// <summary>The rig after its opening frame, with the stage-start respawn cleared.</summary>
	heromove Ready()
	{
		heromove h = HeroRig(false);
		PlayerLoop.Run(Dt);
		// Cleared between the two frames, so the second frame runs with the ship open to hits and
		// input.
		h.death_ignore = 0;
		PlayerLoop.Run(Dt);
		return h;
	}

	static GameObject EnemyShot(float x)
	{
		GameObject shot = Obj("tama", null, x);
		shot.tag = "tama_enemy";
		shot.AddComponent<Collider>();
		return shot;
	}

	[Fact]
	public void ShipMovesNormalisedHalvesWithSpaceStaysInBoundsAndTilts()
	{
		heromove h = Ready();
		Input.SetAxis("Horizontal", 1);
		Input.SetAxis("Vertical", 1);
		Seconds(0.1f);
		// Diagonal input is normalised: at 20 units a second, 0.1 s moves x by 2/sqrt(2), about
		// 1.414. With Space held the speed halves, adding about 0.707 to y.
		Assert.Equal(20 * 0.1f / System.MathF.Sqrt(2), h.transform.position.x, 3);
		Input.SetKey(KeyCode.Space, true);
		Vector3 before = h.transform.position;
		Seconds(0.1f);
		Assert.Equal(before.y + 10 * 0.1f / System.MathF.Sqrt(2), h.transform.position.y, 3);
		Seconds(2);
		// Held input ends clamped at (6, 4, 0). The body tilts 30 degrees when climbing, 330 when
		// descending and back to 0 when level.
		Assert.Equal(new Vector3(6, 4, 0), h.transform.position);
		Assert.Equal(30, h.nakami.transform.rotation.eulerAngles.z, 0);
		Input.SetAxis("Vertical", -1);
		Seconds(1);
		Assert.Equal(330, h.nakami.transform.rotation.eulerAngles.z, 0);
		Input.SetAxis("Vertical", 0);
		Seconds(1);
		Assert.Equal(0, Mathf.DeltaAngle(0, h.nakami.transform.rotation.eulerAngles.z), 0);
	}

	[Fact]
	public void GunAimsAtCursorAndFiresTwoBulletsEverySixHundredths()
	{
		heromove h = Ready();
		Input.mousePosition = Camera.mainCamera.WorldToScreenPoint(new Vector3(0, -3, 0));
		Input.SetButton("Fire1", true);
		Seconds(0.5f);
		Assert.Equal(new Vector3(0, -3, 0), h.moucursor.transform.position);
		// A cursor straight below gives a gun angle of 270. Half a second of fire leaves 14
		// bullets from 7 shoot sounds, and all are gone 3.1 s after release.
		Assert.Equal(270, h.kijuu.transform.rotation.eulerAngles.z, 2);
		dangan[] shots = Object.FindObjectsOfType<dangan>();
		Assert.Equal(14, shots.Length);
		Assert.Equal(7, h.audio.played.FindAll(c => c == h.snd_shoot1).Count);
		Assert.All(shots, d => Assert.True(d.transform.position.y < -0.1f && Mathf.Abs(d.transform.position.x) < 0.3f));
		Input.SetButton("Fire1", false);
		Seconds(3.1f);
		Assert.Equal(0, Count<dangan>());
	}

	[Fact]
	public void ChargedShotCostsHalfTheChargeAndGaugeShowsIt()
	{
		heromove h = Ready();
		Input.SetButton("Fire2", true);
		PlayerLoop.Run(Dt);
		Assert.Single(Object.FindObjectsOfType<dangan>(), d => d.type == 10);
		// After a charged shot, the charge is half plus one frame's regain at 0.02 per second.
		// Pressing again at exactly 0.5 still leaves one bullet.
		Assert.Equal(0.5f + 0.02f * Dt, h.charge, 5);
		Input.SetButton("Fire2", false);
		h.charge = 0.5f;
		Input.SetButton("Fire2", true);
		PlayerLoop.Run(Dt);
		Assert.Equal(1, Count<dangan>());
		Material gauge = h.gaugecolor.renderer.material;
		h.charge = 0.3f;
		PlayerLoop.Run(Dt);
		Assert.Equal(h.charge, h.gauge.transform.localScale.x);
		// Gauge width equals charge. Its colour blends from gauge_kurocolor to red at 0.3, is
		// yellow at 0.7 and white at 1.
		Assert.Equal(Color.Lerp(h.gauge_kurocolor, Color.red, h.charge), gauge.color);
		h.charge = 0.7f;
		PlayerLoop.Run(Dt);
		Assert.Equal(Color.yellow, gauge.color);
		h.charge = 1;
		PlayerLoop.Run(Dt);
		Assert.Equal(Color.white, gauge.color);
		Assert.Equal(1, h.gauge.transform.localScale.x);
	}

	[Fact]
	public void HitTakesALifeAndTheShipRespawnsAlongThePath()
	{
		heromove h = HeroRig();
		AudioSource explod = GameObject.Find("sound/deathexplod").audio;
		// The respawn path puts the ship near x -3.5 after 1.5 s and at (-2, 0, 0) by 4.5 s.
		Seconds(1.5f);
		Assert.Equal(-3.5f, h.transform.position.x, 1);
		Seconds(3);
		Assert.Equal(0, h.death_ignore);
		Assert.Equal(new Vector3(-2, 0, 0), h.transform.position);
		EnemyShot(-2);
		PlayerLoop.Run(Dt);
		Assert.Equal(2, h.zanki);
		Assert.Equal(10, h.death_ignore);
		Assert.Single(GameObject.Find("sound/jiki_death").audio.played);
		Assert.Equal(1, Count<flash>());
		PlayerLoop.Run(Dt);
		Input.SetAxis("Horizontal", 1);
		// While hidden, the ship ignores input. About 1.1 s after the hit, the second explosion
		// has played and the ship shows again with smoke.
		Vector3 frozen = h.transform.position;
		Seconds(0.5f);
		Assert.False(h.onoff.activeSelf);
		Assert.Equal(frozen, h.transform.position);
		Seconds(0.6f);
		Assert.Equal(2, explod.played.Count);
		Assert.True(h.onoff.activeSelf && h.mokumokuparticle.enableEmission);
		Seconds(3);
		Assert.Equal(0, h.death_ignore);
		Assert.True(h.onoff.activeSelf);
		Assert.True(h.transform.position.x > frozen.x);
	}

	[Fact]
	public void DeathPhasesHideRespawnShowBlinkAndClear()
	{
		heromove h = Ready();
		AudioSource explod = GameObject.Find("sound/deathexplod").audio;
		float Frame(float ignore)
		{
			h.death_ignore = ignore;
			PlayerLoop.Run(Dt);
			return h.death_ignore;
		}
		// Each call sets death_ignore and runs one frame. At 9.5 the ship is hidden; 8.8 ends at
		// exactly 8.5 with the explosion; at 8.2 it shows; at 7 it blinks by the sign of sin(left
		// times 100); and 5.51 snaps to 0.
		Frame(9.5f);
		Assert.False(h.onoff.activeSelf || h.mokumokuparticle.enableEmission);
		Assert.Equal(8.5f, Frame(8.8f));
		Assert.Equal(2, explod.played.Count);
		Frame(8.2f);
		Assert.True(h.onoff.activeSelf && h.mokumokuparticle.enableEmission);
		float left = Frame(7);
		Assert.Equal(Mathf.Sin(left * 100) <= 0, h.onoff.activeSelf);
		Assert.Equal(0, Frame(5.51f));
		Assert.True(h.onoff.activeSelf);
	}

	[Fact]
	public void HitsCountOnlyWhenVulnerableAndFromLivingEnemies()
	{
		// A shot during the rig's opening frame costs nothing, and neither does an enemy at life
		// 0.
		teki_kihon first = Enemy(9);
		heromove h = HeroRig(false);
		GameObject shot = EnemyShot(0);
		PlayerLoop.Run(Dt);
		Assert.Equal(3, h.zanki);
		Assert.True(h.zk1.activeSelf && h.zk2.activeSelf);
		Object.Destroy(shot);
		h.death_ignore = 0;
		teki_kihon dying = Enemy(0);
		dying.life = 0;
		PlayerLoop.Run(Dt);
		Assert.Equal(3, h.zanki);
		Object.Destroy(dying.gameObject);
		// A living enemy's touch costs a life and starts the death, whichever collider the scene holds first.
		foreach (teki_kihon enemy in new[] { first, Enemy(9) })
		{
			h.death_ignore = 0;
			PlayerLoop.Run(Dt);
			enemy.transform.position = h.transform.position;
			PlayerLoop.Run(Dt);
			Assert.Equal(10, h.death_ignore);
			PlayerLoop.Run(Dt);
			Assert.False(h.onoff.activeSelf);
			Object.Destroy(enemy.gameObject);
		}
		// Two living touches take zanki from 3 to 1, hiding both icons; at 2, only zk1 shows.
		Assert.Equal(1, h.zanki);
		Assert.False(h.zk1.activeSelf || h.zk2.activeSelf);
		h.zanki = 2;
		PlayerLoop.Run(Dt);
		Assert.True(h.zk1.activeSelf);
		Assert.False(h.zk2.activeSelf);
	}

	[Fact]
	public void LastLifeEndsInGameOverAndTheTitle()
	{
		heromove h = Ready();
		h.zanki = 1;
		EnemyShot(0);
		PlayerLoop.Run(Dt);
		Assert.Equal(0, h.zanki);
		// After the last life is lost, the ship and the text are hidden at 1.5 s, the text shows
		// by 2.5 s and the title loads by 7.5 s.
		Seconds(1.5f);
		Assert.False(h.onoff.activeSelf || h.gameovermoji.activeSelf);
		Seconds(1);
		Assert.True(h.gameovermoji.activeSelf);
		Assert.Equal("", Application.loadedLevelName);
		Seconds(5);
		Assert.Equal("title", Application.loadedLevelName);
	}

	[Fact]
	public void EscapeAsksToQuit()
	{
		Ready();
		Input.SetKey(KeyCode.Escape, true);
		PlayerLoop.Run(Dt);
		Assert.True(Application.quitRequested);
	}
}
