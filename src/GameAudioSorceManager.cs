using UnityEngine;

/// <summary>
/// Sound effects of the Game scene, played on this object's AudioSource.
/// </summary>
public class GameAudioSorceManager : MonoBehaviour
{
    protected static GameAudioSorceManager instance;

    protected AudioSource mAudioSource;

    void Awake()
    {
        instance = this;
        mAudioSource = GetComponent<AudioSource>();
    }

    public static void Play_Beep()
    {
        instance.mAudioSource.Play();
    }
}
