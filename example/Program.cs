// The start: builds the title scene and a small first stage as the scene files would hold them,
// runs their frames through the player loop and prints what the scripts did.
using System;
using UnityEngine;
using Object = UnityEngine.Object;

// Each PlayerLoop.Run call advances Time.time by this step, so the title's 3-second limit is 180
// frames and the 8 seconds of play are 480.
const float dt = 1 / 60f;

// Setting transform.parent keeps the world position, so the localPosition set next is what places
// the object: x, y and z count from the parent, or are world coordinates without one.
GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
{
	var g = new GameObject(name);
	if (parent != null) g.transform.parent = parent.transform;
	g.transform.localPosition = new Vector3(x, y, z);
	return g;
}

// A held object and everything under it are left out of FindObjectsOfType, Find and the frame's
// calls, so a prefab only comes alive through its Instantiate clones.
GameObject Prefab(string name)
{
	var g = new GameObject(name);
	PlayerLoop.Hold(g);
	return g;
}

// Each call makes a separate held bakuhuu prefab for its bullet, and the trigger collider makes
// any overlap send OnTriggerEnter rather than OnCollisionEnter.
GameObject Bullet(int type, float speed)
{
	GameObject b = Prefab("dangan");
	b.tag = "tama_hero";
	b.AddComponent<Collider>().isTrigger = true;
	dangan d = b.AddComponent<dangan>();
	d.type = type;
	d.sokudo = speed;
	d.bakuhuu = Prefab("bakuhuu");
	d.bakuhuu.AddComponent<autodeath>();
	return b;
}

GameObject Item(int score)
{
	GameObject p = Prefab("item");
	itemget i = p.AddComponent<itemget>();
	i.score = score;
	// kaji and anim are children of the prefab, so Instantiate points a clone's fields at the
	// clone's own children, not at these.
	i.kaji = Obj("kaji", p);
	i.anim = Obj("anim", p);
	return p;
}

// 1. The title scene: the god's spawner and the title, with Fire1 held from the start.
PlayerLoop.Reset();
GameObject godcall = Prefab("godcall");
godcall.tag = "god";
godcall.AddComponent<godd>();
Obj("godspawner").AddComponent<godspawner>().godcall = godcall;
Obj("title").AddComponent<selectstage>();
// A first press also reads as Down, for the next frame only; after that the button reads as held
// until it is released.
Input.SetButton("Fire1", true);
while (Application.loadedLevelName == "" && Time.time < 3) PlayerLoop.Run(dt);
// The loop ends once a LoadLevel call takes effect at the end of a frame, or after 3 seconds; a
// load removes every object whose root was not marked by DontDestroyOnLoad.
Console.WriteLine($"title: after {Time.time:F2} s with Fire1 held, the level loaded is \"{Application.loadedLevelName}\"");

// 2. Stage 1: camera, sounds, the hero's rig and its respawn path, the score and one enemy.
GameObject cam = Obj("Main Camera", null, 0, 0, -10);
cam.tag = "MainCamera";
cam.AddComponent<Camera>();
GameObject sound = Obj("sound");
Obj("jiki_death", sound).AddComponent<AudioSource>();
Obj("deathexplod", sound).AddComponent<AudioSource>();
iTweenPath spawnPath = Obj("herospawn").AddComponent<iTweenPath>();
spawnPath.pathName = "herospawn";
spawnPath.nodes = new[] { new Vector3(-6, -2, 0), new Vector3(-3, 0, 0) };

GameObject herooya = Obj("herooya", null, -6, -2);
GameObject heroObj = Obj("hero", herooya);
heroObj.tag = "hero";
heroObj.AddComponent<AudioSource>();
heroObj.AddComponent<Collider>().isTrigger = true;
heromove hero = heroObj.AddComponent<heromove>();
hero.herooya = herooya;
hero.yokosize = 6;
hero.tatesize = 4;
hero.onoff = Obj("onoff", heroObj);
hero.nakami = Obj("nakami", hero.onoff);
hero.kijuu = Obj("kijuu", hero.nakami);
hero.juukou1 = Obj("juukou1", hero.kijuu, 0.5f, 0.2f).transform;
hero.juukou2 = Obj("juukou2", hero.kijuu, 0.5f, -0.2f).transform;
hero.moucursor = Obj("moucursor");
hero.mokumokuparticle = Obj("mokumoku", heroObj).AddComponent<ParticleSystem>();
hero.zk1 = Obj("zk1");
hero.zk2 = Obj("zk2");
hero.gameovermoji = Obj("gameovermoji");
// An inactive object is skipped by GameObject.Find, FindWithTag and the frame's calls, but this
// field still refers to it.
hero.gameovermoji.SetActiveRecursively(false);
hero.gauge = Obj("gauge");
hero.gaugecolor = Obj("gaugecolor");
hero.gaugecolor.AddComponent<Renderer>();
hero.gauge_akacolor = new Color(1, 0, 0);
hero.gauge_kiirocolor = Color.yellow;
hero.gauge_sirocolor = new Color(1, 1, 1);
hero.flash = Prefab("flash");
hero.flash.AddComponent<flash>();
hero.dangan1 = Bullet(0, 10);
hero.dangan2 = Bullet(10, 6);
hero.snd_shoot1 = new AudioClip("shoot1");
hero.charge = 0.5f;

