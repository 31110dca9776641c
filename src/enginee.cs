/*
 * Turns on gravity for this object's rigidbody once its teki_kihon life falls below zero.
 */
using UnityEngine;

public class enginee : MonoBehaviour {
	//tekihonの機能と連動して複雑処理するようだと使用
	public teki_kihon tekihon;
	
	void Awake()
	{
	tekihon=gameObject.GetComponent("teki_kihon")as teki_kihon;
	}
	void Update () {
		
	if(tekihon.life<0)
	{
	rigidbody.useGravity=true;	
	}
	}
}
