/*
 * Runs a stage as a timeline of up to thirteen section objects: Awake switches them and the two
 * boss launch objects off, and Update switches on the section matching sct and moves on after that
 * section's time. Sections 4 and 10 wait for the midboss or boss teki_kihon to report dead, and
 * once section 12's time passes the level ed00 is loaded. Nothing here switches a section off
 * again, so earlier sections stay active. The checks run in order within one frame, so advancing
 * lets the next section's block run at once with grd at 0.
 */
using UnityEngine;
using System;

[Serializable]
public class stage_sinkou_2 : MonoBehaviour {

/*初期化とか*/











public float grd;
public int sct;

public Transform hero;



/// <summary>
/// Each section pairs an object with the seconds it lasts; sections 4 and 10 end on a kill instead.
/// </summary>
public GameObject section_0;public float section_0_time = 10;
public GameObject section_1;public float section_1_time = 10;
public GameObject section_2;public float section_2_time = 10;
public GameObject section_3;public float section_3_time = 10;
public GameObject section_4;public float section_4_time = 10;
public GameObject section_5;public float section_5_time = 10;
public GameObject section_6;public float section_6_time = 10;
public GameObject section_7;public float section_7_time = 10;
public GameObject section_8;public float section_8_time = 10;
public GameObject section_9;public float section_9_time = 10;
public GameObject section_10;public float section_10_time = 10;
public GameObject section_11;public float section_11_time = 10;
public GameObject section_12;public float section_12_time = 10;




public GameObject chuboss;
public teki_kihon chubosscmp;
public teki_kihon bosscmp;

public boss1 bosskoudou;

public GameObject chuboss_kidou;
public GameObject boss_kidou;

/******************************************************/


// Awake関数
  public virtual void Awake (){

  // Null sections are skipped, so slots may be left empty; the two launch objects below are
  // required.
  if(section_0 != null)section_0.gameObject.SetActiveRecursively(false);
  if(section_1 != null)section_1.gameObject.SetActiveRecursively(false);
  if(section_2 != null)section_2.gameObject.SetActiveRecursively(false);
  if(section_3 != null)section_3.gameObject.SetActiveRecursively(false);
  if(section_4 != null)section_4.gameObject.SetActiveRecursively(false);
  if(section_5 != null)section_5.gameObject.SetActiveRecursively(false);
  if(section_6 != null)section_6.gameObject.SetActiveRecursively(false);
  if(section_7 != null)section_7.gameObject.SetActiveRecursively(false);
  if(section_8 != null)section_8.gameObject.SetActiveRecursively(false);
  if(section_9 != null)section_9.gameObject.SetActiveRecursively(false);
  if(section_10 != null)section_10.gameObject.SetActiveRecursively(false);
  if(section_11 != null)section_11.gameObject.SetActiveRecursively(false);
  if(section_12 != null)section_12.gameObject.SetActiveRecursively(false);
  chuboss_kidou.gameObject.SetActiveRecursively(false);
  boss_kidou.gameObject.SetActiveRecursively(false);

  // These children are found by path while their parents are inactive, so they must exist under
  // exactly these names.
  chubosscmp = (teki_kihon)chuboss_kidou.transform.FindChild("chuboss1_hontai/atama_0/SHT_atama").GetComponent("teki_kihon");
  bosscmp = (teki_kihon)boss_kidou.gameObject.transform.FindChild("boss1_hontai/core").gameObject.GetComponent("teki_kihon");

  bosskoudou = (boss1)boss_kidou.transform.FindChild("boss1_hontai").GetComponent("boss1");
}




//リセットする奴>ここから
public virtual void resetsct(int section){sct = section; grd = 0;}
//ここまで



// Update関数
public virtual void Update (){


  //ぷろろーぐ
  if(sct == 0){if(section_0 != null)section_0.SetActiveRecursively(true); if (grd > section_0_time){resetsct(1);}}
  if(sct == 1){if(section_1 != null)section_1.SetActiveRecursively(true); if (grd > section_1_time){resetsct(2);}}
  if(sct == 2){if(section_2 != null)section_2.SetActiveRecursively(true); if (grd > section_2_time){resetsct(3);}}
  // When this time passes, the midboss section starts in the same frame, switching on section 4
  // and the midboss launch object only on its first frame.
  if(sct == 3){if(section_3 != null)section_3.SetActiveRecursively(true); if (grd > section_3_time){resetsct(4);}}

  //中ボス倒すまで進まない
  if(sct == 4){ if(grd == 0){if(section_4 != null)section_4.SetActiveRecursively(true); chuboss_kidou.SetActiveRecursively(true);} if(chubosscmp.dead > 0){resetsct(5);}}
  //ここまで

  if(sct == 5){if(section_5 != null)section_5.SetActiveRecursively(true); if (grd > section_5_time){resetsct(6);}}
  if(sct == 6){if(section_6 != null)section_6.SetActiveRecursively(true); if (grd > section_6_time){resetsct(7);}}
  // The boss launch object is switched on here, three sections before the boss fight at sct 10.
  if(sct == 7){if(section_7 != null)section_7.SetActiveRecursively(true); if(boss_kidou != null)boss_kidou.SetActiveRecursively(true); if (grd > section_7_time){resetsct(8);}}
  if(sct == 8){if(section_8 != null)section_8.SetActiveRecursively(true); if (grd > section_8_time){resetsct(9);}}
  if(sct == 9){if(section_9 != null)section_9.SetActiveRecursively(true); if (grd > section_9_time){resetsct(10);}}



  //ボス倒すまで進まない
  if(sct == 10){
  // Only on the first frame of section 10, kaji is placed at (2,0,0) and the boss behaviour is
  // sent to its section 99.
  if(grd == 0){boss_kidou.transform.FindChild("kaji").transform.position = new Vector3(2,0,0); bosskoudou.resetsct(99);}
  if(section_10 != null)section_10.SetActiveRecursively(true);
  // Progress past the boss waits only on the core's dead flag, with no time limit.
  if(bosscmp.dead > 0){resetsct(11);}}
  //ここまで
  


  if(sct == 11){if(section_11 != null)section_11.SetActiveRecursively(true); if (grd > section_11_time){resetsct(12);}}
  // Section 12 is switched on every frame until its time passes, then ed00 loads.
  if(sct == 12){if(section_12 != null)section_12.SetActiveRecursively(true); if (grd > section_12_time){Application.LoadLevel("ed00");}}


  
  // Added after all checks, so a section entered this frame still reads grd as 0; with the default
  // 10 seconds, sections 0 to 3 take about 40 seconds before the midboss.
  grd += Time.deltaTime;
}


/****************************************************/



} // ←これが一番最後
