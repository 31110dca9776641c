/*
 * Tracks an enemy's life and reacts to the player's bullets: OnTriggerEnter handles single hits,
 * OnTriggerStay applies continuous damage from type 100 bullets, and each hit sets a short damage
 * timer that chika_chika uses to flash the sprite. When life falls below zero, Update runs the
 * routine chosen by deathtype once and sets mukou to 1 so later hits are skipped. The death
 * routines spawn explosion, debris and item-spawner objects and pass on a drop count.
 */
using UnityEngine;

[System.Serializable]
public class teki_kihon : MonoBehaviour {
	
	/// <summary>
	/// At 0 the enemy takes damage, at 1 all hits are skipped, and at 2 type 0 and 10 shots cost no
	/// life.
	/// </summary>
	public int mukou = 0;
	public float life = 100f;
	public float dead = 0;
	public float damage = 0;
	public float damagerol = 0;
	public int damagetype = 0;
	public int init = 0;
	public int deathtype = 1;
	
	public GameObject hibanaspawner;
	public GameObject exp_spawner;
	public GameObject item_spawner;
	public GameObject hahen_spawner;
	public GameObject itemoffset;
	/// <summary>
	/// Item drop count; a type-100 kill multiplies it in place, so 10 becomes 100.
	/// </summary>
	public int item_suten = 10;
	public PackedSprite changeanim;
	public float changelife = 0;
	int animchanged = 0;
	
	public GameObject chikasprite;
	float tikayoko = 0;
	

	
	public Color motocolor = Color.grey;
	public int emissivec = 0;
	
	public virtual void Start() {
		if (itemoffset == null) itemoffset = gameObject;
	}
	
	public virtual void Update() {
		// Death needs life strictly below zero: from 100, three 30-point hits leave 10 and a
		// fourth leaves -20; from 90, three hits leave exactly 0 and the enemy still lives.
		if (!(life >= 0)) {
			// dead rises on this same frame, so the death routine runs only once.
			if (dead == 0) {
				if (deathtype == 1) {
					deathtype1();
				}
				if (deathtype == 2) {
					deathtype2();
				}
				if (deathtype == 3) {
					deathtype3();
				}
				if (deathtype == 4) {
					deathtype4();
				}
			}
			dead += Time.deltaTime;
			mukou = 1;
		}
		if (!(damage <= 0)) {
			damage -= Time.deltaTime;
		}
		// Flooring keeps the timer at exactly zero, which chika_chika treats as not flashing.
		if (!(damage >= 0)) {
			damage = 0;
		}
		chika_chika();
		animationchange();
	}
	
	public virtual void deathtype1() {
		Quaternion rol = Quaternion.Euler(0, 0, damagerol);
		// damagerol, the z angle of the last bullet, orients the explosion and debris.
		GameObject effobj = (GameObject)(Instantiate(exp_spawner, itemoffset.transform.position, rol));
		GameObject effobj2 = (GameObject)(Instantiate(hahen_spawner, itemoffset.transform.position, rol));
		exp_spawner itemcmp = (exp_spawner)effobj.GetComponent("exp_spawner");
		itemcmp.type = 1;
		
		GameObject tems = (GameObject)(Instantiate(item_spawner, itemoffset.transform.position, Quaternion.identity));
		itemspawen tems_cmp = (itemspawen)tems.GetComponent("itemspawen");
		float suuryou = 1;
		if (damagetype == 100) suuryou = 10;
		item_suten = (int)(item_suten * suuryou);
		tems_cmp.spawnkazu = item_suten;
		
		Destroy(gameObject);

	}
	
	
	public virtual
	void deathtype2()
	{
		// Makes the same spawns as deathtype1, but the enemy object is not destroyed here.
		Quaternion rol = Quaternion.Euler(0, 0, damagerol);
		GameObject effobj = (GameObject)(Instantiate(exp_spawner, itemoffset.transform.position, rol));
		GameObject effobj2 = (GameObject)(Instantiate(hahen_spawner, itemoffset.transform.position, rol));
		exp_spawner itemcmp = (exp_spawner)effobj.GetComponent("exp_spawner");
		itemcmp.type = 1;
		
		GameObject tems = (GameObject)(Instantiate(item_spawner, itemoffset.transform.position, Quaternion.identity));
		itemspawen tems_cmp = (itemspawen)tems.GetComponent("itemspawen");
		
		
		float suuryou = 1;
		if (damagetype == 100) suuryou = 10;
		item_suten = (int)(item_suten * suuryou);
		tems_cmp.spawnkazu = item_suten;
	}
	
	
	
	
	public virtual void deathtype3()
	{
		Quaternion rol = Quaternion.Euler(0, 0, damagerol);
		GameObject effobj = (GameObject)(Instantiate(exp_spawner, itemoffset.transform.position, rol));
		GameObject effobj2 = (GameObject)(Instantiate(hahen_spawner, itemoffset.transform.position, rol));
		Component itemcmp = effobj.GetComponent("effects");
		
		GameObject tems = (GameObject)(Instantiate(item_spawner, itemoffset.transform.position, Quaternion.identity));
		itemspawen tems_cmp = (itemspawen)tems.GetComponent("itemspawen");
		
		// The count is passed after it is multiplied, so a charged-shot kill drops ten times as
		// many, as in deathtype1.
		float suuryou = 1;
		if (damagetype == 100) suuryou = 10;
		item_suten = (int)(item_suten * suuryou);
		tems_cmp.spawnkazu = item_suten;
		Destroy(gameObject);
	}
	
	
	public virtual void deathtype4()
	{
		Quaternion rol = Quaternion.Euler(0, 0, damagerol);
		GameObject effobj = (GameObject)(Instantiate(exp_spawner, itemoffset.transform.position, rol));
		GameObject effobj2 = (GameObject)(Instantiate(hahen_spawner, itemoffset.transform.position, rol));
		Component itemcmp = effobj.GetComponent("effects");
		
		GameObject tems = (GameObject)(Instantiate(item_spawner, itemoffset.transform.position, Quaternion.identity));
		itemspawen tems_cmp = (itemspawen)tems.GetComponent("itemspawen");
		
		// As in deathtype3, the drop count is sent after the multiplier is applied.
		float suuryou = 1;
		if (damagetype == 100) suuryou = 10;
		item_suten = (int)(item_suten * suuryou);
		tems_cmp.spawnkazu = item_suten;
		Destroy(gameObject);
	}

	
	
	
	
