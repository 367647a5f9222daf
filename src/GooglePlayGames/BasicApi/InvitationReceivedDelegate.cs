/*
 * Handler for an incoming multiplayer invitation, with a flag for automatic acceptance.
 */
using GooglePlayGames.BasicApi.Multiplayer;
namespace GooglePlayGames.BasicApi {
	public delegate void InvitationReceivedDelegate (Invitation invitation, bool shouldAutoAccept);
}
