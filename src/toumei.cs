/*
 * Each frame moves the material colour a fixed fraction (5% by default) toward ironari, ignoring
 * frame time, and can copy it to emission.
 */
using UnityEngine;

[System.Serializable]
public class toumei : MonoBehaviour {
	
	public Color iro;
	public Color ironari;
	public float lerpsokudo = 0.05f;
	Color finaliro;
	public bool emitt = false;
	
	public virtual
	void Update()
	{
		
		iro = Color.Lerp(iro, ironari, lerpsokudo);
		finaliro = iro;
		gameObject.renderer.material.color = finaliro;
		if (emitt == true) renderer.material.SetColor("_Emission", finaliro);
	}
}
