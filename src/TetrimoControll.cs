/*
 * Moves, rotates and spawns the player's falling piece, held in one TetrimoInfo whose game object
 * parents four block objects. Each LateUpdate during active play, it reads horizontal, vertical
 * and rotate input from PlayerController. It then tries the move, then the rotation, and asks
 * GameDealer to delay landing if either succeeded. All board questions (collision, bounds, gravity
 * and fall timing) go to the GameDealer singleton. Spawning destroys the previous piece, builds
 * four blocks from DefTetrimo offsets and places the group at the board edge opposite gravity; a
 * rotation respawns the piece in its new rotation.
 */
using UnityEngine;

public class TetrimoControll : MonoBehaviour
{
    /// <summary>
    /// Returned by TetrioMove. STAY means no input or a move GameDealer refused, FLOOR means a
    /// block would leave the board, and OTHER_BLOCK means a collision.
    /// </summary>
    public enum TETRIMO_MOVE_RESULT
    {
        MOVE,
        STAY,
        OTHER_BLOCK, // 다른 블록에 부딪힘
        FLOOR, // 바닥에 부딪힘
    }

    /// <summary>
    /// Set in Awake; Get returns null before then.
    /// </summary>
    static TetrimoControll get = null;
    public static TetrimoControll Get
    {
        get { return get; }
    }

    [SerializeField]
    protected GameObject mBlockAsset;
    public GameObject BlockAsset
    {
        get { return mBlockAsset; }
    }
    // None asset is null
    [SerializeField]
    protected GameObject mXAsset;
    public GameObject XAsset
    {
        get { return mXAsset; }
    }
    [SerializeField]
    protected GameObject mHeavyShieldAsset;
    public GameObject HeavyShieldAsset
    {
        get { return mHeavyShieldAsset; }
    }
    [SerializeField]
    protected GameObject mLightShieldAsset;
    public GameObject LightShieldAsset
    {
        get { return mLightShieldAsset; }
    }

    /// <summary>
    /// Replaced on every spawn and every rotation, so any reference to an older TetrimoInfo goes
    /// stale.
    /// </summary>
    [SerializeField]
    protected TetrimoInfo mControlledTetrimoInfo = null;
    public TetrimoInfo ControlledTetrimoInfo
    {
        get { return mControlledTetrimoInfo; }
    }

    private void Awake()
    {
        get = this;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        // All input is ignored outside the GAMING state and while the game scene is not NORMAL.
        if (GameDealer.Get.State != GameDealer.STATE.GAMING)
        {
            return;
        }

        if(GameSceneManager.State != SuperSceneManager.STATE.NORMAL)
        {
            return;
        }

        // Input setting
        int _h = PlayerController.Get.H;
        int _v = PlayerController.Get.V;
        bool _r = PlayerController.Get.R;

        // landing check
        bool _landable = Landable();

        // Move
        TetrioMove(_h, _v, out TETRIMO_MOVE_RESULT _move);

        // Rotate by input
        TetrioRotateByInput(_r, out bool _rotate);
        
        // Landing check 2
        DelayLanding(_landable, _move, _rotate);
    }

    /// <summary>
    /// Tests whether shifting every block one step in the gravity direction would hit another
    /// block, i.e. whether the piece is resting.
    /// </summary>
    bool Landable()
    {
        Vector3[] _positions = new Vector3[4];

        for (int i = 0; i < 4; i++)
        {
            _positions[i] = mControlledTetrimoInfo.GetBlockLocalPosition(i);

            _positions[i] += Common.Vector2To3(Gravity_.NextPosition(GameDealer.Get.GravityDirection));
        }

        return GameDealer.Get.IsItCollOtherBlocks(_positions);
    }

    /// <summary>
    /// Delays the landing if the tetrimo moved or was rotated by input.
    /// </summary>
    /// <param name="_landable"></param>
    public void DelayLanding(bool _landable, TETRIMO_MOVE_RESULT _move, bool _rotate)
    {
        // Only a MOVE result or a successful rotation pushes landing back; STAY, FLOOR and
        // OTHER_BLOCK results leave it alone.
        if (_move == TETRIMO_MOVE_RESULT.MOVE || _rotate == true)
        {
            GameDealer.Get.DelayLanding();
        }
    }

