/*
 * Fires aimed bullets at the object named hero while its teki_kihon reports it alive: fire mode 1
 * shoots one bullet every 0.4 seconds, mode 2 shoots ten over 15 degrees every 0.9 seconds, and
 * any other mode holds the local z angle at 90. zkakudo gives the aim angle, nway spawns the
 * bullets, and sct with grd times each volley. Start must run before Update, which reads the
 * cached component.
 */
using UnityEngine;
using System;

[Serializable]
public class houdai_mini : MonoBehaviour {

/*初期化とか*/
public int type; //種類 0:小  1:中  2:大  3:タレット
public GameObject tgt;
public int fire; //1:なに 2:きょう
public GameObject bullet1;
public GameObject bullet2;
public GameObject shootpoint1;
public GameObject shootpoint2;
public GameObject shooteffect;
public GameObject yakkyou;

private teki_kihon tekihon;
	
public float grd;
public int sct;

private bool sflag;

public float rolspd = 2;


private float shootkankaku;

/******************************************************/






// start関数
  public virtual void Start (){
  tekihon = (teki_kihon)gameObject.GetComponent("teki_kihon");
  tgt = GameObject.Find("hero");
}






// 毎フレーム
  public virtual void Update (){

  if(tekihon.dead == 0)
  {
    if(fire == 1)dream_houdai();
    else if(fire == 2)dream_houdai_kyou();
    else naosu();
   }

}
//ここまで







// 角度出す奴
public virtual float zkakudo( Vector3 pos1, Vector3 pos2){

Vector3 p1p2 = pos2 - pos1;
Vector2 pos1pos2 = new Vector2 (p1p2.x, p1p2.y);
Vector2 xjiku = new Vector2 (1, 0);
float z_ = Vector2.Angle (pos1pos2, xjiku);
// The cross product's z is minus the offset's y, so a target below maps into 180 to 360; e.g. a
// target straight down gives 90, then 270.
if (Vector3.Cross (pos1pos2, xjiku).z > 0){
 z_=360-z_;
}
return z_;
}
  


//対象に向かって回転する(角度) 使用可能
public virtual bool rotatekakudo(GameObject myobject, Vector3 mypos, Vector3 youpos, float sokudo){
//対象 自分の位置 ターゲットの位置 回転速度

bool settyaku = false;




float mynowz;
mynowz = 0;




mynowz = myobject.transform.rotation.eulerAngles.z;




float spd = sokudo;




float targetz = zkakudo(mypos, youpos);




float angleDiff = Mathf.DeltaAngle(mynowz, targetz);




float diff = Mathf.Abs(angleDiff);
if(angleDiff>=0)angleDiff = spd;
if(angleDiff<0)angleDiff = -spd;




// Turns at a fixed sokudo degrees per second the shorter way; e.g. 90 with a 0.02 second frame
// gives 1.8 degrees.
transform.Rotate(new Vector3(0,0,angleDiff)*Time.deltaTime);




// Snaps to the target once less than one frame's step remains, so it does not overshoot, and
// reports arrival.
if (diff < spd * Time.deltaTime)
{
 transform.rotation = Quaternion.Euler(0,0,targetz);
settyaku = true;

}

return settyaku;
}




//入力角度に対して矯正回転(角度) 使用可能




public virtual void rotatekakudo2(GameObject myobject, Vector3 mypos, Vector3 youpos, float sokudo){
//対象 自分の位置 ターゲットの位置 回転速度
bool settyaku = false;




float mynowz;
mynowz = 0;

mynowz = myobject.transform.rotation.eulerAngles.z;




float spd = sokudo;




float targetz = zkakudo(mypos, youpos);




float angleDiff = Mathf.DeltaAngle(mynowz, targetz);




float diff = Mathf.Abs(angleDiff);




// Clamping means differences below sokudo turn at a rate equal to the difference, so the turn
// slows near the target.
angleDiff = Mathf.Clamp(angleDiff, -spd, spd);




transform.Rotate(new Vector3(0,0,angleDiff)*Time.deltaTime);





if (diff < spd * Time.deltaTime)
{
 transform.rotation = Quaternion.Euler(0,0,targetz);
settyaku = true;
}
}


/********************************************/

// リセットする奴
public virtual void resetsct(int section){
sct = section;
shootkankaku = 0;
sflag = false;
grd = 0;
}

//小
public virtual void dream_houdai(){
rolspd = 0.4f;
  // When the wait ends, resetsct zeroes grd and the sct == 1 check runs in the same frame, so the
  // shot fires at once and the wait restarts.
  if(sct == 0){if(grd > rolspd){resetsct(1);}}
  if(sct == 1){

  if(grd == 0){
      float kakudo = zkakudo(transform.position, tgt.transform.position);
      nway(1,0,kakudo);
      resetsct(0);
    }
      
  }
  grd += Time.deltaTime;
}



//中
public virtual void dream_houdai_kyou(){
  rolspd = 0.9f;
  if(sct == 0){if(grd > rolspd){resetsct(1);}}
  if(sct == 1){

    if(grd == 0){
      float kakudo = zkakudo(transform.position, tgt.transform.position);
      nway(10,15,kakudo);
    }


    resetsct(0);
  }
  grd += Time.deltaTime;
}




public virtual void dream_houdai_saikyou(){
  // Uses whatever rolspd was last set.
  if(sct == 0){if(grd > rolspd){resetsct(1);}}
  if(sct == 1){

    if(grd == 0){
      float kakudo = zkakudo(transform.position, tgt.transform.position);
      nway(10,30,kakudo);
      resetsct(0);
    }
      
  }
  grd += Time.deltaTime;
}



//n-way弾を発射する
public virtual void nway(int ways, float spread, float rol){
  if(ways < 1)ways = 1;

  // Angle of the first bullet; e.g. 10 ways over 15 degrees at rol 0 start at -7.5 and step 15/9,
  // ending at 7.5.
  float halfSpread = rol - (spread * 0.5f);


  // Max keeps one bullet from dividing by zero; it then flies straight at rol.
  float step = spread / (Mathf.Max (1, (ways - 1)));

  float angle;
  for(int i = 0; i < ways; i++)
  {
  angle = halfSpread + step * i;

  Vector3 position = shootpoint1.transform.position;
  Quaternion rotation = Quaternion.Euler(0,0,angle);
  GameObject shoot =(GameObject)Instantiate(bullet1, position, rotation);
  dangan dan = null;
  dan = (dangan)shoot.GetComponent("dangan");dan.sokudo = 3;dan.jidou_death = 3;
  }
}


public virtual void zenhoui(){grd += Time.deltaTime;}

public virtual void naosu(){
	int a;a = 90;
Quaternion c =   transform.localRotation; Vector3 b = c.eulerAngles;
b.z = a;  c.eulerAngles = b;    transform.localRotation = c;
}
































} // ←これが一番最後
