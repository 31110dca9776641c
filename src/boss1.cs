/*
 * Drives a boss enemy each frame: it sways the body, spins the propeller and swings the tail, then
 * runs a state machine keyed by sct that switches the fire flags of the attached turret components
 * and moves the body toward the kaji object. Section 0 waits until the body reaches z ≤ 1. Section
 * 99 pulls z toward 0. Sections 100→101→102→103→100 then cycle attack patterns on timers kept in
 * grd, which resetsct zeroes. Once the core's teki_kihon reports dead, section 10000 runs the
 * death sequence until the parent object oomoto is destroyed. Awake must run first, since every
 * phase uses the components it caches.
 */
using UnityEngine;

public class boss1 : MonoBehaviour {
	
	/// <summary>
	/// Rate passed to gottakaji every frame; waitmove overwrites it with 0.2.
	/// </summary>
	public float spd=1;
	/// <summary>
	/// Time accumulator that feeds the sway sine in yurayura.
	/// </summary>
	public float yoko;
	public GameObject oomoto;
	public GameObject core;
	public GameObject kaji;
	public GameObject wing_ue;
	public GameObject wing_sita;
	public GameObject filefire;
	public GameObject kaenhousha1;
	public GameObject kaenhousha2;
	public GameObject mini1;
	public GameObject mini2;
	public GameObject mini3;
	public GameObject mini4;
	
	public GameObject prope;
	public GameObject tail;
	/// <summary>
	/// Peak tail angle in degrees; tailgenki multiplies the frequency of the tail's sine.
	/// </summary>
	public float tailhaba=15;
	public float tailgenki=5;
	private float tailyoko;
	//作った
	private houdai_boss1a filefire_cmp;
	private houdai_kihon kaenhousha1_cmp;
	private houdai_kihon kaenhousha2_cmp;
	private houdai_mini mini1_cmp;
	private houdai_mini mini2_cmp;
	private houdai_mini mini3_cmp;
	private houdai_mini mini4_cmp;
	//敵の機能情報取得
	private teki_kihon core_tekihon;
	private teki_kihon filefire_tekihon;
	private teki_kihon kaenhousha1_tekihon;
	private teki_kihon kaenhousha2_tekihon;
	private teki_kihon mini1_tekihon;
	private teki_kihon mini2_tekihon;
	private teki_kihon mini3_tekihon;
	private teki_kihon mini4_tekihon;
	
	
	/// <summary>
	/// Seconds spent in the current section; resetsct zeroes it and state_machine adds deltaTime at
	/// the very end, so grd is exactly 0 only within the frame in which a section is entered.
	/// </summary>
	public float grd;
	public int sct;
	
	//攻撃ミサイル
	public GameObject missile;//発射ミサイル
	/// <summary>
	/// Time since the last missile in section 103.
	/// </summary>
	private float mis_grade;//グレード
	public float mis_kankaku=0.5f;//ミサイル発射感覚
	
	/// <summary>
	/// Time since the last small explosion in deathmove.
	/// </summary>
	private float bokoboko;
	public GameObject exp;//爆発ポイント
	public GameObject hahen;//破片
	
	public GameObject bgcam;//bg操作
	public bgkamera bgcamcmp;
	
	public GameObject flash;
	
	
	/// <summary>
	/// yurayura sets this frame's rotation before state_machine, so gottakaji's TransformDirection
	/// uses the current sway angle.
	/// </summary>
	void Update () {
		yurayura();
		parts_move();
		state_machine();
		
	}
	
	void yurayura()
	{
		yoko+=Time.deltaTime;
		// Gives ±10 degrees of roll about z and ±2 about x (na/5), with a period of about 2π
		// seconds.
		var na=Mathf.Sin(yoko)*10;
		var angle=Quaternion.Euler(na/5,0,na);
		// The rotation is assigned, not added, so the sway never accumulates.
		transform.rotation=angle;
		}
	
	
	void parts_move()
	{
		// 360 × 1.5 gives 540 degrees per second about the propeller's local x.
		prope.transform.Rotate(new Vector3(360,0,0)*Time.deltaTime*1.5f);
		
		tailyoko+=Time.deltaTime;
		// With the defaults 5 and 15 the tail swings ±15 degrees with a period of 2π/5 ≈ 1.26 s;
		// it is set as a world rotation, so the body's sway does not carry into it.
		var na=Mathf.Sin(tailyoko*tailgenki)*tailhaba;
		var angle=Quaternion.Euler(0,0,na);
		tail.transform.rotation=angle;
		
	}

	
	
	/// <summary>
	/// Steps the body toward kaji by the offset scaled by sokudo·deltaTime, with the offset first
	/// rotated by this transform. Once the distance drops below sokudo/5 the factor becomes the
	/// distance itself, so the steps shrink faster near the target. Example: sokudo 0.2 and
	/// distance 0.03 (&lt; 0.04) give a factor of 0.03.
	/// </summary>
	public virtual void gottakaji(float sokudo)
	{
		Vector3 targetVector0=kaji.transform.position;
	    Vector3 targetVector1=transform.position;
		float distance=Vector3.Distance(targetVector0,targetVector1);
		Vector3 targetVector=transform.TransformDirection(targetVector0-targetVector1);
		if(distance<sokudo/5)
		{
			sokudo=distance;
		}
		transform.position=transform.position+targetVector*sokudo*Time.deltaTime;
		}
		
		
		
