/*
 * Ignores input for the first second. After that, Fire1 loads stg01 and Escape quits.
 */
using UnityEngine;

[System.Serializable]
public class selectstage : MonoBehaviour 
{
private float kidou;
public virtual void  gameend ()
{
if (Input.GetKeyDown(KeyCode.Escape))
Application.Quit();
}
// Update is called once per frame
public virtual void  Update ()
{
kidou += Time.deltaTime;
if (kidou > 1)
{
if (Input.GetButton("Fire1"))
{
Application.LoadLevel("stg01");
}
gameend();
}
}
}
