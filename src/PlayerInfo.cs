/*
 * Keeps a running score and offers each new total to SuperScene as a possible best score.
 */
using UnityEngine;


[System.Serializable]
public struct PlayerInfo
{
    [SerializeField] int mScore;

    public int Score { get { return mScore; } }

    public void AddScore(int _add)
    {
        mScore += _add;
        BestScore();
    }

    public bool BestScore()
    {
        return SuperScene.SetBestScore(Score);
    }
}
