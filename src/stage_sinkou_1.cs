/*
 * Runs the stage as a timeline of thirteen sections, each a GameObject that Awake hides and Update
 * switches on once its section is current. sct holds the current section and grd the seconds spent
 * in it. Most sections advance after their time, while section 4 waits for the mid-boss and
 * section 10 for the boss, both read from teki_kihon components under their launch objects. After
 * section 12, the scene named nextlevel is loaded. Earlier sections are not switched off when
 * later ones start.
 */
using UnityEngine;

[System.Serializable]
public class stage_sinkou_1 : MonoBehaviour {
	public float grd;
	public int sct;
	public Transform hero;
	public string nextlevel;
	public GameObject section_0;
	public float section_0_time;
	public GameObject section_1;
	public float section_1_time;
	public GameObject section_2;
	public float section_2_time;
	public GameObject section_3;
	public float section_3_time;
	public GameObject section_4;
	public float section_4_time;
	public GameObject section_5;
	public float section_5_time;
	public GameObject section_6;
	public float section_6_time;
	public GameObject section_7;
	public float section_7_time;
	public GameObject section_8;
	public float section_8_time;
	public GameObject section_9;
	public float section_9_time;
	public GameObject section_10;
	public float section_10_time;
	public GameObject section_11;
	public float section_11_time;
	public GameObject section_12;
	public float section_12_time;
	teki_kihon chubosscmp;
	teki_kihon bosscmp;
	boss1 bosskoudou;
	public GameObject chuboss_kidou;
	public GameObject boss_kidou;

	/// <summary>
	/// Every section defaults to 10 seconds. Advancing needs grd strictly above the time, so a
	/// timed section ends on the first frame past it.
	/// </summary>
	public stage_sinkou_1() {
		section_0_time = 10;
		section_1_time = 10;
		section_2_time = 10;
		section_3_time = 10;
		section_4_time = 10;
		section_5_time = 10;
		section_6_time = 10;
		section_7_time = 10;
		section_8_time = 10;
		section_9_time = 10;
		section_10_time = 10;
		section_11_time = 10;
		section_12_time = 10;
	}

	/// <summary>
	/// Unlike the sections, chuboss_kidou and boss_kidou have no null check and must be set, and
	/// each child path below must exist, or Awake throws.
	/// </summary>
	public virtual void Awake () {
		if (section_0 != null) {
			section_0.gameObject.SetActiveRecursively(false);
		};
		if (section_1 != null) {
			section_1.gameObject.SetActiveRecursively(false);
		};
		if (section_2 != null) {
			section_2.gameObject.SetActiveRecursively(false);
		};
		if (section_3 != null) {
			section_3.gameObject.SetActiveRecursively(false);
		};
		if (section_4 != null) {
			section_4.gameObject.SetActiveRecursively(false);
		};
		if (section_5 != null) {
			section_5.gameObject.SetActiveRecursively(false);
		};
		if (section_6 != null) {
			section_6.gameObject.SetActiveRecursively(false);
		};
		if (section_7 != null) {
			section_7.gameObject.SetActiveRecursively(false);
		};
		if (section_8 != null) {
			section_8.gameObject.SetActiveRecursively(false);
		};
		if (section_9 != null) {
			section_9.gameObject.SetActiveRecursively(false);
		};
		if (section_10 != null) {
			section_10.gameObject.SetActiveRecursively(false);
		};
		if (section_11 != null) {
			section_11.gameObject.SetActiveRecursively(false);
		};
		if (section_12 != null) {
			section_12.gameObject.SetActiveRecursively(false);
		};
		chuboss_kidou.gameObject.SetActiveRecursively(false);
		boss_kidou.gameObject.SetActiveRecursively(false);
		chubosscmp = ((teki_kihon)(chuboss_kidou.transform.FindChild("chuboss1_hontai/atama_0/SHT_atama").GetComponent("teki_kihon")));
		bosscmp = ((teki_kihon)(boss_kidou.gameObject.transform.FindChild("boss1_hontai/core").gameObject.GetComponent("teki_kihon")));
		bosskoudou = ((boss1)(boss_kidou.transform.FindChild("boss1_hontai").GetComponent("boss1")));
	}

