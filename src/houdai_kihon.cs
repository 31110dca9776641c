/*
 * Generic turret: when fire is set and its teki_kihon mukou is 0, it runs the routine chosen by
 * type; otherwise naosu turns it back toward local 90 degrees while it is not dead. dream_houdai
 * loops: wait 1.5 s, aim at the object named hero, fire a burst for 2 s, pause 0.5 s, aim again.
 * boss1 switches fire on and off.
 */
using UnityEngine;

public class houdai_kihon : MonoBehaviour {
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
	private float grd;
	private int sct;
	private bool sflag;
	public float rolspd=80;
	private float shootkankaku;
	
	void Start () {
		
		tekihon=gameObject.GetComponent("teki_kihon")as teki_kihon;
		// The target is looked up by name once at start.
		tgt=GameObject.Find("hero");
		
	}
	
	
		
	void Update () {
		
		if(fire==true&&tekihon.mukou==0)
		{
		
		
		if(type==0){dream_houdai();}
		if(type==2){mini();}
		if(type==1){zenhoui();}
		}
		
		else
		{
			naosu();
		}
		
	}
	
	
	/// <summary>
	/// Angle from pos1 to pos2 in the xy plane, counterclockwise from +x in [0, 360); negative y
	/// flips Vector2.Angle's unsigned result.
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
	/// Fixed-rate turn of this transform toward youpos; it snaps on and returns true when the gap
	/// is smaller than one frame's step.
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
	/// Rate clamped to the gap, so the turn eases in as it closes.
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
		
		
		kakudosa=Mathf.Clamp(kakudosa,-sokudo,sokudo);
		
		transform.Rotate(new Vector3(0,0,kakudosa)*Time.deltaTime);
		

		if(kakudosa_abs<mysokudo*Time.deltaTime)
		{
			transform.rotation=Quaternion.Euler(0,0,youkakudo);
			flag=true;
		}
	}
	
	
	public virtual void resetsct(int section)
	{
	sct=section;
	shootkankaku=0;
	sflag=false;
	grd=0;
	}
	
	
	public virtual void dream_houdai()
	{
		if(sct==0)
		{
			if(grd>1.5f)
			{
			resetsct(1);
			}
		}
		
		if(sct==1 )
		{
			if(sflag==false){sflag=true;}
			
			// Aiming ends as soon as the turret has snapped onto the hero, or after at most 4 s.
			if(rotatekakudo(gameObject,transform.position,tgt.transform.position,rolspd)==true)
			{
			
			resetsct(2);
			}
			

				
			if(grd>4){resetsct(2);}
			
		}
		
		if(sct==2)
		{
			
			shootkankaku+=Time.deltaTime;
			// The first shot needs 0.8 s. Resetting to 0.75 rather than 0 makes the later shots
			// about 0.05 s apart, so roughly 24 shots fit in the 2 s section.
			if(shootkankaku>0.8f)
			{
			var shootpos=shootpoint1.transform.position;
			var shootmun =Quaternion.Euler(0,0,transform.rotation.eulerAngles.z);
			GameObject yuka=Instantiate(bullet1,shootpos,shootmun)as GameObject;
			dangan yuka_dangan=null;
			yuka_dangan=yuka.GetComponent("dangan")as dangan;
			yuka_dangan.sokudo=16;
			yuka_dangan.jidou_death=0.3f;
			
			
			
			shootkankaku=0.75f;
			}
			
		if(grd>2){resetsct(3);}//0.5s間待つ
		
		}
		
		if(sct==3)
		{
			if(grd>0.5f){resetsct(1);}
		}
		grd+=Time.deltaTime;
	}	
	
	
	public virtual void mini()
	{
	}
	
	public virtual void zenhoui()
	{
	}
	
	public virtual void naosu()
	{
		if(tekihon.dead==0)
		{
	// Turns the local z toward 90 degrees at 180 degrees per second, by the shortest way around.
	var kakudo=Mathf.MoveTowardsAngle(transform.localRotation.eulerAngles.z,90,60*3*Time.deltaTime);
	var rot=transform.localRotation;
	var euler=rot.eulerAngles;
	euler.z=kakudo;
	rot.eulerAngles=euler;
	transform.localRotation=rot;
		
		}
	}
}
