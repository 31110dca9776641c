using UnityEngine;

/// <summary>
/// Bouncing mine: rises, falls under gravity capped at 5 units/s, bounces at y = -3.4 with upward
/// speed 4 then 2, and after the second bounce is destroyed once it falls below y = -5.
/// </summary>
public class chuboss_kirai : MonoBehaviour
{
	private float grav;
	private int haneta;
	public virtual void Start()
	{
		// Random sideways drift of up to 2 units/s, fixed for the mine's life.
		spd = Random.Range(
			(float)-2, 
			(float)2
		);
	}
	
	public chuboss_kirai()
	{
		grav = (int)3;
	}
	
	public float spd;
	public GameObject nakami;
	public virtual void Update()
	{
		grav -= 9 * Time.deltaTime;
		grav = Mathf.Max(grav, (float)-5);
		float new_y;
		Vector3 temp;
		new_y = transform.position.y + grav * Time.deltaTime;
		temp = transform.position;
		temp.y = new_y;
		transform.position = temp;
		float new_x;
		Vector3 temp2;
		new_x = transform.position.x + spd * Time.deltaTime;
		temp2 = transform.position;
		temp2.x = new_x;
		transform.position = temp2;
		// Each bounce test runs only while falling, so the upward speed just set cannot retrigger
		// it in the same flight.
		if (haneta == 0 & grav < 0)
		{
			if (transform.position.y < (float)-3.40)
			{
				float new_y2;
				Vector3 temp3;
				new_y2 = (float)-3.4;
				temp3 = transform.position;
				temp3.y = new_y2;
				transform.position = temp3;
				grav = (int)4;
				haneta = (int)1;
			}
		}
		if (haneta == 1 & grav < 0)
		{
			if (transform.position.y < (float)-3.40)
			{
				float new_y3;
				Vector3 temp4;
				new_y3 = (float)-3.4;
				temp4 = transform.position;
				temp4.y = new_y3;
				transform.position = temp4;
				grav = (int)2;
				haneta = (int)2;
			}
		}
		if (haneta == 2 & grav < 0)
		{
			if (transform.position.y < (int)-5)
			{
				Object.Destroy(gameObject);
			}
		}
		// Spins only the inner visual, leaving the mine's own transform unrotated.
		nakami.transform.Rotate(0, 0, (int)320 * Time.deltaTime);
	}
	
	public new virtual void Main()
	{
	}
}
