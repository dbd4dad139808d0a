/*
 * Plays a tutorial block's shrink effect by scaling it along its Block component's
 * DestroyEffect_Curve. DestroyEffect starts the coroutine; InitEffect stops it and restores unit
 * scale.
 */
using UnityEngine;
using System.Collections;

public class TutorialBlock: MonoBehaviour {

	Block mBlock;
	public bool 		startliminateAnimation;

	// Use this for initialization
	void Awake () {
		mBlock = GetComponent<Block> ();
	}

	public void InitEffect()
	{
		StopAllCoroutines ();
		transform.localScale = new Vector3 ( 1.0f, 1.0f, 1.0f );
	}

	public void DestroyEffect()
	{
		StartCoroutine ( DestroyEffectCo( 0.0f) );
	}

	IEnumerator DestroyEffectCo( float _delay = 0.0f )
	{
		yield return	new WaitForSeconds( _delay );

		// 스케일 조절
		float initSize = ( transform.localScale.x + transform.localScale.y + transform.localScale.z ) / 3.0f;
		float startTime = Time.time;

		// Runs until the curve's last key time; scale is the starting average scale times the
		// curve value, e.g. 1 times 0.5 gives 0.5.
		while ( Time.time - startTime < mBlock.DestroyEffect_Curve.keys[mBlock.DestroyEffect_Curve.length-1].time )
		{
			transform.localScale = initSize * mBlock.DestroyEffect_Curve.Evaluate ( Time.time - startTime ) * new Vector3 ( 1.0f, 1.0f, 1.0f );
			yield	return	null;
		}
	}
}
