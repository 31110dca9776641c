using UnityEngine;

[System.Serializable]
public class godspawner : MonoBehaviour 
{
	public GameObject godcall;
	// Use this for initialization
	public virtual void  Start ()
	{
		// check for overlap
		GameObject overcheck = null;
		// Only the first scene visited creates the persistent object; later scenes find it by tag
		// and skip.
		overcheck = GameObject.FindWithTag("god");
		if (overcheck == null)
		Object.Instantiate(godcall,new Vector3(0,0,0),Quaternion.identity);
	}
	
	// Update is called once per frame
	public virtual void  Update ()
	{
	
	}
}
