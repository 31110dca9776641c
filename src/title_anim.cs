/*
 * Component whose only behaviour, dest, destroys the object it is attached to.
 */
using UnityEngine;

[System.Serializable]
public class title_anim : MonoBehaviour {
	
	
	
	
	
	public virtual
	void Start()
	{
	}
	
	
	public virtual
	void Update()
	{
	}
	
	
	public virtual
	void dest()
	{
		Destroy(gameObject);
	}
}
