using UnityEngine;

[System.Serializable]
public class flash : MonoBehaviour 
{
	public float byou;
	public flash ()
	{
		byou = 2;
	}

	// Use this for initialization
	public virtual void  Start ()
	{
		// The object is removed byou seconds after start, 2 by default.
		Object.Destroy(gameObject, byou);
	}
	
	// Update is called once per frame
	public virtual void  Update ()
	{
	
	}
}