    /// <summary>
    /// "Tetrimo Shape is Random if _isRandomShape is true!"
    /// </summary>
    /// <param name="_isRotationNext"></param>
    /// <param name="_isRandomShape"></param>
    public void SpawnTetrimo(bool _isRotationNext = true, bool _isRandomShape = true)
    {
        // When neither option changes them, the piece spawns as a Z in rotation 0.
        int _rotation = 0;
        DefTetrimo.TETRIO _shape = DefTetrimo.TETRIO.Z;

        if (_isRotationNext == true)
        {
            _rotation = Common.NextRotation(mControlledTetrimoInfo.Rotation);
        }
        // A random shape overrides the rotation chosen above with the gravity direction.
        if (_isRandomShape == true)
        {
            _rotation = (int)GameDealer.Get.GravityDirection;
            // Random.Range with int bounds excludes the upper bound, so this picks one of the
            // seven shape indices 0 to 6.
            _shape = (DefTetrimo.TETRIO)(UnityEngine.Random.Range(0, 7));
        }

        SpawnTetrimo(_shape, _rotation);
    }

    public void SpawnTetrimo(DefTetrimo.TETRIO _shape, int _rotation, Block.TYPE[] _types = null)
    {
        // The old piece is destroyed before the new TetrimoInfo is built. SetBlocks runs only
        // after SpawnTetrimo2 has parented the four blocks under the new group.
        mControlledTetrimoInfo.Destroy();

        mControlledTetrimoInfo = new TetrimoInfo("ControlledTetrimo", _shape, _rotation, null);

        SpawnTetrimo2(_shape, _rotation, _types);

        mControlledTetrimoInfo.SetBlocks();
    }
    protected void SpawnTetrimo2(DefTetrimo.TETRIO _shape, int _rotation, Block.TYPE[] _types = null)
    {
        GameObject _positionRefDirectionGobj = null;

        for (int i = 0; i < 4; i++)
        {
            // Blocks are instantiated at their shape offsets in world space and then parented. The
            // group is moved to the spawn point only at the end, which carries all four blocks
            // with it.
            Vector2 _v2 = DefTetrimo.tetrimo[(int)_shape, _rotation, i];

            GameObject _gobj = Instantiate(mBlockAsset
                , Common.Vector2To3(_v2)
                , Quaternion.identity);

            _gobj.transform.parent = mControlledTetrimoInfo.Gobj.transform;

            _gobj.GetComponentInChildren<Renderer>().material.color = DefTetrimo.TetrimosColor[(int)_shape];
            _gobj.GetComponent<Block>().color = (Block.COLOR)_shape;

            // Only the two shield types attach anything: heavy gets Shield(2) and light gets
            // Shield(1). Other types, or a null array, give plain blocks.
            if (_types != null)
            {
                switch (_types[i])
                {
                    case Block.TYPE.HEAVY_SHIELD:
                        _gobj.GetComponent<Block>().SetAttached(new Shield(2));
                        break;
                    case Block.TYPE.LIGHT_SHIELD:
                        _gobj.GetComponent<Block>().SetAttached(new Shield(1));
                        break;
                }
            }

            // The first block seeds the search for the block lying furthest against gravity. A
            // later block replaces it when it lies at least as far, so on ties the later block
            // wins.
            if (i == 0)
            {
                _positionRefDirectionGobj = _gobj;
            }

            switch (GameDealer.Get.GravityDirection)
            {
                case Gravity_.DIRECTION.BOT:
                    if (_gobj.transform.position.y >= _positionRefDirectionGobj.transform.position.y)
                    {
                        _positionRefDirectionGobj = _gobj;
                    }
                    break;
                case Gravity_.DIRECTION.LEFT:
                    if (_gobj.transform.position.x >= _positionRefDirectionGobj.transform.position.x)
                    {
                        _positionRefDirectionGobj = _gobj;
                    }
                    break;
                case Gravity_.DIRECTION.TOP:
                    if (_gobj.transform.position.y <= _positionRefDirectionGobj.transform.position.y)
                    {
                        _positionRefDirectionGobj = _gobj;
                    }
                    break;
                case Gravity_.DIRECTION.RIGHT:
                    if (_gobj.transform.position.x <= _positionRefDirectionGobj.transform.position.x)
                    {
                        _positionRefDirectionGobj = _gobj;
                    }
                    break;
            }
        }

        int _xMove = 0;
        int _yMove = 0;

        // Moves the group so the reference block's coordinate ends BoardWidth from Center on the
        // side opposite gravity. With gravity BOT, BoardWidth 9 and a highest block at y 1, _yMove
        // is 8. With gravity TOP and a lowest block at y -1, it is -9 - (-1) = -8.
        switch (GameDealer.Get.GravityDirection)
        {
            case Gravity_.DIRECTION.BOT:
                _yMove = GameDealer.Get.BoardWidth - (int)_positionRefDirectionGobj.transform.position.y;
                break;
            case Gravity_.DIRECTION.LEFT:
                _xMove = GameDealer.Get.BoardWidth - (int)_positionRefDirectionGobj.transform.position.x;
                break;
            case Gravity_.DIRECTION.TOP:
                _yMove = (-GameDealer.Get.BoardWidth) - (int)_positionRefDirectionGobj.transform.position.y;
                break;
            case Gravity_.DIRECTION.RIGHT:
                _xMove = (-GameDealer.Get.BoardWidth) - (int)_positionRefDirectionGobj.transform.position.x;
                break;
            default:

                break;
        }

        mControlledTetrimoInfo.Gobj.transform.position
        = (GameDealer.Get.Center + new Vector3(_xMove, _yMove));
    }

