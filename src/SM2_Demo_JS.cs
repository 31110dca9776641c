using UnityEngine;

[System.Serializable]
public class SM2_Demo_JS : MonoBehaviour 
{
	public PackedSprite posedSprite;
	public PackedSprite resizingSprite;
	public TextMesh posedSpriteLabel;
	public PackedSprite funkySprite;
	
	private int currentPose = 0;
	private string labelContent;
	
	// Use this for initialization
	public virtual void  Start ()
	{
		// cache the content (text), so we can append the pose number when changing poses
		labelContent = posedSpriteLabel.text;
		
		// start posing person - change pose every second
		InvokeRepeating ( "ChangePose", 1, 1 );
		
		// Make funkySprite waggle his tongue as he looks up - we'll use it like a screensaver
		funkySprite.SetAnimCompleteDelegate ( LookUpAnimDone );
		// The two completion delegates swap each other in, so "Look up" reversed and "Munch"
		// alternate forever.
		funkySprite.PlayAnimInReverse ( "Look up" );
		
		// Make funkySprite pause / unpause every second to demo pausing / unpausing
		// Note: Another, less fancy way to do this would be to just use TogglePause();
		InvokeRepeating ( "PauseUnpauseFunkyAnim", 1, 1 );
	
		// Make resizingSprite resize as button is being pressed	
		resizingSprite.SetSpriteResizedDelegate ( HandleResize );		
	}
	
	// Adjust sprite collider whenever sprite is resized
	public virtual void  HandleResize ( float newWidth, float newHeight, SpriteBase sprite )
	{
		// Get collider of the resized sprite (cast it to a BoxCollider, since we're working with a sprite)
		BoxCollider col = sprite.gameObject.collider as BoxCollider;
		
		// Remember the collider size 
		Vector3 colSz = col.size;
		
		// Resize the collider with the sprite		
		col.size = new Vector3 ( newWidth, newHeight, 0.1f );
		
		// Shift collider center by half of the difference between the current size and the new size
		// This moves the bottom-left corner of the collider to where it was before resizing occurred
		col.center = col.center + Vector3.Scale ( ( colSz - col.size ), new Vector3 ( 0.5f, -0.5f, 1 ) );
	}
	
	// Pose the person (pick a random pose)
	public virtual void  ChangePose ()
	{
		// Random.Range with int arguments excludes the upper bound, so the index stays within
		// 0..animations.Length-1; an empty animations array gives 0 and PlayAnim would get an
		// invalid index.
		currentPose = Random.Range ( 0, posedSprite.animations.Length ); 
		posedSprite.PlayAnim ( currentPose );
		// The pose number is shown 1-based, so index 0 reads "Pose 1".
		posedSpriteLabel.text = labelContent + "\nPose " + (currentPose+1);
	}
	
	// Make funkySprite munch after tongue is done looking up
	public virtual void  LookUpAnimDone ()
	{
		funkySprite.SetAnimCompleteDelegate ( MunchAnimDone );
		funkySprite.PlayAnim ( "Munch" );
	}
	
	// Make funkySprite look back up after he's done munching
	public virtual void  MunchAnimDone ()
	{
		funkySprite.SetAnimCompleteDelegate ( LookUpAnimDone );
		funkySprite.PlayAnimInReverse ( "Look up" );
	}
	
	// Pause the funkySprite animation to demo pausing / unpausing
	public virtual void  PauseUnpauseFunkyAnim ()
	{
		// Runs every second, so the animation alternates one second playing and one second paused.
		if ( funkySprite.IsAnimating () )
			funkySprite.PauseAnim ();
		else 
			funkySprite.UnpauseAnim ();
	}

	// Change funkySprite's color and offset every frame
	public virtual void  Update ()
	{
		// stepper advances two units per second, so the colour and offset cycles are frame-rate
		// independent.
		stepper += 2 * Time.deltaTime;
		// Sine can go negative, and alpha ranges from 0.6 to 1.0 around 0.8.
		funkySprite.SetColor( new Color ( Mathf.Sin ( stepper * 0.5f ), Mathf.Cos ( stepper * 0.1f ), Mathf.Sin ( stepper * 0.3f ), 0.8f + Mathf.Sin ( stepper * 0.2f ) ) ); 
		funkySprite.SetOffset( new Vector3 ( Mathf.Sin ( stepper ), Mathf.Cos ( stepper ), Mathf.Sin ( stepper ) ) * 0.3f  );
	}
	protected float stepper;
}
