/*
 * Turns a mouse or touch drag into one-step moves and a short tap into a rotate flag, which others
 * read as H, V and R on a static instance. Each frame, Update clears the outputs and refills them
 * from TouchInput. OtherInput makes the next frame skip reading.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{

    //PlayerController static get
    static PlayerController get = null;

    //value
    private int h =0;
    private int v =0;
    private bool r =false;
    private bool escape = false;

    protected bool mOtherInput;

    //터치 컨트롤
    private float mDownPointX;
    private float mDownPointY;
    private float mTouchTime;

    private bool mIsMoved;

    //static property
    public static PlayerController Get { get { return get; } }
	public int H{ get { return h; } }
	public int V{ get { return v; } }
    public bool R { get { return r; } }
    public bool Escape { get { return escape; } }

    //기본 함수
    void Awake()
    {
        get = this;
    }
    // Use this for initialization
    void Start()
    {
        h = 0;
        v = 0;
        r = false;
        escape = false;
    }

    // Update is called once per frame
    void Update()
    {
        // After OtherInput, the next Update keeps the cleared values instead of reading touch, so
        // that frame gives no input.
        if (mOtherInput)
        {
            mOtherInput = false;
            return;
        }

        h = 0;
        v = 0;
        r = false;
        escape = false;

		TouchInput (ref h, ref v, ref r);

		if (h != 0)
			v = 0;
    }

    public void OtherInput()
    {
        mOtherInput = true;
        h = 0;
        v = 0;
        r = false;
        escape = false;
    }

    //터치 함수
    private void TouchInput(ref int _h, ref int _v, ref bool _r)
    {
        //터치 끌 때
        if (Input.GetMouseButtonUp(0))
        {
            // A release counts as a tap only if the drag never produced a step and lasted under
            // 0.25 seconds of game time. The release frame itself gives no movement.
            if (!mIsMoved && mTouchTime < 0.25f)
            {
                _r = true;
            }
			return;
        }

        //터치 했을 때
        if (Input.GetMouseButtonDown(0))
        {
            mDownPointX = GameCameraManager.TouchCamera.ScreenToWorldPoint(Input.mousePosition).x;
            mDownPointY = GameCameraManager.TouchCamera.ScreenToWorldPoint(Input.mousePosition).y;

            mTouchTime = 0;
            mIsMoved = false;
        }

        //터치 중일 때
        if (Input.GetMouseButton(0))
        {
            float pointX = GameCameraManager.TouchCamera.ScreenToWorldPoint(Input.mousePosition).x;
            float pointY = GameCameraManager.TouchCamera.ScreenToWorldPoint(Input.mousePosition).y;

            _h = -TouchMove(ref mDownPointX, pointX);
            _v = -TouchMove(ref mDownPointY, pointY);
	
			// After a step on one axis, the other axis is re-anchored, so sideways drift during a
			// horizontal drag does not build up into a vertical step.
			if (_h != 0)
				mDownPointY = pointY;
			else if (_v != 0)
				mDownPointX = pointX;

            if (_h != 0 || _v != 0)
            {
                mIsMoved = true;
            }

            mTouchTime += GameSceneManager.GameDeltaTime;
        }

    }
    private int TouchMove(ref float _down, float _cur)
    {
        // A step fires once the pointer is at least one world unit from the anchor, and the anchor
        // then moves to the pointer. Dragging from x 3.0 to 4.2 returns -1, which TouchInput
        // negates to h = 1.
        float _num = _down - _cur;

        if (_num >= 1.0f)
        {
            _down = _cur;
            return 1;
        }
        else if (_num <= -1.0f)
        {
            _down = _cur;
            return -1;
        }

        return 0;
    }
}
