/*
 * Runs the player ship each frame: it moves and clamps the ship from axis input, aims the gun at
 * the mouse, fires on Fire1 and Fire2, and banks the inner model. One countdown, death_ignore,
 * ties the hit handling together: OnTriggerEnter sets it to 10 and removes a life, then Ship_death
 * or Ship_death_gv reads it in bands to hide, respawn, blink or end the game.
 */
using UnityEngine;

[System.Serializable]
public class heromove : MonoBehaviour {
	public float yokosize;
	public float tatesize;
	public float sokudo = 20f;
	public int life = 3;
	public int zanki = 3;
	int canmove = 0;
	/// <summary>
	/// Death and respawn countdown in seconds; hits register only when it is at zero.
	/// </summary>
	public float death_ignore;
	public float shot;
	public float shot_b;
	
	public GameObject herooya;
	public GameObject onoff;
	public GameObject nakami;
	public GameObject kijuu;
	public GameObject meshu;
	public GameObject propell;
	public Transform juukou1;
	public Transform juukou2;
	public GameObject siboueff_exp;
	public GameObject siboueff_kemuri;
	public GameObject dangan1;
	public GameObject dangan2;
	float roll = 0;
	public GameObject moucursor;
	public ParticleSystem mokumokuparticle;
	public int stagescore = 0;
	public AudioClip snd_shoot1;
	public GameObject zk1;
	public GameObject zk2;
	public GameObject engfire;
	public GameObject gameovermoji;
	bool respsound = false;
	public GameObject flash;
	public GameObject gauge;
	public GameObject gaugecolor;
	public float charge = 1;
	public Color gauge_kurocolor;
	public Color gauge_akacolor;
	public Color gauge_kiirocolor;
	public Color gauge_sirocolor;
	
	public float gvgrade = 0;
	
	public virtual
	void Awake()
	{
		
	}
	
	
	public virtual
	void Start()
	{
		// Starting at 9 puts the first frame in the respawn band, so the ship enters along the
		// spawn path and cannot be hit until the countdown ends.
		death_ignore = 9;
	}
	
	public virtual
	void gameend()
	{
		if (Input.GetKeyDown(KeyCode.Escape)) Application.Quit();
	}
	
