/*
 * Moves a dropped pickup: it flies out along angle rol with decaying speed and a leftward drift,
 * then, if the hero has come near, homes in and is absorbed into the hero's charge and stage
 * score.
 */
using UnityEngine;


[System.Serializable]
public class itemget : MonoBehaviour {
	
	GameObject target;
	
	heromove targetcmp;
	
	public int score = 10;
	
	public float rol;
	
	public float spd = 20;
	
	public GameObject kaji;
	public GameObject anim;
	
	float getframe;
	 
	int getyes = 0;
	
	float getspd = 4;
	
	public virtual
	void Start()
	{
		target = GameObject.Find("hero");
		targetcmp = (heromove)target.GetComponent("heromove");
		
		// Gives the spinning sprite a random starting angle from 0 to 359.
		int wari = Random.Range(0, 360);
		
		Quaternion tmm5 = anim.transform.rotation;
		Vector3 t1 = tmm5.eulerAngles;
		t1.z = wari;
		tmm5.eulerAngles = t1;
		anim.transform.rotation = tmm5;
	}
	
	public virtual
	void Update()
	{
		initmove();
		closer();
	}
	
	public virtual
	void initmove()
	{
		// Speed falls by 6 per second, so the default 20 stops after about 3.3 seconds.
		spd -= 6 * Time.deltaTime;
		if (!(spd >= 0)) spd = 0;
		kaji.transform.rotation = Quaternion.Euler(0, 0, rol);
		Vector3 tyou = (kaji.transform.TransformDirection(Vector3.right) * spd * Time.deltaTime) + (((new Vector3(-1, 0, 0)) * Time.deltaTime));
		transform.Translate(tyou);
		anim.transform.Rotate((new Vector3(0, 0, 60)) * Time.deltaTime);
	}
	
	public virtual
	void closer()
	{
		Vector3 targetpos = target.transform.position;
		Vector3 jibunpos = transform.position;
		jibunpos.z = 0;
		Vector3 kyori = ((targetpos - jibunpos) - Vector3.zero);
		// Once the pickup is within about 2.45 units (squared distance under 6), getyes latches
		// on.
		if (!(kyori.sqrMagnitude >= 6)) getyes = 1;
		
		if (!(spd >= 0.5f))
		{
			if (getyes == 1)
			{
				getframe += Time.deltaTime;
				getspd += (30 * Time.deltaTime);
				transform.position = Vector3.Slerp(transform.position, targetpos, getspd * Time.deltaTime);
			}
			
			// After 5 seconds of homing it snaps onto the hero; collection needs a squared
			// distance under 0.3.
			if (!(getframe <= 5)) transform.position = targetpos;		
			if (!(kyori.sqrMagnitude >= 0.3f)) getandscore();
		}
	}
	
	public virtual
	void getandscore()
	{
		targetcmp.charge = targetcmp.charge + (0.01f * score / 10);
		targetcmp.stagescore = targetcmp.stagescore + score;
		Destroy(gameObject);
	}
}
