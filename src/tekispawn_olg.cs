/*
 * Hidden spawn marker that, once it enters the play volume, replaces itself with teki at z 0,
 * rotated rol degrees about z (180 by default).
 */
using UnityEngine;

[System.Serializable]
public class tekispawn_olg : MonoBehaviour {
	public GameObject teki;
	public float rol;
	bool nakain;

	public tekispawn_olg() {
		rol = 180;
	}

	public virtual void Start () {
		renderer.enabled = false;
	}

	public virtual void Update () {
		bool am = true;
		float bX = 6.5f;
		float bY = 5.5f;
		float bZ = 0;
		// Inside means |x| < 6.5, |y| < 5.5 and |z| < 0.3. nakain is never reset, so spawning
		// happens on the first such frame.
		if (-bX < transform.position.x) {
			if (transform.position.x < bX) {
				if (-bY < transform.position.y) {
					if (transform.position.y < bY) {
						if (-0.3f < transform.position.z) {
							if (transform.position.z < 0.3f) {
								nakain = true;
							};
						};
					};
				};
			};
		};
		if (nakain == am) {
			Vector3 pos = transform.position;
			pos.z = 0;
			transform.position = pos;
			Instantiate(teki, transform.position, Quaternion.Euler(0, 0, rol));
			Destroy(gameObject);
		};
	}
}
