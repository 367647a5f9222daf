/*
 * Event visibility: Hidden is 1 and Revealed is 2.
 */
namespace GooglePlayGames.BasicApi.Events {
	public enum EventVisibility : int {
		Hidden = 1,
		Revealed = 2,
	}
}
