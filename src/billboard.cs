/*
 * Turns the object each frame to face along the line from the main camera to itself.
 */
using UnityEngine;

[System.Serializable]
public class billboard : MonoBehaviour 
{
	public virtual void  Update ()
	{
		Vector3 targetposition = transform.position - Camera.mainCamera.transform.position;
		Quaternion iti = Quaternion.LookRotation(targetposition);
		transform.rotation = iti;
	}
}
