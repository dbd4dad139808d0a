using UnityEngine;

/// <summary>
/// Game scene state and game time; game time stops while the state is not NORMAL.
/// </summary>
public class GameSceneManager : SuperSceneManager
{
    protected static GameSceneManager instance;

    [SerializeField] protected Transform mTempRoot;

    protected float mGameTime;
    protected float mGameDeltaTime;

    public static Transform TempRoot { get { return instance.mTempRoot; } }
    public static float GameTime { get { return instance.mGameTime; } }
    public static float GameDeltaTime { get { return instance.mGameDeltaTime; } }
    public static STATE State { get { return instance.mState; } }

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        mGameDeltaTime = mState == STATE.NORMAL ? Time.deltaTime : 0;
        mGameTime += mGameDeltaTime;
    }

    public static void GameOver_Static()
    {
        instance.mState = STATE.GAME_OVER;
        GameSceneGameOverCanvasManager.Show(false);
    }
    public static void StageClear_Static()
    {
        instance.mState = STATE.STAGE_CLEAR;
        GameSceneGameOverCanvasManager.Show(true);
    }

    // Each handler first clears the touch input so the press is not read as a tap.
    public void Retry_Btn()
    {
        PlayerController.Get.OtherInput();
        SuperScene.ReenterGameScene();
    }
    public void NextStage_Btn()
    {
        PlayerController.Get.OtherInput();
        SuperScene.ReenterGameScene_NextStage();
    }
    public void Main_Btn()
    {
        PlayerController.Get.OtherInput();
        SuperScene.EnterMainScene();
    }
    public void Tutorial_Btn()
    {
        PlayerController.Get.OtherInput();
        SuperScene.EnterTutorialScene_FromGameScene();
    }
}
