/*
 * Handles the stage-select scene's buttons through a static instance. Game entry and going back
 * call SuperScene, and the page buttons forward to SelectCanvsManager.SetPage.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageSelectSceneManager : MonoBehaviour 
{
    protected static StageSelectSceneManager instance;

    [SerializeField] protected Canvas canvas;

    // get, set property
	public static StageSelectSceneManager Get { get { return instance; } }
    public Canvas GetCanvas { get { return canvas; } }

	// Use this for initialization
    public void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Follows the same sequence as MainSceneManager.NewGame_Btn: report the stored score, clear
    /// the board, then enter the game with -1.
    /// </summary>
    public void InfinityMod_Btn()
    {
        GPGS_Centriss.Get.ReportBestScore(SuperScene.LoadPlayInfo_Score());
        SuperScene.InitBlockInBoard(9);
        SuperScene.EnterGameScene(-1);
    }

    public void Continue_Btn()
    {
        SuperScene.ContinueGameScene();
    }
    public void BackToMain_Btn()
    {
        SuperScene.CloseStageSelectScene();
    }
    public void NextPage_Btn()
    {
        SelectCanvsManager.Get.SetPage(true);
    }
    public void PrevPage_Btn()
    {
        SelectCanvsManager.Get.SetPage(false);
    }

}
