/*
 * Leaderboard collection choice; values start at 1, so zero names nothing.
 */
namespace GooglePlayGames.BasicApi
{
    public enum LeaderboardCollection
    {
        Public = 1,
        Social = 2,
    }
}
