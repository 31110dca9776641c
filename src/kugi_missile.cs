/*
 * Picks a random bolt_a_type of 0, 1 or 2 on Start, then only counts elapsed seconds in grd each
 * frame.
 */
using UnityEngine;
using System;

[Serializable]
public class kugi_missile : MonoBehaviour {

public int sct;
public float grd;
public int bolt_a_type;
public int bolt_b_type;
public int bolt_c_type;

public virtual void Start (){
	bolt_a_type = UnityEngine.Random.Range(0, 3);
}

public virtual void Update (){
	statemachine();
}

public virtual void statemachine(){
grd += Time.deltaTime;
}

public virtual void boltkind(){

}

}
