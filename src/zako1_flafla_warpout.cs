/*
 * Spawns teki at the same x and y but at z -10, with its zako1_flafla speed zeroed, then removes
 * this object 0.3 seconds later.
 */
using UnityEngine;

[System.Serializable]
public class zako1_flafla_warpout : MonoBehaviour {
	public GameObject teki;

	public virtual void Start () {
	}

	public virtual void Update () {
	}

	public virtual void tekisupawn() {
		Vector3 position = transform.position;
		position.z = -10;
		GameObject tenta = ((GameObject)(Instantiate(teki, position, Quaternion.identity)));
		zako1_flafla sn = null;
		sn = ((zako1_flafla)(tenta.GetComponent("zako1_flafla")));
		// zako1_flafla's Update sets sokudo back to 3 once its grd passes 1.5.
		sn.sokudo = 0;
		Destroy(gameObject, 0.3f);
	}
}