	/// <summary>
	/// Same as gottakaji, except the factor switches to the distance as soon as the distance is
	/// below sokudo itself.
	/// </summary>
	public virtual void gottakaji_it(float sokudo)
	{
		Vector3 targetVector0=kaji.transform.position;
	    Vector3 targetVector1=transform.position;
		float distance=Vector3.Distance(targetVector0,targetVector1);
		Vector3 targetVector=transform.TransformDirection(targetVector0-targetVector1);
		if(distance<sokudo)
		{
			sokudo=distance;
		}
		transform.position=transform.position+targetVector*sokudo*Time.deltaTime;
		}
	
	/// <summary>
	/// Every section change zeroes grd, so each section's time limits count from the moment it is
	/// entered.
	/// </summary>
	public virtual void resetsct(int section)
	{
	sct=section;
	grd=0;
	}
	
	
	//初期化用関数
	public virtual void Awake(){
		kaenhousha1_cmp=kaenhousha1.GetComponent("houdai_kihon")as houdai_kihon;
		kaenhousha2_cmp=kaenhousha2.GetComponent("houdai_kihon")as houdai_kihon;
		filefire_cmp=filefire.GetComponent("houdai_boss1a")as houdai_boss1a;
		mini1_cmp=mini1.GetComponent("houdai_mini")as houdai_mini;
		mini2_cmp=mini2.GetComponent("houdai_mini")as houdai_mini;
		mini3_cmp=mini3.GetComponent("houdai_mini")as houdai_mini;
		mini4_cmp=mini4.GetComponent("houdai_mini")as houdai_mini;
		
		
		core_tekihon=core.gameObject.GetComponent("teki_kihon")as teki_kihon;
		kaenhousha1_tekihon=kaenhousha1.GetComponent("teki_kihon")as teki_kihon;
		kaenhousha2_tekihon=kaenhousha2.GetComponent("teki_kihon")as teki_kihon;
		filefire_tekihon=filefire.GetComponent("teki_kihon")as teki_kihon;
		mini1_tekihon=mini1.GetComponent("teki_kihon")as teki_kihon;
		mini2_tekihon=mini2.GetComponent("teki_kihon")as teki_kihon;
		mini3_tekihon=mini3.GetComponent("teki_kihon")as teki_kihon;
		mini4_tekihon=mini4.GetComponent("teki_kihon")as teki_kihon;
		
		bgcamcmp=bgcam.GetComponent("bgkamera")as bgkamera;
		
		}
	
	
	public virtual void state_machine()
	{
		// sct starts at 0, so the boss begins in this waiting approach.
		if(sct==0){waitmove();}
		
		
		
		if(sct==99)
		{
			// When waitmove switches to 99 earlier in this same frame, grd is still 0 here, so the
			// sound plays once, on the entry frame.
			if(grd==0){GameObject.Find("sound/deathexplod").audio.Play();}
			Vector3 nowpos=transform.position;
			// z shrinks by z/10·60·deltaTime, about a tenth per frame at 60 fps (z 1 → 0.9); Max
			// keeps it from going below 0.
			nowpos.z =nowpos.z + (nowpos.z/10* -1) * Time.deltaTime * 60;
			nowpos.z=Mathf.Max(nowpos.z,0);
			transform.position=nowpos;
			// After half a second the attack cycle begins at section 100.
			if(grd>0.5f){resetsct(100);}
			
		}
		
		
		// Attack A for 5 s: fire the filefire turret and mini mode 1, flamethrowers off.
		if(sct==100)
		{
			kaenhousha1_cmp.fire=false;
			kaenhousha2_cmp.fire=false;
			filefire_cmp.fire=true;
			mini1_cmp.fire=1;
			mini2_cmp.fire=1;
			mini3_cmp.fire=1;
			mini4_cmp.fire=1;
			if(grd>5){resetsct(101);}
			
		}
		
		
		if(sct==101)
		{
			kaenhousha1_cmp.fire=true;
			kaenhousha2_cmp.fire=true;
			filefire_cmp.fire=false;
			mini1_cmp.fire=0;
			mini2_cmp.fire=0;
			mini3_cmp.fire=0;
			mini4_cmp.fire=0;
			// The flamethrower phase ends early once both flame turrets report dead, or else after
			// 10 s.
			if(kaenhousha1_tekihon.dead>0&&kaenhousha2_tekihon.dead>0){resetsct(102);}
			if(grd>10){resetsct(102);}
			
		}
		
		if(sct==102)
		{
			kaenhousha1_cmp.fire=false;
			kaenhousha2_cmp.fire=false;
			filefire_cmp.fire=true;
			mini1_cmp.fire=2;
			mini2_cmp.fire=2;
			mini3_cmp.fire=2;
			mini4_cmp.fire=2;
			// Attack C for 6 s, with the mini turrets in mode 2.
			if(grd>6){resetsct(103);}
			
		}
		
		
		if(sct==103)
		{
		
			kaenhousha1_cmp.fire=false;
			kaenhousha2_cmp.fire=false;
			filefire_cmp.fire=true;
			
			kaenhousha1_cmp.fire=false;
			kaenhousha2_cmp.fire=false;
			filefire_cmp.fire=true;
			
			mini1_cmp.fire=1;
			mini2_cmp.fire=1;
			mini3_cmp.fire=0;
			mini4_cmp.fire=0;
			// With the default mis_kankaku of 0.5, a missile spawns about every half second at the
			// boss's x and z, with a random y in [-2, 2], turned 180 degrees about z. After 5 s
			// the cycle returns to 100.
			mis_grade+=Time.deltaTime;
			if(mis_grade>mis_kankaku)
			{
			mis_grade=0;
			Vector3 spawnposition=transform.position;
			spawnposition.y=Random.Range(-2f,2f);
			GameObject abc=Instantiate(missile,spawnposition,Quaternion.Euler(0,0,180))as GameObject;
			
			}
			
			if(grd>5){resetsct(100);}
			
		}
		
		
		
		// Homing toward kaji runs in every section below 10000, including the approach sections.
		if(sct<10000){gottakaji(spd);};
		
		
		if(sct==1000)
		{
			
		}
		
		// Core death overrides any section. The sct != 10000 guard stops grd from being re-zeroed
		// every frame, which would repeat the flash and keep grd from ever passing 5.
		if(core_tekihon.dead>0){if(sct!=10000){resetsct(10000);}}
		
		if(sct==10000){deathmove();}
		
		
		// Added after all section logic, so a section entered this frame starts the next frame at
		// grd = deltaTime.
		grd+=Time.deltaTime;
		
		}		
		
		
	
	
	
