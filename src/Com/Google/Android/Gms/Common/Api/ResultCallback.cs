namespace Com.Google.Android.Gms.Common.Api
{
	/// <summary>
	/// R must be a Result, so every callback can read its status.
	/// </summary>
	public interface ResultCallback<R> where R : Result {
		/// <summary>
		/// Called with the retrieved result.
		/// </summary>
		/// <param name="arg_Result_1">Result.</param>
		void onResult(R arg_Result_1);
	}
}