    public void TetrioMove(Vector2 _v2, out TETRIMO_MOVE_RESULT _result)
    {
        TetrioMove((int)_v2.x, (int)_v2.y, out _result);
    }
    public void TetrioMove(int _h, int _v, out TETRIMO_MOVE_RESULT _result)
    {
        // Zero input gives STAY before any board check.
        if(_h == 0 && _v == 0)
        {
            _result = TETRIMO_MOVE_RESULT.STAY;
            return;
        }

        Vector3 _oldPosition = mControlledTetrimoInfo.Gobj.transform.position; // 이동 거리를 구하려고 기억한 것

        // GameDealer may rewrite _h and _v through ref. A true result means the move is refused
        // and reported as STAY.
        if (GameDealer.Get.BlockGravityReverseDirection(ref _h, ref _v) == true)
        {
            _result = TETRIMO_MOVE_RESULT.STAY;
            return;
        }

        _result = TETRIMO_MOVE_RESULT.MOVE;

        Vector3 _willPosition
            = new Vector3(_oldPosition.x + _h, _oldPosition.y + _v, _oldPosition.z);

        // GetComponentsInChildren includes the group's own transform, so the group origin is
        // tested along with every block and any nested child transform.
        Transform[] _blockTransfroms = mControlledTetrimoInfo.Gobj.transform.GetComponentsInChildren<Transform>();

        Vector3[] _willBlockPositions = new Vector3[_blockTransfroms.Length];

        for (int i = 0; i < _blockTransfroms.Length; i++)
        {
            Vector3 _bPosition = _blockTransfroms[i].position;
            _willBlockPositions[i] = new Vector3(_bPosition.x + _h, _bPosition.y + _v, _bPosition.z);
        }

        if (GameDealer.Get.IsItOnBoard(_willBlockPositions) == false)
        {
            _result = TETRIMO_MOVE_RESULT.FLOOR;
        }
        // This check comes after the board test, so a target that is both off the board and
        // colliding reports OTHER_BLOCK.
        if (GameDealer.Get.IsItCollOtherBlocks(_willBlockPositions) == true)
        {
            _result = TETRIMO_MOVE_RESULT.OTHER_BLOCK;
        }

        if (_result != TETRIMO_MOVE_RESULT.MOVE)
        {
            return;
        }

        if (_willPosition != _oldPosition) //움직였니? 움직였으면 if문 안으로
        {
            // A step along gravity calls FallT_SubstituteCurrentTime directly. A sideways step
            // calls it only when the cells one further gravity step beyond the new position are
            // occupied.
            if (GameDealer.Get.IsMoveToGravityDirection(new Vector2(_h, _v)) == true)
            {
                GameDealer.Get.FallT_SubstituteCurrentTime();
            }
            else
            {
                Vector3 _blockMovedPosition;
                Vector3 _controlledNextPosition = Gravity_.NextPosition(GameDealer.Get.GravityDirection);

                for (int i = 0; i < _willBlockPositions.Length; i++)
                {
                    _blockMovedPosition = _willBlockPositions[i] + _controlledNextPosition; // 딜레이 후 테트리모 자리

                    if (GameDealer.Get.IsItCollOtherBlocks(_blockMovedPosition))
                    {
                        GameDealer.Get.FallT_SubstituteCurrentTime();
                        break;
                    }
                }
            }
        }

        // Reached only with MOVE, so the group moves by exactly (_h, _v) after GameDealer's
        // adjustment.
        mControlledTetrimoInfo.Gobj.transform.position = _willPosition;

        _result = TETRIMO_MOVE_RESULT.MOVE;
    }

