/*
 * Steps the tutorial through four pages, MOVE, ROTATE, ELIMINATE and REDBLOCKS, in response to
 * Next_Btn and Prev_Btn. Each step fires an animator trigger, moves the state by one and sets the
 * title text and colour. Going forward from the last page opens the game, continuing a saved one
 * when present; going back from the first returns to the game or the main scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialSceneManager : MonoBehaviour {

	public enum STATE
	{
		MOVE,
		ROTATE,
		ELIMINATE,
		REDBLOCKS,

		NUM_OF
	}

	protected STATE mState;

	[SerializeField] Animator	mAnimator;
	[SerializeField] Text		mTitle_Text;

	protected bool		isFromGameScene;

	public STATE State { get { return mState; } }

	void Start()
	{
		mState = STATE.MOVE;

		// Read once at start; decides where going back from the MOVE page leads.
		isFromGameScene = SuperScene.GetIsGameTutorial;
	}

	/* 다음 버튼 눌렀을 때 호출 */
	public void Next_Btn()
	{
		ChangeState( true );
	}

	public void Prev_Btn()
	{
		ChangeState( false );
	}


	private void ChangeState( bool _isNext )
	{
		if ( _isNext )
		{
			switch ( mState )
			{
			case STATE.MOVE:
				mAnimator.SetTrigger("Move2Rotate");
				// The increment relies on the enum's declared order; NUM_OF is not reached because
				// REDBLOCKS leaves the scene instead of incrementing.
				++mState;
				mTitle_Text.color = Color.black;
				mTitle_Text.text = "ROTATE";
				break;

			case STATE.ROTATE:
				mAnimator.SetTrigger("Rotate2Eliminate");
				++mState;
				mTitle_Text.color = Color.black;
				mTitle_Text.text = "3x3 ELIMINATE";
				break;

			case STATE.ELIMINATE:
				mAnimator.SetTrigger("Eliminate2RedBlocks");
				++mState;
				mTitle_Text.color = Color.red;
				mTitle_Text.text = "ELIMINATE\nALL RED BLOCKS!";
				break;

			case STATE.REDBLOCKS:
				if ( SuperScene.IsThereSavedGame() )
					SuperScene.ContinueGameScene();
				else
					SuperScene.EnterGameScene();
				break;
			}
		}
		else
		{
			switch ( mState )
			{
			case STATE.MOVE:	// Main으로 가거나, 게임으로 돌아가거나
				if ( isFromGameScene )
					SuperScene.ContinueGameScene();
				else
					SuperScene.EnterMainScene();
				break;

			case STATE.ROTATE:
				mAnimator.SetTrigger("Rotate2Move");
				--mState;
				mTitle_Text.color = Color.black;
				mTitle_Text.text = "MOVE";
				break;

			case STATE.ELIMINATE:
				mAnimator.SetTrigger("Eliminate2Rotate");
				--mState;
				mTitle_Text.color = Color.black;
				mTitle_Text.text = "ROTATE";
				break;

			case STATE.REDBLOCKS:
				mAnimator.SetTrigger("RedBlocks2Eliminate");
				--mState;
				mTitle_Text.color = Color.black;
				mTitle_Text.text = "3x3 ELIMINATE";
				break;
			}
		}
	}
}
