// Stand-in for the Google Play Games plugin types that src's GooglePlayGames interfaces name but src
// does not hold. No member of them is called; the game never signs in to Play Games.
namespace GooglePlayGames.BasicApi
{
	public enum CommonStatusCodes
	{
	}

	public enum ResponseStatus
	{
	}
}

namespace GooglePlayGames.BasicApi.Events
{
	public interface IEvent
	{
	}
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Invitation
	{
	}

	public class TurnBasedMatch
	{
	}
}

namespace GooglePlayGames.BasicApi.Nearby
{
	public struct EndpointDetails
	{
	}
}

namespace GooglePlayGames.Native.PInvoke
{
	public class PlatformConfiguration
	{
	}
}
