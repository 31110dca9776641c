/*
 * Helicopter enemy that rocks ±10 degrees about z on a sine with a period of about 3.14 s. It
 * flies diagonally up (gotype 0) or down (gotype 1) at sokudo and spins its pro rotor.
 */
using UnityEngine;

[System.Serializable]
public class zako3_heli : MonoBehaviour {
	public GameObject tgt;
	public teki_kihon tekihon;
	public float rol;
	public int gotype;
	public float sokudo;
	float yoko;
	public GameObject pro;

	public zako3_heli() {
		sokudo = 0.3f;
	}

	public virtual void Start () {
		tekihon = ((teki_kihon)(gameObject.GetComponent("teki_kihon")));
		tgt = GameObject.Find("hero");
	}

	public virtual void Update () {
		yoko += Time.deltaTime;
		rol = Mathf.Sin(yoko * 2) * 10;
		transform.rotation = Quaternion.Euler(0, 0, rol);
		if (gotype == 0) {
			ue();
		};
		if (gotype == 1) {
			sita();
		};
		propellant();
	}

	public virtual void ue() {
		// Translate is in local space, so the rocking tilts the flight path as well.
		transform.Translate(new Vector3(3, 2, 0) * sokudo * Time.deltaTime);
	}

	public virtual void sita() {
		transform.Translate(new Vector3(3, -2, 0) * sokudo * Time.deltaTime);
	}

	public virtual void propellant() {
		// Adds 720 degrees per second to the rotor's y angle.
		float setting = pro.transform.rotation.eulerAngles.y + 360 * Time.deltaTime * 2;
		Quaternion prorot = pro.transform.rotation;
		Vector3 euler = prorot.eulerAngles;
		euler.y = setting;
		prorot.eulerAngles = euler;
		pro.transform.rotation = prorot;
	}
}
