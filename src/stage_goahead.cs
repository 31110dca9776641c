/*
 * A Unity component whose Start and Update bodies are both empty.
 */
using UnityEngine;

[System.Serializable]
public class stage_goahead : MonoBehaviour {
	
	
	
	public virtual void Start() {
	}
	
	public virtual void Update() {
	}
}
