using UnityEngine;

[System.Serializable]
public class boss1_missile : MonoBehaviour 
{
	public teki_kihon tekihon;
	public GameObject hontai;
	public float spd;
	// Use this for initialization
	public virtual void  Start ()
	{
		tekihon = (teki_kihon)hontai.GetComponent("teki_kihon");
	}
	
	// Update is called once per frame
	public virtual void  Update ()
	{
		// Speeds up 6 units per second (0.1 per 60 fps frame), capped at 8.
		spd += 0.1f * Time.deltaTime * 60;
		spd = Mathf.Min(spd, 8);
		transform.Translate(Vector3.right * spd * Time.deltaTime);
		
		// if dead, destroy self
		if (tekihon.dead > 0)
		Object.Destroy(this.gameObject);
	}
}
