/*
 * Spawns explosion pieces for a lifetime that depends on type, and moves the child marker kaji to
 * choose where and at what angle each piece appears. Each frame Update picks a branch by type.
 * Type 0 travels and spins while it emits, type 1 sprays around its position, and type 50 emits
 * one small still piece. Type 100 scatters large explosions, nested type 1 spawners and debris.
 * grade is a timer: a piece is emitted when grade is exactly zero, and grade resets after timingu
 * seconds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class exp_spawner : MonoBehaviour 
{
	public float spd;
	public float spd_mlt;// 移動非行振幅変数
	public int type;
	public float grade;
	public float timingu;
	public float lifetime;
	public GameObject exp_spn;
	public GameObject exp_1;
	public GameObject exp_big;
	public GameObject hahen;
	public GameObject kaji;
	public exp_spawner ()
	{
		spd_mlt = 0.9f;
		timingu = 0.3f;
		lifetime = 0.5f;
	}
	
	// Use this for initialization
	public virtual void  Start ()
	{
		// Types without a branch here, such as 50, keep the lifetime set on the component.
		if (type == 0)
		lifetime = 0.5f;
		if (type == 1)
		lifetime = 0.2f;;
		if (type == 100)
		lifetime = 0.8f;;
		// Aligning kaji first means the movement and the emission angles start from the spawner's
		// own facing.
		kaji.transform.rotation = transform.rotation;
		StartCoroutine(this.autodeath());
	}

	public virtual IEnumerator autodeath ()
	{
		yield return new WaitForSeconds(lifetime);
		Object.Destroy(this.gameObject);
	}
	
	// Update is called once per frame
	public virtual void  Update ()
	{
		if (type == 0)
		type_ygw_curve();
		if (type == 1)
		type_ygw_spray();
		if (type == 50)
		type_shobo1();
		if (type == 100)
		type_daibakuhatsu();
	}
	
	// タイプ別関数
	// カーブする爆発
	public virtual void  type_ygw_curve ()
	{
		// Speed falls by spd_mlt per second and keeps falling below zero, which reverses the
		// motion along kaji's right axis.
		spd -= this.spd_mlt * Time.deltaTime;
		Vector3 movev = kaji.transform.right * spd * Time.deltaTime;
		transform.Translate(movev);
		// kaji turns a full circle each second, so the travel direction curves.
		kaji.transform.Rotate(0,0,360*Time.deltaTime);
		// ここから生成
		if (grade == 0)
		{
			// Each piece gets up to 30 degrees of random tilt and starts at speed 8.
			Quaternion rolrol = Quaternion.Euler (0,0,UnityEngine.Random.Range(-30,30));
   	    	GameObject shiryuu = (GameObject)Instantiate (exp_1, transform.position, rolrol);
   	    	effects efecmp = (effects)shiryuu.GetComponent("effects");
   	    	efecmp.spd = 8;
		}
		grade += Time.deltaTime;
		// With timingu 0.3, a piece appears on the first frame and again on the frame after the
		// reset, so type 0's 0.5 second life emits about two pieces.
		if (grade > timingu)
		{
			grade = 0;
		}
	}
	// わき出る爆発
	public virtual void  type_ygw_spray ()
	{
		if (grade == 0)
		{
			float kaitenpl = kaji.transform.rotation.eulerAngles.z+UnityEngine.Random.Range(-30,30);
			// A spray piece appears up to 0.3 units from the spawner on each axis, angled within
			// 30 degrees of kaji.
			kaji.transform.position = transform.position+new Vector3(UnityEngine.Random.Range(-0.3f,0.3f),UnityEngine.Random.Range(-0.3f,0.3f),UnityEngine.Random.Range(-0.3f,0.3f));
			Quaternion rolrol = Quaternion.Euler(0,0,kaitenpl);
			GameObject shiryuu = (GameObject)Instantiate (exp_1, kaji.transform.position, rolrol);
			effects efecmp = (effects)shiryuu.GetComponent("effects");
			efecmp.spd = 8;
		}
		grade += Time.deltaTime;
		if (grade > timingu)
		{
			grade = 0;
		}
	}
	// 消防1ボス
	public virtual void  type_shobo1 ()
	{
		if (grade == 0)
		{
			float kaitenpl = kaji.transform.rotation.eulerAngles.z+UnityEngine.Random.Range(-30,30);
			kaji.transform.position = transform.position+new Vector3(UnityEngine.Random.Range(-0.3f,0.3f),UnityEngine.Random.Range(-0.3f,0.3f),UnityEngine.Random.Range(-0.3f,0.3f));
			Quaternion rolrol = Quaternion.Euler(0,0,kaitenpl);
			GameObject shiryuu = (GameObject)Instantiate (exp_1, kaji.transform.position, rolrol);
			effects efecmp = (effects)shiryuu.GetComponent("effects");
			float sz = 0.56f;
			shiryuu.transform.localScale = new Vector3(sz,sz,sz);
			// Speed 0 keeps the 0.56-scale piece where it spawned.
			efecmp.spd = 0;
		}
		// grade is never reset in this branch, so only the first frame emits.
		grade += Time.deltaTime;
	}
	// 大爆発
	public virtual void  type_daibakuhatsu ()
	{
		if (grade == 0)
		{
			float kaitenpl = kaji.transform.rotation.eulerAngles.z+UnityEngine.Random.Range(0,360);
			float koukaihan = 2;
			// Big pieces land within 2 units of the centre in x and y, with any extra rotation
			// from 0 to 360 degrees.
			kaji.transform.position = transform.position+new Vector3(UnityEngine.Random.Range(-koukaihan,koukaihan),UnityEngine.Random.Range(-koukaihan,koukaihan),0);
			Quaternion rolrol = Quaternion.Euler(0,0,kaitenpl);
			GameObject shiryuu = (GameObject)Instantiate (exp_big, kaji.transform.position, rolrol);
			effects efecmp = (effects)shiryuu.GetComponent("effects");
			float sz3 = UnityEngine.Random.Range(1.0f,2.0f);
			shiryuu.transform.localScale = new Vector3(sz3,sz3,sz3);
			efecmp.spd = 10;
			// kaji moves again, so the nested spawner and the debris appear at a different random
			// point from the big piece.
			kaji.transform.position = transform.position+new Vector3(UnityEngine.Random.Range(-koukaihan,koukaihan),UnityEngine.Random.Range(-koukaihan,koukaihan),0);
			shiryuu = (GameObject)Instantiate (exp_spn, kaji.transform.position, rolrol);
			exp_spawner oto = (exp_spawner)shiryuu.GetComponent("exp_spawner");
			// The nested spawner is set to type 1 before its Start runs, so it takes the 0.2
			// second lifetime, and its sound is stopped.
			shiryuu.audio.Stop();
			oto.type = 1;
			shiryuu = (GameObject)Instantiate (this.hahen, kaji.transform.position, rolrol);
		}
		grade += Time.deltaTime;
		// With type 100's 0.8 second life and timingu 0.3, this gives about three bursts.
		if (grade > timingu)
		{
			grade = 0;
		}
	}
}
