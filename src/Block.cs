using UnityEngine;
using System.Collections;

/// <summary>
/// One cell of a piece or of the board; what is attached to it takes its hits first.
/// </summary>
public class Block : MonoBehaviour
{
    // One colour per shape in the order of DefTetrimo.TETRIO, then the red blocks of a stage.
    public enum COLOR { O, T, S, Z, L, J, Y, Target }
    // NON means no block.
    public enum TYPE { NON = 0, NORMAL, LIGHT_SHIELD, HEAVY_SHIELD }

    public COLOR color;
    public AnimationCurve DestroyEffect_Curve;

    protected Attached mAttached = null;

    public void SetAttached(Attached _attached)
    {
        mAttached = _attached;

        if (mAttached != null)
            mAttached.Attach(this);
    }

    /// <summary>
    /// Hands the attachment over and leaves the block without it.
    /// </summary>
    public Attached BackupAttached()
    {
        Attached _attached = mAttached;
        mAttached = null;
        return _attached;
    }

    public TYPE GetBlockType()
    {
        return mAttached == null ? TYPE.NORMAL : mAttached.GetBlockType();
    }

    /// <summary>
    /// False when the attachment took the hit; otherwise the block goes after _delay.
    /// </summary>
    public bool Eliminated(float _delay)
    {
        if (mAttached != null)
        {
            if (mAttached.Hit() == false)
                mAttached = null;

            return false;
        }

        StartCoroutine(DestroyEffectCo(_delay));
        return true;
    }

    IEnumerator DestroyEffectCo(float _delay)
    {
        yield return new GameSceneWaitForSeconds(_delay);

        float _size = transform.localScale.x;
        float _end = DestroyEffect_Curve.keys[DestroyEffect_Curve.length - 1].time;
        float _startTime = GameSceneManager.GameTime;

        while (GameSceneManager.GameTime - _startTime < _end)
        {
            float _scale = _size * DestroyEffect_Curve.Evaluate(GameSceneManager.GameTime - _startTime);
            transform.localScale = new Vector3(_scale, _scale, _scale);
            yield return null;
        }

        Destroy(gameObject);
    }
}
