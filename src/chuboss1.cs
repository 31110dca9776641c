/*
 * Drives a boss through a scripted timeline: a stepwise descent with quake sounds, a few shrinking
 * bounces, a side-to-side phase that drops kirai objects, and a death sequence of explosions that
 * ends in its own destruction. Update runs statemachine, then animmachine, then applies the
 * vertical speed grav. sct selects the phase and grd counts seconds within it, and resetsct
 * restarts both together. Health comes from the teki_kihon on atama, which letsgo caches on the
 * first frame, so statemachine must run before anything reads chubosscnt. Once that component
 * reports dead, Update forces the death phase.
 */
using UnityEngine;

public class chuboss1 : MonoBehaviour
{
	public GameObject te_hidari;
	public GameObject te_migi;
	public GameObject houdai1_migi;
	public GameObject houdai1_hidari;
	public GameObject atama;
	public float animbai;
	public GameObject expspawner;
	public GameObject hahenspawner;
	public GameObject flash;
	/// <summary>
	/// Defaults for the mine interval and the first movement timer; movesokudo 3 counts as a
	/// rightward move until the first random pick.
	/// </summary>
	public chuboss1()
	{
		kirai_spd = 0.9f;
		movetenkan = 1.5f;
		movesokudo = 3;
	}
	
	public GameObject bgcam;
	public bgkamera bgcamcmp;
	private teki_kihon chubosscnt;
	public GameObject kaji;
	public PackedSprite changeanim;
	private int animtype;
	private int animnow;
	public int sct;
	private float grd;
	private float grav;
	private int kaisuu;
	private int astate;
	private float bakuha_hindo;
	private float hahen_hindo;
	private float kirai_hindo;
	public float kirai_spd;
	/// <summary>
	/// Caches the head's teki_kihon, parks the body at y 4.89 and finds whichever of the two stage
	/// components exists on stage_sinkou; section 10001 later writes to that component.
	/// </summary>
	public virtual void letsgo()
	{
		chubosscnt = (teki_kihon)atama.gameObject.GetComponent("teki_kihon");
		te_hidari.animation["hidarite"].time = 0.8f;
		Vector3 pos = transform.position;
		pos.y = 4.89f;
		transform.position = pos;
		stage = stage_sinkou.GetComponent("stage_sinkou_1");
		if (stage == null) stage = stage_sinkou.GetComponent("stage_sinkou_2");
	}
	
	public GameObject stage_sinkou;
	public Component stage;
	private float movetenkan;
	private float movesokudo;
	public virtual void Update()
	{
		te_hidari.animation["hidarite"].speed = animbai;
		te_migi.animation["migite"].speed = animbai;
		statemachine();
		animmachine();
		Vector3 pos = transform.position;
		pos.y -= grav * Time.deltaTime;
		transform.position = pos;
		// Any death switches to the explosion phase once; the sct < 10000 test keeps it from
		// restarting 10000 or undoing 10001. Because this runs after statemachine, the next frame
		// sees grd at 0 and spawns the flash.
		if (chubosscnt.dead > 0 & sct < 10000)
		{
			resetsct(10000);
		}
		// Fetched every frame, so bgcamcmp is set well before section 10001 writes its haba.
		bgcamcmp = (bgkamera)bgcam.GetComponent("bgkamera");
	}
	
	/// <summary>
	/// Dead wins over damaged, which wins over idle, and PlayAnim is called only when the choice
	/// changes, so a clip is not restarted every frame; since animnow starts at 0, still is not
	/// played at startup.
	/// </summary>
	public virtual void animmachine()
	{
		animtype = 0;
		if (chubosscnt.damage > 0)
		{
			animtype = 10;
		}
		if (chubosscnt.dead > 0)
		{
			animtype = 100;
		}
		if (animtype == 0 && animtype != animnow)
		{
			changeanim.PlayAnim("still");
			animnow = animtype;
		}
		if (animtype == 10 && animtype != animnow)
		{
			changeanim.PlayAnim("attacked");
			animnow = animtype;
		}
		if (animtype == 100 && animtype != animnow)
		{
			changeanim.PlayAnim("dead");
			animnow = animtype;
		}
	}
	
	public virtual void resetsct(int section)
	{
		sct = section;
		grd = 0;
	}
	
