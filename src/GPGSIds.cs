/// <summary>
/// Holds string identifiers for one event, one leaderboard and five achievements as named
/// constants, so other code refers to them by name, not literal.
/// </summary>
public static class GPGSIds
{
	public const string event_high_score = "YOUR_EVENT_HIGH_SCORE_ID";
	public const string leaderboard_high_score = "YOUR_LEADERBOARD_HIGH_SCORE_ID";
	public const string achievement_3000 = "YOUR_ACHIEVEMENT_3000_ID";
	public const string achievement_8000 = "YOUR_ACHIEVEMENT_8000_ID";
	public const string achievement_1000 = "YOUR_ACHIEVEMENT_1000_ID";
	public const string achievement_5000 = "YOUR_ACHIEVEMENT_5000_ID";
	public const string achievement_10000 = "YOUR_ACHIEVEMENT_10000_ID";
}
