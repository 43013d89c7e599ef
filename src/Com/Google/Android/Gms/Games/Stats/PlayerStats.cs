namespace Com.Google.Android.Gms.Games.Stats
{
	/// <summary>
	/// Read-only view of one player's statistics, all covering the last month. Counts come back as
	/// ints, while lengths, probabilities, percentiles and spend predictions come back as floats.
	/// </summary>
	public interface PlayerStats
	{
		/// <summary>
		/// <para><para>Returns the average length of a player&apos;s sessions, in seconds. For the last month. </para></para>
		/// </summary>
		float getAverageSessionLength ();
		/// <summary>
		/// <para><para>Returns a player&apos;s churn probability. This is a prediction of how likely the player is to churn (permanently stop playing) within the next 28 days. For the last month. </para></para>
		/// </summary>
		float getChurnProbability ();
		/// <summary>
		/// <para><para>Returns the number of days that have elapsed since the player last played this game. For the last month. </para></para>
		/// </summary>
		int getDaysSinceLastPlayed ();
		/// <summary>
		/// <para><para>Returns the number of purchases a player has made. For the last month. </para></para>
		/// </summary>
		int getNumberOfPurchases ();
		/// <summary>
		/// <para><para>Returns the number of sessions a player has had. For the last month. </para></para>
		/// </summary>
		int getNumberOfSessions ();
		/// <summary>
		/// <para><para>Returns a player&apos;s session percentile relative to all the users of this game. For the last month. </para></para>
		/// </summary>
		float getSessionPercentile ();
		/// <summary>
		/// <para><para>Returns a player&apos;s spend percentile relative to all the users of this game. For the last month. </para></para>
		/// </summary>
		float getSpendPercentile ();
		/// <summary>
		/// <para><para>Returns a player&apos;s spend probability. This is the likelihood a player will make a purchase of any amount in the next 28 days. For the last month. </para></para>
		/// </summary>
		float getSpendProbability ();
		/// <summary>
		/// <para><para>Returns a player&apos;s probability of being a &apos;high spender&apos; (making &apos;large&apos; purchases). For the last month. </para></para>
		/// </summary>
		float getHighSpenderProbability ();
		/// <summary>
		/// <para><para>Returns the predicted spend amount for this player over the next 28 days. For the last month. </para></para>
		/// </summary>
		float getTotalSpendNext28Days ();
	}
}
