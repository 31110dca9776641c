/*
 * Each frame, slides the object left in world space at spd units per second while spinning it
 * about z.
 */
using UnityEngine;

[System.Serializable]
public class hakobu : MonoBehaviour {
	
	public float spd = 1.3f;
	
	public virtual
	void Start()
	{
	}
	
	
	public virtual
	void Update()
	{
		move();
	}
	
	public virtual
	void move()
	{
		transform.Translate((new Vector3(-spd, 0, 0)) * Time.deltaTime, Space.World);
		transform.Rotate((new Vector3(0, 0, -40)) * Time.deltaTime);
	}
}
