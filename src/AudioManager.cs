using UnityEngine;
using System.Collections;

/// <summary>
/// Background music of the "Audio_Sub" scene; muted while the music option is off.
/// </summary>
public class AudioManager : MonoBehaviour
{
    protected static AudioManager instance;

    [SerializeField] private AudioSource mBackgroundMusic;

    private Coroutine mFadeCo;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        mBackgroundMusic.loop = true;
        mBackgroundMusic.mute = !SuperScene.IsMusicOn;
        mBackgroundMusic.Play();
    }

    public static void MuteBackgroundMusic()
    {
        if (instance.mFadeCo != null)
            instance.StopCoroutine(instance.mFadeCo);

        instance.mBackgroundMusic.mute = true;
    }

    public static void ResumeBackgroundMusic(float _fade)
    {
        if (instance.mFadeCo != null)
            instance.StopCoroutine(instance.mFadeCo);

        instance.mFadeCo = instance.StartCoroutine(instance.FadeInCo(_fade));
    }

    /// <summary>
    /// Real time, so the fade also runs while the game's time is stopped.
    /// </summary>
    IEnumerator FadeInCo(float _fade)
    {
        mBackgroundMusic.volume = 0;
        mBackgroundMusic.mute = false;

        float spentCur = 0;

        while (spentCur < _fade)
        {
            mBackgroundMusic.volume = spentCur / _fade;

            spentCur += Time.deltaTime;
            yield return null;
        }

        mBackgroundMusic.volume = 1;
        mFadeCo = null;
    }
}
