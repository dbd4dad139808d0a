using UnityEngine;

/// <summary>
/// What hangs on a block and takes its hits; its picture is a child of the block.
/// </summary>
public abstract class Attached
{
    protected Block mBlock;
    protected GameObject mGobj;

    public abstract Block.TYPE GetBlockType();
    /// <summary>
    /// Takes one hit; false once it is gone.
    /// </summary>
    public abstract bool Hit();
    // null = no picture
    protected abstract GameObject GetAsset();

    public void Attach(Block _block)
    {
        mBlock = _block;
        UpdatePicture();
    }

    protected void UpdatePicture()
    {
        Object.Destroy(mGobj);

        GameObject _asset = GetAsset();
        mGobj = _asset == null ? null
            : Object.Instantiate(_asset, mBlock.transform.position + new Vector3(0, 0, -0.1f), mBlock.transform.rotation, mBlock.transform);
    }
}

public class Shield : Attached
{
    // 2 = heavy, 1 = light, 0 = gone
    protected int mStrength;

    public Shield(int _strength)
    {
        mStrength = _strength;
    }

    public override Block.TYPE GetBlockType()
    {
        return mStrength == 2 ? Block.TYPE.HEAVY_SHIELD : Block.TYPE.LIGHT_SHIELD;
    }

    public override bool Hit()
    {
        --mStrength;
        UpdatePicture();
        return mStrength > 0;
    }

    protected override GameObject GetAsset()
    {
        switch (mStrength)
        {
            case 2: return TetrimoControll.Get.HeavyShieldAsset;
            case 1: return TetrimoControll.Get.LightShieldAsset;
        }
        return null;
    }
}
