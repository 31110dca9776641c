/*
 * Drives a CharacterController from input each frame and tracks a numeric state from ground
 * contact and vertical speed. It plays the matching animations on anime and flips onoff to face
 * the direction of movement. debugging then moves camera kmr to follow within limits and writes
 * the state into a text mesh, and an on-screen button reloads the testbed scene. charactermove
 * must run before defaultanime, because the animation code reads the state it sets.
 */
using UnityEngine;

[System.Serializable]
public class movetest : MonoBehaviour 
{
	public CharacterController chrcon;
	public GameObject debugmoji;
	public GameObject anime;
	public GameObject onoff;
	public float spd;
	public float gravity;
	public int state;
	public int sayuu;
	public float aerial;
	public GameObject kmr;
	public GUISkin mainmenuSkin;
	public movetest ()
	{
		spd = 5;
	}
	// Use this for initialization
	public virtual void  Start ()
	{
		chrcon = (CharacterController)this.gameObject.GetComponent("CharacterController");
		anime.animation.Play("stille");
	}
	
	// Update is called once per frame
	public virtual void  Update ()
	{
		charactermove();
		defaultanime();
		
		// Debuggin'
		debugging();
	}
	
	// ジャンプ中の移動
	public virtual void  charactermove ()
	{
		bool debugmode = true;
		// aerial counts the seconds since the controller last reported ground below, and gaps
		// shorter than kyoyou still count as grounded.
		float kyoyou = 0.05f;
		// 落下中かどうか
		aerial += Time.deltaTime;
		if ((chrcon.collisionFlags & CollisionFlags.Below) != 0) 
		{
			aerial = 0;
		}
		Vector3 move = new Vector3(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"),0);
		
		// プレイヤー指定の移動
		Vector3 charactermove = Vector3.zero;
		if (move.x > 0)
		{
			charactermove.x = spd * Time.deltaTime;
			sayuu = 0;
		}
		if (move.x < 0)
		{
			charactermove.x = spd * Time.deltaTime * -1;
			sayuu = 1;
		}
		// The state values are 0 for idle, 10 for walking, 30 for rising and 40 for falling.
		if (aerial < kyoyou && move.x > 0)
		{
			state = 10;
		}
		if (aerial < kyoyou && move.x < 0)
		{
			state = 10;
		}
		if (aerial < kyoyou && move.x == 0)
		{
			state = 0;
		}
		if (aerial >= kyoyou && gravity > 0)
		{
			state = 30;
		}
		if (aerial >= kyoyou && gravity <= 0)
		{
			state = 40;
		}
		// Because debugmode is true, this is simply a Z press. It starts a spin jump at upward
		// speed 9 and pushes aerial past the grace time.
		if (Input.GetKeyDown(KeyCode.Z) == debugmode)
		{
			state = 31;
			aerial = 3;
			gravity = 9;
		}
		
		// ジャンプ対応 自由落下
		if (aerial >= kyoyou)
		{
			// Vertical speed drops by 20 per second while airborne, so a jump at 9 peaks after
			// 0.45 seconds.
			gravity -= 20*Time.deltaTime;
		}
		// ジャンプ対応 押し込み
		if (gravity > 2 && !Input.GetKey(KeyCode.Z))
		{
			// Releasing Z while rising faster than 2 caps the climb, which gives a shorter jump.
			gravity = 2;
		}
		// 着地判定
		if (aerial < kyoyou && gravity < 0)
		{
			// Touching ground while still moving down counts as a landing, so the state becomes 50
			// and vertical speed resets.
			state = 50;
			gravity = 0;
		}
		// No return
		if (gravity < -18)
		{
			// With Z held, a jump at 9 falls below -18 after about 1.35 seconds.
			state = 60;
		}
		// 重力設定
		charactermove.y = charactermove.y + gravity * Time.deltaTime;
		// 着地中設定
		if (aerial == 0)
		{
			// While grounded, the controller is pushed down 0.3 so the next Move keeps reporting
			// ground below.
			charactermove.y = -0.3f;
		}
		chrcon.Move(charactermove);
	}
	public virtual void  defaultanime ()
	{
		int kaitenon;
		Vector3 scaler;
		int kaitenoff;
		Vector3 scaler2;
		if (state == 10)
		{
     		anime.animation.Play ("walk");
		}
		if (state == 31)
		{
			anime.animation.Stop();
     		anime.animation.CrossFade("kaitenjump", 0.2f);
		}
		// The falling state starts the spin clip only if it is not already playing, so a spin jump
		// carries on with the same clip.
		if (state == 40 && !anime.animation.IsPlaying("kaitenjump"))
		{
			anime.animation.Stop();
     		anime.animation.CrossFade("kaitenjump", 0.2f);
		}
		// Landing switches to chakuti only when the spin clip was playing.
		if (state == 50 && anime.animation.IsPlaying("kaitenjump"))
		{
			anime.animation.Stop();
     		anime.animation.Play("chakuti");
		}
		if (state == 60 && !anime.animation.IsPlaying("awawawa"))
		{
     		anime.animation.Play ("awawawa");
		}
		// Facing is flipped by setting onoff's x scale to 1 for right and -1 for left.
		if (sayuu == 0)
		{
			kaitenon = 1;
			scaler = onoff.transform.localScale;
			scaler.x = kaitenon;
			onoff.transform.localScale = scaler;
		}
		if (sayuu == 1)
		{
			kaitenoff = -1;
			scaler2 = onoff.transform.localScale;
			scaler2.x = kaitenoff;
			onoff.transform.localScale = scaler2;
		}
		
	}
	/// <summary>
	/// Cross-fades to walk for any state of 10 or above and to stille for state 0, each only when
	/// that clip is not already playing.
	/// </summary>
	public virtual void  defaultanime2 ()
	{
		if (state >= 10 && !anime.animation.IsPlaying ("walk"))
		{
			anime.animation.CrossFade ("walk" , 0.2f);
		}
		if (state == 0 && !anime.animation.IsPlaying ("stille"))
		{
			anime.animation.CrossFade ("stille" , 0.2f);
		}
	}
	
	public virtual void  debugging ()
	{
		string moji = null;
		// The camera's x follows the hero, clamped to 0 to 68, and its y sits 1.2 above the hero,
		// clamped to -19 to 20.
		float kamera = Mathf.Clamp(transform.position.x,0,60+8);
		Vector3 kamerapos = kmr.transform.position;
		kamerapos.x = kamera;
		kmr.transform.position = kamerapos;
		kamera = Mathf.Clamp((transform.position.y+1.2f),-19,20);
		kamerapos = kmr.transform.position;
		kamerapos.y = kamera;
		kmr.transform.position = kamerapos;
		moji = null;
		moji = state.ToString();
		((TextMesh)(debugmoji.GetComponent(typeof(TextMesh)))).text = moji;
	}
	public virtual void  OnGUI ()
	{
		GUI.skin = mainmenuSkin;
		if (GUI.Button (new Rect (10,10,100,60), "YARINAOSHI"))
		{
			Application.LoadLevel("testbed");
		}
	}
}
