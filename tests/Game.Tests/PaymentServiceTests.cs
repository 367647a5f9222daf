/*
 * A purchase through PaymentService: the store on this machine answers unpaid, so the purchase
 * fails and never succeeds.
 */
using System.Collections.Generic;
using System.Linq;
using Alsanor.PaymentService;
using Xunit;

public class PaymentServiceTests
{
    class RecordingListener : IPaymentServiceListener
    {
        public readonly List<PurchaseState> purchaseStates = new List<PurchaseState>();
        public PaymentServiceState serviceState;

        public void OnPaymentServiceStateChanged(PaymentServiceState state)
        {
            serviceState = state;
        }

        public void OnPurchaseStateChanged(PurchaseState state, string productId = null, string message = null)
        {
            purchaseStates.Add(state);
        }
    }

    [Fact]
    public void PurchaseIsRefused()
    {
        var listener = new RecordingListener();
        var service = PaymentService.instance;
        service.listener = listener;
        service.Init(new ShopConfig
        {
            new ShopProduct { productId = new PlatformSpecificString { Android = "coins.140", iOS = "coins.140" }, amount = 140 }
        });

        service.Purchase("coins.140");
        service.listener = null;

        Assert.Equal(PaymentServiceState.Connected, listener.serviceState);
        Assert.Equal(PurchaseState.Failed, listener.purchaseStates.Last());
        Assert.DoesNotContain(PurchaseState.Successful, listener.purchaseStates);
    }
}
