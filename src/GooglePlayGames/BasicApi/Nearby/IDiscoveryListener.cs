/*
 * Callbacks for a nearby endpoint appearing with its details or disappearing by id.
 */
namespace GooglePlayGames.BasicApi.Nearby {
	public interface IDiscoveryListener {
		void OnEndpointFound (EndpointDetails discoveredEndpoint);
		void OnEndpointLost (string lostEndpointId);
	}
}
