using System;
using GooglePlayGames.OurUtils;
using UnityEngine;

namespace Com.Google.Android.Gms.Games.Stats
{
	/// <summary>
	/// Representation of <see href="http://developer.android.com/reference/com/google/android/gms/games/stats/Stats">com.google.android.gms.games.stats.Stats</see>
	/// </summary>
	public interface Stats
	{
		/// <summary>
		/// <para> Retrieve the stats for the local player. </para>
		/// </summary>
		/// <description>
		/// Representation of <see href="http://developer.android.com/reference/com/google/android/gms/games/stats/Stats.html#loadPlayerStats(com.google.android.gms.common.api.GoogleApiClient, boolean)">com.google.android.gms.games.stats.Stats#loadPlayerStats</see>(<see href="http://example.org/com/google/android/gms/common/api/GoogleApiClient">com.google.android.gms.common.api.GoogleApiClient</see>, bool)
		/// </description>
		/// <returns> A <see cref="PendingResult"/> representation of <see href="http://developer.android.com/reference/com/google/android/gms/common/api/PendingResult">com.google.android.gms.common.api.PendingResult</see>.
		/// </returns>
		/// <param name="arg_GoogleApiClient_1">
		/// A <see cref="GoogleApiClient"/> representation of <see href="http://developer.android.com/reference/com/google/android/gms/common/api/GoogleApiClient">com.google.android.gms.common.api.GoogleApiClient</see>.
		/// </param>
		/// <param name="arg_bool_2">
		/// A <see cref="System.Boolean"/> for freshness.
		/// </param>
		Com.Google.Android.Gms.Common.Api.PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats(Com.Google.Android.Gms.Common.Api.GoogleApiClient arg_GoogleApiClient_1, bool arg_bool_2);
	}
}
