namespace Com.Google.Android.Gms.Common.Api
{
	/// <summary>
	/// A result that arrives later; Stats.loadPlayerStats hands one back.
	/// </summary>
	public interface PendingResult<R>
		where R : global::Com.Google.Android.Gms.Common.Api.Result
	{
	}
}
