/*
 * Moves a short-lived effect along the right axis of kaji, which is turned to rol degrees, while
 * it drifts slowly in z. The effect is destroyed after autodestruct seconds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class effects : MonoBehaviour 
{
	public int type;
	public float spd;// 移動スピード
	public float spd_mlt;// 移動非行振幅変数
	public float rol;// 角度定数
	public float gravity;// 落下スピード
	public float autodestruct;// 自動削除までの時間
	public GameObject kaji;// 子ども
	public effects ()
	{
		spd = 3;
		spd_mlt = 0.8f;
		autodestruct = 1f;
	}
	
	public virtual void  Update ()
	{
    	movement();
	}
	public virtual void  movement ()
	{
		kaji.transform.rotation = Quaternion.Euler(0,0,rol);
		Vector3 movev = kaji.transform.right * spd * Time.deltaTime;
        // spd is multiplied by spd_mlt each frame rather than per second, so with 0.8 a start of 8
        // falls to about 0.86 after ten frames.
        spd *= spd_mlt;
        movev.z = 0.5f * Time.deltaTime;
        transform.Translate(movev);
	}
	public virtual void  Start ()
	{
		StartCoroutine(this.autodeath());
	}

	public virtual IEnumerator autodeath ()
	{
		yield return new WaitForSeconds(autodestruct);
		Object.Destroy(gameObject);
	}
}
