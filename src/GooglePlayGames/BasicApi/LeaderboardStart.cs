namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// The option for which player to focus on during a LoadScorePage request. This allows a leaderboard to be sorted by friends and then requested for a different set of friends.
    /// </summary>
    public enum LeaderboardStart
    {
        /// <summary>
        /// This is the best spot for getting a page of the leaderboard without a specific player in mind.
        /// </summary>
        TopScores = 1,

        /// <summary>
        /// This option will focus on the current player for the LoadScorePage request.
        /// </summary>
        PlayerCentered = 2,
    }
}