	/// <summary>
	/// Disarms every turret and slows homing to 0.2. The attack cycle starts once the body has come
	/// to z ≤ 1.
	/// </summary>
	public virtual void waitmove()
	{
		
		kaenhousha1_cmp.fire=false;
		kaenhousha2_cmp.fire=false;
		filefire_cmp.fire=false;
		mini1_cmp.fire=0;
		mini2_cmp.fire=0;
		mini3_cmp.fire=0;
		mini4_cmp.fire=0;
		
		spd=0.2f;
			
		
		//次のセクションに移行
		if(transform.position.z<=1){resetsct(99);}
	}
	
	
	/// <summary>
	/// Runs each frame in section 10000, where gottakaji is skipped. resetsct(10000) is called just
	/// before in the same frame, so grd == 0 only on the first pass and the flash spawns once.
	/// </summary>
	public virtual void deathmove()
	{
		
		
		if(grd==0)
	{
	Instantiate(flash,new Vector3(0,0,0),Quaternion.identity);
	
	}
		
		
		//位置調整
		kaji.transform.position=new Vector3(-3,0,14);
		
		
		
		Vector3 nowpos=transform.position;
		// Drifts the wreck away at +2 z and −1 x units per second.
		nowpos.z=nowpos.z+2*Time.deltaTime;
		nowpos.x=nowpos.x-1*Time.deltaTime;
		transform.position=nowpos;
		
		
		kaenhousha1_cmp.fire=false;
		kaenhousha2_cmp.fire=false;
		filefire_cmp.fire=false;
		mini1_cmp.fire=0;
		mini2_cmp.fire=0;
		mini3_cmp.fire=0;
		mini4_cmp.fire=0;
		
		
		bokoboko+=Time.deltaTime;
		
		// Spawns a small explosion about every 0.04 s (at most one per frame), offset randomly up
		// to ±3 units on each axis, with exp_spawner type 0.
		if(bokoboko>0.04f)
		{
			Vector3 pos=transform.position;
			float akirameta=3f;
			pos=pos+new Vector3(Random.Range(-akirameta,akirameta),Random.Range(-akirameta,akirameta),Random.Range(-akirameta,akirameta));
			GameObject doko=Instantiate(exp,pos,Quaternion.identity)as GameObject;
			exp_spawner doko_cmp=null;
			doko_cmp=doko.GetComponent("exp_spawner")as exp_spawner;
			doko_cmp.type=0;
			bokoboko=0;
			
		}
		
		
		
		// After 5 s: one type-100 explosion at the body, haba 20 on the background camera
		// component, the death sound, and destruction of oomoto.
		if(grd>5)
		{
		//最後の爆発
		Vector3 pos=transform.position;
		
		GameObject doko=Instantiate(exp,pos,Quaternion.identity)as GameObject;
		exp_spawner doko_cmp=null;
		doko_cmp=doko.GetComponent("exp_spawner")as exp_spawner;
		doko_cmp.type=100;
	
		bgcamcmp.haba=20;
		
		
		bokoboko=0;
		GameObject.Find("sound/boss_death").audio.Play();
		
		Destroy(oomoto.gameObject);
		}
	}
	
	

	
	
}
