/*
 * Runs one game session of a tetromino game on a square board whose gravity direction turns after
 * every turn. Start_Process builds the board and grid, then either rebuilds blocks, the preview
 * queue and level progress from save data, or seeds a new endless or stage game; it also starts
 * CoDownByTime. That coroutine steps the controlled tetromino along gravity, commits landed blocks
 * into blockHT, runs Eliminate3x3 and calls EndTurnAndNextTurn. EndTurnAndNextTurn rotates
 * gravity, spawns from the three-deep preview queue, applies penalties and checks for game over or
 * stage clear before the turn is saved. blockHT, mState, mGravityDirection and the warning
 * counters are shared by all of these steps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameDealer : MonoBehaviour
{
    /// <summary>
    /// 모드
    /// </summary>
    public enum MOD { INFINITY = 0,TARGET_ELIMINATE = 1,};
    /// <summary>
    /// 현재 사용 모드
    /// </summary>
    [HideInInspector] protected MOD mMod = MOD.TARGET_ELIMINATE;


    /// <summary>
    /// Singleton reference assigned in Awake; the most recently awakened instance is the one Get
    /// returns, and Get is null until an Awake has run.
    /// </summary>
    private static GameDealer get = null;
    public static GameDealer Get { get { return get; } }

    public STATE State { get { return mState; } }
    public Gravity_.DIRECTION GravityDirection { get { return mGravityDirection; } }
    public GameObject Board { get { return mBoard; } }
    public Vector3 Center { get { return mCenter; } }
    public TetrimoInfo NextTetrimoInfo { get { return mNextTetrimoInfo; } }
    /// <summary>
    /// True while a floor hit has reserved a penalty that ApplyPenalty has not yet attached to a
    /// spawned piece.
    /// </summary>
    public bool Panalty { get { return mPenalty; } }
    public int BoardWidth { get { return mBoardwidth; } }

    /// <summary>
    /// 이 횟수만큼 페널티 오브젝트가 경고를 출력합니다.
    /// </summary>
    [SerializeField] protected int mWarningMaxCount = 3;

    /// <summary>
    /// 테트리미노가 떨어지는 시간 간격입니다.
    /// </summary>
    public float secondPerFall = 1.5f;

    [HideInInspector] protected int mStage;

    /// <summary>
    /// 보드의 한 변길이입니다.
    /// </summary>
    [SerializeField] protected int mBoardwidth = 9;

    /// <summary>
    /// 현재 게임 상태 (준비중 / 게임중 / 게임오버)
    /// </summary>
    [HideInInspector] protected STATE mState;
    /// <summary>
    /// DELAY is set only while Eliminate3x3 waits for its effects, after which the previous state
    /// is restored; STAGE_CLEAR and GAME_OVER are set by the ending coroutines.
    /// </summary>
    public enum STATE{ IN_PREPARATION, GAMING, GAME_OVER, DELAY, STAGE_CLEAR };

    /// <summary>
    /// 낙하판 그리드 에셋입니다.
    /// </summary>
    [SerializeField] protected GameObject mGridAsset;

    /// <summary>
    /// 중력 방향
    /// </summary>
    [HideInInspector] protected Gravity_.DIRECTION mGravityDirection;

    /// <summary>
    /// 낙하판 프리팹입니다.
    /// </summary>
    [HideInInspector] protected GameObject mBoard;

    /// <summary>
    /// 낙하판의 중앙좌표입니다.
    /// </summary>
    [HideInInspector] protected Vector3 mCenter;

    /// <summary>
    /// 다음 테트로미노 정보(가자마자 미리 계산)
    /// </summary>
    [HideInInspector] protected TetrimoInfo mNextTetrimoInfo;

    /// <summary>
    /// 불가능 회전 피드백의 애니메이션 커브입니다.
    /// </summary>
    [SerializeField] protected AnimationCurve mUnrotatableFeedbackCurve;

    /// <summary>
    /// 불가능 회전 피드백의 실제 재생 시간입니다.
    /// </summary>
    [SerializeField] protected float mUnrotatableFeedbackTime;

    /// <summary>
    /// 게임 오버 피드백의 애니메이션 커브입니다.
    /// </summary>
    [SerializeField] protected AnimationCurve mGameOverFeedbackCurve;

    /// <summary>
    /// 게임 오버 피드백의 실제 재생 시간입니다.
    /// </summary>
    [SerializeField] protected float mGameOverFeedbackTime;

    /// <summary>
    /// 경고의 애니메이션 커브입니다.
    /// </summary>
    [SerializeField] protected AnimationCurve mWarningAnimCurve;

    /// <summary>
    /// 페널티 적용을 예약했는지
    /// </summary>
    [HideInInspector] protected bool mPenalty;

    /// <summary>
    /// 착지 직후 지연시간입니다.
    /// </summary>
    public float landingCompleteTime = 2.0f;

    /// <summary>
    /// 경고 게임 오브젝트들
    /// </summary>
    [HideInInspector] protected GameObject[] mWarningGobjs;

    /// <summary>
    /// 현재 남아있는 경고의 횟수
    /// </summary>
    [HideInInspector] protected int mWarningCurrentCount;

    /// <summary>
    /// 플레이어 정보
    /// </summary>
    [SerializeField] private PlayerInfo mPlayerInfo;

    [HideInInspector] protected List<LvSetting> mLvSettingList;

    /// <summary>
    /// Level progress for this session; in endless mode it wraps a null level, and Eliminate3x3
    /// relies on that null to decide whether an emptied board is reseeded.
    /// </summary>
    [HideInInspector] protected MyLvInfo myLvInfo;

    /// <summary>
    /// Settled board blocks keyed by Common.BlockPositionToKey of their position local to mBoard,
    /// so keys count from the board's lower-left corner; Hashtable.Add throws on a key that is
    /// already present, and a missing key reads as null.
    /// </summary>
    public Hashtable blockHT = new Hashtable();

    /// <summary>
    /// Game time of the last fall step or timer reset; CoDownByTime moves the piece once GameTime
    /// passes this plus secondPerFall.
    /// </summary>
    protected float mLastFallT;

    /// <summary>
    /// Game time of the last DelayLanding call; a piece resting on another block is not committed
    /// until landingCompleteTime has passed since then.
    /// </summary>
    protected float mLandingT;
    public Coroutine FallUpdateCo;
    /// <summary>
    /// Handle of the warning marker animation, kept so ApplyPenalty can stop it once the warning
    /// count reaches zero.
    /// </summary>
    private Coroutine mWarningAnimCo;

    // Use this for initialization
    void Awake()
    {
        // 싱글톤
        get = this;
    }

    // Use this for initialization
    void Start()
    {
        // Setup runs as a coroutine so it can yield one frame before reading save data and
        // spawning pieces.
        StartCoroutine(Start_Process());
    }

    IEnumerator Start_Process()
    {
        mPlayerInfo = new PlayerInfo();

        mBoard = new GameObject("Board");
        mBoard.transform.parent = GameSceneManager.TempRoot;
        // The board is centred on the main camera's x and y on the z = 0 plane; mCenter is the
        // origin for every center-relative block offset.
        mCenter = Camera.main.transform.position;
        mCenter.z = 0;
        // Moving the board root to mCenter minus BoardWidth on both axes makes local coordinates
        // run from 0 to 2 × BoardWidth, for example 0 to 18 with the default width 9.
        mBoard.transform.position = mCenter - new Vector3(mBoardwidth, mBoardwidth, 0);

        SetGrid();

        // The fall loop starts before any piece exists, but its first step resets the fall timer,
        // so no move is tried until secondPerFall has passed.
        FallUpdateCo = StartCoroutine(CoDownByTime());

        mState = STATE.IN_PREPARATION;
        mPenalty = false;
        mWarningCurrentCount = 0;

        yield return null;
        
        // 세이브 파일이 있다면.
        if (SuperScene.IsThereSavedGame())
        {
            Hashtable _blocks;
            SuperScene.LoadBlockInBoard(BoardWidth, out _blocks);
            // Saved keys are board-local positions, so BoardWidth is subtracted to get the
            // center-relative offsets SetBlock expects; entries whose type is NON are skipped.
            foreach (DictionaryEntry item in _blocks)
            {
                Block.COLOR _color;
                Block.TYPE _type;
                SuperScene.ExtractionBlockInfo((int)item.Value, out _color, out _type);
                if (_type == Block.TYPE.NON) continue;

                int _x, _y;
                Common.BlockKeyToPosition((int)item.Key, out _x, out _y);
                SetBlock(_x - BoardWidth, _y - BoardWidth, _color, _type);
            }

            int _currentTetrimoType;
            int _currentTetrimoRotation;
            Block.TYPE[] _currentTetrimoBlockTypes;
            int[] _nextRotations;
            int[] _nextTetrimoTypes;
            Block.TYPE[][] _blockTypes;
            Gravity_.DIRECTION _gravityDirection;
            int _warningCount;
            int _scorePoint;
            MOD _mode;
            int _point;
            int _turn;
            string _lvInfoName;
            SuperScene.LoadPlayerInfo(out _currentTetrimoType, out _currentTetrimoRotation, out _currentTetrimoBlockTypes, 
                out _nextTetrimoTypes, out _nextRotations, out _blockTypes, out _gravityDirection, out _warningCount, out _scorePoint,
                out _mode,
                out _lvInfoName, out _point, out _turn);
            // Gravity and camera are restored before the piece is spawned so the spawned piece and
            // queue match the saved turn.
            GameCameraManager.Rotate(mGravityDirection = _gravityDirection);

            TetrimoControll.Get.SpawnTetrimo((DefTetrimo.TETRIO)_currentTetrimoType, _currentTetrimoRotation, _currentTetrimoBlockTypes);
            // Rebuilds the three preview pieces in queue order, each with its saved rotation,
            // shape and per-block shield types.
            mNextTetrimoInfo = PreviewNextTetrimo(_nextRotations[0], (DefTetrimo.TETRIO)_nextTetrimoTypes[0], _blockTypes[0]);
            mNextTetrimoInfo.Next = PreviewNextTetrimo(_nextRotations[1], (DefTetrimo.TETRIO)_nextTetrimoTypes[1], _blockTypes[1]);
            mNextTetrimoInfo.Next.Next = PreviewNextTetrimo(_nextRotations[2], (DefTetrimo.TETRIO)_nextTetrimoTypes[2], _blockTypes[2]);
            SetColorNextTetrimo();

            mWarningCurrentCount = _warningCount;

            // Level progress is rebuilt from the saved level name, and the saved point and turn
            // totals are added back onto a fresh MyLvInfo.
            mMod = _mode;
            LvInfo _lvInfo = LvInfoManager.LoadFromIniFile(_lvInfoName);
            myLvInfo = new MyLvInfo(_lvInfo);
            myLvInfo.AddPoint(_point);
            myLvInfo.AddTurn(_turn);

            mPlayerInfo.AddScore(_scorePoint);
            // Endless mode shows the score as the main text; stage mode shows ExtraPoint and
            // recovers the stage index from the level name for the world - round label.
            if (mMod == MOD.INFINITY)
                GameScenePlayerInfoCanvasManager.SetMainText(_scorePoint.ToString());
            else
            {
                GameScenePlayerInfoCanvasManager.SetMainText(myLvInfo.ExtraPoint.ToString());
                SuperScene.StageNumber = LvInfoManager.GetStageIndexByName(myLvInfo.GetLvInfo.GetName);
            }

            Debug.Log("득점 불러오기 : " + _point.ToString());

        }
        // 저장된 파일이 없다면.
        else
        {
            // Without a save, a stage number of -1 selects endless mode, and any other value loads
            // that stage's layout.
            if (SuperScene.StageNumber == -1)
                mMod = MOD.INFINITY;
            else mMod = MOD.TARGET_ELIMINATE;

            switch (mMod)
            {
                case MOD.INFINITY:
                    InitSetting();
                    break;
                case MOD.TARGET_ELIMINATE:
                    UseLevelSetting(SuperScene.StageNumber);
                    break;
            }
            
            // For a new game the three preview pieces get random shapes, with rotations one, two
            // and three gravity turns ahead of the current direction.
            TetrimoControll.Get.SpawnTetrimo(true, true);
            mNextTetrimoInfo = PreviewNextTetrimo(Gravity_.NextGravity(GravityDirection, 1));
            mNextTetrimoInfo.Next = PreviewNextTetrimo(Gravity_.NextGravity(GravityDirection, 2));
            mNextTetrimoInfo.Next.Next = PreviewNextTetrimo(Gravity_.NextGravity(GravityDirection, 3));
            SetColorNextTetrimo();
        }

        // Stage modes show the star progress bar and a world - round label; stages run twenty per
        // world, so index 45 gives 45 / 20 + 1 = 3 and 45 % 20 + 1 = 6, shown as 3 - 6.
        if (mMod != MOD.INFINITY)
        {
            SetStageProgress();
            // Stage.Level 점수 표시
            int _world = SuperScene.StageNumber / 20 + 1;
            int _round = SuperScene.StageNumber % 20 + 1;
            GameScenePlayerInfoCanvasManager.Sub_Text(string.Format("{0} - {1}", _world.ToString(), _round.ToString()));

            GameScenePlayerInfoCanvasManager.SetMod(mMod);
        }
        else
        {
            GameScenePlayerInfoCanvasManager.GetProgressInfo.SetActive(false);
            GameScenePlayerInfoCanvasManager.SetMod(mMod);
        }
        
        // These colors replace the ones SetColorNextTetrimo just set, leaving the queue gray,
        // light gray and white from first to third.
        mNextTetrimoInfo.SetBlockColor(Color.gray);
        mNextTetrimoInfo.Next.SetBlockColor(new Color(0.75f, 0.75f, 0.75f, 1));//연한 회색
        mNextTetrimoInfo.Next.Next.SetBlockColor(Color.white);
        
        SetBorderLine();

        // Play begins only after the board, pieces and HUD are ready, and the starting state is
        // saved at once.
        mState = STATE.GAMING;

        SuperScene.SaveGameData(BoardWidth, ref blockHT, mGravityDirection, TetrimoControll.Get.ControlledTetrimoInfo, NextTetrimoInfo, 
            mPlayerInfo.Score, mWarningCurrentCount, mMod, myLvInfo);

    }

    void SetGrid()
    {
        // Both loops run up to 2 × BoardWidth inclusive, so the grid has (2W + 1) squared cells,
        // 361 for width 9, one per board-local integer position.
        for (int i = 0; i <= BoardWidth * 2; i++)
            for (int j = 0; j <= BoardWidth * 2; j++)
            {
                Instantiate(mGridAsset, Board.transform.position + new Vector3(j, i, 0), Quaternion.identity, Board.transform);
            }
    }
    
    /// <summary>
    /// Endless-mode seed: two blocks, one at the center and one a step diagonally down-left of it,
    /// plus a level wrapper around null so that no goal applies.
    /// </summary>
    void InitSetting()
    {
        SetBlock(0, 0);
        SetBlock(-1, -1);

        myLvInfo = new MyLvInfo(null);

        GameScenePlayerInfoCanvasManager.SetMainText(mPlayerInfo.Score.ToString());
    }

    void UseLevelSetting(int _stageNumber)
    {
        // Each level setting places a block at its center-relative position with its color and
        // shield type; the main text then shows and animates ExtraPoint.
        LvInfo _lvInfo = LvInfoManager.LoadFromStageIndex(_stageNumber);
        myLvInfo = new MyLvInfo(_lvInfo);
        LvS[] _lvInfoSettings = _lvInfo.GetLvSetting;
        for (int i = 0; i < _lvInfoSettings.Length; i++)
        {
            SetBlock(_lvInfoSettings[i].GetPosX, _lvInfoSettings[i].GetPosY, _lvInfoSettings[i].GetBlockColor, _lvInfoSettings[i].GetBlockType);
        }

        GameScenePlayerInfoCanvasManager.SetMainText(myLvInfo.ExtraPoint.ToString());
        GameScenePlayerInfoCanvasManager.FeedbackMainText(myLvInfo.ExtraPoint.ToString());
    }

    /// <summary>
    /// Places a default block at mCenter plus the offset and files it under its board-local key;
    /// with width 9, offset (0, 0) becomes local (9, 9).
    /// </summary>
    Block SetBlock(int _x, int _y)
    {
        GameObject _go = Instantiate(TetrimoControll.Get.BlockAsset, mCenter + new Vector3(_x, _y, 0), Quaternion.identity);
        Block _block = _go.GetComponent<Block>();
        _block.transform.parent = mBoard.transform;
        blockHT.Add(Common.BlockPositionToKey(_block.transform.localPosition), _go.GetComponent<Block>());

        return _block;
    }

    /// <summary>
    /// Builds on the plain overload, then colors the block from DefTetrimo.TetrimosColor by its
    /// color index; heavy shields get strength 2, light shields 1, and other types get no
    /// attachment.
    /// </summary>
    Block SetBlock(int _x, int _y, Block.COLOR _color, Block.TYPE _type)
    {
        Block _block = SetBlock(_x, _y);
        _block.GetComponentInChildren<Renderer>().material.color = DefTetrimo.TetrimosColor[(int)(_block.color = _color)];

        switch (_type)
        {
            case Block.TYPE.HEAVY_SHIELD:
                Shield _shield = new Shield(2);
                _block.SetAttached(_shield);
                break;

            case Block.TYPE.LIGHT_SHIELD:
                _shield = new Shield(1);
                _block.SetAttached(_shield);
                break;
        }

        return _block;
    }

    /// <summary>
    /// Commits a block from a landed tetromino; reparenting changes its local position, which is
    /// read after the move to form the key, so the reparent must come first.
    /// </summary>
    void SetBlock(Block _block)
    {
        _block.transform.parent = mBoard.transform;
        blockHT.Add(Common.BlockPositionToKey(_block.transform.localPosition), _block.GetComponent<Block>());
    }

    /// <summary>
    /// 다음 테트리미노를 미리 보여주는 오브젝트를 생성합니다.
    /// </summary>
    /// <param name="_rotation">회전 숫자(Gravity_.DIRECTION)</param>
    /// <param name="_shape">모양(DefTetrimo.TETRIO)</param>
    /// <returns></returns>
    public TetrimoInfo PreviewNextTetrimo(int _rotation = -1, DefTetrimo.TETRIO _shape = DefTetrimo.TETRIO.COUNT_OF, Block.TYPE[] _types = null)
    {
        // With no rotation or no shape, a random shape index from 0 to 6 is used, with the given
        // rotation or else the next gravity direction; when both are given, the saved values are
        // used.
        TetrimoInfo _neo;
        if (_rotation == -1 || _shape == DefTetrimo.TETRIO.COUNT_OF)
        {
            int _gravity = _rotation == -1 ? (int)Gravity_.NextGravity(mGravityDirection) : _rotation;
            _neo = new TetrimoInfo("NextTetrimo", (DefTetrimo.TETRIO)Random.Range(0, 7), _gravity);
        }
        else
        {
            _neo = new TetrimoInfo("NextTetrimo", _shape, _rotation);
        }

        GameObject _base = null;
        // Builds four blocks at 0.6 scale from DefTetrimo's offset table for this shape and
        // rotation, adding shields per block when types are given.
        for (int i = 0; i < 4; i++)
        {
            Vector2 _pos = DefTetrimo.tetrimo[(int)_neo.Shape, _neo.Rotation, i];
            GameObject _blockGobj = Instantiate(TetrimoControll.Get.BlockAsset, Common.Vector2To3(_pos), Quaternion.identity);
            _blockGobj.transform.parent = _neo.Gobj.transform;
            _blockGobj.transform.localScale *= 0.6f;

            if (_types != null)
            {
                switch (_types[i])
                {
                    case Block.TYPE.HEAVY_SHIELD:
                        _blockGobj.GetComponent<Block>().SetAttached(new Shield(2));
                        break;

                    case Block.TYPE.LIGHT_SHIELD:
                        _blockGobj.GetComponent<Block>().SetAttached(new Shield(1));
                        break;
                }
            }
            _neo.SetBlocks();

            // The base block is the one furthest against the rotation's gravity: highest y for
            // BOT, highest x for LEFT, lowest y for TOP, lowest x for RIGHT; ties go to the later
            // block.
            if (i == 0)
                _base = _blockGobj;
            switch ((Gravity_.DIRECTION)_neo.Rotation)
            {
                case Gravity_.DIRECTION.BOT:
                    if (_blockGobj.transform.position.y >= _base.transform.position.y)
                        _base = _blockGobj;
                    break;
                case Gravity_.DIRECTION.LEFT:
                    if (_blockGobj.transform.position.x >= _base.transform.position.x)
                        _base = _blockGobj;
                    break;
                case Gravity_.DIRECTION.TOP:
                    if (_blockGobj.transform.position.y <= _base.transform.position.y)
                        _base = _blockGobj;
                    break;
                case Gravity_.DIRECTION.RIGHT:
                    if (_blockGobj.transform.position.x <= _base.transform.position.x)
                        _base = _blockGobj;
                    break;
            }
        }

        // The group is shifted along the gravity axis by plus or minus BoardWidth minus the base
        // block's coordinate, for example BOT with width 9 and base y 1 gives a y offset of 8, and
        // it is placed at z -0.5, in front of the board.
        int _neoX = 0, _neoY = 0;
        switch ((Gravity_.DIRECTION)_neo.Rotation)
        {
            case Gravity_.DIRECTION.BOT:
                _neoY = Get.BoardWidth - (int)_base.transform.position.y;
                break;
            case Gravity_.DIRECTION.LEFT:
                _neoX = Get.BoardWidth - (int)_base.transform.position.x;
                break;
            case Gravity_.DIRECTION.TOP:
                _neoY = -Get.BoardWidth - (int)_base.transform.position.y;
                break;
            case Gravity_.DIRECTION.RIGHT:
                _neoX = -Get.BoardWidth - (int)_base.transform.position.x;
                break;
        }
        _neo.Gobj.transform.position = mCenter + new Vector3(_neoX, _neoY, -0.5f);
        return _neo;
    }

    /// <summary>
    /// Colors the first preview gray and the other two white.
    /// </summary>
    void SetColorNextTetrimo()
    {
        mNextTetrimoInfo.SetBlockColor(Color.gray);
        mNextTetrimoInfo.Next.SetBlockColor(Color.white);
        mNextTetrimoInfo.Next.Next.SetBlockColor(Color.white);
    }

    /// <summary>
    /// Draws a square border with corners BoardWidth + 1 from mCenter, ±10 for width 9; the fifth
    /// point runs 0.5 past the first corner, so the last segment overlaps the start.
    /// </summary>
    protected void SetBorderLine()
    {
        LineRenderer _line = GetComponent<LineRenderer>();
        float _width = BoardWidth + 1;
        Vector3[] _lines = new Vector3[]
        {
            mCenter + new Vector3(-_width, -_width, 0),
            mCenter + new Vector3(-_width, _width, 0),
            mCenter + new Vector3(_width, _width, 0),
            mCenter + new Vector3(_width, -_width, 0),
            mCenter + new Vector3(-_width - 0.5f, -_width, 0)
        };

        _line.numPositions = 5;
        _line.SetPositions(_lines);
    }

    /// <summary>
    /// Resets the fall timer so the next fall step waits a full secondPerFall.
    /// </summary>
    public void FallT_SubstituteCurrentTime()
    {
        mLastFallT = GameSceneManager.GameTime;
    }

    /// <summary>
    /// 착지 시간 지연
    /// </summary>
    public void DelayLanding()
    {
        // Each call restarts the landing grace period, so a piece touching another block stays
        // movable until landingCompleteTime passes without another call.
        mLandingT = GameSceneManager.GameTime;
    }

    /// <summary>
    /// Polls every frame; once secondPerFall has passed since mLastFallT, it tries one step along
    /// gravity and branches on the move result.
    /// </summary>
    IEnumerator CoDownByTime()
    {
        FallT_SubstituteCurrentTime();

        while (true)
        {
            if (mLastFallT + secondPerFall < GameSceneManager.GameTime) // 낙하 시작
            {

                Vector2 fall = Gravity_.NextPosition(mGravityDirection);
                TetrimoControll.TETRIMO_MOVE_RESULT _moveResult;
                TetrimoControll.Get.TetrioMove(fall, out _moveResult);

                // Reaching the board edge along gravity discards the piece's blocks instead of
                // keeping them, and reserves a penalty for EndTurnAndNextTurn.
                if (_moveResult == TetrimoControll.TETRIMO_MOVE_RESULT.FLOOR)    // 바닥에 닿았다.
                {
                    Block[] _blocks = TetrimoControll.Get.ControlledTetrimoInfo.Gobj.GetComponentsInChildren<Block>();
                    for (int i = 0; i < _blocks.Length; i++)
                    {
                        Destroy(_blocks[i].gameObject);
                    }

                    // 페널티 예약
                    mPenalty = true;

                    FallT_SubstituteCurrentTime();
                }
                else if (_moveResult == TetrimoControll.TETRIMO_MOVE_RESULT.OTHER_BLOCK)    // 다른 블록에 닿았다.
                {
                    // During the landing grace period the timer is not reset, so the move is
                    // retried every frame; with the default 2 seconds the piece commits about 2
                    // seconds after the last DelayLanding call.
                    if (mLandingT + landingCompleteTime > GameSceneManager.GameTime)
                    {
                        yield return null;
                        continue;
                    }

                    // Blocks enter blockHT before Eliminate3x3 so newly landed blocks can complete
                    // 3x3 squares, and the fall timer is reset only after the elimination effects
                    // finish.
                    Block[] _blocks = TetrimoControll.Get.ControlledTetrimoInfo.Gobj.GetComponentsInChildren<Block>();
                    for (int i = 0; i < _blocks.Length; i++)
                    {
                        SetBlock(_blocks[i]);
                    }

                    yield return StartCoroutine(Eliminate3x3());
                    FallT_SubstituteCurrentTime();
                }
                else
                {
                    // A free move resets the timer; continue skips the frame yield, but the fresh
                    // timer makes the next check fail, so the loop then yields.
                    FallT_SubstituteCurrentTime();
                    continue;
                }

                // The turn is saved only when it did not end the game; GameOver and StageClear
                // clear the save themselves.
                bool _isGameOver = EndTurnAndNextTurn();
                if (!_isGameOver)
                {
                    SuperScene.SaveGameData(BoardWidth, ref blockHT, mGravityDirection, TetrimoControll.Get.ControlledTetrimoInfo, NextTetrimoInfo, mPlayerInfo.Score, mWarningCurrentCount, mMod, myLvInfo);
                }
            }

            yield return null;
        }
    }

    /// <summary>
    /// 턴 종료 후 다음 턴으로 넘어갑니다.
    /// </summary>
    bool EndTurnAndNextTurn()
    {
        // Stage clear is checked first and skips the fall game-over check, but gravity still
        // rotates and the next piece still spawns, so later steps always run.
        bool _isGameOver = false;

        // TargetEliminate
        if (mMod == MOD.TARGET_ELIMINATE && myLvInfo.IsGoal)
        {
            StageClear();
            _isGameOver = true;
        }
        if (!_isGameOver)
            _isGameOver = JudgementGameOver_Fall();

        // 회전
        GameCameraManager.Rotate(mGravityDirection = Gravity_.NextGravity(mGravityDirection));
        // 다음 텟트리미노 소환
        TetrimoControll.Get.SpawnTetrimo(NextTetrimoInfo.Shape, NextTetrimoInfo.Rotation, null);

        // The overlap check tests the newly spawned piece, so it must follow the gravity turn and
        // spawn; ApplyPenalty runs after both checks, which means the first floor hit, with the
        // count still 0, only arms warnings.
        if (!_isGameOver)
            _isGameOver = JudgementGameOver_Overlap();

        // 게임오버 체크후 페널티 적용
        ApplyPenalty();

        // 다다음 텟트리미노 정보 갱신 및 표시
        TetrimoInfo _last = mNextTetrimoInfo;
        // Drops the first preview, promotes the second, and appends a new piece three gravity
        // turns ahead; the final SetColorNextTetrimo leaves the queue gray, white, white.
        mNextTetrimoInfo = mNextTetrimoInfo.Next;
        _last.Destroy();
        mNextTetrimoInfo.Next.Next = PreviewNextTetrimo(Gravity_.NextGravity(GravityDirection, 3));
        mNextTetrimoInfo.SetBlockColor(Color.gray);
        mNextTetrimoInfo.Next.SetBlockColor(Color.white);
        mNextTetrimoInfo.Next.Next.SetBlockColor(Color.red);
        SetColorNextTetrimo();

        // Target Eliminate 
        if (mMod != MOD.INFINITY)
        {
            // Any non-endless mode counts the turn and refreshes the star progress bar.
            myLvInfo.AddTurn(1);
            SetStageProgress();
        }

        return _isGameOver;
    }

    /// <summary>
    /// 페널티에 의한 게임오버 확인
    /// </summary>
    /// <returns></returns>
    bool JudgementGameOver_Fall()
    {
        bool _gameOver = false;
        List<Vector3> _cause = null;
        // A floor hit while warnings are still active, meaning within mWarningMaxCount turns of an
        // earlier floor hit, ends the game and marks the four positions the controlled piece
        // reports.
        if (mPenalty && mWarningCurrentCount > 0)
        {
            _gameOver = true;
            _cause = new List<Vector3>();
            Vector3[] _fallOverBlockPosition = TetrimoControll.Get.ControlledTetrimoInfo.GetBlockPosition();
            for (int i = 0; i < 4; i++)
            {
                _cause.Add(_fallOverBlockPosition[i]);
            }
        }

        if (_gameOver)
        {
            // 게임 오버.
            GameOver(_cause);
        }

        return _gameOver;
    }

    /// <summary>
    /// Checks each of the new piece's four board-local positions against blockHT, and collects the
    /// world position of every occupying block as a cause.
    /// </summary>
    bool JudgementGameOver_Overlap()
    {
        bool _gameOver = false;
        List<Vector3> _cause = null;
        for (int i = 0; i < 4; i++)
        {
            int _overlapBlockKey = Common.BlockPositionToKey(TetrimoControll.Get.ControlledTetrimoInfo.GetBlockLocalPosition(i));
            if (blockHT[_overlapBlockKey] != null)
            {
                if (_cause == null)
                    _cause = new List<Vector3>();
                _cause.Add((blockHT[_overlapBlockKey] as Block).transform.position);

                _gameOver = true;
            }
        }

        if (_gameOver)
        {
            // 게임 오버 발동.
            GameOver(_cause);
        }

        return _gameOver;
    }

    /// <summary>
    /// A reserved penalty gives all four blocks of the just-spawned piece a strength-2 shield and
    /// resets warnings to mWarningMaxCount; otherwise the count drops by one, stopping at 0. With a
    /// max of 3, the markers vanish on the third turn without a floor hit.
    /// </summary>
    void ApplyPenalty()
    {
        // 페널티
        if (mPenalty)
        {
            for (int i = 0; i < 4; i++)
            {
                TetrimoControll.Get.ControlledTetrimoInfo.SetAttached(i, new Shield(2));
            }
            mPenalty = false;
            mWarningCurrentCount = mWarningMaxCount;

            // Markers are created only if none exist, so a penalty during an active warning keeps
            // the running animation.
            if (mWarningGobjs == null)
            {
                mWarningAnimCo = StartCoroutine(WaringAnimCo());
            }
        }
        else
        {
            mWarningCurrentCount -= mWarningCurrentCount > 0 ? 1 : 0;

            if (mWarningGobjs != null && mWarningCurrentCount == 0)
            {
                StopCoroutine(mWarningAnimCo);
                for (int i = 0; i < mWarningGobjs.Length; i++)
                {
                    Destroy(mWarningGobjs[i]);

                }
                mWarningGobjs = null;
            }
        }
    }

    /// <summary>
    /// Creates four markers at (±4, ±4) from the center on first run, then scales them each frame
    /// by the curve at twice the elapsed time times current / max warnings; a curve value of 1 with
    /// 2 of 3 warnings gives 0.67.
    /// </summary>
    IEnumerator WaringAnimCo()
    {
        // 게임오브젝트 생성
        if (mWarningGobjs == null)
        {
            mWarningGobjs = new GameObject[4];
            for (int i = 0; i < 4; i++)
            {
                mWarningGobjs[i] = Instantiate(AssetManager.Get.mWarning, mCenter, Quaternion.identity, GameSceneManager.TempRoot);
                switch (i)
                {
                    case 0:
                        mWarningGobjs[i].transform.position += new Vector3(4, 4);
                        break;
                    case 1:
                        mWarningGobjs[i].transform.position += new Vector3(4, -4);
                        break;
                    case 2:
                        mWarningGobjs[i].transform.position += new Vector3(-4, -4);
                        break;
                    case 3:
                        mWarningGobjs[i].transform.position += new Vector3(-4, 4);
                        break;
                }
            }

        }
        // 피드백
        float time = 0;
        while (true)
        {
            float _scale = mWarningAnimCurve.Evaluate(time * 2.0f);
            _scale = _scale / mWarningMaxCount * mWarningCurrentCount;
            foreach (var item in mWarningGobjs)
            {
                item.transform.localScale = new Vector3(_scale, _scale, _scale);
            }

            yield return null;

            time += GameSceneManager.GameDeltaTime;
        }
    }

    #region StageClear
    public void StageClear()
    {
        StartCoroutine(StageClearCo());
    }

    /// <summary>
    /// Saves the stage result, clears the saved board and stops the fall loop, then shows the world
    /// - round CLEAR text and hands off to GameSceneManager.
    /// </summary>
    IEnumerator StageClearCo()
    {
        mState = STATE.STAGE_CLEAR;

        // Result 갱신(점수 페널티 삽입)
        SuperScene.SaveStageResult(myLvInfo.GetLvInfo.GetName, myLvInfo.GetStageResult);

        // 상태 저장 파일 초기화
        SuperScene.InitBlockInBoard(BoardWidth);

        // 업데이트 디구루만
        StopCoroutine(FallUpdateCo);

        // 스테이지 월드 표시

        int _world = SuperScene.StageNumber / 20 + 1;
        // Uses the same twenty-per-world numbering as the in-game label.
        int _round = SuperScene.StageNumber % 20 + 1;

        GameSceneGameOverCanvasManager.SetGameOverWords(string.Format("{0} - {1} CLEAR", _world.ToString(), _round.ToString()));

        GameSceneManager.StageClear_Static();

        yield return new GameSceneWaitForSeconds(0.5f);
    }
    #endregion
    #region GameOver
    /// <summary>
    /// 게임 오버입니다.
    /// </summary>
    /// <param name="_cause"></param>
    public void GameOver(List<Vector3> _cause)
    {
        StartCoroutine(GameOverCo(_cause));
    }

    /// <summary>
    /// Clears the saved board, records and reports the best score, sets GAME_OVER and stops the
    /// fall loop, then waits for the X feedback before showing the text and requesting an
    /// interstitial ad.
    /// </summary>
    IEnumerator GameOverCo(List<Vector3> _cause)
    {
        // 상태 저장 파일 초기화
        SuperScene.InitBlockInBoard(BoardWidth);

        // 베스트 점수
        mPlayerInfo.BestScore();
        GPGS_Centriss.Get.ReportBestScore(mPlayerInfo.Score);
        
        mState = STATE.GAME_OVER;

        // 업데이트 디구루만
        StopCoroutine(FallUpdateCo);

        // 연출
        yield return StartCoroutine(GameOverFeedbackCo(_cause));

        GameSceneGameOverCanvasManager.SetGameOverWords("GAME OVER");

        GameSceneManager.GameOver_Static();

        // 광고
        GoogleAdmob.Get.ShowInterstitialAd(1.0f);
    }
    
    /// <summary>
    /// Both callers pass a non-empty cause list; a red X is placed in front of each position at z
    /// -1, and all of them scale by the curve at time / mGameOverFeedbackTime until that time has
    /// elapsed.
    /// </summary>
    IEnumerator GameOverFeedbackCo(List<Vector3> _cause)
    {
        float time = 0;
        // X생성
        GameAudioSorceManager.Play_Beep();
        GameObject[] _x = new GameObject[_cause.Count];
        for (int i = 0; i < _cause.Count; i++)
        {
            _x[i] = Instantiate(TetrimoControll.Get.XAsset, _cause[i] + new Vector3(0, 0, -1), Quaternion.identity, GameSceneManager.TempRoot);
            _x[i].GetComponentInChildren<Renderer>().material.color = Color.red;
        }

        while (time < mGameOverFeedbackTime)
        {
            float scale = mGameOverFeedbackCurve.Evaluate(time / mGameOverFeedbackTime);
            for (int i = 0; i < _cause.Count; i++)
            {
                _x[i].transform.localScale = new Vector3(scale, scale, scale);
            }
            time += GameSceneManager.GameDeltaTime;

            yield return null;
        }

    }
    #endregion
    #region Eliminate

    /// <summary>
    /// 타겟들을 포함한 3x3을 제거합니다.
    /// </summary>
    /// <returns></returns>
    IEnumerator Eliminate3x3()
    {
        // First pass: a block becomes a center only if all nine cells of the 3x3 around it, itself
        // included, are occupied; keys step by 1 on one axis and 100 on the other, so key 505
        // checks 404 to 406, 504 to 506 and 604 to 606.
        Hashtable targets = new Hashtable();
        foreach (DictionaryEntry d in blockHT)
        {
            Block _block = d.Value as Block;

            int _blockKey = Common.BlockPositionToKey(_block.transform.localPosition);

            bool _isok = true;
            int _outKey = _blockKey - 101;
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    int _inKey = _outKey + j * 100 + i;
                    Block _isThereBlock = blockHT[_inKey] as Block;
                    if (_isThereBlock == null)      // 없으면 false.
                    {
                        _isok = false;
                        // break leaves only the inner loop, but _isok stays false, so the
                        // remaining checks cannot change the result.
                        break;
                    }
                }
            }

            if (_isok)
                targets.Add(_blockKey, _block);
        }

        // Second pass: the union of every center's 3x3 square; the null check keeps Hashtable.Add
        // from throwing where squares overlap.
        Hashtable targetBlocks = new Hashtable();
        foreach (DictionaryEntry d in targets)
        {
            // d.value의 9블록을 획득.        
            Block _block = d.Value as Block;
            int _blockKey = Common.BlockPositionToKey(_block.transform.localPosition);

            int _outKey = _blockKey - 101;
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    int _inKey = _outKey + j * 100 + i;


                    if (targetBlocks[_inKey] == null)       // 중복이 아니면.
                    {
                        targetBlocks.Add(_inKey, blockHT[_inKey]);
                    }
                }
            }
        }

        // 연출
        float effectDelay = 0;
        // Each block's effect starts 0.025 seconds after the previous one, in ascending key order
        // from the SortedList, so nine blocks end at 0.225 seconds.
        float delayPerBlock = 0.025f;     // 진동수 40hz >= 0.025초

        SortedList sortedTargetBlocks = new SortedList(targetBlocks);
        myLvInfo.OpenPoint();
        foreach (DictionaryEntry item in sortedTargetBlocks)
        {
            Block element = item.Value as Block;
            if (element != null)
            {
                // Only blocks whose Eliminated call returns true leave blockHT, and each such
                // Target-colored block adds one level point between OpenPoint and ClosePoint.
                if (element.Eliminated(effectDelay += delayPerBlock))
                {
                    blockHT.Remove(item.Key);

                    // 타겟에 닿으면 포인트 획득. 
                    if ( element.color == Block.COLOR.Target)
                        myLvInfo.AddPoint(1);
                }
            }
        }
        myLvInfo.ClosePoint();

        // 스코어, point, gameClear,
        switch (mMod)
        {
            case MOD.INFINITY:
                // Endless score is 10 × (1 + 2 + … + n) for n centers, so 3 centers give 60; with
                // no centers the gain text is empty.
                int _count = targets.Count;
                int _score = 0;
                for (int i = _count; i > 0; i--)
                {
                    _score += i;
                }
                int _get = _score * 10;
                mPlayerInfo.AddScore(_get);
                GameScenePlayerInfoCanvasManager.UpdateScorePoint(mPlayerInfo.Score.ToString(), _score == 0 ? string.Empty : string.Format("+{0}", _get));
                break;

            case MOD.TARGET_ELIMINATE:
                if (myLvInfo.GetThisTurnPoint != 0)
                    GameScenePlayerInfoCanvasManager.FeedbackMainText(myLvInfo.ExtraPoint.ToString());
                break;
        }

        // When anything was cleared, the state is DELAY for the effect time plus one second and is
        // then restored.
        if (sortedTargetBlocks.Count > 0)
        {
            STATE _temp = mState;
            mState = STATE.DELAY;
            yield return new GameSceneWaitForSeconds(effectDelay + 1.0f);
            mState = _temp;
        }

        // Only endless mode has a null level, so an emptied endless board is reseeded with
        // InitSetting's two blocks.
        if ( blockHT.Count == 0 && myLvInfo.GetLvInfo == null)
        {
            InitSetting();
        }




        yield break;
    }

    #endregion

    #region UnrotatableFeedback
    /// <summary>
    /// 불가능한 회전을 시도하는 경우 이 메소드를 호출해주세요.
    /// </summary>
    /// <param name="_blockPos"></param>
    public void UnrotatableFeedback(Vector3[] _blockPos)
    {
        StartCoroutine(UnrotatableFeedbackCo(_blockPos));
    }


    /// <summary>
    /// Reads exactly the first four positions, shows a red X at each for mUnrotatableFeedbackTime
    /// while scaling by the curve, then destroys them.
    /// </summary>
    IEnumerator UnrotatableFeedbackCo(Vector3[] _blockPos)
    {
        float time = 0;
        // X생성
        GameAudioSorceManager.Play_Beep();
        GameObject[] _xes = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            _xes[i] = Instantiate(TetrimoControll.Get.XAsset, _blockPos[i] + new Vector3(0, 0, -1), Quaternion.identity, GameSceneManager.TempRoot);
            _xes[i].GetComponentInChildren<Renderer>().material.color = Color.red;
        }
        // 피드백
        while (time < mUnrotatableFeedbackTime)
        {
            float scale = mUnrotatableFeedbackCurve.Evaluate(time / mUnrotatableFeedbackTime);
            for (int i = 0; i < 4; i++)
            {
                _xes[i].transform.localScale = new Vector3(scale, scale, scale);
            }
            time += GameSceneManager.GameDeltaTime;

            yield return null;
        }

        for (int i = 0; i < 4; i++)
        {
            Destroy(_xes[i]);
        }
    }
    #endregion


    /// <summary>
    /// Two- and three-star results show their turn limit and a bar filled to 1 minus progress; any
    /// other result shows the one-star sprite with an empty bar.
    /// </summary>
    private void SetStageProgress()
    {
        SuperScene.STAGE_RESULT _star; int _turnCond; float _progress;
        myLvInfo.GetStarTurn(out _star, out _turnCond, out _progress);
        GameScenePlayerInfoCanvasManager.GetProgressInfo.SetActive(true);
        switch (_star)
        {
            case SuperScene.STAGE_RESULT.CLEAR_2:
                GameScenePlayerInfoCanvasManager.GetProgressInfo.SetTurnLimit(_turnCond.ToString());
                GameScenePlayerInfoCanvasManager.GetProgressInfo.SetValue(1.0f - _progress);
                GameScenePlayerInfoCanvasManager.GetProgressInfo.SetSprite(Resources.Load("Star2", typeof(Sprite)) as Sprite);
                break;
            case SuperScene.STAGE_RESULT.CLEAR_3:
                GameScenePlayerInfoCanvasManager.GetProgressInfo.SetTurnLimit(_turnCond.ToString());
                GameScenePlayerInfoCanvasManager.GetProgressInfo.SetValue(1.0f - _progress);
                GameScenePlayerInfoCanvasManager.GetProgressInfo.SetSprite(Resources.Load("Star3", typeof(Sprite)) as Sprite);
                break;
            default:
                GameScenePlayerInfoCanvasManager.GetProgressInfo.SetTurnLimit(string.Empty);
                GameScenePlayerInfoCanvasManager.GetProgressInfo.SetValue(0.0f);
                GameScenePlayerInfoCanvasManager.GetProgressInfo.SetSprite(Resources.Load("Star1", typeof(Sprite)) as Sprite);
                break;
        }
    }

    /// <summary>
    /// 보드 안에 있는지 확인합니다.
    /// </summary>
    /// <param name="_its"></param>
    /// <returns></returns>
    public bool IsItOnBoard(Vector3[] _its)
    {
        // Returns false at the first position off the board; an empty array returns true.
        bool _ret = true;
        foreach (var it in _its)
        {
            if (!IsItOnBoard(it))
            {
                _ret = false;
                break;
            }
        }

        return _ret;
    }

    /// <summary>
    /// 보드 안에 있는지 확인합니다.
    /// </summary>
    /// <param name="_it"></param>
    /// <returns></returns>
    public bool IsItOnBoard(Vector3 _it)
    {
        bool _ret = true;

        // Bounds are inclusive: with center x 0 and width 9, x 9 is on the board and 9.5 is not.
        if (_it.x > mCenter.x + BoardWidth || _it.x < mCenter.x - BoardWidth
            || _it.y > mCenter.y + BoardWidth || _it.y < mCenter.y - BoardWidth)
        {
            _ret = false;
        }

        return _ret;
    }

    public bool IsItCollOtherBlocks(Vector3[] _its)
    {
        // True at the first position that hits a settled block; an empty array returns false.
        bool _ret = false;
        foreach (var it in _its)
        {
            _ret = IsItCollOtherBlocks(it);
            if (_ret)
                break;
        }
        return _ret;
    }

    public bool IsItCollOtherBlocks(Vector3 _it)
    {
        bool _ret = false;
        // Scans every settled block, comparing world positions with Unity's Vector3 ==, which
        // counts values within a tiny tolerance as equal.
        foreach (DictionaryEntry item in blockHT)
        {
            Block _block = item.Value as Block;
            if (_block.transform.position == _it)
            {
                _ret = true;
                break;
            }
        }

        return _ret;
    }

    /// <summary>
    /// 중력 방향으로 이동하는 것인지 확인합니다.
    /// </summary>
    /// <param name="_move"></param>
    /// <returns></returns>
    public bool IsMoveToGravityDirection(Vector2 _move)
    {
        // Only unit steps count: with BOT gravity a move of (0, -1) is true, while (0, -2) or (1,
        // 0) is false.
        bool _ret = false;
        switch (GravityDirection)
        {
            case Gravity_.DIRECTION.BOT:
                _ret = _move.y == -1 ? true : false;
                break;
            case Gravity_.DIRECTION.LEFT:
                _ret = _move.x == -1 ? true : false;
                break;
            case Gravity_.DIRECTION.TOP:
                _ret = _move.y == 1 ? true : false;
                break;
            case Gravity_.DIRECTION.RIGHT:
                _ret = _move.x == 1 ? true : false;
                break;
        }
        return _ret;
    }

    /// <summary>
    /// 중력 방향에 대하여 반대방향으로 누르지 못하게 합니다. 반대 방향으로 눌러진 key값이 0이 됩니다.
    /// 만약 key값이 둘 다 0이 된다면 true를 반환합니다.
    /// </summary>
    /// <param name="_h">입력받은 x키의 입력으로 반환</param>
    /// <param name="_v">입력받은 y키의 입력으로 반환</param>
    /// <returns></returns>
    public bool BlockGravityReverseDirection(ref int _h, ref int _v)
    {
        // Only the axis parallel to gravity is filtered, and it is kept only when it equals the
        // gravity step; with BOT gravity, h 0 and v 1 become 0 and 0 and return true, while h 1
        // would be left unchanged.
        bool _ret = false;
        switch (GravityDirection)
        {
            case Gravity_.DIRECTION.BOT:
                _v = _v == -1 ? _v : 0;
                break;
            case Gravity_.DIRECTION.LEFT:
                _h = _h == -1 ? _h : 0;
                break;
            case Gravity_.DIRECTION.TOP:
                _v = _v == 1 ? _v : 0;
                break;
            case Gravity_.DIRECTION.RIGHT:
                _h = _h == 1 ? _h : 0;
                break;
        }
        if (_h == 0 && _v == 0)
            _ret = true;

        return _ret;
    }
}
