/*
 * Turret that fires one aimed bullet at the hero object about every 0.4 seconds while its
 * teki_kihon is alive and fire is 1. Otherwise it holds a local z rotation of 90 degrees. Update
 * chooses between the two each frame, then clears fire whenever the turret is outside the screen
 * box. Firing is a two-state loop on sct and grd, using zkakudo to aim and nway to spawn bullets.
 */
using UnityEngine;

[System.Serializable]
public class houdai_tikubi : MonoBehaviour {
	public GameObject tgt;
	public int fire;
	public GameObject bullet1;
	public GameObject bullet2;
	public GameObject shootpoint1;
	public GameObject shootpoint2;
	public GameObject shooteffect;
	public GameObject yakkyou;
	teki_kihon tekihon;
	public float grd;
	public int sct;
	bool sflag;
	public float rolspd;
	float shootkankaku;

	public houdai_tikubi() {
		rolspd = 2;
	}

	public virtual void Start () {
		tekihon = ((teki_kihon)(gameObject.GetComponent("teki_kihon")));
		tgt = GameObject.Find("hero");
	}

	public virtual void Update () {
		if (tekihon.dead == 0) {
			if (fire == 1) {
				dream_houdai();
			} else {
				naosu();
			};
		};
		// Leaving the box x in (-5, 5), y in (-3, 3) clears fire, and nothing in this class sets
		// it back to 1.
		if(transform.position.x > 5) {
			fire = 0;
		};
		if(transform.position.x < -5) {
			fire = 0;
		};
		if(transform.position.y < -3) {
			fire = 0;
		};
		if(transform.position.y > 3) {
			fire = 0;
		};
	}

	/// <summary>
	/// Returns the angle from pos1 to pos2 in degrees, 0 to 360, measured from +x toward +y.
	/// Vector2.Angle is unsigned and the cross product's z equals -diff.y, so targets below get 360
	/// - c: diff (0, -1) gives 90, which becomes 270.
	/// </summary>
	public virtual float zkakudo(Vector3 pos1, Vector3 pos2) {
		Vector3 diff = (pos2 - pos1);
		Vector2 a = new Vector2(diff.x, diff.y);
		Vector2 b = new Vector2(1, 0);
		float c = Vector2.Angle(a, b);
		if (Vector3.Cross(a, b).z > 0) {
			c = 360 - c;
		};
		return c;
	}

	/// <summary>
	/// Turns at a fixed sokudo degrees per second in the shorter direction. Once the gap is under
	/// one frame's step, it snaps to the target angle and returns true.
	/// </summary>
	public virtual bool rotatekakudo(GameObject myobject, Vector3 mypos, Vector3 youpos, float sokudo) {
		bool tyakuti = false;
		float mykakudo = myobject.transform.rotation.eulerAngles.z;
		float setting = sokudo;
		float kakudo = zkakudo(mypos, youpos);
		float delta = Mathf.DeltaAngle(mykakudo, kakudo);
		float delta_abs = Mathf.Abs(delta);
		if (delta >= 0) {
			delta = sokudo;
		};
		if (delta < 0) {
			delta = -sokudo;
		};
		transform.Rotate(new Vector3(0, 0, delta) * Time.deltaTime);
		if (delta_abs < (sokudo * Time.deltaTime)) {
			transform.rotation = Quaternion.Euler(0, 0, kakudo);
			tyakuti = true;
		};
		return tyakuti;
	}

	public virtual void rotatekakudo2(GameObject myobject, Vector3 mypos, Vector3 youpos, float sokudo) {
		bool tyakuti = false;
		float mykakudo = myobject.transform.rotation.eulerAngles.z;
		float setting = sokudo;
		float kakudo = zkakudo(mypos, youpos);
		float delta = Mathf.DeltaAngle(mykakudo, kakudo);
		float delta_abs = Mathf.Abs(delta);
		// Unlike rotatekakudo, the rate is clamped to ±sokudo, so gaps smaller than sokudo degrees
		// turn proportionally slower.
		delta = Mathf.Clamp(delta, -setting, setting);
		transform.Rotate(new Vector3(0, 0, delta) * Time.deltaTime);
		if (delta_abs < (sokudo * Time.deltaTime)) {
			transform.rotation = Quaternion.Euler(0, 0, kakudo);
			tyakuti = true;
		};
	}

	public virtual void nway(int ways, float spread, float rol) {
		if (ways < 1) {
			ways = 1;
		};
		// Spreads ways bullets evenly over spread degrees centred on rol: ways 3, spread 30, rol
		// 90 gives 75, 90, 105. A single bullet flies at rol - spread/2.
		float base2 = rol - spread * 0.5f;
		float step = spread / Mathf.Max(1, ways - 1);
		float rotation;
		for (int i = 0; i < ways; i++) {
			rotation = base2 + step * i;
			Vector3 position = shootpoint1.transform.position;
			Quaternion rotation2 = Quaternion.Euler(0, 0, rotation);
			GameObject shoot = ((GameObject)(Instantiate(bullet1, position, rotation2)));
			dangan dan = null;
			dan = ((dangan)(shoot.GetComponent("dangan")));
			dan.sokudo = 3;
			dan.jidou_death = 3;
		};
	}

	public virtual void resetsct(int section) {
		sct = section;
		shootkankaku = 0;
		sflag = false;
		grd = 0;
	}

	public virtual void dream_houdai() {
		rolspd = 0.4f;
		// resetsct(1) zeroes grd, so the sct 1 block below fires in the same frame and returns to
		// sct 0, giving one shot per wait of just over 0.4 s.
		if (sct == 0) {
			if (grd > rolspd) {
				resetsct(1);
			};
		};
		if (sct == 1) {
			if (grd == 0) {
				float rol = zkakudo(transform.position, tgt.transform.position);
				nway(1, 0, rol);
				resetsct(0);
			};
		};
		grd += Time.deltaTime;
	}

	public virtual void naosu() {
		Quaternion rot = transform.localRotation;
		Vector3 euler = rot.eulerAngles;
		euler.z = 90;
		rot.eulerAngles = euler;
		transform.localRotation = rot;
	}
}
