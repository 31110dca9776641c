using UnityEngine;

/// <summary>
/// Empty template component with no behaviour.
/// </summary>
[System.Serializable]
public class NewBehaviourScript : MonoBehaviour 
{
	// Use this for initialization
	public virtual void  Start ()
	{
	}
	
	// Update is called once per frame
	public virtual void  Update ()
	{
	}
}
