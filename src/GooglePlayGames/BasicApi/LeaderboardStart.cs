/*
 * Sets where a leaderboard page starts and which time span it covers. Both enums start at 1, so
 * zero matches no member.
 */
namespace GooglePlayGames.BasicApi {
	public enum LeaderboardStart : int {
		TopScores = 1,
		PlayerCentered = 2,
	}
	public enum LeaderboardTimeSpan : int {
		Daily = 1,
		Weekly = 2,
		AllTime = 3,
	}
}
