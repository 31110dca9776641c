/*
 * Places an object at a random spot and z rotation, then scrolls it left at sokudo units per
 * second. When it passes x -9 it wraps back to x 9, which makes an endless field.
 */
using UnityEngine;

[System.Serializable]
public class mugenscroll : MonoBehaviour 
{
	public float sokudo;
	public mugenscroll ()
	{
		sokudo = 3;
	}

	// Use this for initialization
	public virtual void  Start ()
	{
		// handles rotation
		int rol = Random.Range (0,360);
		Quaternion iti = transform.rotation;
		Vector3 itiv = iti.eulerAngles;
		// Only the z rotation is randomized, so x and y keep their set tilt.
		itiv.z = rol;
		iti.eulerAngles = itiv;
		transform.rotation = iti;
		// handles distribution
		transform.position = new Vector3(Random.Range(-8.9f,8.9f),Random.Range(-5,5),Random.Range(0,15));
	}
	
	// Update is called once per frame
	public virtual void  Update ()
	{
		// movement
		float xpos = transform.position.x - (sokudo * Time.deltaTime);
		Vector3 kota = transform.position;
		kota.x = xpos;
		transform.position = kota;
		// With sokudo 3, an object crosses the 18-unit span in 6 seconds before it wraps.
		if (transform.position.x < -9)
		{
			int xtimigi = 9;
			Vector3 kota3 = transform.position;
			kota3.x = xtimigi;
			transform.position = kota3;
		}
	}
}