	public virtual
	void animationchange()
	{
		if (changeanim == null) return;
		// Plays the dead animation once, on the first frame that life is below changelife.
		if (!(life >= changelife))
		{
			if (animchanged == 0)
			{
				changeanim.PlayAnim("dead");
				animchanged = 1;
			}
			
		}
	}
	
	
	public virtual
	void chika_chika()
	{
		if (chikasprite == null) return;

		if (!(damage <= 0))
		{
			// The phase advances 120 radians per second; a positive sine shows yellow and
			// otherwise motocolor, so the sprite flickers while the damage timer runs.
			tikayoko += (Time.deltaTime * 120);
			
			Color tikayokocolor = new Color(1, 0.8f, 0.8f) * (Mathf.Sin(tikayoko) * 0.2f + 1);
			if (!(Mathf.Sin(tikayoko) <= 0))
			{
				tikayokocolor = Color.yellow;
				
			}
			else
			{
				tikayokocolor = motocolor;
			}
			
			// With emissivec 0 the material colour is tinted; with 1 both _Emission and _Color are
			// set.
			if (emissivec == 0) chikasprite.renderer.material.color = tikayokocolor;			
			if (emissivec == 1)
			{
				chikasprite.renderer.material.SetColor("_Emission", tikayokocolor);
				chikasprite.renderer.material.SetColor("_Color", tikayokocolor);
			}
		}
		else
		{
			tikayoko = 0;
			if (emissivec == 0) chikasprite.renderer.material.color = motocolor;
			// When not flashing, emissive mode keeps emission at motocolor and the base colour
			// black.
			if (emissivec == 1)
			{
				chikasprite.renderer.material.SetColor("_Emission", motocolor);
				chikasprite.renderer.material.SetColor("_Color", Color.black);
			}
		}
		
		
	}
	
	/// <summary>
	/// Handles single hits from the player's bullets.
	/// </summary>
	public virtual
	void OnTriggerEnter(Collider aite)
	{
		if (mukou == 1) return;
		if (aite.gameObject.tag == "tama_hero")
		{
			dangan danw = (dangan)(aite.gameObject.GetComponent("dangan"));
			if (danw.type == 100) return;
			// A bullet already marked with mukou is skipped, so one shot counts once.
			if (danw.mukou > 0) return;
			// Type 0 bullets deal 30 and are destroyed; type 10 bullets deal 30, mark the kill as
			// type 100 and stay alive, flagged by colided.
			if (danw.type == 0)
			{
				if (mukou == 0)
				{
					Instantiate(hibanaspawner, aite.transform.position, Quaternion.identity);
					life -= 30;
					damage = 0.2f;
					danw.mukou = 1;
					
					damagetype = 0;					

					Destroy(aite.gameObject);
				}

				if (mukou == 2)
				{
					danw.mukou = 1;
					Destroy(aite.gameObject);
				}
			}
			if (danw.type == 10)
			{
				if (mukou == 0)
				{
					Instantiate(hibanaspawner, aite.transform.position, Quaternion.identity);
					life -= 30;
					damage = 0.2f;
					damagetype = 100;
					danw.colided = 1;
					
				}
				
				if (mukou == 2)
				{					
					Instantiate(hibanaspawner, aite.transform.position, Quaternion.identity);
					danw.colided = 1;
				}
			}
			damagerol = aite.transform.rotation.eulerAngles.z;
		}
	
	}
	
	

	
	float countbyou = 0;
	
	public virtual
	void OnTriggerStay(Collider aite)
	{
		// countbyou is shared by all staying colliders and limits damage to one application per
		// 0.016 seconds at most.
		countbyou += Time.deltaTime;
		if (!(countbyou >= 0.016f)) return;
		if (mukou == 1) return;
		if (aite.gameObject.tag == "tama_hero")
		{
			dangan danw = (dangan)(aite.gameObject.GetComponent("dangan"));
			if (danw.type != 100) return;
			// Damage is 1000 times the frame time, for example 20 at 0.02 seconds per frame.
			life -= Time.deltaTime * 1000;
			damage = 0.2f;
			damagetype = 100;
					
			damagerol = aite.transform.rotation.eulerAngles.z;
			countbyou = 0;
		}
	}
}
