using UnityEngine;

[System.Serializable]
public class setpartstobone : MonoBehaviour 
{
	public GameObject parent;
	// Use this for initialization
	public virtual void  Start ()
	{
	}
	
	// Update is called once per frame
	public virtual void  Update ()
	{
		// copy the parent's transform onto this part
		transform.position = parent.transform.position;
		transform.rotation = parent.transform.rotation;
		transform.localScale = parent.transform.localScale;
	}
}
