/*
 * Steers a boss toward the kaji object while spinning two tire parts, and steps it through an
 * entry phase, a looping timed cycle and a death sequence. sct picks the phase and grd counts its
 * seconds; resetsct zeroes grd, so the first frame of each phase sees 0. Awake must run first,
 * since state_machine reads core's teki_kihon and deathmove writes to the bgkamera component.
 */
using UnityEngine;
using System;

[Serializable]
public class boss2 : MonoBehaviour {

/*初期化とか*/
public float spd = 1f; //移動する速度
public GameObject parts_tire;
public GameObject parts_tire2;
public float parts_tirespd = 2.0f;
public float yoko;

public GameObject oomoto;
public GameObject core;
public GameObject kaji;
public GameObject prope;

private float tailyoko;
private teki_kihon core_tekihon;

public float grd;
public int sct;

public GameObject missile;
private float mis_grade;
public float mis_kankaku = 0.5f;

private float bokoboko;

public GameObject exp;
public GameObject hahen;

public GameObject bgcam;
public bgkamera bgcamcmp;

public GameObject flash;
/******************************************************/



/******************************************************/
/*移動パーツ*/


// 毎フレーム
  public virtual void Update (){
tiremove();
parts_move();
state_machine();
}
//ここまで


/*タイヤの動き*/
//タイヤ
public virtual void tiremove(){parts_tire.transform.Rotate(0, 0, -360 * Time.deltaTime * parts_tirespd);
parts_tire2.transform.Rotate(0, 0, -360 * Time.deltaTime * parts_tirespd);}
//


/*尻尾の動き*/
//尻尾先端
public virtual void parts_move(){
}
//ここまで


/*目当てに向かって進む*/
//目当てはKAJI
public virtual void gottakaji(float sokudo){
Vector3 youpos = kaji.transform.position;
Vector3 mypos = transform.position;
float distance = Vector3.Distance(mypos, youpos);
// The step uses the offset without normalising it, so speed grows with distance; inside sokudo/5
// the speed is cut to the distance, e.g. sokudo 1 at distance 0.1 gives a step of 0.01 per second.
Vector3 dir = transform.TransformDirection(youpos - mypos);
if(distance < sokudo/5)sokudo = distance;
transform.position = transform.position + dir * sokudo * Time.deltaTime;
}


public virtual void gottakaji_it(float sokudo){
Vector3 youpos = kaji.transform.position;
Vector3 mypos = transform.position;
float distance = Vector3.Distance(mypos, youpos);
Vector3 dir = transform.TransformDirection(youpos - mypos);
// Differs from gottakaji only in cutting the speed once inside sokudo itself rather than a fifth
// of it.
if(distance < sokudo)sokudo = distance;
transform.position = transform.position + dir * sokudo * Time.deltaTime;
}




//リセットする奴
public virtual void resetsct(int section){sct = section;grd = 0;}

public virtual void Awake(){
	core_tekihon = (teki_kihon)core.gameObject.GetComponent("teki_kihon");
	bgcamcmp = (bgkamera)bgcam.GetComponent("bgkamera");
	
}
//ここまで




/*ぅんどーな*/
//めいんます
public virtual void state_machine(){

/*バトル始まるまで*/
if(sct == 0){waitmove();}
// Phases 100 to 103 only wait 5, 10, 6 and 5 seconds, then loop back to 100.
if(sct == 99){if(grd > 0.5f){resetsct(100);}}
if(sct == 100){if(grd > 5){resetsct(101);}}
if(sct == 101){if(grd > 10){resetsct(102);}}
if(sct == 102){if(grd > 6){resetsct(103);}}
if(sct == 103){if(grd > 5){resetsct(100);}}



//死んでなければ動く
if(sct < 10000)gottakaji(spd);

// The sct check keeps the death phase from restarting every frame.
if(core_tekihon.dead > 0 && sct != 10000){resetsct(10000);}
/*死んだ時の行動*/
if(sct == 10000){deathmove();}

grd += Time.deltaTime;
}

//入場時の動き
public virtual void waitmove(){
	spd = 0.2f;
	// Entry ends once z reaches 1 or less; phase 99 then waits half a second.
	if(transform.position.z <= 1)resetsct(99);
	
}

//死亡時の動き
public virtual void deathmove(){
	if(grd == 0)Instantiate(this.flash, Vector3.zero, Quaternion.identity);

	kaji.transform.position = new Vector3(-3,0,14);
	Vector3 pos = transform.position;
	pos.z = transform.position.z + 2*Time.deltaTime;
	transform.position = pos;
	pos = transform.position;
	pos.x = transform.position.x - 1*Time.deltaTime;
	transform.position = pos;
	bokoboko += Time.deltaTime;
		// Small explosions spawn about every 0.04 seconds within 3 units of the boss on each axis.
		if(bokoboko > 0.04f)
		{
			Vector3 kyu = transform.position;
			float size=3.0f;
			kyu += new Vector3(UnityEngine.Random.Range(-size,size),UnityEngine.Random.Range(-size,size),UnityEngine.Random.Range(-size,size));
			GameObject expsp;
			expsp = (GameObject)Instantiate(exp, kyu, Quaternion.identity);
			exp_spawner als = null;
			als = (exp_spawner)expsp.GetComponent("exp_spawner");
			als.type = 0;
			bokoboko = 0;
		}
		
	// After 5 seconds: a type 100 explosion, haba 20 on the background camera, the death sound,
	// and oomoto destroyed.
	if(grd > 5){Vector3 kyu = transform.position;
	GameObject expp;
	expp = (GameObject)Instantiate(exp, kyu, Quaternion.identity);
	exp_spawner als = null;
	als = (exp_spawner)expp.GetComponent("exp_spawner");
	als.type = 100;
	
	bgcamcmp.haba = 20;bokoboko = 0;
	GameObject.Find("sound/boss_death").audio.Play();
	Destroy(oomoto.gameObject);

	
	}
	
}
//ここまで



} // ←これが一番最後
