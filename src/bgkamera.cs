/*
 * Moves a camera toward mc's position each frame, but sets its height to the hero's height
 * inverted and scaled by 0.3, then aims it at the point (0,0,1) and adds a random shake that fades
 * out.
 */
using UnityEngine;

[System.Serializable]
public class bgkamera : MonoBehaviour 
{
	public GameObject hero;
	public GameObject mc;
	public float haba;
	// Use this for initialization
	public virtual void  Start ()
	{
	}
	
	// Update is called once per frame
	public virtual void  Update ()
	{
		Vector3 movepos = mc.transform.position;
		// A hero at y 2 puts the target at y -0.6.
		movepos.y = hero.transform.position.y*-0.3f;
		this.transform.position = Vector3.Slerp(this.transform.position,movepos,0.15f);
		this.transform.LookAt(new Vector3(0,0,1));
		quakeit(haba);
	}
	
	public virtual void  quakeit (float rrr)
	{
		Vector3 quakev = new Vector3(0,0,0);
		quakev.x = UnityEngine.Random.Range(-rrr,rrr);
		quakev.y = UnityEngine.Random.Range(-rrr,rrr);
		this.transform.Rotate(quakev*0.05f);
		// The shake strength drops by 20 per second, so setquake(10) fades out in half a second.
		haba -= 20*Time.deltaTime;
		haba = Mathf.Max (haba,0);
	}
	public virtual void  setquake (float rrr)
	{
		haba = rrr;
	}
}
