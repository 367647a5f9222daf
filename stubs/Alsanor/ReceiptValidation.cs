// Stand-in for the maker's receipt-validation (billing) server, which the game asks before it
// finishes a store transaction. That server can't be had on this machine: every receipt is
// refused, so no purchase is ever credited.
using Promises;
using UnityEngine;

namespace Alsanor.Services.InAppPurchase
{
	public static class ReceiptValidation
	{
		public static Promise<bool> Validate(Transaction transaction)
		{
			Debug.Log("[Receipt validation] the receipt for " + transaction.productId + " is refused: no validation server");
			var validation = new Deferred<bool>();
			validation.Fulfill(false);
			return validation;
		}
	}
}
