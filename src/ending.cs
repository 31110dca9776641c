/*
 * Raises the object by 3 units per second until y reaches -0.4. After 3 seconds it plays the
 * jiki_death sound once and shows noticehyouji, and after 4 seconds Fire1 loads the title scene.
 */
using UnityEngine;

[System.Serializable]
public class ending : MonoBehaviour 
{
	private bool naru;
	private float grd;
	public GameObject noticehyouji;
	public ending ()
	{
	}
	
	// Use this for initialization
	public virtual void  Start ()
	{
	}
	
	// Update is called once per frame
	public virtual void  Update ()
	{
		float encoder = transform.position.y + (3 * Time.deltaTime);
		Vector3 moverv = transform.position;
		moverv.y = encoder;
		transform.position = moverv;
		// The clamp stops the rise at -0.4.
		encoder = Mathf.Min(transform.position.y,-0.4f);
		Vector3 moverv2 = transform.position;
		moverv2.y = encoder;
		transform.position = moverv2;
		grd += Time.deltaTime;;
		if (grd > 3)
		{
			if (naru == false)
			{
				// naru makes the sound start once instead of restarting every frame.
				naru = true;
				GameObject.Find("jiki_death").audio.Play();
			}
			noticehyouji.gameObject.SetActiveRecursively(true);
		}
		if (grd > 4)
		{
			if (Input.GetButton("Fire1"))
			Application.LoadLevel("title");
		}
	}
}
