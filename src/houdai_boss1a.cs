/*
 * Boss turret: while fire is set and its teki_kihon mukou is 0, honoo alternates two-second bursts
 * of shots from six points with two-second pauses, and bobs the turret's local y. Otherwise naosu
 * is called. zkakudo and the rotatekakudo methods turn the turret toward a point about the z axis.
 */
using UnityEngine;

public class houdai_boss1a : MonoBehaviour {
	public GameObject tgt;
	public bool fire;
	public GameObject bullet1;
	public GameObject bullet2;
	public GameObject shooteffect;
	public GameObject yakkyou;
	private teki_kihon tekihon;
	private float grd;
	private int sct;
	private bool sflag;
	public GameObject shootpoint0;
	public GameObject shootpoint1;
	public GameObject shootpoint2;
	public GameObject shootpoint3;
	public GameObject shootpoint4;
	public GameObject shootpoint5;
	private float shootkankaku;
	private int shootbangou;
	private float hagesiku_jouge;
	private int hagesiku_jouge_sct;
	private float idou=1.0f;
	
	
	void Start () {
		
		tekihon=gameObject.GetComponent("teki_kihon")as teki_kihon;
		tgt=GameObject.Find("hero");		
	}
		
	void Update () {
		
		if(fire==true&&tekihon.mukou==0)
		{
			honoo();
		}
		else
		{
			naosu();
		}
		
	}
	
	
	/// <summary>
	/// Returns the direction from pos1 to pos2 in the xy plane, counterclockwise from +x, in [0,
	/// 360). Vector2.Angle is unsigned, so a negative y (cross z &gt; 0) flips it. Example:
	/// straight down gives 90 → 270.
	/// </summary>
	public virtual float zkakudo(Vector3 pos1,Vector3 pos2)
	{
	
	    var targetVector=pos2-pos1;    
	    Vector2 va = new Vector2(targetVector.x,targetVector.y);
	    Vector2 vb = new Vector2(1, 0);
	    float kakudo=Vector2.Angle(va,vb);
	    if(Vector3.Cross(va,vb).z>0){kakudo=360-kakudo;}
	
	    return kakudo;
	}
	/// <summary>
	/// Turns this transform at a fixed sokudo degrees per second, reading the current angle from
	/// myobject. When the remaining gap is smaller than one frame's step (80 °/s at dt 0.02 →
	/// 1.6°), it snaps onto the target and returns true.
	/// </summary>
	public virtual bool rotatekakudo(GameObject myobject,Vector3 mypos,Vector3 youpos,float sokudo)
		{
			var flag=false;
			var mykakudo=0.0f;
			mykakudo=myobject.transform.rotation.eulerAngles.z;
			
			var mysokudo=sokudo;
			
			var youkakudo=zkakudo(mypos,youpos);
			
			var kakudosa = Mathf.DeltaAngle(mykakudo, youkakudo);
			var kakudosa_abs=Mathf.Abs(kakudosa);
			
			
			if(kakudosa>=0){kakudosa=mysokudo;}
			if(kakudosa<0){kakudosa=-mysokudo;}
			
			transform.Rotate(new Vector3(0,0,kakudosa)*Time.deltaTime);
			

			if(kakudosa_abs<mysokudo*Time.deltaTime)
			{
				transform.rotation=Quaternion.Euler(0,0,youkakudo);
				flag=true;
			}

			return flag;
		}	
	
	/// <summary>
	/// Like rotatekakudo, but the rate is clamped to the gap, so the turn slows as it closes. A 10°
	/// gap with sokudo 80 turns at 10 degrees per second.
	/// </summary>
	public virtual void rotatekakudo2(GameObject myobject,Vector3 mypos,Vector3 youpos,float sokudo)
		{
			var flag=false;
			var mykakudo=0.0f;
			mykakudo=myobject.transform.rotation.eulerAngles.z;
			
			var mysokudo=sokudo;
			
			var youkakudo=zkakudo(mypos,youpos);
			
			var kakudosa = Mathf.DeltaAngle(mykakudo, youkakudo);
			var kakudosa_abs=Mathf.Abs(kakudosa);
			
			
			kakudosa=Mathf.Clamp(kakudosa,-mysokudo,mysokudo);
			transform.Rotate(new Vector3(0,0,kakudosa)*Time.deltaTime);
			

			if(kakudosa_abs<mysokudo*Time.deltaTime)
			{
				transform.rotation=Quaternion.Euler(0,0,youkakudo);
				flag=true;
			}
		}
	
	
	/// <summary>
	/// Also zeroes the shot timer and sflag, so a new section never inherits a partial interval.
	/// </summary>
	public virtual void resetsct(int section)
	{
	sct=section;
	shootkankaku=0;
	sflag=false;
	grd=0;
	}
	
	
	public virtual void honoo()
	{
		if(sct==0)
		{
			shootkankaku+=Time.deltaTime;
			// The 0.01 s spacing is shorter than a 60 fps frame, so in practice about one shot is
			// fired per frame.
			if(shootkankaku>0.01f)
			{
			
				Vector3 shootpos = default(Vector3);
			
			
				// shootbangou cycles 0–5, so successive shots come from the six points in turn.
				if(shootbangou==0){shootpos=shootpoint0.transform.position;}
				if(shootbangou==1){shootpos=shootpoint1.transform.position;}
				if(shootbangou==2){shootpos=shootpoint2.transform.position;}
				if(shootbangou==3){shootpos=shootpoint3.transform.position;}
				if(shootbangou==4){shootpos=shootpoint4.transform.position;}
				if(shootbangou==5){shootpos=shootpoint5.transform.position;}
				
				// Bullets keep only the turret's z rotation.
				var shootmun =Quaternion.Euler(0,0,transform.rotation.eulerAngles.z);
				GameObject yuka=Instantiate(bullet1,shootpos,shootmun)as GameObject;
				
				
	
				
				dangan yuka_dangan=null;
				yuka_dangan=yuka.GetComponent("dangan")as dangan;
				yuka_dangan.sokudo=5;
				yuka_dangan.jidou_death=0.9f;
				shootbangou++;
				if(shootbangou>5){shootbangou=0;}
				shootkankaku=0;
			}
			
			
	
			
			
			// Fire for 2 s, then section 1 pauses for 2 s.
			if(grd>2){resetsct(1);}
			
			
		}
		if(sct==1)
		{
		
		if(grd>2){resetsct(0);}
		}
		
		// Each direction lasts 3 s of hagesiku_jouge at 3 units per second. The clamp to [0.9,
		// 2.4] means idou reaches the end after 0.5 s and holds there for the remaining 2.5 s.
		if(hagesiku_jouge_sct==0)
		{
		idou+=3*Time.deltaTime;
		if(hagesiku_jouge>3){hagesiku_jouge_sct=1;hagesiku_jouge=0;}
		}
		
		if(hagesiku_jouge_sct==1)
		{
		idou-=3*Time.deltaTime;
		if(hagesiku_jouge>3){hagesiku_jouge_sct=0;hagesiku_jouge=0;}
		}
		
		idou=Mathf.Clamp(idou,0.9f,2.4f);
		
		Vector3 localpos=gameObject.transform.localPosition;
		// Only the local y is overwritten; local x and z stay as they are.
		localpos.y=idou;
		gameObject.transform.localPosition=localpos;
		
		
		hagesiku_jouge+=Time.deltaTime;
		grd+=Time.deltaTime;
	}
	
	
	public virtual void naosu()
	{
	}
	
	
}
