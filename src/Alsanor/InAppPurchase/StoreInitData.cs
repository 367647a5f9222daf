/*
 * Setup input for LegacyStore: requested product ids, store credentials, and flags for stub use or
 * skipping initialization.
 */
namespace Alsanor.InAppPurchase
{
	public class StoreInitData
	{
		public StoreInitData() {}

		public string[] productIds { get; set; }

		public string publicKey { get; set; }

		public string appUserName { get; set; }

		public bool forceStubStore { get; set; }

		public bool disableInitialization { get; set; }
	}
}
