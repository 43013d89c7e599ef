/// <summary>
/// Holds the score leaderboard id as one compile-time string constant.
/// </summary>
public static class GPGSIds
{
	public const string leaderboard_score = "LEADERBOARD_ID_PLACEHOLDER";
}
