/*
 * Ground enemy that drives along its local x at spd and turns its houtou turret toward the hero,
 * firing while roughly aimed. The first time teki_kihon.life falls below 150, it hides the turret
 * and creates an explosion spawner.
 */
using UnityEngine;

[System.Serializable]
public class zako2_sensha : MonoBehaviour {
	public GameObject target;
	public teki_kihon tekihon;
	public int type;
	public float spd;
	public GameObject houtou;
	public GameObject exp_spawns;
	public GameObject bullet;
	float tama_kankaku;
	float tama_utta;
	bool houtoudeath;

	public zako2_sensha() {
		spd = 1;
	}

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

	public virtual void Start () {
		tekihon = ((teki_kihon)(gameObject.GetComponent("teki_kihon")));
		target = GameObject.Find("hero");
	}

	public virtual void Update () {
		transform.Translate(Vector3.right * spd * Time.deltaTime);
		aimhero();
	}

	public virtual void aimhero() {
		float kakudo = zkakudo(transform.position, target.transform.position);
		Quaternion hdLookRotation = Quaternion.Euler(0, 0, kakudo);
		// delta is the signed shortest turn, clamped to 3 and scaled by deltaTime * 60. The turret
		// therefore turns at most 3 degrees per 60 fps frame, or 180 degrees per second.
		float delta = Mathf.DeltaAngle(houtou.transform.rotation.eulerAngles.z, kakudo);
		float kaku = Mathf.Abs(delta);
		float aimspeed = 3;
		if (delta > aimspeed) {
			delta = aimspeed;
		};
		if (delta < -aimspeed) {
			delta = -aimspeed;
		};
		houtou.transform.Rotate(new Vector3(0, 0, delta) * Time.deltaTime * 60);
		// Within 15 degrees of the aim, a bullet spawns every 0.2 s with a random sideways offset
		// of up to 0.05. Aiming further off resets the timer.
		if (kaku < 15) {
			tama_utta += Time.deltaTime;
			tama_kankaku += Time.deltaTime;
			if(tama_kankaku > 0.2f) {
				GameObject SpawnBullet = ((GameObject)(Instantiate(bullet, houtou.transform.position, houtou.transform.rotation)));
				SpawnBullet.transform.Translate(new Vector3(0, Random.Range(-0.05f, 0.05f), 0));
				tama_kankaku = 0;
			};
		} else {
			tama_kankaku = 0;
			tama_utta = 0;
		};
		// houtoudeath makes the explosion and hiding happen only once.
		if (tekihon.life < 150 && !(houtoudeath)) {
			GameObject exp = ((GameObject)(Instantiate(exp_spawns, transform.position, Quaternion.identity)));
			houtou.gameObject.SetActiveRecursively(false);
			houtoudeath = true;
		};
	}
}
