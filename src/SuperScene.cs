/*
 * Switches between the Main, Game and Tutorial scenes, each loaded additively beside the scene
 * holding this component, toggles a stage-select canvas in place, and keeps settings, scores and
 * one saved game in PlayerPrefs. Static bool flags record which scene is up or loading. Most entry
 * points check their flag, then start a coroutine on the single instance. That coroutine sets the
 * flag, waits a frame, deactivates and unloads any other flagged scene, closes stage select and
 * loads its target. Awake must have run before any static entry point. SaveGameData writes the
 * same keys and block encoding that LoadPlayerInfo and LoadBlockInBoard read.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;

public class SuperScene : MonoBehaviour
{
    /// <summary>
    /// SaveStageResult stores this as an int per stage name. NONE (0) is also what LoadStageResult
    /// returns for a stage never saved.
    /// </summary>
    public enum STAGE_RESULT
    {
        NONE = 0,
        CLEAR_1 = 1,
        CLEAR_2 = 2,
        CLEAR_3 = 3,
    }

    /// <summary>
    /// Set in Awake. Every static method that starts a coroutine or reads AndroidDebugText
    /// dereferences it, so this component's Awake must have run first.
    /// </summary>
    protected static SuperScene instance = null;
    /// <summary>
    /// The Done flags mark a scene, or the stage-select canvas, as loaded or loading. Each
    /// transition coroutine sets its flag before it yields, so a second call in the same frame sees
    /// true and starts nothing.
    /// </summary>
    protected static bool mMainSceneDone = false;
    protected static bool mAudioSceneDone = false;
    protected static bool mGameSceneDone = false;
    protected static bool mTutorialSceneDone = false;
    protected static bool mStageSelectDone = false;
    
    protected static bool isGameToTutorial = false; // 게임씬에서 튜토리얼 씬으로 이동할 때 참인것임

    protected static bool mIsMusicOn = false;
    protected static bool mIsAutoRotationOn = false;

    protected static bool mIsFirstPlay = false;

    public Text mAndroidDebugText;
    /// <summary>
    /// Read-once: returns the flag set by EnterTutorialScene_FromGameScene and clears it, so a
    /// second read returns false until that method runs again.
    /// </summary>
    public static bool GetIsGameTutorial
    {
        get
        {
            bool _answer = isGameToTutorial;

            isGameToTutorial = false;

            return _answer;
        }
    }
    public static bool IsMusicOn
    {
        get { return mIsMusicOn; }
    }
    public static bool IsAutoRotationOn
    {
        get { return mIsAutoRotationOn; }
    }
    /// <summary>
    /// Throws a null reference if read before any Awake has set instance.
    /// </summary>
    public static Text AndroidDebugText
    {
        get { return instance.mAndroidDebugText; }
    }

    protected static int mStageNumber; // 0부터
    public static int StageNumber
    {
        get { return mStageNumber; }
        set { mStageNumber = value; }
    }
    /// <summary>
    /// Post-increment: returns the current stage number and then advances the stored one. With
    /// stage 4 it returns 4, and StageNumber becomes 5.
    /// </summary>
    public static int NextStageNumber
    {
        get { return mStageNumber++; }
    }

    void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        // The two options and the first-play flag all default to true when their keys have never
        // been written.
        LoadOption(out mIsMusicOn, out mIsAutoRotationOn);
        LoadIsFirstPlay(out mIsFirstPlay);

        // These flags are static and outlive this object, so they are reset here before the first
        // transition.
        mMainSceneDone = false;
        mAudioSceneDone = false;
        mGameSceneDone = false;
        mTutorialSceneDone = false;
        mStageSelectDone = false;

        isGameToTutorial = false;

        // 게임 시작시 코루틴과 같은 초기설정을 진행
        StartCoroutine(StartCo());

        LoadTest();
    }

    void LoadTest()
    {
        INIParser _iniParser = new INIParser();

        _iniParser.Open(Application.dataPath + "/TestIP.txt");

        _iniParser.WriteValue("D", "d", "value0");
        _iniParser.WriteValue("D", "d2", "value1");
        _iniParser.WriteValue("B", "d", "value2");

        _iniParser.Close();
    }

    /// <summary>
    /// Start has just cleared mMainSceneDone, so this always waits for the whole Main transition
    /// coroutine to finish before the audio scene is requested.
    /// </summary>
    IEnumerator StartCo()
    {
        if(mMainSceneDone == false)
        {
            yield return instance.StartCoroutine(instance.EnterMainSceneCo());
        }

        LoadAudioScene();
    }


    public void LoadAudioScene()
    {
        // No transition here unloads this scene, so it stays loaded beside whichever of Main, Game
        // or Tutorial is up.
        SceneManager.LoadSceneAsync("Audio_Sub", LoadSceneMode.Additive);
    }

    /// <summary>
    /// Deactivates every root object so the scene's scripts and visuals stop at once, before the
    /// asynchronous unload started by callers finishes.
    /// </summary>
    public static void UnactiveAllInScene(string _sceneName)
    {
        Debug.Log($"종료 : {_sceneName}");

        GameObject[] _gobjs = SceneManager.GetSceneByName(_sceneName).GetRootGameObjects();
        foreach(var gobj in _gobjs)
        {
            gobj.SetActive(false);
        }
    }

    public static void EnterGameScene() // from main scene. no parameter
    {
        EnterGameScene(mStageNumber);
    }
    /// <summary>
    /// On the very first play, the stage choice is stored, the saved board is cleared and the
    /// tutorial is shown instead of the game. The first-play flag is set false in memory and in
    /// PlayerPrefs in one step, so the next call goes to the game.
    /// </summary>
    public static void EnterGameScene(int _stageNumber) // only call from Main scene..
    {
        if(mIsFirstPlay == true)
        {
            SaveIsFirstPlay(mIsFirstPlay = false);
            mStageNumber = _stageNumber;
            InitBlockInBoard();
            EnterTutorialScene();

            return;
        }

        if (mGameSceneDone == false)
        {
            instance.StartCoroutine(instance.EnterGameSceneCo(_stageNumber));
        }
    }
    /// <summary>
    /// Sets its flag before yielding, so repeated EnterGameScene calls within the frame are dropped
    /// by the check in EnterGameScene.
    /// </summary>
    IEnumerator EnterGameSceneCo(int _stageNumber) // from Main scene
    {
        mGameSceneDone = true;

        yield return null;

        if (mMainSceneDone == true)
        {
            UnactiveAllInScene("Main");
            SceneManager.UnloadSceneAsync(SceneManager.GetSceneByName("Main"));
            mMainSceneDone = false;
        }

        if(mTutorialSceneDone == true)
        {
            UnactiveAllInScene("Tutorial");
            SceneManager.UnloadSceneAsync(SceneManager.GetSceneByName("Tutorial"));
            mTutorialSceneDone = false;
        }

        mStageNumber = _stageNumber;
        CloseStageSelectScene();

        Debug.Log("게임 씬으로");
        SceneManager.LoadScene("Game", LoadSceneMode.Additive);
    }

    public static void ReenterGameScene() // only call from Game scene (gameover or stage clear scene)
    {
        instance.StartCoroutine(instance.ReenterGameSceneCo());
    }
    /// <summary>
    /// Advances the stage first. If LvInfoManager has no entry for the new index, play returns to
    /// Main instead of reloading Game.
    /// </summary>
    public static void ReenterGameScene_NextStage()
    {
        mStageNumber++;

        if(LvInfoManager.ContainsStageIndex(mStageNumber) == true) // 게임 모드 단계니?
        {
            ReenterGameScene();
        }
        else //아니면 메인 신 입장
        {
            EnterMainScene();
        }
    }

    /// <summary>
    /// ReenterGameScene starts this without checking any flag. The old Game scene is unloaded and a
    /// fresh one loaded after InitBlockInBoard clears the board keys and the saved-game flag.
    /// </summary>
    IEnumerator ReenterGameSceneCo()
    {
        yield return null;

        if (mGameSceneDone == true)
        {
            UnactiveAllInScene("Game");
            SceneManager.UnloadSceneAsync(SceneManager.GetSceneByName("Game"));
            mGameSceneDone = false;
        }

        InitBlockInBoard();

        SceneManager.LoadScene("Game", LoadSceneMode.Additive);
        mGameSceneDone = true;
    }

    /// <summary>
    /// A first-time player has no progress to continue, so this logs an error and does nothing.
    /// </summary>
    public static void ContinueGameScene()
    {
        if(mIsFirstPlay == true)
        {
            Debug.LogError("뉴비인데 이어하기 시도됨");
            return;
        }

        if (mGameSceneDone == false)
        {
            instance.StartCoroutine(instance.ContinueGameSceneCo());
        }
    }
    /// <summary>
    /// Same transition as EnterGameSceneCo, except the board save is left intact and the stage
    /// number is overwritten with the marker below.
    /// </summary>
    IEnumerator ContinueGameSceneCo() // only call from Main scene
    {
        mGameSceneDone = true;

        yield return null;

        if (mMainSceneDone == true)
        {
            UnactiveAllInScene("Main");
            SceneManager.UnloadSceneAsync(SceneManager.GetSceneByName("Main"));
            mMainSceneDone = false;
        }

        if (mTutorialSceneDone == true)
        {
            UnactiveAllInScene("Tutorial");
            SceneManager.UnloadSceneAsync(SceneManager.GetSceneByName("Tutorial"));
            mTutorialSceneDone = false;
        }

        mStageNumber = -9999; // 클리어한 스테이지 모드 여부를 나타내는 것.. 어차피 이어하기

        CloseStageSelectScene();
        SceneManager.LoadScene("Game", LoadSceneMode.Additive);
    }

    public static void EnterMainScene()
    {
        if (mMainSceneDone == false)
        {
            instance.StartCoroutine(instance.EnterMainSceneCo());
        }
    }
    /// <summary>
    /// Runs from StartCo at startup and from EnterMainScene. It unloads Game and Tutorial if they
    /// are flagged, then hides stage select and loads Main.
    /// </summary>
    IEnumerator EnterMainSceneCo()
    {
        mMainSceneDone = true;

        yield return null;

        if (mGameSceneDone == true)
        {
            UnactiveAllInScene("Game");
            SceneManager.UnloadSceneAsync(SceneManager.GetSceneByName("Game"));
            mGameSceneDone = false;
        }

        if (mTutorialSceneDone == true)
        {
            UnactiveAllInScene("Tutorial");
            SceneManager.UnloadSceneAsync(SceneManager.GetSceneByName("Tutorial"));
            mTutorialSceneDone = false;
        }

        CloseStageSelectScene();
        SceneManager.LoadScene("Main", LoadSceneMode.Additive);
    }

    public static void EnterTutorialScene()
    {
        if(mTutorialSceneDone == false)
        {
            instance.StartCoroutine(instance.EnterTutorialSceneCo());
        }
    }
    /// <summary>
    /// Sets the read-once flag that GetIsGameTutorial consumes. The flag is set even when the
    /// tutorial is already loading and no coroutine is started.
    /// </summary>
    public static void EnterTutorialScene_FromGameScene()
    {
        isGameToTutorial = true;

        if (mTutorialSceneDone == false)
        {
            instance.StartCoroutine(instance.EnterTutorialSceneCo());
        }
    }
    /// <summary>
    /// Unloads Main and Game when flagged. Tutorial is loaded only after the stage-select canvas is
    /// hidden.
    /// </summary>
    IEnumerator EnterTutorialSceneCo()
    {
        mTutorialSceneDone = true;

        yield return null;
        
        if(mMainSceneDone == true)
        {
            UnactiveAllInScene("Main");
            SceneManager.UnloadSceneAsync(SceneManager.GetSceneByName("Main"));
            mMainSceneDone = false;
        }

        if(mGameSceneDone == true)
        {
            UnactiveAllInScene("Game");
            SceneManager.UnloadSceneAsync(SceneManager.GetSceneByName("Game"));
            mGameSceneDone = false;
        }

        CloseStageSelectScene();
        SceneManager.LoadScene("Tutorial", LoadSceneMode.Additive);
    }

    public static void OpenStageSelectScene()
    {
        if(mStageSelectDone == false)
        {
            instance.StartCoroutine(instance.OpenStageSelectSceneCo());
        }
    }
    /// <summary>
    /// The canvas is enabled only after a one-frame wait, whereas closing disables it at once.
    /// </summary>
    IEnumerator OpenStageSelectSceneCo()
    {
        mStageSelectDone = true;

        yield return null;

        StageSelectSceneManager.Get.GetCanvas.enabled = true;
    }

    /// <summary>
    /// StartCoroutine runs the coroutine up to its first yield immediately, so the canvas is
    /// disabled and the flag cleared before this method returns.
    /// </summary>
    public static void CloseStageSelectScene()
    {
        if (mStageSelectDone == true)
        {
            instance.StartCoroutine(instance.CloseStageSelectSceneCo());
        }
    }
    IEnumerator CloseStageSelectSceneCo()
    {
        StageSelectSceneManager.Get.GetCanvas.enabled = false;

        mStageSelectDone = false;

        yield break;
    }

    public static void QuitApplication()
    {
        Application.Quit();
    }

    public static int GetHighScore()
    {
        return PlayerPrefs.GetInt("HighScore", 0);
    }
    /// <summary>
    /// Only a strictly higher score is stored and reported, so a tie with the stored best returns
    /// false. With no stored score the old value is 0, so any positive score counts.
    /// </summary>
    public static bool SetBestScore(int _newScore)
    {
        int _oldScore = GetHighScore();

        if( _newScore > _oldScore)
        {
            PlayerPrefs.SetInt("HighScore", _newScore);

            return true;
        }

        return false;
    }

    /// <summary>
    /// Any stored value other than 1, including the missing-key default 0, means there is no saved
    /// game.
    /// </summary>
    public static bool IsThereSavedGame()
    {
        int _flag = PlayerPrefs.GetInt("IsThereSetGame", 0);

        if(_flag == 1)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// Covers coordinates 0 to 2*width on both axes. With the default width 9 that is 19 by 19 =
    /// 361 keys, each set to 0. It also clears the saved-game flag, so a caller that saves must set
    /// it afterwards.
    /// </summary>
    public static void InitBlockInBoard(int _boardWidth = 9)
    {
        for (int i = 0; i <= _boardWidth * 2; i++)
        {
            for (int j = 0; j <= _boardWidth * 2; j++)
            {
                PlayerPrefs.SetInt(Common.IntToKey(j, i).ToString(), 0);
            }
        }

        PlayerPrefs.SetInt("IsThereSetGame", 0);
    }
    public static void SaveGameData(int _boardWidth, ref Hashtable _blockHT, Gravity_.DIRECTION _gravitytyDirection, TetrimoInfo _curTetrimoInfo, TetrimoInfo _nextTetrimoInfo, int _score, int _warningCurrentCount, GameDealer.MOD _mod, MyLvInfo _mylvInfo)
    {
        // Clearing first makes cells that no longer hold a block read back as 0. The saved-game
        // flag is raised only after this call because InitBlockInBoard lowers it.
        InitBlockInBoard(_boardWidth);

        PlayerPrefs.SetInt("IsThereSetGame", 1); // 저장했으니까 플래그 세워주고

        // Save Hashtable information -> Block
        foreach (DictionaryEntry _dEntry in _blockHT)
        {
            // Each hashtable key is unboxed to int, so keys must be boxed ints or the cast throws.
            // Each value is read as a Block.
            Block _block = _dEntry.Value as Block;

            // Save Hashtable
            int _blockTypeInt = (int)_block.GetBlockType();
            int _blockColorInt = (int)_block.color;
            // Packs two values into one int: color 3 and type 2 give 302, which
            // ExtractionBlockInfo splits back. This holds only while type values stay between 0
            // and 99.
            int _data = _blockColorInt * 100 + _blockTypeInt;
            PlayerPrefs.SetInt(((int)_dEntry.Key).ToString(), _data);
        }

        // save gravity direction
        PlayerPrefs.SetInt("GravityDirection", (int)_gravitytyDirection);

        // Save _curTetrimoInfo
        PlayerPrefs.SetInt("CurTetrimoShape", (int)_curTetrimoInfo.Shape);
        PlayerPrefs.SetInt("CurTetrimoRotation", _curTetrimoInfo.Rotation);

        // Block types are saved for the current piece only; the upcoming pieces keep just their
        // shape and rotation.
        for (int i = 0; i < 4; i++)
        {
            PlayerPrefs.SetInt("CurTetrimoBlockType" + i.ToString(), (int)_curTetrimoInfo.GetBlockType(i));
        }

        // Save _nextTetrimoInfo
        PlayerPrefs.SetInt("NextTetrimoShape", (int)_nextTetrimoInfo.Shape);
        PlayerPrefs.SetInt("NextTetrimoRotation", _nextTetrimoInfo.Rotation);

        // Next and Next.Next are the second and third upcoming pieces, stored under the suffixes 1
        // and 2, while the first has no suffix. LoadPlayerInfo reads the same three key pairs.
        PlayerPrefs.SetInt("NextTetrimoShape1", (int)_nextTetrimoInfo.Next.Shape);
        PlayerPrefs.SetInt("NextTetrimoRotation1", _nextTetrimoInfo.Next.Rotation);

        PlayerPrefs.SetInt("NextTetrimoShape2", (int)_nextTetrimoInfo.Next.Next.Shape);
        PlayerPrefs.SetInt("NextTetrimoRotation2", _nextTetrimoInfo.Next.Next.Rotation);

        PlayerPrefs.SetInt("NextTetrimoRotation1", Gravity_.NextGravity((Gravity_.DIRECTION)_curTetrimoInfo.Rotation, 2));
        PlayerPrefs.SetInt("NextTetrimoRotation2", Gravity_.NextGravity((Gravity_.DIRECTION)_curTetrimoInfo.Rotation, 3));

        // Save score
        PlayerPrefs.SetInt("Score", _score);

        // Save _warningCurrentCount
        PlayerPrefs.SetInt("WarningCurrentCount", _warningCurrentCount);

        PlayerPrefs.SetInt("Mod", (int)_mod);

        // Level fields are written only in TARGET_ELIMINATE mode; other modes clear the level name,
        // so a continued game loads no level.
        if (_mod == GameDealer.MOD.TARGET_ELIMINATE)
        {
            PlayerPrefs.SetString("LvInfo_Name", _mylvInfo.GetLvInfo.GetName);
            PlayerPrefs.SetInt("LvInfo_CurPoint", _mylvInfo.GetCurPoint);
            PlayerPrefs.SetInt("LvInfo_CurTurn", _mylvInfo.GetTurn);
        }
        else PlayerPrefs.SetString("LvInfo_Name", string.Empty);
    }
    /// <summary>
    /// Reads back what SaveGameData writes and falls back to defaults when a key is missing. The
    /// level point and turn default to -1 when absent.
    /// </summary>
    public static void LoadPlayerInfo(out int _curTeterimoShape, out int _curTetrimoRotation, out Block.TYPE[] _curTetrimoBlockTypes
    , out int[] _nextTetrimoShape, out int[] _nextTetrimoRotation, out Block.TYPE[][] _nextTetrimoBlockTypes
    , out Gravity_.DIRECTION _direction, out int _warningCurrentCount, out int _score, out GameDealer.MOD _mod
    , out string _lvInfo_Name, out int _lvInfo_CurPoint, out int _lvInfo_CurTurn)
    {
        // load cur tetrimo
        _curTeterimoShape = PlayerPrefs.GetInt("CurTetrimoShape", 0);
        _curTetrimoRotation = PlayerPrefs.GetInt("CurTetrimoRotation", 0);
        _curTetrimoBlockTypes = new Block.TYPE[4];
        for (int i = 0; i < 4; i++)
        {
            _curTetrimoBlockTypes[i] = (Block.TYPE)PlayerPrefs.GetInt("CurTetrimoBlockType" + i.ToString(), 0);
        }

        // load next tetrimo
        _nextTetrimoShape = new int[3];
        _nextTetrimoRotation = new int[3];
        _nextTetrimoBlockTypes = new Block.TYPE[3][];
        // When i is 0 the loop reads the unsuffixed keys; when i is 1 or 2 it reads the suffixed
        // ones. A missing rotation falls back to the current rotation advanced i + 1 steps by
        // Gravity_.NextGravity.
        for (int i = 0; i < 3; i++)
        {
            _nextTetrimoShape[i]
                = PlayerPrefs.GetInt("NextTetrimoShape" + (i == 0 ? string.Empty : i.ToString()), 7);
            _nextTetrimoRotation[i]
                = PlayerPrefs.GetInt("NextTetrimoRotation" + (i == 0 ? string.Empty : i.ToString())
                , Gravity_.NextGravity((Gravity_.DIRECTION)_curTetrimoRotation, i + 1));
            // These arrays are allocated with the enum's default value, since block types for
            // upcoming pieces are not stored.
            _nextTetrimoBlockTypes[i] = new Block.TYPE[4];
        }

        // load score
        _score = PlayerPrefs.GetInt("Score", 0);

        // load direction
        _direction = (Gravity_.DIRECTION)PlayerPrefs.GetInt("GravityDirection", 0);

        // load warning
        _warningCurrentCount = PlayerPrefs.GetInt("WarningCurrentCount", 0);

        // No default is passed, so a missing key gives 0 cast to the mode enum.
        _mod = (GameDealer.MOD)PlayerPrefs.GetInt("Mod");

        _lvInfo_Name = PlayerPrefs.GetString("LvInfo_Name", string.Empty);
        _lvInfo_CurPoint = PlayerPrefs.GetInt("LvInfo_CurPoint", -1);
        _lvInfo_CurTurn = PlayerPrefs.GetInt("LvInfo_CurTurn", -1);
    }
    public static int LoadPlayInfo_Score()
    {
        return PlayerPrefs.GetInt("Score", 0);
    }

    /// <summary>
    /// Uses the same coordinate range and keys as InitBlockInBoard and stores the packed int for
    /// each cell. Hashtable.Add throws on a repeated key, so Common.IntToKey must give distinct
    /// keys across the grid.
    /// </summary>
    public static void LoadBlockInBoard(int _boardWidth, out Hashtable _blockData)
    {
        _blockData = new Hashtable();

        for (int i = 0; i <= _boardWidth * 2; i++)
        {
            for (int j = 0; j <= _boardWidth * 2; j++)
            {
                int _key = Common.IntToKey(j, i);
                int _value = PlayerPrefs.GetInt(_key.ToString(), 0);
                _blockData.Add(_key, _value);
            }
        }
    }
    /// <param name="_value">Int value. Block color * 100 + block type.</param>
    /// <param name="_blockColor">Extracted block color</param>
    /// <param name="_blockType">Extracted block type</param>
    public static void ExtractionBlockInfo(int _value, out Block.COLOR _blockColor, out Block.TYPE _blockType)
    {
        // Integer division takes the hundreds as the color and the remainder as the type: 302
        // gives color 3 and type 2, and an empty cell's 0 gives color 0 and type 0.
        _blockColor = (Block.COLOR)(_value / 100);
        _blockType = (Block.TYPE)(_value - (int)_blockColor * 100);
    }

    protected static void LoadOption(out bool _isMusicOn, out bool _isAutoRotationOn)
    {
        _isMusicOn = PlayerPrefs.GetInt("IsMusicOn", 1) == 1 ? true : false;
        _isAutoRotationOn = PlayerPrefs.GetInt("IsAutoRotationOn", 1) == 1 ? true : false;
    }

    /// <summary>
    /// Persists the choice, updates the cached flag read by IsMusicOn, and immediately resumes or
    /// mutes background music through AudioManager.
    /// </summary>
    public static void SaveOption_IsMusicOn(bool _value)
    {
        PlayerPrefs.SetInt("IsMusicOn", _value ? 1 : 0);

        mIsMusicOn = _value;

        if(_value == true)
        {
            AudioManager.ResumeBackgroundMusic(0.5f);
        }
        else
        {
            AudioManager.MuteBackgroundMusic();
        }
    }
    public static void SaveOption_IsAutoRotationOn(bool _value)
    {
        PlayerPrefs.SetInt("IsAutoRotationOn", _value ? 1 : 0);

        // The cached flag is updated along with the stored key, so IsAutoRotationOn reflects the
        // change without a reload.
        mIsAutoRotationOn = _value;
    }

    public static void SaveIsFirstPlay(bool _value)
    {
        PlayerPrefs.SetInt("StageFirstPlay", _value ? 1 : 0);
    }
    public static void LoadIsFirstPlay(out bool _isFirstPlay)
    {
        _isFirstPlay = PlayerPrefs.GetInt("StageFirstPlay", 1) == 1 ? true : false;
    }

    public static void SaveStageResult(string _stageName, STAGE_RESULT _stageResult)
    {
        // Results are keyed by "Stage_" plus the name, so two stages with the same name share one
        // result.
        PlayerPrefs.SetInt("Stage_" + _stageName, (int)_stageResult);
    }
    public static STAGE_RESULT LoadStageResult(string _stageName)
    {
        return (STAGE_RESULT)PlayerPrefs.GetInt("Stage_" + _stageName, 0);
    }
}
