/*
 * Enemy that rises from negative z to the z 0 plane and homes on the hero between 1.5 and 5
 * seconds of life. After that it keeps its last heading. It destroys itself once teki_kihon.dead
 * exceeds 1.
 */
using UnityEngine;

[System.Serializable]
public class zako1_flafla : MonoBehaviour {
	public GameObject target;
	public float sokudo;
	public float grd;
	float houkou;
	public GameObject kaji;
	public GameObject nakami;
	public teki_kihon cmp;
	public GameObject exp1;
	float tenmetsu;
	int bakuhuu;

	public zako1_flafla() {
		sokudo = 3;
	}

	public virtual void Update () {
		grd += Time.deltaTime;
		if (cmp.dead == 0) {
			if (transform.position.z < 0) {
				// Moves one sixth of the remaining distance per sixtieth of a second: z -6 becomes
				// -5 in a 60 fps frame.
				float newz = transform.position.z + transform.position.z / 6 * -1 * Time.deltaTime * 60;
				Vector3 pos = transform.position;
				pos.z = newz;
				transform.position = pos;
			};
			float clampedz = Mathf.Min(transform.position.z, 0);
			Vector3 clamped = transform.position;
			clamped.z = clampedz;
			transform.position = clamped;
			if (1.5f < grd && grd < 5) {
				houkou = zkakudo(transform.position, target.transform.position);
				sokudo = 3;
			};
			kaji.transform.rotation = Quaternion.Euler(0, 0, houkou);
			// Translate works in local space, but Start set this object's rotation to identity, so
			// kaji's right vector is the world travel direction.
			transform.Translate(kaji.transform.right * sokudo * Time.deltaTime);
		};
		death();
	}

	/// <summary>
	/// Arguments are unboxed to Vector3, so any other type throws InvalidCastException.
	/// </summary>
	public virtual float zkakudo(object pos1, object pos2) {
		Vector3 diff = ((Vector3)pos2 - (Vector3)pos1);
		Vector2 a = new Vector2(diff.x, diff.y);
		Vector2 b = new Vector2(1, 0);
		float c = Vector2.Angle(a, b);
		if (Vector3.Cross(a, b).z > 0) {
			c = 360 - c;
		};
		return c;
	}

	public virtual void tuibi() {
	}

	public virtual void Start () {
		cmp = ((teki_kihon)(gameObject.GetComponent("teki_kihon")));
		target = GameObject.Find("hero");
		houkou = transform.rotation.eulerAngles.z;
		transform.rotation = Quaternion.identity;
	}

	public virtual void death() {
		if (cmp.dead > 0) {
			if (cmp.dead > 1) {
				Destroy(gameObject);
			};
		};
	}
}
