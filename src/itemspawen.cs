/*
 * Spawns items each frame until spawnkazu is used up, then destroys itself. Each item gets a
 * random angle within 60 degrees and a random speed between 1.5 and 4, and is placed 0.5 to 4
 * units ahead in z.
 */
using UnityEngine;

[System.Serializable]
public class itemspawen : MonoBehaviour 
{
	public GameObject item_s;
	public GameObject item_m;
	public GameObject item_l;
	public int spawnkazu;
	public itemspawen ()
	{
		spawnkazu = 1;
	}
	
	// Use this for initialization
	public virtual void  Start ()
	{
	}
	
	// Update is called once per frame
	public virtual void  Update ()
	{
		float minspd = 1.5f;
		float maxspd = 4.0f;
		Vector3 zuka = transform.position;
		Quaternion muki = Quaternion.identity;
		zuka.z = zuka.z + Random.Range(0.5f,4);
		if (spawnkazu > 0)
		{
			// Counts above 100 spend 100 on a large item, counts from 16 to 100 spend 10 on a
			// medium one, and counts of 15 or less spend 1 on a small one. Each check reads the
			// updated count, so several can fire in one frame. For example, 120 gives a large item
			// (20 left), then a medium one (10 left), then a small one (9 left).
			if (spawnkazu > 100)
			{
				GameObject spawnobj = (GameObject)Instantiate (item_l, zuka, muki);
				itemget itemcmp = (itemget)spawnobj.GetComponent("itemget");
				itemcmp.rol = Random.Range(-60,60);
				itemcmp.spd = Random.Range(minspd,maxspd);
				spawnkazu -= 100;
			}
			if (spawnkazu <= 100 && spawnkazu > 15)
			{
				GameObject spawnobj = (GameObject)Instantiate (item_m, zuka, muki);
				itemget itemcmp = (itemget)spawnobj.GetComponent("itemget");
				itemcmp.rol = Random.Range(-60,60);
				itemcmp.spd = Random.Range(minspd,maxspd);
				spawnkazu -= 10;
			}
			if (spawnkazu <= 15)
			{
				GameObject spawnobj = (GameObject)Instantiate (item_s, zuka, muki);
				itemget itemcmp = (itemget)spawnobj.GetComponent("itemget");
				itemcmp.rol = Random.Range(-60,60);
				itemcmp.spd = Random.Range(minspd,maxspd);
				spawnkazu -= 1;;
			}
		}
		if (spawnkazu <= 0)
		Object.Destroy (this.gameObject);
	}
}
