using GooglePlayGames.OurUtils;
using UnityEngine;

namespace Com.Google.Android.Gms.Common.Api
{
	/// <summary>
	/// Representation of <see href="http://developer.android.com/reference/com/google/android/gms/common/api/ResultCallback">com.google.android.gms.common.api.ResultCallback</see>
	/// where R : <see href="http://example.org/com/google/android/gms/common/api/Result">com.google.android.gms.common.api.Result</see>
	/// </summary>
	/// <typeparam name="R"> generic data type.</typeparam>
	public interface ResultCallback<R> where R : Com.Google.Android.Gms.Common.Api.Result
	{
		/// <summary>
		/// Representation of <see href="http://developer.android.com/reference/com/google/android/gms/common/api/ResultCallback.html#onResult%28R%29">com.google.android.gms.common.api.ResultCallback#onResult</see>(R)
		/// </summary>
		/// <param name="arg_Result_1">
		/// A <see cref="R"/> representation of <see href="http://developer.android.com/reference/com/google/android/gms/common/api/Result">com.google.android.gms.common.api.Result</see>.
		/// </param>
		void onResult(R arg_Result_1);
	}
}
