/*
 * A LegacyStore that sets forceStubStore on the caller's data before base Setup, so Setup never
 * configures a real store.
 */
using UnityEngine;
using Alsanor.Services.InAppPurchase;
using Promises;

namespace Alsanor.InAppPurchase
{
	public class LegacyStubStore : LegacyStore
	{
		public LegacyStubStore()
		{
		}

		public override void Setup(StoreInitData data)
		{
			Debug.Log("LegacyStubStore - initialized");

			data.forceStubStore = true;
			base.Setup(data);
		}
	}
}
