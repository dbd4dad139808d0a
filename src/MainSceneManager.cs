/*
 * Drives the main menu. On start it fills in the high score and version, hides Continue when there
 * is no saved game, and shows a banner ad. Its public methods are button handlers that open other
 * scenes or flip saved options.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainSceneManager : MonoBehaviour 
{
	protected AudioManager mAudioManager;

    [SerializeField]
    private Image mMusicImageInButton;
    [SerializeField]
    private Image mAutoRotationImageInButton;

    // Use this for initialization
    void Start()
    {
        MainSceneMenuCanvasManager.HighScore(SuperScene.GetHighScore());
        MainSceneMenuCanvasManager.Version(Application.version);
        if (!SuperScene.IsThereSavedGame())
            MainSceneMenuCanvasManager.Get.Continue_Btn.gameObject.SetActive(false);
        GoogleAdmob.Get.ShowBannerAd();
    }

    public void Game_Btn()
    {
        SuperScene.OpenStageSelectScene();
    }
    public void Option_Btn()
    {
        // The option panel is toggled, and the icons are refreshed only when it has just opened,
        // so they show the saved state each time it appears.
        MainSceneOptionManager.SetActive(!MainSceneOptionManager.IsActive);

        if (MainSceneOptionManager.IsActive)
        {
            mMusicImageInButton.sprite = SuperScene.IsMusicOn ? AssetManager.Get.mMusicOn : AssetManager.Get.mMusicOff;
            mAutoRotationImageInButton.sprite = SuperScene.IsAutoRotationOn ? AssetManager.Get.mAutoRotationOn : AssetManager.Get.mAutoRotationOff;
        }
    }
    public void Tutorial_Btn()
    {
        SuperScene.EnterTutorialScene();
    }
    public void Rate_Btn()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.blockgame");
    }
    public void Quit_Btn()
    {
        SuperScene.QuitApplication();
    }

    /// <summary>
    /// Reports the stored score, then clears the board with the same InitBlockInBoard(9) call that
    /// the stage-select handlers use. It then enters the game scene with -1, as
    /// StageSelectSceneManager.InfinityMod_Btn does.
    /// </summary>
    public void NewGame_Btn()
    {
        GPGS_Centriss.Get.ReportBestScore(SuperScene.LoadPlayInfo_Score());
        RemoveBlocksInBoardTest_Btn();
        SuperScene.EnterGameScene(-1);
    }
    public void ContinueGame_Btn()
    {

        SuperScene.ContinueGameScene();
    }

    public void MusicOnOff_Btn()
    {
        // The option is saved inverted and then read back, so the icon follows the stored value
        // rather than a local copy.
        SuperScene.SaveOption_IsMusicOn(!SuperScene.IsMusicOn);
        mMusicImageInButton.sprite = SuperScene.IsMusicOn ? AssetManager.Get.mMusicOn : AssetManager.Get.mMusicOff;
    }

    public void AutoRotationOnOff_Btn()
    {
        SuperScene.SaveOption_IsAutoRotationOn(!SuperScene.IsAutoRotationOn);
        mAutoRotationImageInButton.sprite = SuperScene.IsAutoRotationOn ? AssetManager.Get.mAutoRotationOn : AssetManager.Get.mAutoRotationOff;
    }

    public void RemoveBlocksInBoardTest_Btn()
    {
        SuperScene.InitBlockInBoard(9);
    }

    public void GPGS_ShowLeaderboard_Btn()
    {
        GPGS_Centriss.Get.HighScoreInShowLeaderboard();
    }
}
