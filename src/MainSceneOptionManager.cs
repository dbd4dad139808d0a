/*
 * Uses the same pattern as the continue canvas: a static instance toggles its Canvas and replays a
 * 0.25-second grow-in driven by a curve on each open. Here, though, Start hides the panel so the
 * options begin closed.
 */
using UnityEngine;
using System.Collections;

public class MainSceneOptionManager : MonoBehaviour 
{
    protected static MainSceneOptionManager instance;

    private Canvas mCanvas;
    [SerializeField] private Transform mMain_Pannel;

    [SerializeField] private AnimationCurve activeAnimationCurve = new AnimationCurve();

    // Use this for initialization
    void Awake()
    {
        //gameObject의 비할성화를 막음
        gameObject.SetActive(true);

        instance = this;
        mCanvas = GetComponent<Canvas>();
    }
    void Start()
    {
        SetActive(false);
    }

    //property
    public static bool IsActive { get { return instance.mCanvas.enabled; } }

    /// <summary>
    /// Toggling the Canvas component instead of the GameObject keeps the object active, which
    /// StartCoroutine needs.
    /// </summary>
    public static void SetActive(bool _value)
    {
        instance.mCanvas.enabled = _value;
        // A grow-in still running from an earlier open is stopped so only one writes the scale.
        instance.StopAllCoroutines();

        if (_value)
            instance.StartCoroutine(instance.SetActiveCo());
    }

    IEnumerator SetActiveCo()
    {
        mMain_Pannel.localScale = new Vector3(0, 0, 0);

        float spentCur = 0;
        float spentMax = 0.25f;

        while (spentCur <= spentMax)
        {
            float scale = activeAnimationCurve.Evaluate(spentCur / spentMax);
            mMain_Pannel.localScale = new Vector3(scale, scale, scale);

            spentCur += Time.deltaTime;
            yield return null;
        }

        // Snaps to full size because the final curve sample can land just before the end of the
        // curve.
        mMain_Pannel.localScale = new Vector3(1, 1, 1);
    }
}
