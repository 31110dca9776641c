using UnityEngine;

[System.Serializable]
public class godd : MonoBehaviour 
{
	#region Score datas
	public float score;
	public float highscore;
	public int zanki;
	public int credit;
	#endregion
	#region Stage datas
	public int nowstage;
	#endregion
	#region Weapon datas
	public int weapon_a_type;
	public float weapon_a_tama;
	public int weapon_b_type;
	public float weapon_b_tama;
	#endregion
	#region Other datas
	private int gamestate;
	#endregion
	public godd ()
	{
		zanki = 2;
		credit = 3;
	}
	
	public virtual void  Awake ()
	{
		// object is kept between scenes
		Object.DontDestroyOnLoad(this.gameObject);
	}
	
	// Update is called once per frame
	public virtual void  Update ()
	{
		// while in the game, set game state
		gamestate = 1;
		// limit speed
		Application.targetFrameRate = 60;
	}
	
	
	public virtual void  getstrt ()
	{
	}
}
