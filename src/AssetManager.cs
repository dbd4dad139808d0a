using UnityEngine;

/// <summary>
/// Shared sprites and prefabs of the first scene, set by the scene builder.
/// </summary>
public class AssetManager : MonoBehaviour
{
    protected static AssetManager instance;

    public Sprite mMusicOn;
    public Sprite mMusicOff;
    public Sprite mAutoRotationOn;
    public Sprite mAutoRotationOff;
    public GameObject mWarning;

    public static AssetManager Get { get { return instance; } }

    void Awake()
    {
        instance = this;
    }
}
