/*
 * Moves a projectile along its local right axis and destroys it after jidou_death seconds. Type 10
 * explodes once its collision flag is set, and type 100 spins and pulses while it shrinks away.
 * When a type 10, 100 or 110 projectile touches an object tagged tama_enemy, that object's dangan
 * stops moving and is destroyed half a second later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class dangan : MonoBehaviour 
{
	public float sokudo;
	public float kakudo;
	public int mukou;
	public int kesi;
	public float jidou_death;
	public int type;
	public float bai;
	private float yoko;
	public float colided;
	public GameObject bakuhuu;
	public dangan ()
	{
		sokudo = 3;
		jidou_death = 3;
		bai = 0.5f;
	}
	
	public virtual void  Start ()
	{
		StartCoroutine(this.autodeath());
	}
	
	// Update is called once per frame
	public virtual void  Update ()
	{
		// Another projectile's collision sets kesi to 1, which freezes this one in place.
		if (kesi == 0)
		transform.Translate(Vector3.right * sokudo * Time.deltaTime);
		if (type == 10)
		missile();
		if (type == 100)
		bomb();
	}
	
	public virtual IEnumerator autodeath ()
	{
		yield return new WaitForSeconds(jidou_death);
		Object.Destroy(this.gameObject);
	}
	
	public virtual void  bomb ()
	{
		this.transform.Rotate(new Vector3(0,0,360*Time.deltaTime));
		yoko += Time.deltaTime;
		float butu = Mathf.Sin(yoko * 45)*0.01f;
		butu += bai;
		if (butu < 0)
		{
			butu = 0;
		}
		this.transform.localScale = new Vector3(butu,butu,butu);
		// bai drops by 0.2 per second, so the default of 0.5 reaches zero after about 2.5 seconds
		// and the bomb is removed.
		bai -= 1.0f * Time.deltaTime * 0.2f;
		if (bai < 0)
		{
			Object.Destroy(gameObject);
		}
	}
	
	public virtual void  missile ()
	{
		// The explosion spawns only when colided equals exactly 1.
		if (colided == 1.0f)
		{
			Instantiate(bakuhuu, transform.position, Quaternion.identity);
			Object.Destroy(this.gameObject);
		}
		if (colided > 0)
		{
			colided += Time.deltaTime;
		}
	}
	public virtual void  OnCollisionEnter (Collision aite)
	{
		if (type == 10 || type == 100 || type == 110)
		{
			if (aite.gameObject.tag == "tama_enemy")
			{
				dangan tamacmp = (dangan)aite.gameObject.GetComponent("dangan");
				tamacmp.kesi = 1;
				Object.Destroy(aite.gameObject, 0.5f);
			}
		}
	}
}
