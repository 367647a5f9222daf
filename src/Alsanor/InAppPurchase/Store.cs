/*
 * Lazily creates one shared IStore: LegacyStore on iPhone or Android devices outside the editor,
 * otherwise LegacyStubStore. forceStubStore matters only on the first call, since later calls
 * return the cached instance.
 */
using UnityEngine;
using Alsanor.Services.InAppPurchase;
using Alsanor.Services.InAppPurchase.Configuration;

namespace Alsanor.InAppPurchase
{
	public static class Store
	{
		private static IStore store;

		public static IStore GetStore(bool forceStubStore = false)
		{
			if (store == null)
			{
				if (forceStubStore)
				{
					store = new LegacyStubStore();
				}
				else
				{
					var builder = new ConfigurationBuilder();
					if (Application.platform == RuntimePlatform.IPhonePlayer && !Application.isEditor)
					{
						store = new LegacyStore();
					}
					else if (Application.platform == RuntimePlatform.Android && !Application.isEditor)
					{
						store = new LegacyStore();
					}
					else
					{
						store = new LegacyStubStore();
					}
				}
			}
			return store;
		}
	}
}
