/*
 * Exposes the main-menu texts and buttons through a static instance set in Awake, so other scripts
 * can write the high score and version without holding a reference.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainSceneMenuCanvasManager : MonoBehaviour 
{
	protected static MainSceneMenuCanvasManager instance;

    [SerializeField] protected Text mHighScore_Text;
    [SerializeField] protected Text mVersion_Text;

    [SerializeField] protected Button mNewGame_Button;
    [SerializeField] protected Button mContinue_Button;

    // Use this for initialization
    void Awake () 
	{
		instance = this;   
	}

	public static MainSceneMenuCanvasManager Get { get { return instance; } }
    public Text HighScore_Text { get { return mHighScore_Text; } }
    public Text Version_Text { get { return mVersion_Text; } }
    public Button NewGame_Btn { get { return mNewGame_Button; } }
    public Button Continue_Btn { get { return mContinue_Button; } }

    /// <summary>
    /// Needs Awake to have run first. MainSceneManager calls this from Start, which Unity runs
    /// after the Awake of every object loaded with the scene.
    /// </summary>
    public static void HighScore(int _highScore)
    {
        instance.mHighScore_Text.text = _highScore.ToString();
    }
    public static void Version(string _version)
    {
        instance.mVersion_Text.text = _version;
    }
}
