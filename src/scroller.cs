/*
 * Moves the object in world space at sokudo units per second, two units left per second by
 * default.
 */
using UnityEngine;

[System.Serializable]
public class scroller : MonoBehaviour 
{
	public Vector3 sokudo;
	public bool debg_sokumove;
	public Vector3 sokumovement;
	public scroller ()
	{
		sokudo = new Vector3(- 2,0,0);
		sokumovement = new Vector3(0,0,0);
	}
	public virtual void  Update ()
	{
		transform.Translate(sokudo*Time.deltaTime, Space.World);
	}

	public virtual void  Start ()
	{
		bool debugmode = true;
		// When debg_sokumove is on, the object starts shifted by sokumovement.
		if (debg_sokumove == debugmode)
		transform.position = transform.position+sokumovement;
	}
}
