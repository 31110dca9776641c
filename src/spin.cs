/*
 * Spins the object about its local x axis at 3240 degrees per second.
 */
using System;
using UnityEngine;

[Serializable]
public class spin : MonoBehaviour
{
	public spin()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		this.transform.Rotate(new Vector3(360, 0, 0) * Time.deltaTime * 9);
	}

}
