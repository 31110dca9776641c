/*
 * Rewinds oya's "atama" animation to time zero when footquake runs, once the chuboss1 counter sct
 * reaches 100.
 */
using UnityEngine;

[System.Serializable]
public class ashi_anim : MonoBehaviour {
	public GameObject oya;
	public GameObject oya_nou;
	chuboss1 oyacmp;

	public virtual void Awake () {
		oyacmp = ((chuboss1)(oya_nou.GetComponent("chuboss1")));
	}

	public virtual void Update () {
	}

	public virtual void footquake() {
		if (oyacmp.sct < 100) return;
		oya.animation["atama"].time = 0;
	}
}
