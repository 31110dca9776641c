/*
 * Destroys its object nagasa seconds after Start, one second by default.
 */
using UnityEngine;

[System.Serializable]
public class autodeath : MonoBehaviour 
{
	public float nagasa;
	public autodeath ()
	{
		nagasa = 1;
	}
	
	public virtual void  Start ()
	{
		Object.Destroy(this.gameObject, nagasa);
	}
	
	public virtual void  Update ()
	{
	
	}
}