	public virtual
	void Update()
	{
		float tekiiji = 0;
		
		Ship_move();
		float tekiiji2 = Camera.mainCamera.WorldToScreenPoint(transform.position).z;
		Vector3 mousepoint = Camera.mainCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, tekiiji2));
		moucursor.transform.position = mousepoint;
		Quaternion kakudo = Quaternion.Euler(0, 0, zkakudo(transform.position, mousepoint));
		kijuu.transform.rotation = kakudo;
		
		if (Input.GetButton("Fire1") && canmove == 0)
		{
			shot += Time.deltaTime;
			// Fires a pair once more than 0.06 seconds of holding have built up.
			if (!(shot <= 0.06f))
			{
				audio.PlayOneShot(snd_shoot1);
				shot = 0;
				Instantiate(dangan1, juukou1.position, kijuu.transform.rotation);
				Instantiate(dangan1, juukou2.position, kijuu.transform.rotation);
			}
		}
		
		if (Input.GetButtonDown("Fire2") && canmove == 0)
		{
			// Needs more than 0.5 charge; at 0.02 per second, refill alone takes just over 25
			// seconds from empty.
			if (!(charge <= 0.5f))
			{
				charge -= 0.5f;
				Instantiate(dangan2, juukou1.position, kijuu.transform.rotation);
			}
		}
		Ship_nejiri();
		// The lives count decides each frame whether the normal death timeline or the game-over
		// one runs.
		if (zanki > 0) Ship_death();
		if (zanki <= 0) Ship_death_gv();
		
		gaugesonzai();
		zankihyouji();
		gameend();
	}
	
	public virtual
	void zankihyouji()
	{
		// Lives 3, 2 and 1 show two, one and no icons; zero matches no branch and leaves them
		// unchanged.
		if (zanki == 3)
		{
			zk1.SetActiveRecursively(true);
			zk2.SetActiveRecursively(true);
		}
		if (zanki == 2)
		{
			zk1.SetActiveRecursively(true);
			zk2.SetActiveRecursively(false);
		}
		if (zanki == 1)
		{
			zk1.SetActiveRecursively(false);
			zk2.SetActiveRecursively(false);
		}
	}
	
	public virtual
	float zkakudo(Vector3 pos1, Vector3 pos2)
	{
		Vector3 henou = pos2 - pos1;
		Vector2 jmen = new Vector2(henou.x, henou.y);
		Vector2 jyyoko = new Vector2(1, 0);
		float kakudoz = Vector2.Angle(jmen, jyyoko);
		// The cross product's z equals minus the y offset, so targets below get 360 minus the
		// angle: for a target straight below, 90 becomes 270.
		if (!(Vector3.Cross(jmen, jyyoko).z <= 0))
		{
			kakudoz = 360 - kakudoz;
		}
		return kakudoz;
	}
	
	public virtual
	void Ship_move()
	{
		if (canmove != 0) return;
		
		float keisuu = 1;
		
		
		float delta = Time.deltaTime;
		
		Vector3 mov = new Vector3(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"), 0);
		
		if (Input.GetKey(KeyCode.Space))
		{
			keisuu = 0.5f;
		}
		
		// Normalizing keeps diagonals no faster; with Space held, sokudo 20 at 0.02 seconds per
		// frame moves 0.2 units.
		mov.Normalize();
		mov *= (sokudo * delta * keisuu);
		transform.Translate(mov);
		float yok = Mathf.Clamp(transform.position.x, -yokosize, yokosize);
		float tat = Mathf.Clamp(transform.position.y, -tatesize, tatesize);
		Vector3 tmm;
		Vector3 tmm2;
		tmm = transform.position;
		tmm.x = yok;
		transform.position = tmm;
		tmm2 = transform.position;
		tmm2.y = tat;
		transform.position = tmm2;
	}
	
	public virtual
	void Ship_death()
	{
		// After a hit the countdown falls from 10: above 9 the ship is hidden and frozen; between
		// 8.5 and 9 it snaps to 8.5 and respawns once; below 8.5 it shows; below 7.5 control
		// returns with blinking; at 5.5 or less it drops to 0.
		int zany = 9;
		float zanz = zany - 0.5f;
		float rosp = zanz - 1f;
		float raster = rosp - 2;
		if (!(death_ignore <= 0))
		{
			death_ignore -= Time.deltaTime;
			if (!(death_ignore <= zany))
			{
				onoff.gameObject.SetActiveRecursively(false);
				canmove = 1;
				mokumokuparticle.enableEmission = false;
			}
			if (!((zanz >= death_ignore)||((death_ignore > zany))))
			{
				if (!(respsound))
				{
					GameObject.Find("sound/deathexplod").audio.Play();
					respsound = true;
				}
				death_ignore = zanz;
				respawn();
			}
			if (!((rosp >= death_ignore)||((death_ignore >= zanz))))
			{
				onoff.gameObject.SetActiveRecursively(true);
				mokumokuparticle.enableEmission = true;
			}
			if (!(death_ignore >= rosp))
			{
				canmove = 0;
				if (!(Mathf.Sin(death_ignore * 100) <= 0))
				{
					onoff.gameObject.SetActiveRecursively(false);
				}
				else
				{
					onoff.gameObject.SetActiveRecursively(true);
				}
			}
			if (!(death_ignore > raster))
			{
				death_ignore = 0;
			}
		}
		if (!(death_ignore > 0))
		{
			death_ignore = 0;
			respsound = false;
			onoff.gameObject.SetActiveRecursively(true);
		}
	}
	
	
	public virtual
	void Ship_death_gv()
	{
		onoff.gameObject.SetActiveRecursively(false);
		canmove = 1;
		mokumokuparticle.enableEmission = false;
		
		// Counting from the final hit's 10, game-over text appears after about 2 seconds and the
		// title scene loads after about 7.
		death_ignore -= Time.deltaTime;
		
		if (!(death_ignore >= 8))
		{
			gameovermoji.gameObject.SetActiveRecursively(true);
		}
		
		if (!(death_ignore >= 3))
		{
			Application.LoadLevel("title");
		}
	}
	
	public virtual
	void respawn()
	{
		
		GameObject oya = herooya.gameObject;
		Boo.Lang.Hash args = new Boo.Lang.Hash();
		args.Add("Path", iTweenPath.GetPath("herospawn"));
		args.Add("Time", 3);
		args.Add("Deley", 1);
		
		// The parent follows the herospawn path while the ship resets to the parent's origin.
		iTween.MoveTo(oya, args);
		
		transform.localPosition = Vector3.zero;
	}
	
	public virtual
	void Ship_partsmove()
	{
		
	}
	
	public virtual
	void Ship_nejiri()
	{
		Vector3 nejioaji = new Vector3(0, 0, 0);
		Quaternion nejigaku = Quaternion.Euler(0, 0, 0);
		// Up or down input banks the inner model to +30 or -30 degrees, and no input levels it.
		if (!(Input.GetAxis("Vertical") <= 0))
		{
			nejioaji.z = 30;
		}
		else
		{
			if (!(Input.GetAxis("Vertical") >= 0))
			{
				nejioaji.z = -30;
			}
			else
			{
				nejioaji.z = 0;
			}
		}
		nejigaku = Quaternion.Euler(nejioaji);
		nakami.transform.rotation = Quaternion.Slerp(nakami.transform.rotation, nejigaku, 10 * Time.deltaTime);
	}
	
	public virtual
	void OnTriggerEnter(Collider aite)
	{
		// Hits are ignored while any death or respawn countdown is running.
		if (!(death_ignore <= 0)) return;
		if (aite.gameObject.tag == "tama_enemy")
		{
			Instantiate(flash, Vector3.zero, Quaternion.identity);
			GameObject.Find("sound/jiki_death").audio.Play();
			death_ignore = 10;
			zanki--;
		}
		if (aite.gameObject.tag == "enemy")
		{
			// An enemy body only costs a life while that enemy's life is above zero.
			if (((teki_kihon)(aite.gameObject.GetComponent("teki_kihon"))).life > 0)
			{
				GameObject.Find("sound/jiki_death").audio.Play();
				Instantiate(flash, Vector3.zero, Quaternion.identity);
				death_ignore = 10;
				zanki--;
			}
		}
	}
	
	public virtual
	void gaugesonzai()
	{
		// Refill is 0.02 per second, clamped to 0..1, and the bar's width equals the charge.
		charge += (0.02f * Time.deltaTime);
		charge = Mathf.Clamp01(charge);
		float t = charge;
		Vector3 tmm3 = gauge.transform.localScale;
		tmm3.x = t;
		gauge.transform.localScale = tmm3;
		Color sbc = new Color();
		Color ssc = new Color();
		ssc = Color.Lerp(gauge_kurocolor, gauge_akacolor, charge);
		// Below 0.5 the colour lerps from black toward red by charge, above 0.5 it is yellow, and
		// at 1 it is white; exactly 0.5 keeps the default Color.
		if (!(charge >= 0.5f))
		{
			sbc = ssc;
		}
		if (!(charge <= 0.5f))
		{
			sbc = gauge_kiirocolor;
		}
		if (charge == 1)
		{
			sbc = gauge_sirocolor;
		}
		gaugecolor.gameObject.renderer.material.color = sbc;
		
		
	}
	public virtual
	void gameover()
	{
		
	}
}
