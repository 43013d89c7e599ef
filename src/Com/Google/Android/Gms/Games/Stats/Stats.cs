namespace Com.Google.Android.Gms.Games.Stats
{
	/// <summary>
	/// loadPlayerStats returns a pending result rather than the stats themselves, and the bool is
	/// passed through unchanged.
	/// </summary>
	public interface Stats
	{
		/// <summary>
		/// <para><para>Returns an instance of PlayerStats for the given player. </para></para>
		/// </summary>
		/// <java-name>
		/// loadPlayerStats
		/// </java-name>
		global::Com.Google.Android.Gms.Common.Api.PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats (global::Com.Google.Android.Gms.Common.Api.GoogleApiClient arg_GoogleApiClient_1, bool arg_bool_2);
	}
}
