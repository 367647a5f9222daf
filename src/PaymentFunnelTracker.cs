/*
 * Sends the steps of one payment flow as tracking calls named by CALLID. PaymentFunnel builds each
 * call from fixed fields given at construction, a per-funnel random id and a step index that grows
 * by one per call, then adds the step name and any extra values. PaymentFunnelTracker holds a
 * single static funnel: CreateFunnel starts one and replaces any previous one, the Track methods
 * forward to it, and Close drops it. Every call except CreateFunnel throws when no funnel exists.
 */
using System;
using System.Collections.Generic;
using Alsanor.Tracking;
public class PaymentFunnel
{
    public const string CALLID = "payd";

    public int StepIndex { get; internal set; }

    public string Uid { get { return _uid; } }

    readonly string _hci;
    readonly string _hct;
    readonly string _iid;
    readonly string _uid;

    public PaymentFunnel(string hci, string hct, string iid)
    {
        _hct = hct;
        _hci = hci;
        _iid = iid;
        // The N format gives 32 hex digits without hyphens, shared by every call of this funnel.
        _uid = Guid.NewGuid().ToString("N");
    }

    public void TrackStep(string step)
    {
        var data = DefaultData();
        data["step"] = step;
        SendTrackingCall(CALLID, data);
    }

    void TrackStep(string step, params KeyValuePair<string, object>[] kvp)
    {
        var data = DefaultData();
        data["step"] = step;

        foreach (var keyValuePair in kvp)
        {
            // Add throws on a key already present, so extras must not reuse step, step_index, hci,
            // hct, uuid or iid.
            data.Add(keyValuePair.Key, keyValuePair.Value);
        }
        SendTrackingCall(CALLID, data);
    }

    public void TrackProductClicked(string productId)
    {
        TrackStep("product_clicked", KeyValue("product_id", productId));
    }

    public void TrackPurchaseState(PurchaseState state, string productId = null, string message = null)
    {
        switch (state)
        {
            case PurchaseState.Failed:
                TrackStep("product_buy_error", KeyValue("order_id", productId), KeyValue("message", message));
                break;
            case PurchaseState.Successful:
                TrackStep("product_buy_success", KeyValue("order_id", productId));
                break;
            case PurchaseState.InvalidTransaction:
                TrackStep("product_server_validation_false", KeyValue("order_id", productId), KeyValue("message", message));
                break;
            case PurchaseState.ValidatedTransaction:
                TrackStep("product_server_validation_true", KeyValue("order_id", productId));
                break;
            case PurchaseState.Cancelled:
                TrackStep("product_buy_cancel", KeyValue("order_id", productId));
                break;
            // Unlisted states send nothing and leave the step index unchanged.
            default:
                break;
        }
    }

    private KeyValuePair<string, object> KeyValue(string key, object value)
    {
        return new KeyValuePair<string, object>(key, value);
    }


    public void TrackPaymentServiceState(PaymentServiceState state)
    {
        switch (state)
        {
            case PaymentServiceState.Uninitialized: TrackStep("pay_service_uninitialized"); break;
            case PaymentServiceState.Connecting: TrackStep("pay_service_connecting"); break;
            case PaymentServiceState.Connected: TrackStep("pay_service_connected"); break;
            case PaymentServiceState.ConnectionFailed: TrackStep("pay_service_connect_fail"); break;
            default:
                break;
        }
    }

    Dictionary<string, object> DefaultData()
    {
        var dict = new Dictionary<string, object>();

        // Post-increment: the first call carries 0, the next 1, and so on, in send order.
        dict["step_index"] = StepIndex++;
        dict["hci"] = _hci;
        dict["hct"] = _hct;
        dict["uuid"] = _uid;
        // iid is optional and is left out when null or empty.
        if (!string.IsNullOrEmpty(_iid))
        {
            dict["iid"] = _iid;
        }

        return dict;
    }

    /// <summary>
    /// Virtual so a subclass can send or capture the payload another way.
    /// </summary>
    protected virtual void SendTrackingCall(string callName, Dictionary<string, object> data)
    {
        Tracking.Track(callName, data);
    }
}

public class PaymentFunnelTracker
{
    static PaymentFunnel _funnel;

    public static string CreateFunnel(string hci, string hct, string iid = null)
    {
        // A previous funnel is replaced without being closed, and the new funnel's random id is
        // returned.
        _funnel = new PaymentFunnel(hci, hct, iid);
        return _funnel.Uid;
    }

    public static void TrackStep(string step)
    {
        ValidateFunnel();
        _funnel.TrackStep(step);
    }

    public static void TrackProductClicked(string productId)
    {
        ValidateFunnel();
        _funnel.TrackProductClicked(productId);
    }

    public static void TrackPurchaseState(PurchaseState state, string productId = null, string message = null)
    {
        ValidateFunnel();
        _funnel.TrackPurchaseState(state, productId, message);
    }

    public static void TrackPaymentServiceState(PaymentServiceState state)
    {
        ValidateFunnel();
        _funnel.TrackPaymentServiceState(state);
    }

    public static void Close()
    {
        ValidateFunnel();
        // After Close, every call except CreateFunnel throws until a new funnel is created,
        // including a second Close.
        _funnel = null;
    }

    static void ValidateFunnel()
    {
        if (_funnel == null) throw new NullReferenceException("Funnel instance is null");
    }
}
