/*
 * Shows or hides a panel through one static instance by toggling its Canvas component, and plays a
 * short grow-in on the main panel each time the panel is shown.
 */
using UnityEngine;
using System.Collections;

public class MainSceneContinueCanvas : MonoBehaviour {


    protected static MainSceneContinueCanvas instance;

    private Canvas mCanvas;
    [SerializeField] private Transform mMainPanel;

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

    }
    
    //property
    public static bool IsActive { get { return instance.mCanvas.enabled; } }

    /// <summary>
    /// Hiding turns off the Canvas component rather than the GameObject, so the object stays active
    /// and can still start the coroutine when it is shown again.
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
        mMainPanel.localScale = new Vector3(0, 0, 0);

        float spentCur = 0;
        float spentMax = 0.25f;

        // The curve is sampled from 0 to about 1 over 0.25 seconds, so at 0.125 seconds it reads
        // the curve at 0.5. The scale is set to exactly 1 afterwards because the last sample may
        // fall just short of the curve's end.
        while (spentCur <= spentMax)
        {
            float scale = activeAnimationCurve.Evaluate(spentCur / spentMax);
            mMainPanel.localScale = new Vector3(scale, scale, scale);

            spentCur += Time.deltaTime;
            yield return null;
        }

        mMainPanel.localScale = new Vector3(1, 1, 1);
    }
}
