/*
 * Implements a payment service listener whose three callbacks ignore their arguments and do
 * nothing.
 */
using Alsanor.PaymentService;

class NullPaymentServiceListener : IPaymentServiceListener
{
	public void OnPaymentServiceStateChanged(PaymentServiceState state)
	{
	}

	public void OnPurchaseStateChanged(PurchaseState state, string productId, string message)
	{
	}

	public void ApplyPurchaseToUserState(string productId)
	{
	}
}
