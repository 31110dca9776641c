using UnityEngine;

[System.Serializable]
public class camera_fog : MonoBehaviour 
{
	public Color fogiro;
	public camera_fog ()
	{
		fogiro = Color.black;
	}
	
	// Use this for initialization
	public virtual void  Start ()
	{
		RenderSettings.fogColor = fogiro;
	}
	
	// Update is called once per frame
	public virtual void  Update ()
	{
		// Set every frame so changes to fogiro in the inspector take effect immediately.
		RenderSettings.fogColor = fogiro;
	}
}
