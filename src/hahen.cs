/*
 * Debris piece: it picks a random still frame, spin rate and speed. It then slides along its right
 * axis while the speed eases to zero, falls if gravity is set, and destroys itself when grd passes
 * 1.
 */
using UnityEngine;

public class hahen : MonoBehaviour {
	public PackedSprite changeanim;
	public GameObject rotateanim;
	private float rotatehoukou=1;
	private float rol;
	private float spd=3;
	private float initspd=3;
	private float grav;
	private float lifespd=0.1f;
	public bool gravity;
	
	
	// Use this for initialization
	void Start () {
		changeanim.PlayAnim("still",Random.Range(0,8));
		rotatehoukou=Random.Range(-1.0f,1.0f);
		spd=Random.Range(3.5f,6);
		initspd=spd;
		lifespd=Random.Range(0.3f,1.0f);
	}
	float grd;
	
	// Update is called once per frame
	void Update () {
	
	// A lifespd in [0.3, 1] makes the lifetime between 1 and about 3.3 seconds.
	grd+=Time.deltaTime*lifespd;
	spd=Mathf.SmoothStep(initspd,0,grd);
	if(gravity==true)grav-=4*Time.deltaTime;
	
	transform.Translate(transform.right*spd*Time.deltaTime);
	transform.Translate(new Vector3(0,grav,0)*Time.deltaTime, Space.World);
	rotateanim.transform.Rotate(0,0,rotatehoukou*360*Time.deltaTime);
	if(grd>1){Destroy(gameObject);}
	}
}
