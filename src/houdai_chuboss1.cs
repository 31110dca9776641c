/*
 * Aims a turret at the object named hero and fires paired bullets. Update runs the pattern chosen
 * by type only while fire is set and the teki_kihon on the same object reports mukou as 0;
 * otherwise naosu holds the turret at a fixed angle. dream_houdai cycles sct through wait, aim,
 * fire and pause phases timed by grd, with resetsct restarting the timers. Aiming uses zkakudo to
 * turn a position difference into a z angle and rotatekakudo to turn toward it.
 */
using UnityEngine;

public class houdai_chuboss1 : MonoBehaviour
{
	public int type;
	public GameObject tgt;
	public bool fire;
	public GameObject bullet1;
	public GameObject bullet2;
	public GameObject shootpoint1;
	public GameObject shootpoint2;
	public GameObject shooteffect;
	public GameObject yakkyou;
	private teki_kihon tekihon;
	public houdai_chuboss1()
	{
		rolspd = 80;
	}
	
	public virtual void Start()
	{
		tekihon = (teki_kihon)gameObject.GetComponent("teki_kihon");
		tgt = GameObject.Find("hero");
	}
	
	private float grd;
	private int sct;
	private bool sflag;
	public float rolspd;
	private float shootkankaku;
	public virtual void Update()
	{
		if (fire & tekihon.mukou == 0)
		{
			if (type == 0)
			{
				dream_houdai();
			}
			if (type == 2)
			{
				mini();
			}
			if (type == 1)
			{
				zenhoui();
			}
		}
		else
		{
			naosu();
		}
	}
	
	/// <summary>
	/// Returns the direction from pos1 to pos2 as 0 to 360 degrees counterclockwise from +x.
	/// Vector2.Angle gives only 0 to 180, and the cross product's z equals -vec.y, so targets below
	/// are mirrored: straight down gives 90, then 360 - 90 = 270.
	/// </summary>
	public virtual float zkakudo(Vector3 pos1, Vector3 pos2)
	{
		float zkakudo;
		Vector3 vec;
		Vector2 myvector2;
		Vector2 yoke;
		vec = pos2 - pos1;
		myvector2 = new Vector2(
			vec.x, 
			vec.y
		);
		yoke = new Vector2(1, 0);
		zkakudo = Vector2.Angle(
			myvector2, 
			yoke
		);
		if (Vector3.Cross(myvector2, yoke).z > 0)
		{
			zkakudo = 360 - zkakudo;
		}
		return zkakudo;
	}
	
	/// <summary>
	/// Turns this transform at a fixed sokudo degrees per second along the shorter way to the
	/// target angle. When the remaining gap is smaller than one frame's step, it snaps to the
	/// target and returns true. With rolspd 80 at 50 fps that step is 1.6 degrees. The start angle
	/// is read from myobject.
	/// </summary>
	public virtual bool rotatekakudo(
		GameObject myobject, 
		Vector3 mypos, 
		Vector3 youpos, 
		float sokudo)
	{
		var end_pos = false;
		float start;
		start = myobject.transform.rotation.eulerAngles.z;
		float youkakudo;
		float sa;
		float sa_jyunkakudo;
		youkakudo = zkakudo(
			mypos, 
			youpos
		);
		sa = Mathf.DeltaAngle(
			start, 
			youkakudo
		);
		sa_jyunkakudo = Mathf.Abs(sa);
		if (sa >= 0)
		{
			sa = sokudo;
		}
		if (sa < 0)
		{
			sa = -sokudo;
		}
		transform.Rotate(new Vector3(0, 0, sa) * Time.deltaTime);
		if (sa_jyunkakudo < sokudo * Time.deltaTime)
		{
			transform.rotation = Quaternion.Euler(0, 0, youkakudo);
			end_pos = true;
		}
		return end_pos;
	}
	
	public virtual void rotatekakudo2(
		GameObject myobject, 
		Vector3 mypos, 
		Vector3 youpos, 
		float sokudo)
	{
		var end_pos = false;
		float start;
		start = myobject.transform.rotation.eulerAngles.z;
		float youkakudo;
		float sa;
		float sa_jyunkakudo;
		youkakudo = zkakudo(
			mypos, 
			youpos
		);
		sa = Mathf.DeltaAngle(
			start, 
			youkakudo
		);
		sa_jyunkakudo = Mathf.Abs(sa);
		// Clamping instead of taking the sign makes the turn rate equal the gap once the gap is
		// under sokudo, so the turn slows near the target.
		sa = Mathf.Clamp(
			sa, 
			-	sokudo, 
			sokudo
		);
		transform.Rotate(new Vector3(0, 0, sa) * Time.deltaTime);
		if (sa_jyunkakudo < sokudo * Time.deltaTime)
		{
			transform.rotation = Quaternion.Euler(0, 0, youkakudo);
			end_pos = true;
		}
	}
	
	public virtual void resetsct(int section)
	{
		sct = section;
		shootkankaku = 0;
		sflag = false;
		grd = 0;
	}
	
	public virtual void dream_houdai()
	{
		if (sct == 0 & grd > 1.5f)
		{
			resetsct(1);
		}
		if (sct == 1)
		{
			if (!(sflag))
			{
				sflag = true;
			}
			if (rotatekakudo(
				gameObject, 
				transform.position, 
				tgt.transform.position, 
				rolspd
			))
			{
				resetsct(2);
			}
			// Aiming ends when aligned or after 4 s at most.
			if (grd > 4)
			{
				resetsct(2);
			}
		}
		if (sct == 2)
		{
			// After the first pair at 0.8 s the counter is set to 0.75, so further pairs come
			// about every 0.05 s until grd passes 2.
			shootkankaku += Time.deltaTime;
			if (shootkankaku > 0.8f)
			{
				Vector3 shootpos1;
				Quaternion shootmun1;
				GameObject tama1;
				dangan tama1_dangan;
				Vector3 shootpos2;
				Quaternion shootmun2;
				GameObject tama2;
				dangan tama2_dangan;
				shootpos1 = shootpoint1.transform.position;
				shootmun1 = Quaternion.Euler(
					0, 
					0, 
					transform.rotation.eulerAngles.z
				);
				tama1 = (GameObject)Object.Instantiate(
					bullet1, 
					shootpos1, 
					shootmun1
				);
				tama1_dangan = (dangan)tama1.GetComponent("dangan");
				tama1_dangan.sokudo = 5;
				tama1_dangan.jidou_death = 0.9f;
				shootpos2 = shootpoint2.transform.position;
				shootmun2 = Quaternion.Euler(
					0, 
					0, 
					transform.rotation.eulerAngles.z
				);
				tama2 = (GameObject)Object.Instantiate(
					bullet1, 
					shootpos2, 
					shootmun2
				);
				tama2_dangan = (dangan)tama2.GetComponent("dangan");
				tama2_dangan.sokudo = 5;
				tama2_dangan.jidou_death = 0.9f;
				shootkankaku = 0.75f;
			}
			if (grd > 2)
			{
				resetsct(3);
			}
		}
		if (sct == 3 & grd > 0.5f)
		{
			resetsct(1);
		}
		grd += Time.deltaTime;
	}
	
	public virtual void mini()
	{
	}
	
	public virtual void zenhoui()
	{
	}
	
	public virtual void naosu()
	{
		Quaternion kaiten;
		Vector3 euler;
		kaiten = transform.localRotation;
		euler = kaiten.eulerAngles;
		// Idle pose: local z rotation is forced to 90 each frame, while x and y are kept.
		euler.z = 90;
		kaiten.eulerAngles = euler;
		transform.localRotation = kaiten;
	}
}
