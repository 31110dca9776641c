/*
 * Moves oya along its local x at spd while this child bobs its local y on a sine of amplitude
 * yokotakasa (0.3). The period is 2π / yokosokudo seconds, about 6.3 s by default.
 */
using UnityEngine;

[System.Serializable]
public class zako4_fly : MonoBehaviour {
	public GameObject oya;
	public float spd;
	float yoko;
	public float yokosokudo;
	public float yokotakasa;

	public zako4_fly() {
		spd = 3;
		yokosokudo = 1;
		yokotakasa = 0.3f;
	}

	public virtual void Start () {
	}

	public virtual void Update () {
		oya.transform.Translate(new Vector3(1, 0, 0) * spd * Time.deltaTime);
		fulafula();
	}

	public virtual void fulafula() {
		yoko += Time.deltaTime;
		float setting = Mathf.Sin(yoko * yokosokudo) * yokotakasa;
		Vector3 localpos = transform.localPosition;
		localpos.y = setting;
		transform.localPosition = localpos;
	}
}
