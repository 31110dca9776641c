/*
 * Spawns a hahen at a random z angle about every 0.03 s, until the spawner destroys itself after
 * 0.15 s.
 */
using UnityEngine;

public class hahen_spawner : MonoBehaviour {
	
	public GameObject hahen;
	public int sct=0;
	
	public float grd=0;
	
	void Start()
	{
	
	Destroy(gameObject,0.15f);
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if(grd>0.03f)
		{
		GameObject kakou=Instantiate(hahen,transform.position,Quaternion.Euler(0,0,Random.Range(0,360)))as GameObject;
		grd=0;
		}
		
		grd+=Time.deltaTime;
		
	}
}
