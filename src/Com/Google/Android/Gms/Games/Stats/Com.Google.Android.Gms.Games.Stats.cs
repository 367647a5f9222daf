/*
 * Stats loads a player's statistics through an API client and returns a pending result. That
 * result's payload is a Stats_LoadPlayerStatsResult, a Result subtype that exposes the
 * PlayerStats.
 */
namespace Com.Google.Android.Gms.Games.Stats {
	public interface Stats {
		Com.Google.Android.Gms.Common.Api.PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats (Com.Google.Android.Gms.Common.Api.GoogleApiClient arg_GoogleApiClient_1, bool arg_bool_2);
	}
	public interface Stats_LoadPlayerStatsResult : Com.Google.Android.Gms.Common.Api.Result {
		PlayerStats getPlayerStats ();
	}
}
