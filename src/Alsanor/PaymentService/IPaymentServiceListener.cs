namespace Alsanor.PaymentService
{
    /// <summary>
    /// Event receiver for store/payment updates.
    /// </summary>
    public interface IPaymentServiceListener
    {
        /// <summary>
        /// Handling changes to connection service to store
        /// </summary>
        /// <param name="state"><see cref="PaymentServiceState"/> for updates.</param>
        void OnPaymentServiceStateChanged(PaymentServiceState state);

        /// <summary>
        /// Handling changes to payment transactions.
        /// </summary>
        /// <param name="state"><see cref="PurchaseState"/> for updates.</param>
        /// <param name="productId">The corresponding product identifier which is affected by given state.
        /// As some update affects the whole payment service, this product identifier might be null or empty.</param>
        /// <param name="message">Additional information for some states.</param>
        void OnPurchaseStateChanged(PurchaseState state, string productId = null, string message = null);
    }
}
