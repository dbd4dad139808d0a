/*
 * Describes one falling piece: its own GameObject under the board, shape, rotation state, four
 * blocks and the next piece to preview. SetBlocks must run once the block children exist, since
 * the position, type, colour, attach and backup methods all index the cached block and renderer
 * arrays at 0 to 3.
 */
using UnityEngine;
using System;

[Serializable]
public class TetrimoInfo
{
	[SerializeField] private GameObject	mGobj;				// Tetrimo자신
	[SerializeField] private DefTetrimo.TETRIO	mShape;				// 테트리오 모양 (3*3테트로미노 형식)
	[SerializeField] private int		mRotation;			// 회전 상태 ( 0 ~ 3 )
	[SerializeField] private Block[]	mBlocks;			// 블럭
	[SerializeField] private TetrimoInfo	mNextTetrimoInfo;	// 예고 테트리미노
	private Renderer[]	mBlockRenderers;

	/// <summary>
	/// Needs GameDealer.Get.Board to exist, as the new object is parented to it at once.
	/// </summary>
	public TetrimoInfo(string _name, DefTetrimo.TETRIO _shape, int _rotation, TetrimoInfo _next = null )
	{
		mGobj			= new GameObject(_name);
		mGobj.transform.parent = GameDealer.Get.Board.transform;
		mShape			= _shape;
		mRotation		= _rotation;
		mBlocks			= null;
		mNextTetrimoInfo	= _next;
	}

	public GameObject		Gobj { get { return mGobj; } }
	public DefTetrimo.TETRIO	Shape { get { return mShape; } }
	public int			Rotation { get { return mRotation; } }

	/// <summary>
	/// Sums block and piece local positions, dropping z on return; e.g. block (1,0) in a piece at
	/// (4,10) gives (5,10).
	/// </summary>
	public Vector2			GetBlockLocalPosition( int _index )
	{
		return mBlocks[_index].transform.localPosition + mGobj.transform.localPosition;
	}

	public TetrimoInfo		Next{
		get{ return mNextTetrimoInfo; }
		set{ mNextTetrimoInfo = value; }
	}

	public Vector3[] GetBlockPosition()
	{
		Vector3[] positions = new Vector3[4];
		for ( int i=0; i<4; ++i )
			positions[i] = mBlocks[i].transform.position;
		return positions;
	}

	public Block.TYPE GetBlockType( int _index )
	{
		return mBlocks[_index].GetBlockType();
	}

	/// <summary>
	/// Reading material gives each renderer its own material instance, so only this piece changes
	/// colour.
	/// </summary>
	public void SetBlockColor( Color _color )
	{
		for ( int i=0; i<4; ++i )
			mBlockRenderers[i].material.color = _color;
	}

	public void		SetBlocks()
	{
		mBlocks = mGobj.GetComponentsInChildren<Block>();
		mBlockRenderers = mGobj.GetComponentsInChildren<Renderer>();
	}

	public void		SetAttached( int _index, Attached _attached )
	{
		mBlocks[_index].SetAttached( _attached );
	}

	public Attached[]	BackupAttacheds()
	{
		Attached[] attacheds = new Attached[4];
		for ( int i=0; i<4; ++i )
			attacheds[i] = mBlocks[i].BackupAttached();

		return	attacheds;
	}

	public void			Destroy()
	{
		GameObject.Destroy(mGobj);
	}
}
