using GooglePlayGames.OurUtils;
using UnityEngine;

namespace Com.Google.Android.Gms.Games.Stats
{
	/// <summary>
	/// Representation of <see href="http://developer.android.com/reference/com/google/android/gms/games/stats/Stats.LoadPlayerStatsResult">com.google.android.gms.games.stats.Stats.LoadPlayerStatsResult</see>
	/// </summary>
	public interface Stats_LoadPlayerStatsResult : Com.Google.Android.Gms.Common.Api.Result
	{
		/// <summary>
		/// Representation of <see href="http://developer.android.com/reference/com/google/android/gms/games/stats/Stats.LoadPlayerStatsResult.html#getPlayerStats()">com.google.android.gms.games.stats.Stats.LoadPlayerStatsResult#getPlayerStats</see>()
		/// </summary>
		/// <description> If the call failed, the player stats will be null. </description>
		/// <returns> A <see cref="Com.Google.Android.Gms.Games.Stats.PlayerStats"/> representatin of <see href="http://developer.android.com/reference/com/google/android/gms/games/stats/PlayerStats">com.google.android.gms.games.stats.PlayerStats</see>.
		/// </returns>
		PlayerStats getPlayerStats();
	}
}