	/// <summary>
	/// The grd == 0 checks in Update rely on this zeroing to run one-time work on a section's first
	/// frame.
	/// </summary>
	public virtual void resetsct(int section) {
		sct = section;
		grd = 0;
	}

	/// <summary>
	/// The section blocks are separate ifs in ascending order, so a block that calls resetsct lets
	/// the next block run in the same frame with grd at 0. grd advances only once per frame, at the
	/// end.
	/// </summary>
	public virtual void Update () {
		if (sct == 0) {
			if (section_0 != null) {
				// Activation is repeated on every frame the section is current, not just once.
				section_0.SetActiveRecursively(true);
			};
			if (grd > section_0_time) {
				resetsct(1);
			};
		};
		if (sct == 1) {
			if (section_1 != null) {
				section_1.SetActiveRecursively(true);
			};
			if (grd > section_1_time) {
				resetsct(2);
			};
		};
		if (sct == 2) {
			if (section_2 != null) {
				section_2.SetActiveRecursively(true);
			};
			if (grd > section_2_time) {
				resetsct(3);
			};
		};
		if (sct == 3) {
			if (section_3 != null) {
				section_3.SetActiveRecursively(true);
			};
			if (grd > section_3_time) {
				resetsct(4);
			};
		};
		if (sct == 4) {
			// The mid-boss and its section are activated only on the first frame, when grd is 0. If
			// section 3 ends in the same frame, section 4 is entered with grd at 0, so this still runs.
			if (grd == 0) {
				if (section_4 != null) {
					section_4.SetActiveRecursively(true);
				};
				chuboss_kidou.SetActiveRecursively(true);
			};
			if (chubosscmp.dead > 0) {
				resetsct(5);
			};
		};
		if (sct == 5) {
			if (section_5 != null) {
				section_5.SetActiveRecursively(true);
			};
			if (grd > section_5_time) {
				resetsct(6);
			};
		};
		if (sct == 6) {
			if (section_6 != null) {
				section_6.SetActiveRecursively(true);
			};
			if (grd > section_6_time) {
				resetsct(7);
			};
		};
		if (sct == 7) {
			if (section_7 != null) {
				section_7.SetActiveRecursively(true);
			};
			// The boss is switched on from section 7 while sections 7 to 9 still run on timers,
			// and its defeat is only checked in section 10.
			if (boss_kidou != null) {
				boss_kidou.SetActiveRecursively(true);
			};
			if (grd > section_7_time) {
				resetsct(8);
			};
		};
		if (sct == 8) {
			if (section_8 != null) {
				section_8.SetActiveRecursively(true);
			};
			if (grd > section_8_time) {
				resetsct(9);
			};
		};
		if (sct == 9) {
			if (section_9 != null) {
				section_9.SetActiveRecursively(true);
			};
			if (grd > section_9_time) {
				resetsct(10);
			};
		};
		if (sct == 10) {
			// On the first frame of section 10, the boss's kaji child is moved to (2, 0, 0) and
			// the boss's own section counter is set to 99.
			if (grd == 0) {
				boss_kidou.transform.FindChild("kaji").transform.position = new Vector3(2, 0, 0);
				bosskoudou.resetsct(99);
			};
			if (section_10 != null) {
				section_10.SetActiveRecursively(true);
			};
			if (bosscmp.dead > 0) {
				resetsct(11);
			};
		};
		if (sct == 11) {
			if (section_11 != null) {
				section_11.SetActiveRecursively(true);
			};
			if (grd > section_11_time) {
				resetsct(12);
			};
		};
		if (sct == 12) {
			if (section_12 != null) {
				section_12.SetActiveRecursively(true);
			};
			// No section follows, so sct stays 12 and this call repeats on every later Update that
			// runs.
			if (grd > section_12_time) {
				Application.LoadLevel(nextlevel);
			};
		};
		grd += Time.deltaTime;
	}
}
