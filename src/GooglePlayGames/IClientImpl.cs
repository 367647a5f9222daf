/*
 * Platform hook that builds the plugin's platform configuration and creates a TokenClient for a
 * player id, taking a reset flag.
 */
using GooglePlayGames.Native.PInvoke;
namespace GooglePlayGames {
	internal interface IClientImpl {
		PlatformConfiguration CreatePlatformConfiguration ();
		TokenClient CreateTokenClient (string playerId, bool reset);
	}
}
