/*
 * Holds one block's level setup on a scene object. LvSetting keeps an LvS value, and GetInit
 * refreshes that value's position from the object's local transform before returning it.
 */
using UnityEngine;
using System;


public class LvSetting : MonoBehaviour {
    [SerializeField] public SpriteRenderer attachted_sr;
    [SerializeField] protected LvS lvs;

    //property
    public LvS Get { get { return lvs; } }
    /// <summary>
    /// Each read overwrites the stored position, so the returned value matches where the object
    /// sits now. The cast to int truncates toward zero, so 2.7 becomes 2 and -0.5 becomes 0.
    /// </summary>
    public LvS GetInit
    {
        get 
        {
            Init();
            return lvs; 
        }
    }

    //function
    public void Set(LvS _lvs)
    {
        lvs = _lvs;
    }
	protected void Init()
	{
		int[] _pos = { (int)gameObject.transform.localPosition.x, (int)gameObject.transform.localPosition.y };

		lvs.InitPos(_pos);
	}
}

[Serializable]
public struct LvS
{
    [SerializeField] string name;
    [SerializeField] Block.COLOR mColor;
    [SerializeField] Block.TYPE mType;
    [SerializeField] int mPosX;
    [SerializeField] int mPosY;

    public LvS(int[] _pos, Block.COLOR _color, Block.TYPE _type)
    {
        mPosX = _pos[0];
        mPosY = _pos[1];
        mColor = _color;
        mType = _type;

        name = mColor.ToString() + "_" + _type.ToString() + " " + mPosX + "/" + mPosY;

    }

    public Block.COLOR GetBlockColor { get { return mColor; } }
    public Block.TYPE GetBlockType { get { return mType; } }
    public int GetPosX { get { return mPosX;  } }
    public int GetPosY { get { return mPosY; } }

    /// <summary>
    /// The name built by the constructor is not rebuilt here, so it keeps the coordinates it was
    /// created with.
    /// </summary>
    public void InitPos(int[] _pos)
    {
        mPosX = _pos[0];
        mPosY = _pos[1];
    }
}
