using GooglePlayGames.OurUtils;
using UnityEngine;

namespace Com.Google.Android.Gms.Common.Api
{
	/// <summary>
	/// Representation of <see href="http://developer.android.com/reference/com/google/android/gms/common/api/Result">com.google.android.gms.common.api.Result</see>
	/// </summary>
	public interface Result
	{
		/// <summary>
		/// Representation of <see href="http://developer.android.com/reference/com/google/android/gms/common/api/ResultCallback.html#onResult%28R%29">com.google.android.gms.common.api.Result#onResult</see>(<see href="http://example.org/gen/">GENERIC</see>)
		/// </summary>
		/// <returns> The status.</returns>
		Status getStatus();
	}
}
