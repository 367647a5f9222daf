/*
 * Selects a leaderboard collection, public or social. Numbering starts at 1.
 */
namespace GooglePlayGames.BasicApi {
	public enum LeaderboardCollection : int {
		Public = 1,
		Social = 2,
	}
}
