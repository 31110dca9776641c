/*
 * Shows the hero's stage score on this object's text mesh and the high score on highs. It first
 * finds the god object, then the hero, doing one lookup per frame until both are found.
 */
using UnityEngine;

[System.Serializable]
public class scorecounter : MonoBehaviour 
{
	private GameObject god;
	private godd godcmp;
	private GameObject target;
	private heromove targetcmp;
	public GameObject highs;
	
	public virtual void  gettarget ()
	{
		target = GameObject.Find("hero");
		if (target != null) targetcmp = (heromove)target.GetComponent("heromove");
	}
	
	public virtual void  getgod ()
	{
		god = GameObject.FindWithTag("god");
		if (god != null) godcmp = (godd)god.GetComponent("godd");
	}

	// Update is called once per frame
	public virtual void  Update ()
	{
		// Text updates only once both lookups succeed, and a destroyed god or hero is looked up
		// again on the next frame.
		if (god == null)
		{
			getgod();
		}
		else if (target == null)
		{
			gettarget();
		}
		else 
		{
			string scoredsp = null;
			string highscoredsp = null;
			scoredsp = targetcmp.stagescore.ToString();
			highscoredsp = godcmp.highscore.ToString();
			((TextMesh)(this.gameObject.GetComponent(typeof(TextMesh)))).text = scoredsp;
			((TextMesh)(highs.GetComponent(typeof(TextMesh)))).text = highscoredsp;
		}
	}
}