TextMesh scoreText = Obj("score").AddComponent<TextMesh>();
scoreText.gameObject.AddComponent<scorecounter>().highs = Obj("highs");
scoreText.GetComponent<scorecounter>().highs.AddComponent<TextMesh>();

GameObject puff = Prefab("puff");
puff.AddComponent<effects>().kaji = Obj("kaji", puff);
GameObject explosion = Prefab("exp_spawner");
exp_spawner exp = explosion.AddComponent<exp_spawner>();
exp.kaji = Obj("kaji", explosion);
exp.exp_1 = exp.exp_big = puff;
GameObject debris = Prefab("hahen");
hahen piece = debris.AddComponent<hahen>();
piece.changeanim = debris.AddComponent<PackedSprite>();
piece.rotateanim = Obj("rotate", debris);
GameObject debrisSpawner = Prefab("hahen_spawner");
debrisSpawner.AddComponent<hahen_spawner>().hahen = debris;
GameObject drops = Prefab("itemspawen");
itemspawen dropper = drops.AddComponent<itemspawen>();
dropper.item_s = Item(1);
dropper.item_m = Item(10);
dropper.item_l = Item(100);

GameObject enemyPrefab = Prefab("teki");
enemyPrefab.tag = "enemy";
// Colliders are spheres, so this 0.8 radius meets a default 0.5 bullet or hero collider whenever
// their centres are less than 1.3 apart.
enemyPrefab.AddComponent<Collider>().radius = 0.8f;
teki_kihon kihon = enemyPrefab.AddComponent<teki_kihon>();
kihon.life = 300;
kihon.item_suten = 30;
kihon.hibanaspawner = Prefab("hibana");
kihon.hibanaspawner.AddComponent<autodeath>().nagasa = 0.2f;
kihon.exp_spawner = explosion;
kihon.hahen_spawner = debrisSpawner;
kihon.item_spawner = drops;
GameObject marker = Obj("marker", null, 8, 1);
marker.AddComponent<Renderer>();
marker.AddComponent<scroller>();
marker.AddComponent<tekispawn_olg>().teki = enemyPrefab;

// 3. Seconds of play with Fire1 held and the mouse on the enemy.
teki_kihon enemy = null;
// Time.time carries over from the title, so t counts from here; lastLife staying 0 means no enemy
// has been seen, and once it is nonzero a null enemy means destroyed, since destroyed objects
// compare equal to null.
float lastLife = 0, start = Time.time;
bool respawned = false, itemsSeen = false;
while (Time.time - start < 8)
{
	PlayerLoop.Run(dt);
	float t = Time.time - start;
	if (!respawned && hero.death_ignore == 0)
	{
		respawned = true;
		Console.WriteLine($"{t,5:F2} s  the ship's respawn is over: its parent came along the path to {herooya.transform.position}");
	}
	if (enemy == null && lastLife == 0 && Object.FindObjectsOfType<teki_kihon>().Length > 0)
	{
		enemy = Object.FindObjectsOfType<teki_kihon>()[0];
		lastLife = enemy.life;
		Console.WriteLine($"{t,5:F2} s  the marker brought in an enemy at {enemy.transform.position}, life {enemy.life}");
	}
	if (enemy != null)
	{
		// With the camera at (0, 0, -10), 100 pixels per unit and a 1280x720 screen, an enemy at
		// (8, 1, 0) gives the screen point (1440, 460, 10).
		Input.mousePosition = Camera.mainCamera.WorldToScreenPoint(enemy.transform.position);
		if (enemy.life != lastLife) Console.WriteLine($"{t,5:F2} s  enemy life {lastLife = enemy.life}");
	}
	else if (lastLife != 0 && !itemsSeen)
	{
		itemsSeen = true;
		Console.WriteLine($"{t,5:F2} s  the enemy is destroyed; {Object.FindObjectsOfType<itemspawen>().Length} item spawner, {Object.FindObjectsOfType<exp_spawner>().Length} explosion");
		Input.SetButton("Fire1", false);
	}
	if (itemsSeen && t < 7)
	{
		int items = Object.FindObjectsOfType<itemget>().Length;
		// From the destruction until 7 s, pushes the ship right until its x reaches 4, then lets
		// go.
		Input.SetAxis("Horizontal", hero.transform.position.x < 4 ? 1 : 0);
		// The remainder is below one step only on the first frame after each multiple of 0.5 s, so
		// this prints about twice a second.
		if (items > 0 && Math.Abs(t % 0.5f) < dt) Console.WriteLine($"{t,5:F2} s  items in flight: {items}, stagescore {hero.stagescore}");
	}
}
Console.WriteLine($"items left: {Object.FindObjectsOfType<itemget>().Length}; stagescore {hero.stagescore}; charge {hero.charge:F3}; score text \"{scoreText.text}\"; high score text \"{scoreText.GetComponent<scorecounter>().highs.GetComponent<TextMesh>().text}\"");

// 4. Escape.
Input.SetKey(KeyCode.Escape, true);
// A single frame, the only one in which the Escape press reads as Down.
PlayerLoop.Run(dt);
Console.WriteLine($"Escape pressed: the game asked to quit: {Application.quitRequested}");
// Exceptions thrown by script methods and coroutines were collected here while the frames went on.
foreach (Exception e in PlayerLoop.errors) Console.WriteLine("script error: " + e.Message);
