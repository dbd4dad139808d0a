/*
 * Drives the in-game info panel through static methods that all route to the single instance
 * stored in Awake, so they need that Awake to have run first. The setters write straight into the
 * serialized Text fields. FeedbackMainText also restarts a short scale pulse on the main text,
 * stopping any pulse still running so two never fight over its scale.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Player info canvas; static setters go through the instance set in Awake.
/// </summary>
public class GameScenePlayerInfoCanvasManager : MonoBehaviour
{
    protected static GameScenePlayerInfoCanvasManager instance;

    [SerializeField] protected Text mMain_Text;
    [SerializeField] protected Text mSub_Text;
    [SerializeField] protected Text mMod_Text;
    [SerializeField] protected Text mGain_Text;
    [SerializeField] protected ProgressInfo mProgressInfo;

    protected Coroutine mFeedbackCo;

    public static ProgressInfo GetProgressInfo { get { return instance.mProgressInfo; } }

    void Awake()
    {
        instance = this;
    }

    public static void SetMainText(string _text)
    {
        instance.mMain_Text.text = _text;
    }
    /// <summary>
    /// Sets the main text and pops its scale for a moment.
    /// </summary>
    public static void FeedbackMainText(string _text)
    {
        SetMainText(_text);

        if (instance.mFeedbackCo != null)
            instance.StopCoroutine(instance.mFeedbackCo);
        instance.mFeedbackCo = instance.StartCoroutine(instance.FeedbackCo());
    }
    IEnumerator FeedbackCo()
    {
        float spentCur = 0;
        float spentMax = 0.3f;

        while (spentCur < spentMax)
        {
            float t = spentCur / spentMax;
            // Triangle pulse: the scale climbs linearly from 1 to 1.3 at the midpoint and falls
            // back, e.g. t = 0.25 gives 1 + 0.6 * 0.25 = 1.15.
            float scale = 1 + 0.6f * (t < 0.5f ? t : 1 - t);
            mMain_Text.transform.localScale = new Vector3(scale, scale, 1);

            spentCur += Time.deltaTime;
            yield return null;
        }

        // Sets the scale exactly to 1, since the last frame inside the loop leaves it slightly
        // above 1.
        mMain_Text.transform.localScale = new Vector3(1, 1, 1);
    }
    public static void Sub_Text(string _text)
    {
        instance.mSub_Text.text = _text;
    }
    public static void SetMod(GameDealer.MOD _mod)
    {
        instance.mMod_Text.text = _mod == GameDealer.MOD.INFINITY ? "SCORE" : "RED BLOCKS";
    }
    /// <param name="_gain">"+N", or empty when nothing was gained.</param>
    public static void UpdateScorePoint(string _score, string _gain)
    {
        SetMainText(_score);
        instance.mGain_Text.text = _gain;
    }
}
