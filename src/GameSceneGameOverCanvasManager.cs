using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Result canvas: hidden until a game over or a stage clear shows it.
/// </summary>
public class GameSceneGameOverCanvasManager : MonoBehaviour
{
    protected static GameSceneGameOverCanvasManager instance;

    [SerializeField] protected Text mGameOverWords_Text;
    [SerializeField] protected GameObject mNext_Button;

    protected Canvas mCanvas;

    void Awake()
    {
        instance = this;
        mCanvas = GetComponent<Canvas>();
        mCanvas.enabled = false;
    }

    public static void SetGameOverWords(string _words)
    {
        instance.mGameOverWords_Text.text = _words;
    }
    /// <summary>
    /// Shows the canvas; the Next button only after a clear.
    /// </summary>
    public static void Show(bool _isStageClear)
    {
        instance.mNext_Button.SetActive(_isStageClear);
        instance.mCanvas.enabled = true;
    }
}
