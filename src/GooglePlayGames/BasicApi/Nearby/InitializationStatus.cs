/*
 * Outcome of nearby setup: zero means success, and the other values mean an update is required or
 * an internal error occurred.
 */
namespace GooglePlayGames.BasicApi.Nearby {
	public enum InitializationStatus : int {
		Success = 0,
		VersionUpdateRequired = 1,
		InternalError = 2,
	}
}
