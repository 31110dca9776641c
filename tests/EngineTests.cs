/*
 * Checks that a hero-tagged bullet, moved by its own speed, reaches an enemy through the physics
 * colliders.
 */
using UnityEngine;
using Xunit;

public class EngineTests : SceneTest
{
	[Fact]
	public void HeroBulletFliesIntoEnemyThroughPhysics()
	{
		GameObject bullet = Prefab("dangan");
		bullet.tag = "tama_hero";
		bullet.AddComponent<Collider>().isTrigger = true;
		bullet.AddComponent<dangan>().sokudo = 10;
		GameObject spark = Prefab("hibana");
		spark.AddComponent<autodeath>();

		var enemy = Add<teki_kihon>("enemy", null, 3);
		enemy.gameObject.AddComponent<Collider>();
		enemy.hibanaspawner = spark;
		Object.Instantiate(bullet, Vector3.zero, Quaternion.identity);

		// Within a quarter second the speed 10 bullet covers the 3 units and is removed, leaving
		// the enemy at life 70 and one spark.
		Seconds(0.25f);
		Assert.Equal(70, enemy.life);
		Assert.Equal(0, Count<dangan>());
		Assert.Equal(1, Count<autodeath>());
	}
}
