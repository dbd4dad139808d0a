/*
 * Plays the tutorial's block-removal effect once each time startEliminateAnimation turns on, and
 * while it is off resets every listed block to normal scale on every frame.
 * isAlreadyEliminateAnimation keeps the effect from restarting each frame.
 */
using UnityEngine;

public class TutorialAnimationManager : MonoBehaviour
{
	public bool 		startEliminateAnimation;
	public bool 		isAlreadyEliminateAnimation;
	public TutorialBlock[]	eliminatableBlocks;
	public bool			init;

	// Use this for initialization
	void Start ()
	{
		startEliminateAnimation = false;
		isAlreadyEliminateAnimation = false;
		init = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if( startEliminateAnimation )
		{
			if ( !isAlreadyEliminateAnimation )
			{			
				isAlreadyEliminateAnimation = true;

				foreach( TutorialBlock block in eliminatableBlocks )
				{
					block.DestroyEffect ();
				}
			}
		}
		else
		{
			isAlreadyEliminateAnimation = false;

			foreach( TutorialBlock block in eliminatableBlocks )
			{
				block.InitEffect ();
			}
		}

	}
}