	public virtual void statemachine()
	{
		float movekyori_taki;
		// grd is exactly 0 only before the first increment at the end of this method, so setup
		// runs on the first frame.
		if (sct == 0 && grd == 0)
		{
			letsgo();
		}
		// Descent: after a 2 s wait the body drops in steps of 1, 0.8, 0.2, 0.2 and 0.2 units,
		// each with a quake sound and a shorter pause; the last step sets grav to -5, which
		// launches it upward into the bounce phase.
		if (sct == 0 && grd > 2)
		{
			Vector3 pos = transform.position;
			pos.y -= 1;
			transform.position = pos;
			GameObject.Find("sound/quake").audio.Play();
			resetsct(1);
		}
		if (sct == 1 && grd > 0.8f)
		{
			Vector3 pos = transform.position;
			pos.y -= 0.8f;
			transform.position = pos;
			GameObject.Find("sound/quake").audio.Play();
			resetsct(2);
		}
		if (sct == 2 && grd > 0.8f)
		{
			Vector3 pos = transform.position;
			pos.y -= 0.2f;
			transform.position = pos;
			GameObject.Find("sound/quake").audio.Play();
			resetsct(3);
		}
		if (sct == 3 && grd > 0.3f)
		{
			Vector3 pos = transform.position;
			pos.y -= 0.2f;
			transform.position = pos;
			GameObject.Find("sound/quake").audio.Play();
			resetsct(4);
		}
		if (sct == 4 && grd > 0.3f)
		{
			Vector3 pos = transform.position;
			pos.y -= 0.2f;
			transform.position = pos;
			GameObject.Find("sound/quake").audio.Play();
			grav = -5;
			resetsct(10);
		}
		if (sct == 10)
		{
			// Each check fires only while falling (grav > 0 is downward, as Update subtracts grav
			// from y) and only once thanks to kaisuu, snapping to a floor 0.1 lower each time: 2.6,
			// 2.5, 2.4, then 2.299 to settle.
			if (transform.position.y <= 2.60f & grav > 0 && kaisuu == 0)
			{
				grav = -3;
				kaisuu++;
				Vector3 pos = transform.position;
				pos.y = 2.6f;
				transform.position = pos;
			}
			if (transform.position.y <= 2.5f & grav > 0 && kaisuu == 1)
			{
				grav = -2;
				kaisuu++;
				Vector3 pos = transform.position;
				pos.y = 2.5f;
				transform.position = pos;
			}
			if (transform.position.y <= 2.40f & grav > 0 && kaisuu == 2)
			{
				grav = -2;
				kaisuu++;
				Vector3 pos = transform.position;
				pos.y = 2.4f;
				transform.position = pos;
			}
			if (transform.position.y <= 2.30f & grav > 0 && kaisuu == 3)
			{
				grav = 0;
				Vector3 pos = transform.position;
				pos.y = 2.299f;
				transform.position = pos;
				resetsct(100);
			}
			// After one second in this phase the hands speed up toward 1.5 and astate arms the
			// one-time cross-fade further down.
			if (grd > 1)
			{
				animbai += 1.5f * Time.deltaTime;
				animbai = Mathf.Min(animbai, 1.5f);
			}
			if (grd > 1)
			{
				astate = 1;
			}
			// Gravity of 6 units/s²: from -5 the body rises for about 0.83 s before falling. On
			// the frame that switches to 100 this still runs, but the 100 block right below sets
			// grav back to zero.
			grav += 6 * Time.deltaTime;
		}
		// Patrol phase: drops a kirai every kirai_spd seconds (0.9 by default) and, whenever
		// movetenkan runs out, picks a new direction and holds it for 0.5 to 3 s.
		if (sct == 100)
		{
			animbai += 1.5f * Time.deltaTime;
			animbai = Mathf.Min(animbai, 1.5f);
			grav = 0;
			kirai_hindo += Time.deltaTime;
			if (kirai_hindo > kirai_spd)
			{
				shootkirai();
				kirai_hindo = 0;
			}
			movetenkan -= Time.deltaTime;
			if (movetenkan < 0)
			{
				// The integer overload of Random.Range excludes 2, so movesokudo becomes 0 (left)
				// or 1 (right).
				movesokudo = Random.Range(0, 2);
				movetenkan = Random.Range(0.5f, 3);
			}
			movekyori_taki = 3 * Time.deltaTime;
			if (movesokudo >= 1)
			{
				movekyori_taki = 3 * Time.deltaTime;
			}
			if (movesokudo < 1)
			{
				movekyori_taki = -3 * Time.deltaTime;
			}
			Vector3 pos = transform.position;
			pos.x += movekyori_taki;
			transform.position = pos;
			pos = transform.position;
			// Moves 3 units/s and keeps x within -1 to 2.
			pos.x = Mathf.Clamp(pos.x, -1, 2);
			transform.position = pos;
		}
		// Death phase: the first frame spawns a flash. For the next 5 s the body drifts away and
		// speeds its hands up toward 8, and roughly every 0.06 s it spawns an explosion plus a
		// debris spawner at a random point within 3 units on each axis.
		if (sct == 10000)
		{
			if (grd == 0)
			{
				Object.Instantiate(this.flash, Vector3.zero, Quaternion.identity);
			}
			animbai += 1.5f * Time.deltaTime;
			animbai = Mathf.Min(animbai, 8);
			Vector3 pos = transform.position;
			pos.z += 3 * Time.deltaTime;
			transform.position = pos;
			pos = transform.position;
			pos.y += 0.5f * Time.deltaTime;
			transform.position = pos;
			pos = transform.position;
			pos.x += 0.5f * Time.deltaTime;
			transform.position = pos;
			if (bakuha_hindo > 0.06f)
			{
				GameObject effobj;
				float hani;
				hani = 3;
				Vector3 exppos;
				Quaternion expkaiten;
				exppos = transform.position + new Vector3(Random.Range(
					-	hani, 
					hani
				), Random.Range(
					-	hani, 
					hani
				), Random.Range(
					-	hani, 
					hani
				));
				expkaiten = Quaternion.Euler(0, 0, Random.Range(0, 360));
				effobj = (GameObject)Object.Instantiate(
					expspawner, 
					exppos, 
					expkaiten
				);
				exp_spawner expcmp = (exp_spawner)effobj.GetComponent("exp_spawner");
				expcmp.type = 1;
				effobj = (GameObject)Object.Instantiate(
					hahenspawner, 
					exppos, 
					expkaiten
				);
				bakuha_hindo = 0;
			}
			bakuha_hindo += Time.deltaTime;
			if (grd > 5)
			{
				resetsct(10001);
			}
		}
		if (sct == 10001)
		{
			// stage is typed only as Component, so grd is set by name at runtime on whichever
			// stage script letsgo found.
			Boo.Lang.Runtime.RuntimeServices.SetProperty(stage, "grd", 9999);
			Vector3 exppos_atama;
			Quaternion expkaiten_atama;
			GameObject effobj_atama;
			exp_spawner expcmp_atama;
			exppos_atama = transform.position;
			expkaiten_atama = Quaternion.Euler(0, 0, 90);
			effobj_atama = (GameObject)Object.Instantiate(
				expspawner, 
				exppos_atama, 
				expkaiten_atama
			);
			expcmp_atama = (exp_spawner)effobj_atama.GetComponent("exp_spawner");
			expcmp_atama.type = 100;
			// Final blast of type 100, camera haba set to 20 and a death sound, then the boss
			// removes its own object.
			bgcamcmp.haba = 20;
			GameObject.Find("sound/boss_death").audio.Play();
			Object.Destroy(gameObject);
		}
		// astate 1 becomes 10 at once, so the cross-fade starts only one time.
		if (astate == 1)
		{
			astate = 10;
			udestartanim();
		}
		// Counted after all checks, so sections entered inside this method start with one frame
		// already counted, while the death switch made in Update leaves grd at 0 for the flash
		// check.
		grd += Time.deltaTime;
	}
	
	/// <summary>
	/// Blends both hand clips in over 3 s.
	/// </summary>
	public virtual void udestartanim()
	{
		te_migi.animation.CrossFade("migite", 3);
		te_hidari.animation.CrossFade("hidarite", 3);
	}
	
	public GameObject kirai;
	/// <summary>
	/// Drops a kirai 1 unit above the body, at z 0 and up to 1.5 units to either side.
	/// </summary>
	public virtual void shootkirai()
	{
		Vector3 kpos;
		kpos = transform.position;
		kpos.y += 1;
		kpos.z = 0;
		kpos.x = kpos.x + Random.Range(-1.5f, 1.5f);
		Object.Instantiate(
			kirai, 
			kpos, 
			Quaternion.identity
		);
	}
}