    void TetrioRotateByInput(bool _r, out bool _rotate)
    {
        if (_r == false)
        {
            _rotate = false;
            return;
        }
        // The turned shape is tried in place and, if it is off the board, pushed up to two steps
        // in the gravity direction. If nothing fits, feedback is shown at the unkicked positions.
        // For example, with gravity BOT, a turned shape one row past the top edge fits at deltaPos
        // 1 and moves one cell down.
        int _rotation = Common.NextRotation(mControlledTetrimoInfo.Rotation);

        Vector3[] _positions = new Vector3[4];

        for (int i = 0; i < 4; i++)
        {
            _positions[i] = Common.Vector2To3(DefTetrimo.tetrimo[(int)mControlledTetrimoInfo.Shape, _rotation, i]) + mControlledTetrimoInfo.Gobj.transform.position;
        }

        bool _rotatable = false;
        int _deltaPos = 0;

        for (int deltaPos = 0; deltaPos < 3; deltaPos++)
        {
            Vector3[] _tmpPoss = new Vector3[4];

            for (int i = 0; i < 4; i++)
            {
                _tmpPoss[i] = _positions[i] + deltaPos * Common.Vector2To3(Gravity_.NextPosition(GameDealer.Get.GravityDirection));
            }

            // can go there?
            bool _collOtherBlocks = GameDealer.Get.IsItCollOtherBlocks(_tmpPoss);

            // A collision at any tried offset ends the attempt, even if a later offset would be
            // free.
            if (_collOtherBlocks == true)
            {
                GameDealer.Get.UnrotatableFeedback(_positions);

                _rotate = false;
                return;
            }

            bool _onBoard = GameDealer.Get.IsItOnBoard(_tmpPoss);
            if (_onBoard == true)
            {
                _rotatable = true;
                _deltaPos = deltaPos;
                break;
            }
        }

        if (_rotatable == false)
        {
            GameDealer.Get.UnrotatableFeedback(_positions);

            _rotate = false;
            return;
        }
        
        // The kick moves the piece straight to the offset checked above for the turned shape;
        // the unturned shape may not fit there.
        mControlledTetrimoInfo.Gobj.transform.position += _deltaPos * Common.Vector2To3(Gravity_.NextPosition(GameDealer.Get.GravityDirection));
        // A kicked rotation triggers the same fall-timer call as a move toward gravity.
        if(_deltaPos > 0)
        {
            GameDealer.Get.FallT_SubstituteCurrentTime();
        }

        // SpawnTetrimo puts the new piece back at the spawn edge, so the kicked position is saved
        // here and restored after respawning.
        Vector3 _jump = mControlledTetrimoInfo.Gobj.transform.position;

        // remember attached object
        Attached[] _attacheds = mControlledTetrimoInfo.BackupAttacheds();
        SpawnTetrimo(mControlledTetrimoInfo.Shape, _rotation);
        mControlledTetrimoInfo.Gobj.transform.position = _jump;

        // restore attached object
        for (int i = 0; i < 4; i++)
        {
            mControlledTetrimoInfo.SetAttached(i, _attacheds[i]);
        }

        _rotate = true;
    }
}
