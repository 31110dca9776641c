/*
 * Moves a dropped mine as a bouncing projectile: grav is its vertical speed, pulled down at 9
 * units/s² and capped at 5 units/s falling, while spd, picked between -2 and 2 at Start, moves it
 * sideways.
 */
using UnityEngine;

public class chuboss_kirai : MonoBehaviour
{
	private float grav;
	private int haneta;
	public virtual void Start()
	{
		spd = Random.Range(
			-2f, 
			2f
		);
	}
	
	public chuboss_kirai()
	{
		grav = 3;
	}
	
	public float spd;
	public GameObject nakami;
	public virtual void Update()
	{
		grav -= 9 * Time.deltaTime;
		grav = Mathf.Max(grav, -5);
		Vector3 pos = transform.position;
		pos.y += grav * Time.deltaTime;
		transform.position = pos;
		pos = transform.position;
		pos.x += spd * Time.deltaTime;
		transform.position = pos;
		// Bounces off y -3.4 with speed 4, then 2; after the second bounce it falls through and is
		// destroyed below -5.
		if (haneta == 0 & grav < 0)
		{
			if (transform.position.y < -3.40f)
			{
				pos = transform.position;
				pos.y = -3.4f;
				transform.position = pos;
				grav = 4;
				haneta = 1;
			}
		}
		if (haneta == 1 & grav < 0)
		{
			if (transform.position.y < -3.40f)
			{
				pos = transform.position;
				pos.y = -3.4f;
				transform.position = pos;
				grav = 2;
				haneta = 2;
			}
		}
		if (haneta == 2 & grav < 0)
		{
			if (transform.position.y < -5)
			{
				Object.Destroy(gameObject);
			}
		}
		nakami.transform.Rotate(0, 0, 320 * Time.deltaTime);
	}
}
